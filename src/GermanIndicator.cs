/*
 * Whichever element it is given, the update turns the assigned indicator object on.
 */
using UnityEngine;
using SelbeRio.Interface;
using SelbeRio.Interface.CapitolInterface;

public class GermanIndicator : Indicator {

	public GameObject indicator;

	public override void UpdateIndicator(Element interfaceElement)
	{
		indicator.SetActive(true);
	}
}
