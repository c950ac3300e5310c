/*
 * Runs a side-scrolling run. LateUpdate pushes the character right at a fixed speed, it jumps on
 * any mouse button or Space, and the camera follows at the horizontal gap measured in Start. The
 * public hitEgg stops the run, and putQ then shows three answer pictures from the group at
 * counter, one of them the spoken target. A right click resumes the run and advances counter, and
 * wrong clicks count as mistakes. Falling too low respawns at the last flag passed, and passing x
 * 264.4 plays a scripted finish before loading StarsView with the mistake count.
 */
using UnityEngine;
using DG.Tweening;
using SelbeRio.GameUtil;
using SelbeRio.Common;
using System.Collections.Generic;
using SelbeRio.Events;
using SelbeRio.Visual;
using SelbeRio.Sound;
using SelbeRio.Interface.Navigation;

public class JepuRuning : MonoBehaviour {
	public Animator jepu;
	public GameObject poofEffect;
	public GameObject goodEffect;
	public float jumpForce;
	public GameObject groundHolder;
	[ReadOnly]
	public float cameraOffset;
	[ReadOnly]
	public bool dead;
	[ReadOnly]
	public bool stopped;

	private Collider2D[] grounds;
	private Rigidbody2D body;
	/// <summary>
	/// Cleared by each jump and set again by backToWalk, so only one jump happens until the
	/// character lands on something.
	/// </summary>
	private bool canJump = true;

	public float speed=4f;

	public GameObject[] ansGr0 = new GameObject[3];
	public GameObject[] ansGr1 = new GameObject[3];
	public GameObject[] ansGr2 = new GameObject[3];
	public GameObject[] ansGr3 = new GameObject[3];
	public GameObject[] ansGr4 = new GameObject[3];
	public GameObject[] ansGr5 = new GameObject[3];

	/// <summary>
	/// The six answer groups in order, indexed by counter; group i belongs to eggs[i].
	/// </summary>
	private List<GameObject[]> allAnsGr = new List<GameObject[]>();
	public GameObject[] eggs = new GameObject[6];
	public GameObject[] flags = new GameObject[5];

	/// <summary>
	/// Wrong answers that were already clicked; they are ignored from then on, so each one costs
	/// only one mistake.
	/// </summary>
	private List<GameObject> clickedAlready = new List<GameObject>();

	private Randomizer corItemRand = new Randomizer(0, 13);
	private Randomizer eggColorRand = new Randomizer(0, 7);
	private bool canClick;
	private int corItemNr;
	/// <summary>
	/// Index of the current egg and answer group; it goes up by one per right answer.
	/// </summary>
	private int counter;
	private int badClicks;

	public GameObject soundReplay;
	public AudioClip[] goodS = new AudioClip[3];
	public AudioClip[] badS = new AudioClip[3];
	public AudioClip[] itemS = new AudioClip[14];

	public ScalingBar bar;

	private SoundManager sManager;
	public AudioClip bg;
	public AudioClip jumpFX;
	public AudioClip fallFX;
	public AudioClip hitFX;
	private SoundClip bgClip;
	private SoundClip jumpFXClip;
	private SoundClip fallFXClip;
	private SoundClip hitFXClip;

	private SoundClip[] goodSounds = new SoundClip[3];
	private SoundClip[] badSounds = new SoundClip[3];
	private SoundClip[] itemSounds = new SoundClip[14];

