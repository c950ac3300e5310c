using UnityEngine;

public class JumpDetect : MonoBehaviour {
	public JepuRuning reference;
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Any collision not involving an object named with "jepu" counts as landing and re-enables
	/// jumping.
	/// </summary>
	void OnCollisionEnter2D(Collision2D other){
		if (!other.gameObject.name.Contains ("jepu")) {
			reference.backToWalk ();
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
