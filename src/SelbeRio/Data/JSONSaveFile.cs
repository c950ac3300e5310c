namespace SelbeRio.Data
{
	/// <summary>
	/// Save file type; GlobalInit only declares a field of it.
	/// </summary>
	public class JSONSaveFile
	{}
}
