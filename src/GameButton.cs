/*
 * Loads the "Tutorials" scene on a click, but only while no other scene load is pending in the
 * Navigator.
 */
using UnityEngine;
using SelbeRio.Interface.Navigation;
using SelbeRio.Events;

public class GameButton : MonoBehaviour {

	public bool canClick = true;

	// Use this for initialization
	void Start () {
		gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += gameClick;
	}

	void gameClick(GameObject target, MouseEventType type){
		if ((type == MouseEventType.CLICK) && (canClick) && (Navigator.getInstance().sceneToLoad==string.Empty)){
			// The flag is never set back to true here, so further clicks do nothing after the
			// first load request.
			canClick = false;
			Navigator.getInstance().LoadLevel("Tutorials");
			return;
		}
	}

}
