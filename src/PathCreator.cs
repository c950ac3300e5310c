/*
 * Turns a start transform, a list of intermediate transforms and an end transform into waypoints
 * and a preview line. Because the class also runs in edit mode, Update redraws the LineRenderer
 * whenever genPath is set. It samples a zero-length DOTween path into 301 points. getRealPath also
 * moves this object to the start point, and getEditorPath depends on that, because DOPath begins
 * from the transform's current position.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

[ExecuteInEditMode]
public class PathCreator : MonoBehaviour
{
	public Transform startObject;
	public Transform[] IntermediateObject;
	public Transform endObject;

	public LineRenderer pathRenderer;

	public bool genPath;



	public void Awake()
	{
		// In play mode the line starts hidden and redraws only while genPath is set by dragging;
		// the editor keeps the serialized value.
		if(Application.isPlaying)
		{
			genPath = false;
		}
	}


	public void Update()
	{
		if(genPath)
		{
			if(startObject != null && endObject != null)
	        {
	            Vector3[] path = getEditorPath();
	            if(path != null)
	            {
	                pathRenderer.SetVertexCount(path.Length);
	                pathRenderer.SetPositions(path);
	            }
	        }
		}
	}

	public void setGrayscale()
	{
		foreach(Transform t in IntermediateObject)
		{
			t.gameObject.AddComponent<_2dxFX_GrayScale>();
		}
	}

	private Vector3[] getEditorPath()
    {
		// This uses the same path type and mode as the animal's run. ForceInit builds the path
		// while paused, so PathGetPoint can sample it without playing.
		Tweener pathTween = transform.DOPath(getRealPath(), 0f, PathType.CatmullRom, PathMode.TopDown2D,20).Pause();

		pathTween.ForceInit();

        List<Vector3> points = new List<Vector3>();
        float packetNumber = 300;

        for (int i = 0; i <= packetNumber; i++)
        {
            // This reduces to i / 300; for example i = 150 gives 0.5. The inclusive loop covers 0
            // through 1 in 301 samples.
            float number = (i * 100.0f / packetNumber) / 100;
            Vector3 v = pathTween.PathGetPoint(number);
            v.z = -1;
            points.Add(v);
        }
        // The tween is removed without firing completion, because it exists only for sampling.
        pathTween.Kill(false);
        return points.ToArray();
    }

	public Vector3[] getRealPath()
	{
		List<Vector3> allPoints = new List<Vector3>();

		// The start point is left out of the list because tweens begin from the transform position
		// set here.
		gameObject.transform.position = startObject.transform.position;

		foreach(Transform t in IntermediateObject)
		{
			allPoints.Add(t.position);	
		}

		allPoints.Add(endObject.position);

		return allPoints.ToArray();
	}
}
