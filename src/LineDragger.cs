/*
 * Lets the player drag path points with the mouse, then moves the animal along a Catmull-Rom path
 * through them, deactivating whatever it touches unless that object is listed as an obstacle.
 * Start hooks a mouse-down handler on each intermediate point of the PathCreator and a trigger
 * handler on the animal. Dragging switches creator.genPath on so the preview line follows the
 * pointer. Play builds the tween once and afterwards only resumes it. LevelDone reports true at
 * the end of the path only if no starfish is still active, and false after an obstacle hit once
 * its particle effect finishes.
 */
using UnityEngine;
using SelbeRio.Visual;
using SelbeRio.Events;
using SelbeRio.Common;
using DG.Tweening;
using SelbeRio.Sound;
using UnityEngine.Events;

public class LineDragger : MonoBehaviour
{
    public ObjectSequence animal = null;
	public PathCreator creator = null;
    public GameObject[] starfish = null;
    public GameObject[] obstacles = null;
    public ParticleSystemCleaner badEffectprefab = null;

    [ReadOnly]
    public GameObject dragTarget = null;
	/// <summary>
	/// Null means no run exists yet or the last one completed; dragableMouseDown checks this, so
	/// points cannot be moved while a run is playing or paused.
	/// </summary>
	private Tweener pathTween = null;

    public AudioClip goodFX;
    public AudioClip badFX;

    public FishiesLevelManager gameManager;

    public event UnityAction<bool> LevelDone;

    //  INITIALIZERS  ---------------------
    void Start()
    {
        // The trigger component is added at runtime, so the animal needs a 2D collider set up for
        // trigger contacts for animalCollision to fire.
        animal.gameObject.AddComponent<ColliderEventSystem>().TriggerEntered += animalCollision;

		foreach(Transform t in creator.IntermediateObject)
		{
			t.gameObject.AddComponent<MouseEventSystem>().MouseEvent += dragableMouseDown;
		}
    }

    //  COLLIDER EVENT SYSTEM  --------------
    void animalCollision(ColliderEventSystem trigger, Collider2D other)
    {
        // A null or empty obstacles array makes every contact a collection: the touched object is
        // deactivated and the good sound plays.
        if (obstacles == null)
        {
            other.gameObject.SetActive(false);
            Debug.Log("Collected starfish");
            gameManager.sManager.Play(gameManager.goodFXLineDraggerClip);
        }
        else
        {
            if (obstacles.Length == 0)
            {
                other.gameObject.SetActive(false);
                Debug.Log("Collected starfish");
                gameManager.sManager.Play(gameManager.goodFXLineDraggerClip);
            }
            else
            {
                // IndexOf compares references, so only the exact objects placed in obstacles count
                // as hits.
                if (System.Array.IndexOf(obstacles, other.gameObject) == -1)
                {
                    other.gameObject.SetActive(false);
                    Debug.Log("Collected starfish");
                    gameManager.sManager.Play(gameManager.goodFXLineDraggerClip);
                }
                else
                {
                    Debug.Log("Hit obstacle");
                    gameManager.sManager.Play(gameManager.badFXLineDraggerClip);
                    // The tween is paused, not killed, so doneTween never runs and pathTween stays
                    // non-null; the level ends only through badEffectDone, and Play returns early
                    // because the animal is inactive.
                    animal.gameObject.SetActive(false);
                    pathTween.Pause();
                    ParticleSystemCleaner clear = Instantiate(badEffectprefab.gameObject, animal.transform.position, default(Quaternion)).GetComponent<ParticleSystemCleaner>();
                    clear.ParticleSystemDone += badEffectDone;
                }
            }
        }
    }

    void badEffectDone(ParticleSystemEvent target)
    {
        if (LevelDone != null)
        {
            LevelDone(false);
        }
    }

    /// <summary>
    /// Only mouse-down events start a drag; the pressed point becomes dragTarget and Update moves
    /// it every frame.
    /// </summary>
    void dragableMouseDown(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN)
        {
			if(pathTween == null)
			{
	            creator.genPath = true;
	            dragTarget = target;
			}
        }
    }

    //  UPDATER  ------------------------
    void Update()
    {
        if (dragTarget != null )
        {
            Vector3 mousePoint = OBNORIXCam.Instance.attachedCamera.ScreenToWorldPoint(OBNORIXCam.Instance.mousePosition);
            // Screen-to-world conversion keeps the camera's depth, so z is zeroed to keep the
            // point on the 2D plane.
            mousePoint.z = 0;
            dragTarget.transform.position = mousePoint;
        }

        // Releasing any of the three mouse buttons ends the drag.
        if ((Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1) || Input.GetMouseButtonUp(2)))
        {  
            dragTarget = null;

            // The creator is updated once more while genPath is still true, so the line is redrawn
            // at the final point positions before redrawing stops.
            creator.Update();

			creator.genPath = false;
		}

    }

    //--------------------PATH TWEENER------------------------
    public void Play()
    {
        if (!animal.gameObject.activeSelf)
        {
            return;
        }
        if (pathTween == null)
        {
            // Grayscale marks the points only when a new run is built.
            creator.setGrayscale();
            animal.transform.position = creator.startObject.position;
			// Waypoints exclude the start object, so the animal is first snapped there; the run
			// lasts 8 seconds, faces slightly ahead along the path and calls doneTween on
			// completion.
			pathTween = animal.transform.DOPath(creator.getRealPath(), 8f, PathType.CatmullRom, PathMode.TopDown2D,31).SetLookAt(0.1f).SetEase(Ease.Linear).OnComplete(doneTween);

        }
        else
            pathTween.Play();

        // The active child of the animal sequence must carry an Animator with a "swim" state.
        animal.CurrentChild.GetComponent<Animator>().Play("swim");

    }

    public void Pause()
    {
        if (!animal.gameObject.activeSelf)
        {
            return;
        }
        animal.CurrentChild.GetComponent<Animator>().Play("idle");
        // pathTween is null before Play and again after doneTween.
        if (pathTween != null)
            pathTween.Pause();
    }

    void doneTween()
    {
        // Clearing the tween lets the next Play rebuild it from the current point positions and
        // allows dragging again.
        pathTween = null;

        bool allCollected = true;
        // Any starfish left active makes the result false; an empty array yields true.
        foreach (GameObject go in starfish)
            if (go.activeSelf)
                allCollected = false;

        if (LevelDone != null)
        {
            LevelDone(allCollected);
        }
    }
}
