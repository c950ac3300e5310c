/*
 * Runs the level sequence: one random easy level, one random hard level, then the results scene.
 * Start loops background music, subscribes to every level's LevelDone and BadClick, and shows the
 * first level. LevelDone starts the goodEffect particles, and their completion callback calls
 * showLevel, so the next level appears only after the effect ends.
 */
using UnityEngine;
using DG.Tweening;
using SelbeRio.Visual;
using SelbeRio.Events;
using SelbeRio.GameUtil;
using SelbeRio.Sound;
using SelbeRio.Interface;
using SelbeRio.Interface.Navigation;


public class BooringPuzzleLevelManager : MonoBehaviour {


    public BooringPuzzleLevel[] easyLevels;
    public BooringPuzzleLevel[] hardLevels;
    public AudioClip bg;

    public ParticleSystemEvent goodEffect;

    /// <summary>
    /// Number of levels shown so far; BooringPuzzleLevel.soundReplay reads it to choose its voice
    /// key format.
    /// </summary>
    [ReadOnly]
    public int levelsShown;
    /// <summary>
    /// Wrong clicks summed over both levels, passed to StarCounter at the end.
    /// </summary>
    private int badClicks;

    private Randomizer easyLevelRandom;
    private Randomizer hardLevelRandom;

    private SoundManager sManager;
    private SoundClip bgClip;

    // Use this for initialization
    void Start () {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        sManager.getLayerByName("BACKGROUND").Volume = 0.126f;
        sManager.Play(bgClip).loop = true;
        easyLevelRandom = new Randomizer(1, easyLevels.Length, false);
        hardLevelRandom = new Randomizer(1, hardLevels.Length, false);
        foreach(BooringPuzzleLevel level in easyLevels)
        {
            level.LevelDone += new UnityEngine.Events.UnityAction(LevelComplete);
            level.BadClick += new UnityEngine.Events.UnityAction(doBadClick);
        }
        foreach (BooringPuzzleLevel level in hardLevels)
        {
            level.LevelDone += new UnityEngine.Events.UnityAction(LevelComplete);
            level.BadClick += new UnityEngine.Events.UnityAction(doBadClick);
        }
        showLevel();
        goodEffect.ParticleSystemDone += new ParticleSystemEvent.ParticlySystemDoneDelegate(effetDone);
    }

    private void doBadClick()
    {
        badClicks += 1;
    }

    private void effetDone(ParticleSystemEvent target)
    {
        showLevel();
    }

    //event handlers
    private void LevelComplete()
    {
        goodEffect.attachedParticleSystem.Play();
    }

    //misc
    private void showLevel()
    {
        Debug.Log("Show level(" + levelsShown + ")!");
        foreach(BooringPuzzleLevel level in easyLevels)
        {
            // Hides every level so only the chosen one is active; Unity runs a level's Start the
            // first time it becomes active.
            level.gameObject.SetActive(false);
        }
        foreach(BooringPuzzleLevel level in hardLevels)
        {
            level.gameObject.SetActive(false);
        }
        // Read before the increment: 0 shows an easy level, 1 a hard one, and 2 ends the game and
        // returns without incrementing.
        if (levelsShown < 1)
        {
            easyLevels[easyLevelRandom.getRandom()-1].gameObject.SetActive(true);
        }
        else
        {
            if (levelsShown < 2)
            {
                hardLevels[hardLevelRandom.getRandom() - 1].gameObject.SetActive(true);
            }
            else
            {
                
                StarCounter.setAnswers(36, badClicks);
                Navigator.getInstance().LoadLevel("StarsView");
                Debug.Log("end game!");

                return;
            }
        }
        levelsShown += 1;
    }
}
