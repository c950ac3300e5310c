/*
 * Raises events with a GameObject, a string or the helper itself as the argument. Callers invoke
 * the dispatch methods, and each one does nothing when it has no subscribers.
 */
using UnityEngine;

namespace SelbeRio.Visual
{
	/// <summary>
	/// Dispatches tween callbacks as events.
	/// </summary>
	public class TweenCallbackHelper : MonoBehaviour
	{
		public delegate void TweenCallbackDelegate<T>(T argumeny);

		public event TweenCallbackDelegate<GameObject> TweenEventGameObject;
		public event TweenCallbackDelegate<string> TweenEventString;
		public event TweenCallbackDelegate<TweenCallbackHelper> TweenEventTarget;

		public void dispatchWithGameObject(GameObject target){
			if (TweenEventGameObject == null)
				return;

			// A null target falls back to this helper's own GameObject.
			if (target != null) {
				TweenEventGameObject(target);
			} else {
				TweenEventGameObject(gameObject);
			}
		}

		public void dispatchWithString(string target){
			if (TweenEventString != null) {
				TweenEventString(target);
			}
		}

		public void dispatchWithCurrent(){
			if (TweenEventTarget != null) {
				TweenEventTarget(this);
			}
		}
	}
}
