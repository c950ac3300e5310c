using UnityEngine;

public class StarCollider : MonoBehaviour 
{
	public StarCatcher mainReference;

	// Use this for initialization
	void Start () 
	{
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// Only the three shape kinds collect stars. The star hides itself first, so the trigger
		// cannot fire twice.
		if(other.gameObject.name.Contains("Circles") || other.gameObject.name.Contains("Squares") || other.gameObject.name.Contains("Triangles"))
		{
			gameObject.SetActive(false);

			GameObject.Find("SCRIPT").GetComponent<StarCatcher>().starHit(other.gameObject);
		}
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
