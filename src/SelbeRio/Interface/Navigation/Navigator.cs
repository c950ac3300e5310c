using UnityEngine.SceneManagement;

namespace SelbeRio.Interface.Navigation
{
	/// <summary>
	/// Loads scenes. sceneToLoad names the scene being loaded and is string.Empty once it has loaded.
	/// </summary>
	public class Navigator
	{
		public const string CAPITOL_SCENE = "Interface_Capitol";

		private static Navigator instance;

		public string sceneToLoad = string.Empty;

		public static Navigator getInstance()
		{
			if (instance == null)
			{
				instance = new Navigator();
			}
			return instance;
		}

		public void LoadLevel(string name)
		{
			// Subscribing again each time keeps exactly one subscription.
			SceneManager.sceneLoaded -= sceneLoaded;
			SceneManager.sceneLoaded += sceneLoaded;
			sceneToLoad = name;
			SceneManager.LoadScene(name);
		}

		/// <summary>
		/// Handles a START request from NavigationEventSystem by loading the target's scene.
		/// </summary>
		public void navigate(NavigationEventParams request)
		{
			if (request.eventType != NavigationEventParams.EventType.START)
			{
				return;
			}
			switch (request.targetType)
			{
			case NavigationEventParams.NavigationTargetType.CAPITOL:
				LoadLevel(CAPITOL_SCENE);
				break;
			}
		}

		private void sceneLoaded(Scene scene, LoadSceneMode mode)
		{
			sceneToLoad = string.Empty;
		}
	}
}
