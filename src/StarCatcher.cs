/*
 * Runs a game in which a voice names a shape, the player picks it from three choices, and then
 * plays levels where that shape catches stars. shapeChooser picks the target shape, applies it to
 * every main character and shuffles the choices. Clicks are enabled once the voice clip ends. A
 * correct pick fades into nextLevel, which instantiates a copy of lvls[currentLevel]. starHit
 * advances the level and returns to shape choice after levels 3 and 6. After level 8 it reports
 * the wrong picks and loads "StarsView".
 */
using UnityEngine;
using SelbeRio.Sound;
using SelbeRio.GameUtil;
using SelbeRio.Visual;
using SelbeRio.Events;
using System.Collections.Generic;
using SelbeRio.Interface.Navigation;
using DG.Tweening;

public class StarCatcher : MonoBehaviour 
{
	public GameObject chooseShapeLvl;

	public GameObject reloadBtn;
	public GameObject effect;
	public GameObject[] lvls = new GameObject[8];

	public SpriteRenderer screenFader;

	public GameObject[] mainCharacter = new GameObject[8];
	
	public GameObject[] shapesToChoose = new GameObject[3];

	Randomizer shapeRand = new Randomizer(0,2);

	public GameObject[] stars = new GameObject[8];
	public GameObject soundReplayBtn;

	public int currentLevel = 0;

	/// <summary>
	/// Holds the wrong choices of the current round, so each counts once in badClicks; shapeChooser
	/// resets it.
	/// </summary>
	List<GameObject> clickedAlreay = new List<GameObject>();

	public AudioClip[] shapesS = new AudioClip[3];
	public AudioClip[] goodS = new AudioClip[3];
	public AudioClip[] badS = new AudioClip[3];
	
	public AudioClip bg;
	public AudioClip goodFX;

	SoundClip[] shapesSound = new SoundClip[3];

	SoundClip[] goodSounds = new SoundClip[3];

	SoundClip[] badSounds = new SoundClip[3];

	public bool canClick = false;

	int shapeNr;

	GameObject curLvl;

	SoundManager sManager;

	SoundClip goodFXClip;

	SoundClip bgClip;

	AudibleSound curSound;

	int badClicks;

	void Start () 
	{
		SoundManager.reset();

		sManager = SoundManager.getInstance();

		bgClip = sManager.addSound(bg,"BACKGROUND");

		goodFXClip = sManager.addSound(goodFX, "SFX");

		sManager.getLayerByName("BACKGROUND").Volume = 0.126f;

		sManager.Play(bgClip).loop = true;

		for(int i = 0; i < shapesS.Length;i++)
		{
			shapesSound[i] = sManager.addSound(shapesS[i],"VOICE");
		}

		// The loop runs a fixed 3 times, so goodS and badS need at least three clips.
		for(int i = 0; i < 3;i++)
		{
			goodSounds[i] = sManager.addSound(goodS[i],"VOICE");
			badSounds[i] = sManager.addSound(badS[i],"VOICE");

		}

		for(int i = 0;i < shapesToChoose.Length;i++)
		{
			shapesToChoose[i].AddComponent<MouseEventSystem>().MouseEvent += checkShape;
		}

		reloadBtn.AddComponent<MouseEventSystem>().MouseEvent += reloadLevel;

		soundReplayBtn.AddComponent<MouseEventSystem>().MouseEvent += replaySound; 

		reloadBtn.SetActive(false);
		shapeChooser();	
	}

	void reloadLevel(GameObject target,SelbeRio.Events.MouseEventType type)
	{
		if(type == SelbeRio.Events.MouseEventType.DOWN)
		{
			if(canClick)
			{
				if(curLvl != null)
					Destroy(curLvl);
				
				// The template stays inactive, and a fresh copy replaces the running one, so a
				// reload restarts the level from its template state.
				lvls[currentLevel].SetActive(false);

			
				
				curLvl = Instantiate(lvls[currentLevel]);
				
				curLvl.transform.position = new Vector3(0,0,0);
				
				curLvl.SetActive(true);
			}	
		}
	}