	void Start () {

		SoundManager.reset();
		sManager = SoundManager.getInstance();
		
		bgClip = sManager.addSound(bg, "BACKGROUND");
		jumpFXClip = sManager.addSound (jumpFX, "SFX");
		fallFXClip = sManager.addSound (fallFX, "SFX");
		hitFXClip = sManager.addSound (hitFX, "SFX");
		sManager.Play (bgClip).loop = true;

		for (int i = 0; i < itemS.Length; i++) {
			itemSounds[i] = sManager.addSound(itemS[i], "VOICE");
		}
		for (int i = 0; i < goodS.Length; i++) {
			goodSounds[i] = sManager.addSound(goodS[i], "VOICE");
		}
		for (int i = 0; i < badS.Length; i++) {
			badSounds[i] = sManager.addSound(badS[i], "VOICE");
		}

		soundReplay.AddComponent<MouseEventSystem> ().MouseEvent += replaySound;

		allAnsGr.Add (ansGr0);
		allAnsGr.Add (ansGr1);
		allAnsGr.Add (ansGr2);
		allAnsGr.Add (ansGr3);
		allAnsGr.Add (ansGr4);
		allAnsGr.Add (ansGr5);


		// Answer pictures start at zero scale and stay hidden until putQ grows them. eggs[i] is
		// read for each group, so eggs needs at least as many entries as allAnsGr.
		for (int i=0; i<allAnsGr.Count; i++) {
			for (int j=0; j<allAnsGr[i].Length; j++) {
				allAnsGr [i][j].transform.localScale = new Vector3 (0f, 0f, 0f);
				allAnsGr[i][j].AddComponent<MouseEventSystem>().MouseEvent += checkItem;
			}
			eggs [i].GetComponent<ObjectSequence> ().CurrentChildIndex =(uint)eggColorRand.getRandom ();

		}
		grounds = groundHolder.GetComponentsInChildren<Collider2D>();
		cameraOffset = Camera.main.transform.position.x - jepu.gameObject.transform.position.x;
		body = jepu.gameObject.GetComponent<Rigidbody2D>();
	}

	void replaySound(GameObject target, SelbeRio.Events.MouseEventType type) {
		if (type == SelbeRio.Events.MouseEventType.MOUSE_DOWN && canClick == true) {
			// A prompt that is still playing is not restarted, so repeated clicks do not stack it.
			if(curSound!=null && curSound.isPlaying) return;
			if(curSound!=null) curSound.Stop();
			curSound = sManager.Play(itemSounds[corItemNr]);
		}
	}
	
