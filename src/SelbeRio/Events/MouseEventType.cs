namespace SelbeRio.Events
{
	/// <summary>
	/// Mouse event types. MOUSE_DOWN and OnClicked are second names of DOWN and CLICK.
	/// </summary>
	public enum MouseEventType
	{
		DOWN,
		UP,
		CLICK,
		ENTER,
		EXIT,
		MOUSE_DOWN = DOWN,
		OnClicked = CLICK
	}
}