	void shapeChooser()
	{
		if(curLvl != null)
			Destroy(curLvl);

		for(int i = 0; i < lvls.Length;i++)
		{
			lvls[i].SetActive(false);
		}

		// A new round forgets earlier wrong choices.
		clickedAlreay = new List<GameObject>();

		chooseShapeLvl.SetActive(true);

		List<int> shapes = new List<int>();

		shapeNr = shapeRand.getRandom();


		for(int i = 0; i < mainCharacter.Length;i++)
		{
			if(mainCharacter[i] != null)
				mainCharacter[i].GetComponent<ObjectSequence>().setCurrentChildIndex(shapeNr);
		}

		shapes.Add(shapeNr);

		Randomizer r = new Randomizer(0,2);

		// Each alternate is redrawn until it differs from the target, but the two alternates are
		// not compared with each other.
		for(int i = 0; i < 2;i++)
		{
			int otherShapeNr = r.getRandom();

			while(otherShapeNr == shapeNr)
				otherShapeNr = r.getRandom();

			shapes.Add(otherShapeNr);	
		}

		// Shuffling varies where the correct shape appears; shapesToChoose must not hold more than
		// these three entries.
		ArrayUtils.randomizeList(ref shapes);


		for(int i = 0; i < shapesToChoose.Length;i++)
		{
			shapesToChoose[i].GetComponent<ObjectSequence>().setCurrentChildIndex(shapes[i]);
		}

		canClick = false;
		// Clicks stay blocked for the length of the voice prompt, then click re-enables them by
		// name through Invoke.
		Invoke("click",sManager.Play(shapesSound[shapeNr]).Sound.Length);
	}

	void replaySound(GameObject target,SelbeRio.Events.MouseEventType type)
	{
		if(type == SelbeRio.Events.MouseEventType.DOWN)
		{
			if(canClick)
			{
				// Only replays are stored in curSound, so a replay stops an earlier replay but not
				// the first prompt.
				if(curSound != null)
				{
					curSound.Stop();
				}
				curSound = sManager.Play(shapesSound[shapeNr]);
			}
		}
	}

	void click()
	{
		canClick = true;
	}

	void checkShape(GameObject target,SelbeRio.Events.MouseEventType type)
	{
		if(type == SelbeRio.Events.MouseEventType.DOWN)
		{
			// Choices already rejected this round are ignored.
			if(canClick && clickedAlreay.Contains(target) == false)
			{
				Randomizer sR = new Randomizer(0,2);

				// nr picks one of the three praise or retry clips at random.
				int nr = sR.getRandom();

				if(target.GetComponent<ObjectSequence>().CurrentChildIndex == shapeNr)
				{
					Debug.Log("ok");
					canClick = false;
					sManager.Play(goodSounds[nr]);

					// The fade to black lasts 0.8 seconds and swaps the level while the screen is
					// covered; the fade back starts after 0.9 seconds.
					screenFader.DOFade(1,0.8f).OnComplete(nextLevel);
					screenFader.DOFade(0,0.8f).SetDelay(0.9f);
				}
				else
				{
					badClicks++;
				
					Debug.Log("not ok");

					clickedAlreay.Add(target);

					sManager.Play(badSounds[nr]);
					
				}
			}

		}
	}

	void nextLevel()
	{
		chooseShapeLvl.SetActive(false);

		for(int i = 0; i < lvls.Length;i++)
		{
			lvls[i].SetActive(false);
		}
		
		if(curLvl != null)
		{
			Destroy(curLvl);
		}
		
		// currentLevel carries across rounds, so after shape choice play resumes at the next
		// uncollected level.
		curLvl = Instantiate(lvls[currentLevel]);
		
		curLvl.transform.position = new Vector3(0,0,0);
		
		curLvl.SetActive(true);

		reloadBtn.SetActive(true);
		canClick = true;
	}

	/// <summary>
	/// Called by StarCollider. The marker for the current level switches to child 1 before the
	/// index advances.
	/// </summary>
	public void starHit(GameObject other)
	{
		sManager.Play(goodFXClip);

		other.SetActive(false);

		GameObject ef = Instantiate(effect);

		ef.transform.position = stars[currentLevel].transform.position;

		stars[currentLevel].GetComponent<ObjectSequence>().setCurrentChildIndex(1);

		currentLevel++;

		// After the eighth star, neither fade branch below runs, because 8 is neither 3 nor 6 and
		// is not below 8.
		if(currentLevel == 8)
		{
			Debug.Log("end game good");
			canClick = false;

			StarCounter.setAnswers(6,badClicks);
			
			Navigator.getInstance().LoadLevel("StarsView");
		}

		// For example, after the third star currentLevel is 3, so the player picks a shape again
		// before level 4.
		if(currentLevel == 3 || currentLevel == 6)
		{
			reloadBtn.SetActive(false);
			screenFader.DOFade(1,0.8f).OnComplete(shapeChooser);
			screenFader.DOFade(0,0.8f).SetDelay(0.9f);
		}
		else if(currentLevel < 8)
		{
			reloadBtn.SetActive(false);
			screenFader.DOFade(1,0.8f).OnComplete(nextLevel);
			screenFader.DOFade(0,0.8f).SetDelay(0.9f);
		}
	}


	void Update () 
	{
	
	}
}