	void addJumpForce() {
		if (canJump == true) {
			body.AddForce (new Vector2 (0, jumpForce));
			Debug.Log("jump");
			jepu.Play ("jump_jepu");
			sManager.Play(jumpFXClip);
			canJump = false;
		}
	}
	/// <summary>
	/// JumpDetect calls this when the character hits anything whose name lacks jepu; after death it
	/// returns early so the fall animation stays.
	/// </summary>
	public void backToWalk(){
		if (dead == true) {
			return;
		}
		jepu.Play ("run_jepu");
		canJump = true;
	}
	/// <summary>
	/// True when the character's child PolygonCollider2D touches any collider found under
	/// groundHolder.
	/// </summary>
	private bool grounded(){
		foreach (Collider2D g in grounds) {
			if (jepu.gameObject.GetComponentInChildren<PolygonCollider2D>().IsTouching(g)==true) {
				return true;			
			}
		}
		return false;
	}
	public void hitSuni(GameObject curSuni){
		
		GameObject p = Instantiate(poofEffect);
		p.transform.position = curSuni.transform.position;
		sManager.Play(hitFXClip);
		Destroy (curSuni);
		Debug.Log ("not ok");
	}
	/// <summary>
	/// Freezes the character by making it kinematic and zeroing its velocity, then snaps it to
	/// jepuY at this egg's array index; for example, eggs[3] uses jepuY[3]. putQ follows half a
	/// second later.
	/// </summary>
	public void hitEgg(GameObject curEgg){
		stopped = true;
		jepu.Play ("idle_question_jepu");
		curEgg.GetComponent<BoxCollider2D> ().enabled = false;
		jepu.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
		int index = System.Array.IndexOf(eggs, curEgg);
		jepu.gameObject.transform.position = new Vector3 (jepu.gameObject.transform.position.x, jepuY[index], 0);
		body.velocity = Vector2.zero;
		currentEggStop = curEgg;
		Invoke ("putQ", 0.5f);

	}
	GameObject currentEggStop;
	/// <summary>
	/// Builds the question for group counter from the target plus two other items, shuffled so the
	/// right picture lands in a random slot; each picture scales up 0.05 s after the one before.
	/// </summary>
	void putQ(){
		jepu.Play ("idle_question_jepu");
		currentEggStop.GetComponent<BoxCollider2D> ().enabled = false;

		corItemNr = corItemRand.getRandom ();
		List<int> used = new List<int> ();
		used.Add (corItemNr);
		Randomizer rand = new Randomizer (0, 13);

		for (int i=0; i<2; i++) {
			int r = rand.getRandom();
			// Each extra item is redrawn until it differs from the target, so exactly one slot
			// holds corItemNr.
			while(r==corItemNr){
				r = rand.getRandom();
			}

			used.Add(r);
		}

		ArrayUtils.randomizeList<int> (ref used);
		for (int i=0; i<allAnsGr[counter].Length; i++) {
			allAnsGr[counter][i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)used [i];
			allAnsGr [counter] [i].transform.DOScale(new Vector3 (1, 1, 0), 0.05f).SetEase(Ease.Linear).SetDelay(0.05f * i);
		}
		for (int i=0; i<allAnsGr[counter].Length; i++) {
			if(allAnsGr[counter][i].GetComponent<ObjectSequence>().CurrentChildIndex==corItemNr){
				Debug.Log(allAnsGr[counter][i].gameObject.GetComponent<ObjectSequence>().CurrentChild.name);
			}
		}
		Invoke ("playSound", 0.5f);

	}
	AudibleSound curSound;
	/// <summary>
	/// Answers stay locked until the spoken item has finished; click then unlocks them.
	/// </summary>
	void playSound(){
		Invoke ("click", sManager.Play (itemSounds[corItemNr]).Sound.Length);
	}



