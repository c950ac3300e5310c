/*
 * Runs a three-level listening quiz: each round plays a voice prompt, lets four buttons be clicked
 * only after the prompt ends, and compares the clicked button's CurrentChildIndex with the asked
 * index corAnimNr. Start registers every clip with the SoundManager and starts level 1. Each putQ
 * method either builds the next round or, when counter reaches its limit, fades or navigates to
 * what comes next, and each check method handles clicks and schedules the next putQ. The counter,
 * corAnimNr, the click flags and badClicks are shared by all three levels, and badClicks is
 * reported when the game ends. Level 3 adds a second step where a room must be picked after the
 * right button.
 */
using UnityEngine;
using SelbeRio.Events;
using SelbeRio.GameUtil;
using DG.Tweening;
using System.Collections.Generic;
using System;
using SelbeRio.Common;
using SelbeRio.Visual;

public class AnimalsAndRooms : MonoBehaviour
{
    public GameObject soundReplayBtn;

    public SpriteRenderer screenFade;
    /// <summary>
    /// Level roots, indexed by curLvl; only the current one is active after each level starts.
    /// </summary>
    public GameObject[] levels = new GameObject[3];

    public GameObject clickEffect;
    public GameObject animalEffect;

    /// <summary>
    /// Each level has four answer buttons. The matching Cadru entry at the same index is the
    /// highlight shown for the last clicked button.
    /// </summary>
    public GameObject[] lvl1Btns = new GameObject[4];
    public GameObject[] lvl2Btns = new GameObject[4];
    public GameObject[] lvl3Btns = new GameObject[4];

    /// <summary>
    /// Object and sound arrays of a level share indexes: corAnimNr indexes both the voice clip that
    /// is played and the object revealed on a correct answer.
    /// </summary>
    public GameObject[] lvl1Obj = new GameObject[11];
    public GameObject[] lvl2Obj = new GameObject[12];
    public GameObject[] lvl3Obj = new GameObject[8];

    public GameObject[] lvl3Rooms = new GameObject[4];

    public GameObject[] lvl1Cadru = new GameObject[4];
    public GameObject[] lvl2Cadru = new GameObject[4];
    public GameObject[] lvl3Cadru = new GameObject[4];

    public AudioClip[] lvl1S = new AudioClip[11];
    public AudioClip[] lvl2S = new AudioClip[12];
    public AudioClip[] lvl3S = new AudioClip[8];

    /// <summary>
    /// curLvl selects the level root and which sound array replaySound uses. counter counts putQ
    /// calls within a level.
    /// </summary>
    private int curLvl = 0;
    private int corAnimNr = 0;
    /// <summary>
    /// canClick is turned on by click() once the prompt has finished and turned off on a correct
    /// answer. canClickOnRoom gates the level 3 room step.
    /// </summary>
    private bool canClick = false;
    private int counter = 0;
    private bool canClickOnRoom = false;
    private int corRoomIndex = 0;

    private GameObject curObject;

    /// <summary>
    /// Buttons (or rooms) already tried this round. They are recreated in each putQ so repeated
    /// clicks on them are ignored.
    /// </summary>
    private List<GameObject> clickedAlready;
    private List<GameObject> clickedAlreadyRoom;

    private Randomizer animToAsk = new Randomizer(0, 10, false);
    /// <summary>
    /// Level 2 asks about pairs: each entry is the even index of a pair whose partner is the next
    /// index.
    /// </summary>
    private int[] animToAskLvl2 = new int[] { 0, 2, 4, 6, 8, 10 };
    private Randomizer toAskLvl2 = new Randomizer(0, 5, false);
    private Randomizer objRand = new Randomizer(0, 7, false);

    private SelbeRio.Sound.SoundManager sManager;
    private SelbeRio.Sound.SoundClip goodFXClip;
    private SelbeRio.Sound.SoundClip badFXClip;
    private SelbeRio.Sound.SoundClip bgClip;

    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;

