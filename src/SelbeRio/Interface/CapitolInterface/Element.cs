using UnityEngine;

namespace SelbeRio.Interface.CapitolInterface
{
	/// <summary>
	/// An element placed on the chapter screen; at Start its indicator is updated for it.
	/// </summary>
	public class Element : MonoBehaviour, IElement
	{
		public CapElementType type;
		public int index;
		public Indicator indicator;

		CapElementType IElement.type { get { return type; } }
		int IElement.index { get { return index; } }

		void Start()
		{
			if (indicator != null)
			{
				indicator.UpdateIndicator(this);
			}
		}
	}
}
