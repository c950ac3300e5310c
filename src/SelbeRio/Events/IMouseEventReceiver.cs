namespace SelbeRio.Events
{
	/// <summary>
	/// What MouseEventProccessor calls on a GenericMouseEvent, whatever its target type.
	/// </summary>
	public interface IMouseEventReceiver
	{
		void dispatch(MouseEventType type);
	}
}
