namespace SelbeRio.Interface.InterfacePlayList
{
	public class ActionList
	{
		/// <summary>
		/// The chapter being played, from 0.
		/// </summary>
		public static int currentChapterIndex = 0;
	}
}
