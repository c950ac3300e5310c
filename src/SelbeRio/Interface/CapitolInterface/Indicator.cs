using UnityEngine;

namespace SelbeRio.Interface.CapitolInterface
{
	/// <summary>
	/// Shows an element's state on the chapter screen.
	/// </summary>
	public abstract class Indicator : MonoBehaviour
	{
		public abstract void UpdateIndicator(Element interfaceElement);
	}
}
