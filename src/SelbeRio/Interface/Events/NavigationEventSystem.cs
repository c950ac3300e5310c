/*
 * A lazily created single instance hands each request straight to the Navigator's single instance,
 * which ignores non-START requests and loads the target's scene.
 */
using SelbeRio.Interface.Navigation;

namespace SelbeRio.Interface.Events
{
	/// <summary>
	/// Passes navigation requests to the Navigator.
	/// </summary>
	public class NavigationEventSystem
	{
		private static NavigationEventSystem instance;

		public static NavigationEventSystem getInstance()
		{
			if (instance == null)
			{
				instance = new NavigationEventSystem();
			}
			return instance;
		}

		public void dispatchNavivigationStartEvent(NavigationEventParams request)
		{
			Navigator.getInstance().navigate(request);
		}
	}
}