    private SelbeRio.Sound.SoundClip[] soundsLvl1 = new SelbeRio.Sound.SoundClip[11];
    private SelbeRio.Sound.SoundClip[] soundsLvl2 = new SelbeRio.Sound.SoundClip[12];
    private SelbeRio.Sound.SoundClip[] soundsLvl3 = new SelbeRio.Sound.SoundClip[8];
    /// <summary>
    /// Only replaySound assigns this. The putQ methods stop it so a replay does not overlap the
    /// next prompt.
    /// </summary>
    private SelbeRio.Sound.AudibleSound curSound;

    /// <summary>
    /// Wrong answers over the whole game, passed to StarCounter when level 3 ends.
    /// </summary>
    private int badClicks = 0;

    void Start()
    {
        // Resets the sound manager before use, then registers the clips on named layers. The voice
        // clips are added in the same order as the public AudioClip arrays, so their indexes line
        // up.
        SelbeRio.Sound.SoundManager.reset();
        sManager = SelbeRio.Sound.SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        sManager.getLayerByName("BACKGROUND").Volume = 0.126f;
        sManager.Play(bgClip).loop = true;
        for (int i = 0; i < lvl1S.Length; i++)
        {
            soundsLvl1[i] = sManager.addSound(lvl1S[i], "VOICE");
        }

        for (int i = 0; i < lvl2S.Length; i++)
        {
            soundsLvl2[i] = sManager.addSound(lvl2S[i], "VOICE");
        }

        for (int i = 0; i < lvl3S.Length; i++)
        {
            soundsLvl3[i] = sManager.addSound(lvl3S[i], "VOICE");
        }


        // Hides all levels. doGameLvl1 then shows only levels[0], since curLvl is still 0.
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].SetActive(false);
        }

        soundReplayBtn.AddComponent<MouseEventSystem>().MouseEvent += replaySound;
        doGameLvl1();
    }

    /// <summary>
    /// Shows level 1, hides its reveal objects, hooks the button handlers and asks the first
    /// question.
    /// </summary>
    private void doGameLvl1()
    {
        levels[curLvl].SetActive(true);
        for (int i = 0; i < lvl1Obj.Length; i++)
        {
            lvl1Obj[i].SetActive(false);
        }

        for (int i = 0; i < lvl1Btns.Length; i++)
        {
            lvl1Btns[i].AddComponent<MouseEventSystem>().MouseEvent += checkLvl1;
        }

        putQLvl1();
    }

    /// <summary>
    /// Replays the current prompt only while some click is allowed. The level is chosen from curLvl
    /// and the clip from corAnimNr.
    /// </summary>
    private void replaySound(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN)
        {
            if (canClick || canClickOnRoom)
            {
                if (curSound != null)
                {
                    curSound.Stop();
                }
                if (curLvl == 0)
                {
                    curSound = sManager.Play(soundsLvl1[corAnimNr]);
                }
                else if (curLvl == 1)
                {
                    curSound = sManager.Play(soundsLvl2[corAnimNr]);
                }
                else
                {
                    curSound = sManager.Play(soundsLvl3[corAnimNr]);
                }
            }
        }
    }

    private void putQLvl1()
    {
        if (curSound != null)
        {
            curSound.Stop();
        }

        // counter goes from 0 to 6 over six questions. The seventh call moves to level 2 instead
        // of asking. The first fade goes to opaque in 0.8 s and calls doGameLvl2 when it
        // completes. The second fade waits 0.9 s and clears the screen again.
        counter++;
        if (counter == 7)
        {
            Debug.Log("go to LVL2");
            curLvl++;
            counter = 0;
            corAnimNr = 0;
            screenFade.gameObject.SetActive(true);
            screenFade.DOFade(1, 0.8f).OnComplete(() => doGameLvl2());
            screenFade.DOFade(0, 0.8f).SetDelay(0.9f);
            return;
        }

        clickedAlready = new List<GameObject>();

        for (int i = 0; i < lvl1Cadru.Length; i++)
        {
            lvl1Cadru[i].SetActive(false);
        }

        // The asked index comes from the shared animToAsk. The three distractors come from a fresh
        // Randomizer, and a draw equal to corAnimNr is retried by decrementing i.
        corAnimNr = animToAsk.getRandom(false);
        Randomizer temp = new Randomizer(0, 10, false);
        List<int> numbers = new List<int>();
        numbers.Add(corAnimNr);

        for (int i = 0; i < 3; i++)
        {
            int nr = temp.getRandom(false);
            if (nr != corAnimNr)
            {
                numbers.Add(nr);
            }
            else
            {
                i--;
            }
        }

        // After shuffling, numbers holds four values, one per button, so the correct answer lands
        // on a random button.
        ArrayUtils.randomizeList<int>(ref numbers);
        for (int i = 0; i < lvl1Btns.Length; i++)
        {
            lvl1Btns[i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)numbers[i];
        }


        Debug.Log(corAnimNr);
        ArrayUtils.printList(numbers);
        // Invoke calls click by name once the prompt clip has played its full length, so renaming
        // click breaks it silently.
        Invoke("click", sManager.Play(soundsLvl1[corAnimNr]).Sound.Length);
    }

    private void click()
    {
        canClick = true;
    }

    /// <summary>
    /// On a wrong click the button is added to clickedAlready and cannot be counted twice. The
    /// right button is not added, because canClick goes false instead and putQLvl1 runs one second
    /// later.
    /// </summary>
    private void checkLvl1(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN)
        {
            if (canClick && !clickedAlready.Contains(target))
            {
                GameObject ef = GameObject.Instantiate(clickEffect);
                ef.transform.position = target.transform.position;
                for (int i = 0; i < lvl1Cadru.Length; i++)
                {
                    lvl1Cadru[i].SetActive(false);
                }

                int btnIndex = Array.IndexOf(lvl1Btns, target);
                // Array.IndexOf finds the button's position so the matching Cadru highlight is
                // shown. The other highlights were just hidden.
                lvl1Cadru[btnIndex].SetActive(true);

                if (target.GetComponent<ObjectSequence>().CurrentChildIndex == corAnimNr)
                {
                    Debug.Log("ok");
                    sManager.Play(goodFXClip);
                    // The button's CurrentChildIndex equals corAnimNr here, so it reveals the
                    // asked object in lvl1Obj.
                    lvl1Obj[target.GetComponent<ObjectSequence>().CurrentChildIndex].SetActive(true);

                    GameObject g = GameObject.Instantiate(animalEffect);
                    g.transform.position = lvl1Obj[target.GetComponent<ObjectSequence>().CurrentChildIndex].transform.position;

                    canClick = false;
                    Invoke("putQLvl1", 1);
                }
                else
                {
                    Debug.Log("not ok");
                    badClicks++;
                    clickedAlready.Add(target);
                    sManager.Play(badFXClip);
                }
            }
        }
    }

    /// <summary>
    /// Hides every level before showing levels[curLvl]. This runs after the fade, when curLvl is
    /// already 1.
    /// </summary>
    private void doGameLvl2()
    {
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].SetActive(false);
        }
        levels[curLvl].SetActive(true);


        for (int i = 0; i < lvl2Obj.Length; i++)
        {
            lvl2Obj[i].SetActive(false);
        }

        for (int i = 0; i < lvl2Btns.Length; i++)
        {
            lvl2Btns[i].AddComponent<MouseEventSystem>().MouseEvent += checkLvl2;
        }

        putQLvl2();
    }

    private void putQLvl2()
    {
        if (curSound != null)
        {
            curSound.Stop();
        }

        counter++;
        if (counter == 7)
        {
            Debug.Log("go to LVL3");
            curLvl++;
            counter = 0;
            corAnimNr = 0;
            screenFade.gameObject.SetActive(true);
            screenFade.DOFade(1, 0.8f).OnComplete(() => doGameLvl3());
            screenFade.DOFade(0, 0.8f).SetDelay(0.9f);
            return;
        }

        for (int i = 0; i < lvl2Cadru.Length; i++)
        {
            lvl2Cadru[i].SetActive(false);
        }

        clickedAlready = new List<GameObject>();

        List<int> numbers = new List<int>();

        // Picks a pair and then one of its two members at random. Example: if the pair entry is 8
        // and corD is 0, corAnimNr is 8 and 9 is added as a distractor. If corD is 1, corAnimNr is
        // 9 and 8 is added. Either way both members of the pair are among the buttons.
        int nr2 = toAskLvl2.getRandom(false);
        Randomizer tempMicMare = new Randomizer(0, 1, false);
        int corD = tempMicMare.getRandom(false);
        if (corD == 0)
        {
            corAnimNr = animToAskLvl2[nr2];
            numbers.Add(corAnimNr + 1);
        }
        else
        {
            corAnimNr = animToAskLvl2[nr2] + 1;
            numbers.Add(corAnimNr - 1);
        }
        numbers.Add(corAnimNr);

        Randomizer temp = new Randomizer(0, 11, false);

        for (int i = 0; i < 2; i++)
        {
            int nr = temp.getRandom(false);
            // Other distractors must not equal corAnimNr or either neighbour of it. Example: for 9
            // this rejects 8, 9 and 10. A rejected draw is retried.
            if (nr != corAnimNr && nr != corAnimNr + 1 && nr != corAnimNr - 1)
            {
                numbers.Add(nr);
            }
            else
            {
                i--;
            }
        }

        ArrayUtils.randomizeList<int>(ref numbers);
        for (int i = 0; i < lvl2Btns.Length; i++)
        {
            lvl2Btns[i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)numbers[i];
        }


        Debug.Log(corAnimNr);
        ArrayUtils.printList(numbers);
        Invoke("click", sManager.Play(soundsLvl2[corAnimNr]).Sound.Length);
    }

    private void checkLvl2(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN)
        {
            if (canClick && !clickedAlready.Contains(target))
            {
                GameObject ef = GameObject.Instantiate(clickEffect);
                ef.transform.position = target.transform.position;
                for (int i = 0; i < lvl2Cadru.Length; i++)
                {
                    lvl2Cadru[i].SetActive(false);
                }

                // Unlike level 1, the clicked button is recorded whether the answer is right or
                // wrong.
                clickedAlready.Add(target);
                int btnIndex = Array.IndexOf(lvl2Btns, target);
                lvl2Cadru[btnIndex].SetActive(true);


                if (target.GetComponent<ObjectSequence>().CurrentChildIndex == corAnimNr)
                {
                    Debug.Log("ok");
                    sManager.Play(goodFXClip);
                    lvl2Obj[target.GetComponent<ObjectSequence>().CurrentChildIndex].SetActive(true);

                    GameObject g = GameObject.Instantiate(animalEffect);
                    g.transform.position = lvl2Obj[target.GetComponent<ObjectSequence>().CurrentChildIndex].transform.position;

                    canClick = false;
                    Invoke("putQLvl2", 1);
                }
                else
                {
                    badClicks++;
                    Debug.Log("not ok");
                    sManager.Play(badFXClip);
                }
            }
        }
    }

    /// <summary>
    /// Sets up level 3 with two kinds of handlers: buttons for picking the object and rooms for
    /// placing it.
    /// </summary>
    private void doGameLvl3()
    {
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].SetActive(false);
        }
        levels[curLvl].SetActive(true);

        for (int i = 0; i < lvl3Obj.Length; i++)
        {
            lvl3Obj[i].SetActive(false);
        }

        for (int i = 0; i < lvl3Btns.Length; i++)
        {
            lvl3Btns[i].AddComponent<MouseEventSystem>().MouseEvent += checkLvl3;
        }

        for (int i = 0; i < lvl3Rooms.Length; i++)
        {
            lvl3Rooms[i].AddComponent<MouseEventSystem>().MouseEvent += checkRoomLvl3;
        }

        putQLvl3();
    }

    private void putQLvl3()
    {
        if (curSound != null)
        {
            curSound.Stop();
        }

        counter++;
        // Level 3 asks eight questions. The ninth call reports the result and loads the StarsView
        // level instead of asking again.
        if (counter == 9)
        {
            Debug.Log("END GAME GOOD");
            curLvl++;
            counter = 0;
            StarCounter.setAnswers(60, badClicks);
            SelbeRio.Interface.Navigation.Navigator.getInstance().LoadLevel("StarsView");
            return;
        }



        clickedAlready = new List<GameObject>();
        // The room list is reset here, so a room tried wrongly in one round can be clicked again
        // in the next.
        clickedAlreadyRoom = new List<GameObject>();

        for (int i = 0; i < lvl3Cadru.Length; i++)
        {
            lvl3Cadru[i].SetActive(false);
        }

        // Maps the asked index to the room that counts as correct: 6 to room 0, 2 and 5 to room 1,
        // 0 and 3 to room 2, and every other value to room 3.
        corAnimNr = objRand.getRandom(false);
        if (corAnimNr == 6)
        {
            corRoomIndex = 0;
        }
        else if (corAnimNr == 2 || corAnimNr == 5)
        {
            corRoomIndex = 1;
        }
        else if (corAnimNr == 0 || corAnimNr == 3)
        {
            corRoomIndex = 2;
        }
        else
        {
            corRoomIndex = 3;
        }

        Randomizer temp = new Randomizer(0, 7, false);
        List<int> numbers = new List<int>();
        numbers.Add(corAnimNr);

        for (int i = 0; i < 3; i++)
        {
            int nr = temp.getRandom(false);
            if (nr != corAnimNr)
            {
                numbers.Add(nr);
            }
            else
            {
                i--;
            }
        }

        ArrayUtils.randomizeList<int>(ref numbers);
        for (int i = 0; i < lvl3Btns.Length; i++)
        {
            lvl3Btns[i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)numbers[i];
        }

        Debug.Log(corAnimNr);
        ArrayUtils.printList(numbers);
        Invoke("click", sManager.Play(soundsLvl3[corAnimNr]).Sound.Length);

    }

    /// <summary>
    /// Second step of a level 3 round, enabled by checkLvl3. A correct room reveals the lvl3Obj
    /// chosen by curObject's CurrentChildIndex, turns both click flags off and calls putQLvl3 one
    /// second later.
    /// </summary>
    private void checkRoomLvl3(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN)
        {
            if (canClickOnRoom && !clickedAlreadyRoom.Contains(target))
            {
                int roomIndex = Array.IndexOf(lvl3Rooms, target);
                clickedAlreadyRoom.Add(target);

                if (roomIndex == corRoomIndex)
                {
                    Debug.Log("ok");
                    sManager.Play(goodFXClip);


                    GameObject g = GameObject.Instantiate(animalEffect);
                    g.transform.position = target.transform.position;

                    lvl3Obj[curObject.GetComponent<ObjectSequence>().CurrentChildIndex].SetActive(true);

                    canClick = false;
                    canClickOnRoom = false;
                    Invoke("putQLvl3", 1);
                }
                else
                {
                    badClicks++;
                    Debug.Log("not ok");
                    sManager.Play(badFXClip);
                }
            }
        }
    }

    /// <summary>
    /// First step of a level 3 round. A correct pick does not advance the round: it stores the
    /// button in curObject, blocks further button clicks and enables room clicks.
    /// </summary>
    private void checkLvl3(GameObject target, MouseEventType type)
    {

        if (type == MouseEventType.MOUSE_DOWN)
        {
            if (canClick && !clickedAlready.Contains(target))
            {
                GameObject ef = GameObject.Instantiate(clickEffect);
                ef.transform.position = target.transform.position;
                for (int i = 0; i < lvl3Cadru.Length; i++)
                {
                    lvl3Cadru[i].SetActive(false);
                }

                clickedAlready.Add(target);
                int btnIndex = Array.IndexOf(lvl3Btns, target);
                lvl3Cadru[btnIndex].SetActive(true);

                if (target.GetComponent<ObjectSequence>().CurrentChildIndex == corAnimNr)
                {
                    Debug.Log("ok");
                    sManager.Play(goodFXClip);
                    curObject = target;
                    canClickOnRoom = true;

                    canClick = false;
                }
                else
                {
                    Debug.Log("not ok");
                    badClicks++;
                    sManager.Play(badFXClip);
                }
            }
        }
    }


    void Update()
    {

    }
}
