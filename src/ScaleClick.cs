/*
 * Shrinks an object by 0.05 in x and y on each mouse-down while StarCatcher allows clicks. It
 * stops shrinking once x is no longer above 0.12.
 */
using UnityEngine;
using SelbeRio.Events;
using DG.Tweening;

public class ScaleClick : MonoBehaviour 
{
	void Start () 
	{
		// Objects whose names contain these words listen to their own clicks; any other object
		// listens through its parent.
		if(gameObject.name.Contains("shape") || gameObject.name.Contains("Circles") || gameObject.name.Contains("Squares") || gameObject.name.Contains("Triangles"))
		{
			gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += scaleDown;
		}
		else
		{
			gameObject.transform.parent.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += scaleDown;
		}
	}

	void scaleDown(GameObject target,SelbeRio.Events.MouseEventType type)
	{
		if(type == SelbeRio.Events.MouseEventType.DOWN)
		{
			// The controller is looked up by the "SCRIPT" object name on every click.
			if(GameObject.Find("SCRIPT").GetComponent<StarCatcher>().canClick)
			{
				if(gameObject.transform.localScale.x > 0.12f)
				{
					// For example, scale 0.2 becomes 0.15 over 0.1 seconds; z scale is set to 0.
					gameObject.transform.DOScale(new Vector3(gameObject.transform.localScale.x- 0.05f,gameObject.transform.localScale.y-0.05f,0), 0.1f).SetEase(Ease.Linear);
				}
			}
		}
	}

	void Update () 
	{

	}
}
