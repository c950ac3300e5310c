/*
 * Runs one round of a listen-and-click puzzle. A voice clip names what one frame holds, and each
 * correct click reveals one more puzzle piece until every piece is shown. Start registers clips
 * with the SoundManager, hides the pieces, hooks the frame and replay-button mouse events, then
 * calls askQ. askQ fills the frames, records askedFrame, plays the matching clip or playlist, and
 * uses Invoke so canClick turns true only after the audio's length. frameClick checks clicks
 * against askedFrame, raising BadClick for wrong frames and LevelDone once all pieces are active
 * and its handlers are unhooked.
 */
using System;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using SelbeRio.Visual;
using SelbeRio.Events;
using SelbeRio.GameUtil;
using SelbeRio.Sound;
using SelbeRio.Interface;

public class BooringPuzzleLevel : MonoBehaviour {

    /// <summary>
    /// 0 shows flowers with mixed colors and asks by count and element name; any other value shows
    /// balloons, one color per frame, and asks by count, name and color.
    /// </summary>
    public int difficulty;
	public PuzzleFrame[] frames;
    public GameObject[] puzzlePieces;
    public GameObject puzzleFrame;
    public AudioClip donePuzzleFX;
    public AudioClip badFX;
    public GameObject replayBtn;

    //sounds
    public AudioClip[] allS = new AudioClip[35];
    /// <summary>
    /// Holds the clips for a multi-element question; askQ replaces it each question and soundReplay
    /// plays it again as a playlist.
    /// </summary>
    private SoundClipList curSounds = new SoundClipList();
    /// <summary>
    /// Parallel to allS: Start stores here the SoundClip registered from the AudioClip at the same
    /// index, so allS must not have more than 35 entries.
    /// </summary>
    private SelbeRio.Sound.SoundClip[] allSounds = new SoundClip[35];

    //randomizers
    private Randomizer countRandom = new Randomizer(1, 10, false);
    /// <summary>
    /// askQ rebuilds countRandom once fewer than three values are left and frameRandom once it has
    /// none left.
    /// </summary>
    private Randomizer frameRandom = new Randomizer(1, 3, false);
    /// <summary>
    /// Built in Start once puzzlePieces.Length is known; each value minus one indexes the piece
    /// revealed on a correct answer.
    /// </summary>
    private Randomizer pieceRandom;

    private SoundManager sManager;
    private SoundClip donePuzzleFXClip;
    private SoundClip badFXClip;
    /// <summary>
    /// Stopped before a new single clip plays so two questions never talk over each other.
    /// </summary>
    private AudibleSound currentPlaying;
    private SoundPlaylist currentPlaylist;
    [ReadOnly]
    public PuzzleFrame askedFrame;
    //bad clicks
    private List<PuzzleFrame> badClicks;
    /// <summary>
    /// False while a question is spoken; click() sets it through Invoke, and both frameClick and
    /// soundReplay require it.
    /// </summary>
    public bool canClick = false;

    /// <summary>
    /// Raised once, after the last piece appears and this level has unhooked its click handlers.
    /// </summary>
    public event UnityEngine.Events.UnityAction LevelDone;
    public event UnityEngine.Events.UnityAction BadClick;

