/*
 * Moves the object back and forth between where it starts and endPoint, forever. It flips the x
 * scale to face the direction of travel.
 */
using UnityEngine;
using DG.Tweening;

public class Shark : MonoBehaviour
{
    const float anim_speed = 4;

    public Vector3 startPoint;
    public Vector3 endPoint;

    public bool atEnd = false;

    public float animSpeed = anim_speed;

	

	// Use this for initialization
	void Start ()
    {
        // The start point is whatever position the object has when Start runs.
        startPoint = transform.position;
        doAnim();
	}

    /// <summary>
    /// Each move's completion calls doAnim again. atEnd picks the next direction. animSpeed is the
    /// duration of one leg, so a larger value moves it more slowly.
    /// </summary>
    public void doAnim()
    {
        if (!atEnd)
        {
            transform.localScale = new Vector3(1,1,1);
            transform.DOMove(endPoint, animSpeed).SetEase(Ease.Linear).OnComplete(doAnim);
            atEnd = true;
        }
        else
        {
            atEnd = false;
            transform.localScale = new Vector3(-1, 1, 1);
            transform.DOMove(startPoint, animSpeed).SetEase(Ease.Linear).OnComplete(doAnim);
        }
    }
}
