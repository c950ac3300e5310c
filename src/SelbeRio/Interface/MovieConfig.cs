namespace SelbeRio.Interface
{
	/// <summary>
	/// What the video scene plays and where it goes afterwards. Create keeps the new config as current.
	/// </summary>
	public class MovieConfig
	{
		public enum MovieType { NORMAL }

		public static MovieConfig current;

		public string file;
		public string nextScene;
		public string skipScene;
		public bool canSkip;
		public bool loop;
		public bool showControls;
		public bool muted;
		public bool fullScreen;
		public MovieType type;

		public static MovieConfig Create(string file, string nextScene, string skipScene, bool canSkip, bool loop, bool showControls, bool muted, bool fullScreen, MovieType type)
		{
			MovieConfig config = new MovieConfig();
			config.file = file;
			config.nextScene = nextScene;
			config.skipScene = skipScene;
			config.canSkip = canSkip;
			config.loop = loop;
			config.showControls = showControls;
			config.muted = muted;
			config.fullScreen = fullScreen;
			config.type = type;
			current = config;
			return config;
		}
	}
}
