using UnityEngine;
using SelbeRio.Visual;

namespace SelbeRio.Events
{
	/// <summary>
	/// Sequence mouse event.
	/// </summary>
	public class SequenceMouseEvent : GenericMouseEvent<ObjectSequence>
	{}
}
