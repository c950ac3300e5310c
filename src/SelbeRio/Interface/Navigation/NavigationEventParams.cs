namespace SelbeRio.Interface.Navigation
{
	/// <summary>
	/// A navigation request: what happens, to which target, and the target's name when it needs one.
	/// </summary>
	public class NavigationEventParams
	{
		public enum EventType { START }
		public enum NavigationTargetType { CAPITOL }

		public EventType eventType;
		public NavigationTargetType targetType;
		public string targetName;

		public NavigationEventParams(EventType eventType, NavigationTargetType targetType, string targetName)
		{
			this.eventType = eventType;
			this.targetType = targetType;
			this.targetName = targetName;
		}
	}
}
