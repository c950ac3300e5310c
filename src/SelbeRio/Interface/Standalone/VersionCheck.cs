namespace SelbeRio.Interface.Standalone
{
	/// <summary>
	/// Holds the update server's address; nothing contacts the server.
	/// </summary>
	public class VersionCheck
	{
		public static string updateURL = string.Empty;
	}
}