    // Use this for initialization
    public void Start () {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        donePuzzleFXClip = sManager.addSound(donePuzzleFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        //add sounds
        for(int i=0; i<allS.Length; i++)
        {
            allSounds[i] = sManager.addSound(allS[i], "VOICE");
        }
        //disable all puzzle pieces
        foreach(GameObject piece in puzzlePieces)
        {
            piece.SetActive(false);
        }
        //add events to frames
        foreach(PuzzleFrame frame in frames)
        {
            // GetOrAddComponent makes sure the component exists so the GetComponent on the next
            // line finds it to subscribe.
            frame.gameObject.GetOrAddComponent<PuzzleFrameMouseEvent>();
            frame.gameObject.GetComponent<PuzzleFrameMouseEvent>().MouseEvent += new SelbeRio.Events.GenericMouseEvent<PuzzleFrame>.MouseDelegate(frameClick);
        }
        replayBtn.GetOrAddComponent<MouseEventSystem>();
        replayBtn.GetComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(soundReplay);
        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
        //start askin q's
        pieceRandom = new Randomizer(1, puzzlePieces.Length, false);
        askQ();

    }

    /// <summary>
    /// Handles hover highlighting on ENTER and EXIT and answer checking on UP; other event types do
    /// nothing.
    /// </summary>
    private void frameClick(PuzzleFrame target, MouseEventType type)
    {
        switch(type)
        {
            case MouseEventType.ENTER:
                // Clears every frame first so only the hovered frame stays highlighted.
                foreach(PuzzleFrame frame in frames)
                {
                    frame.setHighlight(0);
                }
                target.setHighlight(1);
                break;
            case MouseEventType.EXIT:
                foreach (PuzzleFrame frame in frames)
                {
                    frame.setHighlight(0);
                }
                break;
            case MouseEventType.UP:
                // Clicks are ignored while the question audio is still playing.
                if(canClick)
                {
                    // if we get asked for this frame
                    if (target == askedFrame)
                    {
                        //next puzzle piece
                        puzzlePieces[pieceRandom.getRandom() - 1].SetActive(true);
                        //check if were done
                        bool levelComplete = true;
                        // Any inactive piece means the level continues.
                        foreach (GameObject piece in puzzlePieces)
                        {
                            if (piece.activeSelf == false)
                            {
                                levelComplete = false;
                            }
                        }
                        //if level is complete
                        if (levelComplete == true)
                        {
                            Debug.Log("level complete");
                            // Removing a freshly created delegate works because C# delegates
                            // compare equal by target and method; after this, replay and frame
                            // clicks no longer reach this level.
                            replayBtn.GetComponent<MouseEventSystem>().MouseEvent -= new GenericMouseEvent<GameObject>.MouseDelegate(soundReplay);
                            sManager.Play(donePuzzleFXClip);
                            foreach(PuzzleFrame frame in frames)
                            {
                                frame.gameObject.GetComponent<PuzzleFrameMouseEvent>().MouseEvent -= new SelbeRio.Events.GenericMouseEvent<PuzzleFrame>.MouseDelegate(frameClick);
                            }
                            puzzleFrame.SetActive(false);
                            if (LevelDone != null)
                            {
                                LevelDone();
                            }
                        }
                        else
                        {
                            Debug.Log("good click");
                            // Blocks clicks until the next question's Invoke of click re-enables
                            // them.
                            canClick = false;
                            // ask for it by audio
                            askQ();
                        }
                    }
                    // if not, try to be of more help
                    else
                    {
                        Debug.Log("bad click!");
                        // Each wrong frame counts once per question; askQ clears badClicks, so
                        // clicking the same wrong frame again plays no sound and raises no
                        // BadClick.
                        if (!(badClicks.Contains(target)))
                        {
                            badClicks.Add(target);
                            sManager.Play(badFXClip);
                            if (BadClick != null)
                            {
                                BadClick();
                            }
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Replays the current question, using the same key format askQ used for that difficulty and
    /// element count.
    /// </summary>
    private void soundReplay(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.UP && canClick == true)
        {
            Debug.Log(GetInstanceID());
            if(currentPlaying!=null)
            {
                currentPlaying.Stop();
            }

            // The manager increments levelsShown right after showing a level, so it is 1 during
            // the easy level and 2 during the hard one; this needs a GameObject named SCRIPT
            // carrying the manager.
            if(GameObject.Find("SCRIPT").GetComponent<BooringPuzzleLevelManager>().levelsShown <=1)
            {
                // Key is count plus element name, e.g. 3 elements on an object named A give "3_A".
                currentPlaying = sManager.getLayerByName("VOICE").getSoundByName(askedFrame.activeElements.Count + "_" + askedFrame.activeElements[0].gameObject.name).Play();
            }
            else
            {
                if (askedFrame.activeElements.Count == 1)
                {
                    // Appends the color prefix, the child's name up to its first underscore: one
                    // element A whose child is named B_2 gives "1_A_B".
                    currentPlaying = sManager.getLayerByName("VOICE").getSoundByName(askedFrame.activeElements.Count + "_" + askedFrame.activeElements[0].gameObject.name + "_" + askedFrame.activeElements[0].CurrentChild.name.Split('_')[0]).Play();
                }
                else
                {
                    if (currentPlaylist != null)
                    {
                        currentPlaylist.Stop();
                    }
                    // Replays the count and color clips askQ stored in curSounds.
                    currentPlaylist = sManager.createPlaylist(curSounds.getList());
                    currentPlaylist.Play();
                }
            }


        }
    }

    //ask given q
    private void askQ()
    {
        Debug.Log(GetInstanceID());
        // Fresh lists per question reset the wrong-frame record and the replay queue.
        badClicks = new List<PuzzleFrame>();
        curSounds = new SoundClipList();
        // Difficulty 0 draws one count per frame, so the randomizer is refilled before fewer than
        // three values remain.
        if(countRandom.randomRule.getNumbersLeft()<3)
        {
            countRandom = new Randomizer(1, 10, false);
        }
        
        if(!frameRandom.randomRule.hasNumbersLeft())
        {
            frameRandom = new Randomizer(1, 3, false);
        }
        if (difficulty == 0)
        {
            foreach (PuzzleFrame frame in frames)
            {
                // Each frame gets its own draw from countRandom as its flower count.
                frame.showElements(0, countRandom.getRandom(), difficulty);
            }
            //set asked frame
            askedFrame = frames[frameRandom.getRandom() - 1];
            Debug.Log("asking for: " + askedFrame.activeElements.Count + "_" + askedFrame.activeElements[0].gameObject.name);
            if (currentPlaying != null)
            {
                currentPlaying.Stop();
            }
            currentPlaying = sManager.getLayerByName("VOICE").getSoundByName(askedFrame.activeElements.Count + "_" + askedFrame.activeElements[0].gameObject.name).Play();
            SoundClip tempClip = sManager.getLayerByName("VOICE").getSoundByName(askedFrame.activeElements.Count + "_" + askedFrame.activeElements[0].gameObject.name);
            // canClick stays false until the spoken question has had its full length to finish.
            Invoke("click", tempClip.Length);
        }
        else
        {
            // Draws the shared color (1..6) for the asked frame and the wrong-count decoy.
            Randomizer childRandom = new Randomizer(1, 6, false);
            int count = countRandom.getRandom();
            int color = childRandom.getRandom();
            
            // This local randomizer, separate from the frameRandom field, assigns frames to the
            // three roles: asked frame, wrong count, wrong color.
            Randomizer frameRandom = new Randomizer(1, 3, false);
            for (int i =0; i<3; i++)
            {
                PuzzleFrame target = frames[frameRandom.getRandom()-1];
                if (i == 0)
                {
                    //1 1 color
                    askedFrame = target;
                    // getLastBlock reads back the color just drawn, so the asked frame shows count
                    // balloons in that color.
                    target.showElements(1, count, difficulty, childRandom.randomRule.getLastBlock());
                }
                // The decoy keeps the color but shifts the count by one, down from 10, up from 1,
                // otherwise either way with even odds, so it stays within 1..10; e.g. count 10
                // gives 9.
                if (i == 1)
                {
                    //different count
                    if(countRandom.randomRule.getLastBlock()==10)
                    {
                        target.showElements(1, count - 1, difficulty, childRandom.randomRule.getLastBlock());
                    }
                    else
                    {
                        if(countRandom.randomRule.getLastBlock() == 1)
                        {
                            target.showElements(1, count + 1, difficulty, childRandom.randomRule.getLastBlock());
                        }
                        else
                        {
                            if (UnityEngine.Random.value <= 0.5f)
                            {
                                target.showElements(1, count - 1, difficulty, childRandom.randomRule.getLastBlock());
                            }
                            else
                            {
                                target.showElements(1, count + 1, difficulty, childRandom.randomRule.getLastBlock());
                            }
                        }
                    }
                }
                // The second decoy keeps the count but draws another color from childRandom.
                if (i == 2)
                {
                    //different color
                    target.showElements(1, count, difficulty, childRandom.getRandom());
                }
            }

            // With no active elements there is nothing to name, so no audio plays and canClick
            // stays false.
            if (askedFrame.activeElements.Count == 0)
            {
                Debug.Log("a");
                return;
            }

            // One element is named by a single combined clip; more use a two-clip playlist.
            if (askedFrame.activeElements.Count == 1)
            {
                if (currentPlaying != null)
                {
                    currentPlaying.Stop();
                }
                Debug.Log("asking for: " + askedFrame.activeElements.Count + "_" + askedFrame.activeElements[0].gameObject.name+"_"+ askedFrame.activeElements[0].CurrentChild.name.Split('_')[0]);
                currentPlaying = sManager.getLayerByName("VOICE").getSoundByName(askedFrame.activeElements.Count + "_" + askedFrame.activeElements[0].gameObject.name + "_" + askedFrame.activeElements[0].CurrentChild.name.Split('_')[0]).Play();
                SoundClip tempClip = sManager.getLayerByName("VOICE").getSoundByName(askedFrame.activeElements.Count + "_" + askedFrame.activeElements[0].gameObject.name + "_" + askedFrame.activeElements[0].CurrentChild.name.Split('_')[0]);
                Invoke("click", tempClip.Length);
            }
            else
            {
                //playlist
                if(currentPlaylist!=null)
                {
                    currentPlaylist.Stop();
                }
                Debug.Log("asking for: " + askedFrame.activeElements.Count +", "+ askedFrame.activeElements[0].CurrentChild.name.Split('_')[0]+"_"+ askedFrame.activeElements[0].gameObject.name);
                // The playlist is the bare count, e.g. "3", then color prefix and name, e.g.
                // "B_A", the reverse order of the single-element key.
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName(askedFrame.activeElements.Count.ToString()));
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName(askedFrame.activeElements[0].CurrentChild.name.Split('_')[0] + "_" + askedFrame.activeElements[0].gameObject.name));
                if (currentPlaylist != null)
                {
                    currentPlaylist.Stop();
                }
                currentPlaylist = sManager.createPlaylist(curSounds.getList());
                // Clicks unlock after the playlist's total length.
                Invoke("click", currentPlaylist.totalLength);
                currentPlaylist.Play();
            }
        }
    }

    /// <summary>
    /// Target of the string-based Invoke calls, so its name must stay "click".
    /// </summary>
    private void click()
    {
        canClick = true;
    }
}
