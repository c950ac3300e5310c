/*
 * Steps through the types array, switching between the one reused BooringLevel and instantiated
 * LineDragger prefabs. Once levelIndex passes the end of types, it loads the StarsView scene.
 * Start registers every sound with the SoundManager, binds the play, stop and restart buttons,
 * subscribes to BooringLevel.CardClick and then renders the first level. Results from both kinds
 * of level feed levelIndex and the shared badClicks count. The public SoundClip fields are what
 * BooringLevel plays as its feedback. Each fun level's animal is set from booringLevel's last
 * target draw, so it shows the face the card round last asked for.
 */
using UnityEngine;
using SelbeRio.Events;
using SelbeRio.Interface.Navigation;
using System.Collections.Generic;
using SelbeRio.Sound;

public class FishiesLevelManager : MonoBehaviour
{
    public enum LevelType
    {
        BOORING,
        FUN
    }
    public LineDragger[] levels;

    public GameObject playButton;
    public GameObject restartButton;
    public GameObject stopButton;
    public AudioClip[] animalS = new AudioClip[4];

    public BooringLevel booringLevel;

    public int funLevelIndex = 0;
    public int levelIndex = 0;

    [ReadOnly]
    public GameObject currentLevel;
    public AudioClip bg;
	public AudioClip goodFX;
	public AudioClip badFX;

	public AudioClip goodFXBooringLevel;
	public AudioClip badFXBooringLevel;

	public AudioClip goodFXLineDragger;
	public AudioClip badFXLineDragger;

    public LevelType[] types;
    /// <summary>
    /// Only valid while levelIndex &lt; types.Length; every caller here checks that bound first.
    /// </summary>
    public LevelType currentLevelType
    {
        get
        {
            return types[levelIndex];
        }
    }

    /// <summary>
    /// The LineDragger copy on screen; replaced each time renderLevel builds a FUN level.
    /// </summary>
    private LineDragger currentFunLevel;
    private SoundClip[] animalSounds = new SoundClip[4];
    public SoundManager sManager;
    private SoundClip bgClip;
    [HideInInspector]
	public SoundClip goodFXClip;
    [HideInInspector]
	public SoundClip badFXClip;
    [HideInInspector]
	public SoundClip goodFXBooringLevelClip;
    [HideInInspector]
	public SoundClip badFXBooringLevelClip;
    [HideInInspector]
	public SoundClip goodFXLineDraggerClip;
    [HideInInspector]
	public SoundClip badFXLineDraggerClip;

	/// <summary>
	/// Counts each false CardClick and the first failure of each fun level index; handed to
	/// StarCounter when the game ends.
	/// </summary>
	private int badClicks = 0;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
		goodFXClip = sManager.addSound(goodFX, "SFX");
		badFXClip = sManager.addSound(badFX, "SFX");
		goodFXBooringLevelClip = sManager.addSound(goodFXBooringLevel, "SFX");
		badFXBooringLevelClip = sManager.addSound(badFXBooringLevel, "SFX");
		goodFXLineDraggerClip = sManager.addSound(goodFXLineDragger, "SFX");
		badFXLineDraggerClip = sManager.addSound(badFXLineDragger, "SFX");
        sManager.getLayerByName("BACKGROUND").Volume = 0.126f;
        sManager.Play(bgClip).loop = true;

        for (int i = 0; i < animalS.Length; i++)
        {
            animalSounds[i] = sManager.addSound(animalS[i], "VOICE");
        }

        playButton.AddComponent<MouseEventSystem>().MouseEvent += playButonClick;
        restartButton.AddComponent<MouseEventSystem>().MouseEvent += restartButtonClick;
        stopButton.AddComponent<MouseEventSystem>().MouseEvent += stopButtonClick;

        // Subscribed before renderLevel activates the card round, since BooringLevel ignores
        // clicks while CardClick has no handler.
        booringLevel.CardClick += BooringLevel_CardClick;

        renderLevel();
    }

    void renderLevel()
    {
        if (currentLevel != null)
        {
			// The BooringLevel object is reused and only hidden, while fun levels are instantiated
			// copies and are destroyed.
			if(currentLevel.GetComponent<BooringLevel>()!=null) currentLevel.SetActive(false);
			else Destroy(currentLevel);
        }

        if (levelIndex < types.Length)
        {
            if (currentLevelType == LevelType.BOORING)
            {
                currentLevel = booringLevel.gameObject;
            }
            else
            {
                // A fresh copy of the prefab at funLevelIndex is made each time, including on
                // restart; funLevelIndex only advances on a good finish.
                currentFunLevel = Instantiate<LineDragger>(levels[funLevelIndex]);
                currentFunLevel.LevelDone += funLevelDone;
                currentLevel = currentFunLevel.gameObject;
                // Shows the same face that the card round's last draw asked for, e.g. a draw of 2
                // sets child index 1.
                currentFunLevel.animal.setCurrentChildIndex(booringLevel.cardRandom.randomRule.getLastBlock() - 1);
                // Play is shown and stop hidden, so the player starts each fun level with the play
                // button.
                playButton.SetActive(true);
                stopButton.SetActive(false);
            }
            currentLevel.SetActive(true);
        }
        else
        {
           Debug.Log("End game!");
			StarCounter.setAnswers (20, badClicks);
            Navigator.getInstance().LoadLevel("StarsView");
            // Keeps the restart button from rebuilding anything after the game has ended.
            canClick = false;
        }
    }

    /// <summary>
    /// A good card moves on to the next level; a bad one only counts a mistake and leaves the card
    /// round on screen.
    /// </summary>
    void BooringLevel_CardClick(bool good)
    {
        if (good)
        {
            levelIndex++;
            renderLevel();
        }else{
			badClicks++;
		}
    }

    void funLevelDone(bool good)
    {
        if (good)
        {
            Debug.Log("level finish good");
            sManager.Play(goodFXClip);
            levelIndex++;
            funLevelIndex++;
        }
        else
        {
            Debug.Log("level finish bad");
            sManager.Play(badFXClip);
			// Each fun level index adds at most one mistake, however many times it fails.
			if(badLevelsList.Contains(funLevelIndex)==false){
				badLevelsList.Add(funLevelIndex);
				badClicks++;
			}
        }

        // After one second, a good finish shows the next level, while a bad one rebuilds the same
        // level from its prefab because neither index moved.
        Invoke("renderLevel", 1);
    }
		private List<int> badLevelsList  = new List<int>();

    void stopButtonClick(GameObject target, SelbeRio.Events.MouseEventType type)
    {
        if (type == SelbeRio.Events.MouseEventType.MOUSE_DOWN && levelIndex < types.Length && currentLevelType == LevelType.FUN)
        {
            currentFunLevel.Pause();
            stopButton.SetActive(false);
            playButton.SetActive(true);
        }
    }
    
		public bool canClick = true;

    void restartButtonClick(GameObject target, SelbeRio.Events.MouseEventType type)
    {
        if (type == SelbeRio.Events.MouseEventType.MOUSE_DOWN && levelIndex < types.Length && currentLevelType == LevelType.FUN && canClick == true)
        {
            renderLevel();
        }
    }
    void playButonClick(GameObject target, SelbeRio.Events.MouseEventType type)
    {
        if (type == SelbeRio.Events.MouseEventType.MOUSE_DOWN && levelIndex < types.Length && currentLevelType == LevelType.FUN)
        {
            currentFunLevel.Play();
            stopButton.SetActive(true);
            playButton.SetActive(false);
        }
    }

}