	void click(){
		canClick = true;
	}
	void checkItem(GameObject target, SelbeRio.Events.MouseEventType type){
		if (type == SelbeRio.Events.MouseEventType.MOUSE_DOWN && canClick == true && !clickedAlready.Contains(target)) {

			// Index into goodSounds or badSounds for the voice line played below.
			Randomizer soundRandom = new Randomizer(0, 2);
			int idx = soundRandom.getRandom();

				if (target.GetComponent<ObjectSequence> ().CurrentChildIndex == corItemNr) {
					Debug.Log ("ok");

					sManager.Play(goodSounds[idx]);
					GameObject goodEffectInst = Instantiate(goodEffect);
					goodEffectInst.transform.position = eggs[counter].transform.position;

					// Hides the egg and its answer group; continueTravel resumes the run one
					// second later.
					eggs[counter].transform.DOScale(new Vector3 (0, 0, 0), 0.05f).SetEase(Ease.Linear);
					for (int i=0; i<allAnsGr[counter].Length; i++) {
							allAnsGr [counter] [i].transform.DOScale(new Vector3 (0, 0, 0), 0.05f).SetEase(Ease.Linear).SetDelay(0.05f * i);
					}
					jepu.Play ("idle_question_jepu");
					Invoke ("continueTravel", 1);
					// Further answers stay locked until putQ and playSound run for the next egg.
					canClick = false;

					counter++;

				} else {
					Debug.Log ("not ok");
					clickedAlready.Add(target);
					badClicks++;
					jepu.Play("bad_question_jepu");
					sManager.Play(badSounds[idx]);

				}
		}

	}
	/// <summary>
	/// Undoes hitEgg's stop by restoring physics and clearing stopped, so LateUpdate drives the
	/// speed again.
	/// </summary>
	void continueTravel(){
		stopped = false;
		jepu.Play ("run_jepu");
		jepu.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (dead == true) {
			return;	
		}
		if (stopped == false) {
			if (Input.GetMouseButtonDown (0)
				|| Input.GetMouseButtonDown (1)
				|| Input.GetMouseButtonDown (2)
			    || Input.GetKeyDown (KeyCode.Space)) {
				addJumpForce ();
			}
		}

		// Progress is x over the finish x of 264.4, so at x 132.2 the bar shows 50.
		bar.precentage = body.transform.position.x/264.4f*100;
		Camera.main.transform.position = 
			new Vector3 (jepu.gameObject.transform.position.x+cameraOffset, 
			             Camera.main.transform.position.y, 
			             Camera.main.transform.position.z);

		// Setting dead makes Update return early, so the fall fires once until replayFromBegining
		// clears it.
		if (body.transform.position.y < -3.4f) {
			jepu.Play("fall_jepu");
			sManager.Play(fallFXClip);
			dead = true;
			Invoke("replayFromBegining", 0.5f);
		}
		if(body.transform.position.x>264.4f){
			dead = true;
			stopped = true;
			finalRun();
		}
	}
	/// <summary>
	/// Snaps to jepuY[5] and tweens to x 276 over 2.3 seconds; endGameGood runs 0.05 s after the
	/// tween ends.
	/// </summary>
	void finalRun(){
		body.transform.position = new Vector3(body.transform.position.x, jepuY[5], 0);
		jepu.Play ("run_jepu");
		body.transform.DOMove (new Vector3(276f, body.transform.position.y, 0), 2.3f).SetEase(Ease.Linear);
		Invoke ("endGameGood", 2.35f);
	}
	void endGameGood(){
		Debug.Log ("GOOD END");
		StarCounter.setAnswers (17, badClicks);
		Navigator.getInstance().LoadLevel("StarsView");
		jepu.Play("idle_question_jepu");
	}
	/// <summary>
	/// Finds the flag segment that holds the character's x and respawns at that flag's x and height
	/// -3.17. Past the last flag, any greater x counts; for example, an x between flags[1] and
	/// flags[2] restarts at flags[1].
	/// </summary>
	void replayFromBegining(){
		Debug.Log ("restart");
		for (int i=0; i<flags.Length; i++) {
			if (i + 1 < flags.Length) {
				if (jepu.gameObject.transform.position.x > flags [i].transform.position.x
				    && jepu.gameObject.transform.position.x < flags [i + 1].transform.position.x) {
					jepu.transform.position = new Vector3 (flags [i].transform.position.x, -3.17f, 0);
					dead = false;
					canJump = true;
					continueTravel ();
					// Only the first fall in each flag segment adds a mistake.
					if (!alreadyFallen.Contains (flags [i])) {
						alreadyFallen.Add (flags [i]);
						badClicks ++;
					}
				}
			} else {
				if (jepu.gameObject.transform.position.x > flags [4].transform.position.x) {
					jepu.transform.position = new Vector3 (flags [4].transform.position.x, -3.17f, 0);
					dead = false;
					canJump = true;
					continueTravel ();
					if (!alreadyFallen.Contains (flags [i])) {
						alreadyFallen.Add (flags [i]);
						badClicks ++;
					}
				}
			}
		}

	}
	List<GameObject> alreadyFallen = new List<GameObject>();
	/// <summary>
	/// Heights used when stopping at egg index i, and index 5 is also used for the finish run.
	/// </summary>
	private float[] jepuY = new float[]{-0.8821608f, -0.8821602f, -0.8821602f, -3.208706f, 0.4078398f, -3.208706f};

	/// <summary>
	/// Each frame while running, this replaces horizontal velocity with speed, keeps the vertical
	/// velocity from physics, and clamps rotation to between -25 and 25 degrees.
	/// </summary>
	void LateUpdate(){
		if (dead == true) {
			return;	
		}
		if (stopped == false) {
			body.velocity = new Vector2 (speed, body.velocity.y);
				body.rotation = Mathf.Clamp (body.rotation, -25, 25);
		}
	}


}
