/*
 * On a mouse click on this object, dispatches a navigation start event that targets CAPITOL with
 * an empty string. The handler is subscribed in Start, and other mouse event types are ignored.
 */
using UnityEngine;
using SelbeRio.Events;
using SelbeRio.Interface.Navigation;
using SelbeRio.Interface.Events;
using SelbeRio.Interface;

public class GameCloseButtonGerman : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += handleCloseGame;
	}

	// Update is called once per frame
	void Update () {
	
	}

	void handleCloseGame(GameObject target, MouseEventType type){
		if (type == MouseEventType.CLICK){
			// The empty string is the third argument, passed next to the CAPITOL target type.
			NavigationEventSystem.getInstance().dispatchNavivigationStartEvent(
				new NavigationEventParams(
					NavigationEventParams.EventType.START, 
					NavigationEventParams.NavigationTargetType.CAPITOL,
					string.Empty
				)
			);
			return;
		}
	}

}
