using UnityEngine;

namespace SelbeRio.Events
{
	/// <summary>
	/// Raises MouseEvent for the mouse events MouseEventProccessor finds on this object. The target is
	/// the GameObject when T is GameObject, else the T component on the same object.
	/// </summary>
	public class GenericMouseEvent<T> : MonoBehaviour, IMouseEventReceiver
	{
		public delegate void MouseDelegate(T target, MouseEventType type);
		public event MouseDelegate MouseEvent;

		void OnEnable()
		{
			// The processor that finds this object under the mouse is made on first use.
			MouseEventProccessor processor = MouseEventProccessor.Instance;
		}

		public void dispatch(MouseEventType type)
		{
			if (MouseEvent != null)
			{
				MouseEvent(getTarget(), type);
			}
		}

		private T getTarget()
		{
			if (typeof(T) == typeof(GameObject))
			{
				return (T)(object)gameObject;
			}
			return (T)(object)GetComponent(typeof(T));
		}
	}
}
