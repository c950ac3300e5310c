using UnityEngine;

namespace SelbeRio.Events
{
	/// <summary>
	/// Raises TriggerEntered when a collider enters this object's trigger.
	/// </summary>
	public class ColliderEventSystem : MonoBehaviour
	{
		public delegate void TriggerDelegate(ColliderEventSystem trigger, Collider2D other);
		public event TriggerDelegate TriggerEntered;

		void OnTriggerEnter2D(Collider2D other)
		{
			if (TriggerEntered != null)
			{
				TriggerEntered(this, other);
			}
		}
	}
}
