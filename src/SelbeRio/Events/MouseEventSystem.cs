using UnityEngine;

namespace SelbeRio.Events
{
	/// <summary>
	/// Mouse events whose target is the GameObject itself.
	/// </summary>
	public class MouseEventSystem : GenericMouseEvent<GameObject>
	{}
}
