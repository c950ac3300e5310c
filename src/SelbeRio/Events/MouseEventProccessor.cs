/*
 * Hit-tests the mouse once per frame and turns the left button into events for GenericMouseEvent
 * components. Update finds the 2D collider's object at the mouse point, then uses two pieces of
 * shared state. hovered tracks enters and exits. pressed remembers where the button went down so a
 * release can be recognised as a CLICK. send delivers each event only to receivers that are
 * enabled on an object that is active.
 */
using UnityEngine;
using SelbeRio.Common;

namespace SelbeRio.Events
{
	/// <summary>
	/// Finds the object under the mouse each frame and sends the left button's DOWN, UP and CLICK
	/// (and ENTER and EXIT with captureMouseMouveEvents) to its enabled GenericMouseEvent components.
	/// </summary>
	public class MouseEventProccessor : MonoBehaviour
	{
		private static MouseEventProccessor instance;

		public static MouseEventProccessor Instance
		{
			get
			{
				// The processor is created on first access, for example from
				// GenericMouseEvent.OnEnable. It lives on a holder that survives scene loads, so
				// one processor serves every scene.
				if (instance == null)
				{
					GameObject holder = new GameObject("MouseEventProccessor");
					DontDestroyOnLoad(holder);
					instance = holder.AddComponent<MouseEventProccessor>();
				}
				return instance;
			}
		}

		public bool captureMouseMouveEvents = false;

		private GameObject hovered;
		private GameObject pressed;

		void Update()
		{
			GameObject over = objectUnderMouse();
			// hovered is updated even when move events are off. This means turning them on later
			// fires ENTER only for a real change of object.
			if (over != hovered)
			{
				GameObject left = hovered;
				hovered = over;
				if (captureMouseMouveEvents)
				{
					send(left, MouseEventType.EXIT);
					send(over, MouseEventType.ENTER);
				}
			}
			if (Input.GetMouseButtonDown(0))
			{
				pressed = over;
				send(over, MouseEventType.DOWN);
			}
			if (Input.GetMouseButtonUp(0))
			{
				GameObject wasPressed = pressed;
				pressed = null;
				// UP goes to whatever is under the mouse at release. CLICK needs the same object
				// for both DOWN and UP: pressing on A and releasing on B sends UP to B and no
				// CLICK.
				send(over, MouseEventType.UP);
				if (over != null && over == wasPressed)
				{
					send(over, MouseEventType.CLICK);
				}
			}
		}

		private GameObject objectUnderMouse()
		{
			OBNORIXCam cam = OBNORIXCam.Instance;
			if (cam == null || cam.attachedCamera == null)
			{
				return null;
			}
			// OverlapPoint uses only x and y, so the z of the converted point has no effect on the
			// hit.
			Vector3 world = cam.attachedCamera.ScreenToWorldPoint(cam.mousePosition);
			Collider2D hit = Physics2D.OverlapPoint(world);
			return hit != null ? hit.gameObject : null;
		}

		private void send(GameObject target, MouseEventType type)
		{
			if (target == null)
			{
				return;
			}
			foreach (IMouseEventReceiver receiver in target.GetComponents<IMouseEventReceiver>())
			{
				if (((MonoBehaviour)receiver).enabled && target.activeInHierarchy)
				{
					receiver.dispatch(type);
				}
			}
		}
	}
}
