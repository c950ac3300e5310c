/*
 * Runs a two-level counting game in which each question shows ten objects, speaks a number and a
 * target kind (in level two also a colour), and the player marks objects and presses the check
 * button. Start registers every clip with the SoundManager and calls doGameLvl1, which wires up
 * clicks and schedules putQLvl1. Correct answers chain through Invoke timers to the next question,
 * to doGameLvl2 after four level-one rounds, and to the stars screen after five level-two rounds.
 * The shared fields corNr, corObj and corColorNr hold the current answer, allSelected and circles
 * hold the player's marks, and canClick, canClickOnCheck, canStartSound and newSound gate input
 * and the spoken prompt chain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using SelbeRio.Common;
using SelbeRio.GameUtil;
using SelbeRio.GameUtil.RandomizerRules;
using SelbeRio.Sound;
using SelbeRio.Visual;
using UnityEngine;
using SelbeRio.Events;
using SelbeRio.Interface.Navigation;
using Object = UnityEngine.Object;

public class MagicLamp : MonoBehaviour
{
    /// <summary>
    /// Index 0 is the root for level one and index 1 the root for level two; each level setup
    /// deactivates both and then activates its own.
    /// </summary>
    public GameObject[] levels = new GameObject[2];

    /// <summary>
    /// Tap targets for level one. Each must carry an ObjectSequence whose frame index encodes the
    /// object kind, and the array can hold no more entries than circles and initPos (10), because
    /// selector and the setup code index those arrays by slot.
    /// </summary>
    public GameObject[] lvl1Objects = new GameObject[10];

    public GameObject[] lvl2Objects = new GameObject[10];

    public GameObject clickEffect;

    public GameObject starsEffect;

    public GameObject soundReplayBtn, checkBtn;

    public AudioClip bg, goodFX, badFX, clickFX;

    /// <summary>
    /// Seven tints indexed by colorRand and by the colour voice clips. Level two compares an
    /// object's tint with == against an entry, so an object counts as the target colour only when
    /// its tint was copied from that same entry.
    /// </summary>
    public Color[] allColors = new Color[]
        {new Color(0f, 0f, 0f, 1), new Color(-0.4f, -0.7f, -1f, 1), new Color(1, -1f, -1f, 1), new Color(1, -1f, 1, 1), new Color(1, 1, -1f, 1), new Color(0, -0.5f, 1f, 1), new Color(-1f, -0.2f, -1f, 1)};

    /// <summary>
    /// nrS is indexed by corNr - 2, colorS by colour index, lvl1S by level-one kind and lvl2S by
    /// level-two kind.
    /// </summary>
    public AudioClip[] nrS = new AudioClip[9],
        colorS = new AudioClip[7],
        lvl1S = new AudioClip[4],
        lvl2S = new AudioClip[3];

    private Randomizer objRandLvl1 = new Randomizer(0, 3),
        objRandLvl2 = Randomizer.CreateRandomizer<SemiRandom>(0, 2, false),
        colorRand = new Randomizer(0, 6);

    /// <summary>
    /// corNr is how many objects the player must mark; corColorNr is the target colour index, used
    /// only in level two.
    /// </summary>
    private int corColorNr, corNr;

    /// <summary>
    /// Becomes true only when click runs at the end of the spoken prompt, and is cleared on a
    /// correct answer until the next prompt has finished.
    /// </summary>
    private bool canClick;

    /// <summary>
    /// True while at least one object is marked, so the check button does nothing when the
    /// selection is empty.
    /// </summary>
    private bool canClickOnCheck;

    /// <summary>
    /// One ring per object slot; an entry is null while that slot is unmarked.
    /// </summary>
    private GameObject[] circles = new GameObject[10];

    public GameObject circle, bagPos;

    private List<GameObject> allSelected = new List<GameObject>();

    /// <summary>
    /// Target kind as an ObjectSequence frame index; in level one, kind 3 is spread over several
    /// frames.
    /// </summary>
    private int corObj;

    /// <summary>
    /// Positions recorded at level setup and restored for each question, because a correct answer
    /// moves the chosen objects to bagPos.
    /// </summary>
    private Vector3[] initPos = new Vector3[10];

    /// <summary>
    /// Correct answers in the current level; doGameLvl2 resets it to zero.
    /// </summary>
    private int counter;

    private int curLevel;

    private List<int> frames = new List<int>();

    private SoundManager sManager;

    private SoundClip goodFXClip, badFXClip, clickFXClip;

    private SoundClip bgClip;
    private SoundClip[] nrSound = new SoundClip[9],
        colorSound = new SoundClip[7],
        lvl1Sound = new SoundClip[4],
        lvl2Sound = new SoundClip[3];

    public GameObject smoke, monkeyHead;

    private AudibleSound curSound;

    private int badClicks;

    /// <summary>
    /// globCounter values of questions that already cost a bad click.
    /// </summary>
    private List<int> badGlobCountList = new List<int>();

    /// <summary>
    /// Correct answers across both levels. It changes only on success, so it identifies the current
    /// question.
    /// </summary>
    private int globCounter;
    
    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        // Each clip is registered under a layer name. Only the BACKGROUND layer volume is lowered
        // here; the SFX and VOICE layers keep their levels.
        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");

        sManager.getLayerByName("BACKGROUND").Volume = 0.126f;

        sManager.Play(bgClip).loop = true;

        soundReplayBtn.AddComponent<MouseEventSystem>().MouseEvent += replaySound;

        // The voice arrays are filled index for index, so nrSound[k] comes from nrS[k] and the
        // number clip for a count n is nrSound[n - 2].
        for (int i = 0; i < nrS.Length; i++)
        {
            nrSound[i] = sManager.addSound(nrS[i], "VOICE");
        }

        for (int i = 0; i < colorS.Length; i++)
        {
            colorSound[i] = sManager.addSound(colorS[i], "VOICE");
        }

        for (int i = 0; i < lvl1S.Length; i++)
        {
            lvl1Sound[i] = sManager.addSound(lvl1S[i], "VOICE");
        }

        for (int i = 0; i < lvl2S.Length; i++)
        {
            lvl2Sound[i] = sManager.addSound(lvl2S[i], "VOICE");
        }

        doGameLvl1();
    }

    /// <summary>
    /// Replays the prompt from its first clip. It needs canClick (the prompt has finished this
    /// round) and canStartSound, and clears canStartSound so the chain runs again through nextSound
    /// or nextSound1 and back to click. newSound is left unset, so the chain plays to its end.
    /// </summary>
    private void replaySound(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClick && canStartSound)
        {
            canStartSound = false;
            sManager.StopAll();
            if (currentSound != null)
            {
                currentSound.Stop();
            }

            currentSound = sManager.Play(nrSound[corNr - 2]);
            if (curLevel == 0)
            {
                Invoke("nextSound", currentSound.Sound.Length);
            }
            else
            {
                Invoke("nextSound1", currentSound.Sound.Length);
            }
        }
    }

    private void doGameLvl1()
    {
        // The smoke starts at zero scale and grows over 0.7 s; the first question is placed at 1.2
        // s, after the growth has ended.
        smoke.transform.localScale = new Vector3(0, 0, 0);

        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].SetActive(false);
        }

        // Objects start hidden at zero scale. Their positions go into initPos so that putQLvl1 can
        // return them after they have flown to the bag.
        for (int i = 0; i < lvl1Objects.Length; i++)
        {
            lvl1Objects[i].transform.localScale = new Vector3(0, 0, 0);
            lvl1Objects[i].AddComponent<MouseEventSystem>().MouseEvent += selector;
            initPos[i] = lvl1Objects[i].transform.position;
        }

        checkBtn.AddComponent<MouseEventSystem>().MouseEvent += checkLvl1;

        levels[0].SetActive(true);

        smoke.transform.DOScale(new Vector3(1, 1, 0), 0.7f).SetEase(Ease.Linear);

        Invoke("putQLvl1", 1.2f);
    }

    private void putQLvl1()
    {
        monkeyHead.GetComponent<ObjectSequence>().setCurrentChildIndex(0);

        allSelected = new List<GameObject>();
        frames = new List<int>();

        // allSame is how many of the ten objects show the target kind, and corNr is drawn between
        // 2 and allSame.
        Randomizer allSameRange = new Randomizer(3, 9);
        int allSame = allSameRange.getRandom(false);
        Debug.Log("allSame: " + allSame);
        Randomizer nrRand = new Randomizer(2, allSame);
        corNr = nrRand.getRandom(false);

        corObj = objRandLvl1.getRandom(false);
        Debug.Log("corObj: " + corObj);

        // When allSame exceeds 6, all ten objects get the target kind and corNr is redrawn between
        // 6 and 9. For example, allSame 8 gives ten target objects and a request such as 7.
        if (allSame > 6)
        {
            nrRand = new Randomizer(6, 9);
            corNr = nrRand.getRandom(false);
            for (int i = 0; i < lvl1Objects.Length; i++)
            {
                // Kind 3 is shown by a frame drawn from Randomizer(3, 8), so its objects vary in
                // look; checkLvl1 accepts any frame index of 3 or more as kind 3.
                if (corObj == 3)
                {
                    Randomizer bunnyFrameRand = new Randomizer(3, 8);
                    int nr = bunnyFrameRand.getRandom(false);
                    frames.Add(nr);
                }
                else
                {
                    frames.Add(corObj);
                }
            }
        }
        else
        {
            for (int i = 0; i < allSame; i++)
            {
                if (corObj == 3)
                {
                    Randomizer bunnyFrameRand = new Randomizer(3, 8);
                    int nr = bunnyFrameRand.getRandom(false);
                    frames.Add(nr);
                }
                else
                {
                    frames.Add(corObj);
                }
            }

            // The distractor kind is redrawn until it differs from corObj, and that one kind fills
            // every remaining slot. For example, allSame 5, corObj 1 and anotherFrame 2 give five
            // frame-1 and five frame-2 entries before shuffling.
            var anotherFrameRand = new Randomizer(0, 3);
            int anotherFrame = anotherFrameRand.getRandom(false);
            while (anotherFrame == corObj)
            {
                anotherFrame = anotherFrameRand.getRandom(false);
            }

            for (int i = allSame; i < lvl1Objects.Length; i++)
            {
                if (anotherFrame == 3)
                {
                    Randomizer bunnyFrameRand = new Randomizer(3, 8);
                    int nr = bunnyFrameRand.getRandom(false);
                    frames.Add(nr);
                }
                else
                {
                    frames.Add(anotherFrame);
                }
            }
        }

        Debug.Log("corNr: " + corNr);
        // Shuffling scatters the target objects. Each object then takes its frame, returns to its
        // recorded position and pops in with a 0.05 s stagger per index.
        ArrayUtils.randomizeList(ref frames);
        for (int i = 0; i < lvl1Objects.Length; i++)
        {
            lvl1Objects[i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint) frames[i];
            lvl1Objects[i].transform.position = initPos[i];
            lvl1Objects[i].transform.DOScale(new Vector3(1, 1, 0), 0.3f).SetEase(Ease.Linear).SetDelay(0.05f * i);
        }

        // newSound tells a chain still running from the previous question to stop at its next
        // step. NewSound waits for that, or for canStartSound, before it speaks the number.
        newSound = true;
        StartCoroutine(NewSound(nrSound[corNr - 2], "nextSound"));
    }

    /// <summary>
    /// True when no prompt chain is running: it is cleared when a chain starts and set again by
    /// click at the chain's end.
    /// </summary>
    private bool canStartSound = true;
    private AudibleSound currentSound;
    private bool newSound;

    /// <summary>
    /// Second step of the level-one prompt. If a new question is pending while this chain still
    /// runs, it stops the clip and clears newSound, which releases NewSound to start the new chain;
    /// otherwise it speaks the kind and schedules click for when that clip ends.
    /// </summary>
    private void nextSound()
    {
        sManager.StopAll();
        if (currentSound != null && !canStartSound && newSound)
        {
            currentSound.Stop();
            newSound = false;
            return;
        }


        currentSound = sManager.Play(lvl1Sound[corObj]);
        Invoke("click", currentSound.Sound.Length);
    }

    /// <summary>
    /// Ends every prompt chain by stopping all sounds, and only from here may the player mark
    /// objects and replay the prompt.
    /// </summary>
    private void click()
    {
        sManager.StopAll();
        canStartSound = true;

        canClick = true;
    }

    /// <summary>
    /// Toggles a mark on the tapped object. Its slot in the current level's array keys circles, so
    /// a second tap destroys the ring and removes the object from allSelected. Unity's equality
    /// treats a destroyed object as null, so rings destroyed after a correct answer read as empty
    /// in the next round.
    /// </summary>
    private void selector(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClick)
        {
            sManager.Play(clickFXClip);
            var clickEfforSpawned = Instantiate(clickEffect);
            clickEfforSpawned.transform.position = target.transform.position;

            var idx = 0;
            if (curLevel == 0)
            {
                idx = Array.IndexOf(lvl1Objects, target);
            }
            else
            {
                idx = Array.IndexOf(lvl2Objects, target);
            }

            if (circles[idx] == null)
            {
                var circleSpawn = Instantiate(circle);
                circleSpawn.transform.position = target.transform.position;
                circles[idx] = circleSpawn;
                allSelected.Add(target);
            }
            else
            {
                Destroy(circles[idx]);
                allSelected.Remove(target);
            }

            if (allSelected.Count < 1)
            {
                canClickOnCheck = false;
            }
            else
            {
                canClickOnCheck = true;
            }
        }
    }

    /// <summary>
    /// Checks the count first and then the kinds: exactly corNr objects must be marked, and each
    /// must show corObj, or for kind 3 any frame of 3 or more. For example, with corObj 1 and corNr
    /// 3, three frame-1 marks pass and four fail on the count.
    /// </summary>
    private void checkLvl1(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClickOnCheck)
        {
            if (allSelected.Count == corNr)
            {
                var ok = true;
                for (int i = 0; i < allSelected.Count; i++)
                {
                    if (corObj != 3)
                    {
                        if (allSelected[i].GetComponent<ObjectSequence>().CurrentChildIndex != corObj)
                        {
                            ok = false;
                        }
                    }
                    else if (corObj == 3 && allSelected[i].GetComponent<ObjectSequence>().CurrentChildIndex < 3)
                    {
                        ok = false;
                    }
                }

                // Input is locked, the chosen objects fly to bagPos and shrink to half size over
                // 0.3 s, and the stars effect fires as they arrive.
                if (ok)
                {
                    Debug.Log("ok");
                    monkeyHead.GetComponent<ObjectSequence>().setCurrentChildIndex(1);
                    canClickOnCheck = false;
                    canClick = false;
                    for (int i = 0; i < allSelected.Count; i++)
                    {
                        allSelected[i].transform.DOMove(new Vector3(bagPos.transform.position.x, bagPos.transform.position.y, 0), 0.3f).SetEase(Ease.Linear);
                        allSelected[i].transform.DOScale(new Vector3(0.5f, 0.5f, 0), 0.3f).SetEase(Ease.Linear);
                    }

                    Invoke("effectMaker", 0.3f);


                    for (int i = 0; i < circles.Length; i++)
                    {
                        Destroy(circles[i]);
                    }

                    // The fourth level-one answer hides the objects, shrinks the smoke after 1 s
                    // and starts level two at 1.5 s, once the smoke has gone.
                    counter++;
                    globCounter++;
                    if (counter == 4)
                    {
                        Debug.Log("next level");

                        Invoke("scaleItDown", 0.4f);
                        smoke.transform.DOScale(new Vector3(0, 0, 0), 0.5f).SetEase(Ease.Linear).SetDelay(1);
                        Invoke("doGameLvl2", 1.5f);
                    }
                    else
                    {
                        Invoke("scaleItDown", 0.4f);
                        Invoke("putQLvl1", 1.2f);
                    }
                }
                else
                {
                    // The marks and rings stay in place, so the player can change them and check
                    // again.
                    monkeyHead.GetComponent<ObjectSequence>().setCurrentChildIndex(2);
                    Debug.Log("not ok objects");
                    doBadClick();
                }
            }
            else
            {
                monkeyHead.GetComponent<ObjectSequence>().setCurrentChildIndex(2);
                Debug.Log("not ok number");
                doBadClick();
            }
        }
    }

    /// <summary>
    /// Counts at most one mistake per question, because globCounter changes only on a correct
    /// answer. For example, two wrong checks on the same question add one to badClicks and play the
    /// bad sound once.
    /// </summary>
    private void doBadClick()
    {
        if (!badGlobCountList.Contains(globCounter))
        {
            sManager.Play(badFXClip);
            badClicks++;
            badGlobCountList.Add(globCounter);
            Debug.Log("Counted bad click");
        }
    }

    /// <summary>
    /// Plays the success sound and spawns the stars 1.256 units above the bag.
    /// </summary>
    private void effectMaker()
    {
        sManager.Play(goodFXClip);
        var fxSpawn = Instantiate(starsEffect);
        fxSpawn.transform.position = new Vector3(bagPos.transform.position.x, bagPos.transform.position.y + 1.256f, 0);
    }

    private void scaleItDown()
    {
        for (int i = 0; i < lvl1Objects.Length; i++)
        {
            lvl1Objects[i].transform.DOScale(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.Linear).SetDelay(0.05f * i);
        }
    }

    /// <summary>
    /// Moves input from the level-one objects to the level-two ones and overwrites initPos with
    /// their positions. It sets curLevel to 1 so selector and replaySound use the level-two arrays,
    /// resets counter and swaps the check handler to checkLvl2, while globCounter and badClicks
    /// carry over.
    /// </summary>
    private void doGameLvl2()
    {
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].SetActive(false);
        }

        for (int i = 0; i < lvl2Objects.Length; i++)
        {
            initPos[i] = lvl2Objects[i].transform.position;
            lvl2Objects[i].transform.localScale = new Vector3(0, 0, 0);
            // lvl1Objects is indexed inside the level-two loop, so it needs at least
            // lvl2Objects.Length entries.
            lvl1Objects[i].GetComponent<MouseEventSystem>().MouseEvent -= selector;
            lvl2Objects[i].AddComponent<MouseEventSystem>().MouseEvent += selector;
        }

        curLevel = 1;
        counter = 0;

        checkBtn.GetComponent<MouseEventSystem>().MouseEvent -= checkLvl1;
        // GetOrAddComponent reuses the MouseEventSystem added in doGameLvl1.
        checkBtn.GetOrAddComponent<MouseEventSystem>().MouseEvent += checkLvl2;

        levels[1].SetActive(true);

        smoke.transform.DOScale(new Vector3(1, 1, 0), 0.7f).SetEase(Ease.Linear);

        Invoke("putQLvl2", 1.2f);
    }

    private void putQLvl2()
    {
        allSelected = new List<GameObject>();
        frames = new List<int>();

        monkeyHead.GetComponent<ObjectSequence>().setCurrentChildIndex(0);
        // Between 3 and 6 of the ten objects are targets, and corNr is drawn between 2 and
        // allSame.
        Randomizer allSameRange = new Randomizer(3, 6);
        int allSame = allSameRange.getRandom(false);
        Randomizer nrRand = new Randomizer(2, allSame);
        corNr = nrRand.getRandom(false);
        Debug.Log("corNr: " + corNr);

        corObj = objRandLvl2.getRandom(false);
        Debug.Log("corObj: " + corObj);

        corColorNr = colorRand.getRandom(false);
        Debug.Log("corColorNr: " + corColorNr);

        // Random.Range(0, 10) returns 0 to 9, so about half the questions vary the kind under one
        // colour and the rest vary the colour under one kind.
        if (UnityEngine.Random.Range(0, 10) < 5)
        {
            // All ten objects share the target colour: allSame of them show corObj and the rest
            // show one other kind. The tint is set after setCurrentChildIndex because it goes on
            // the child that the frame selects.
            Randomizer anotherObj = new Randomizer(0, 2);
            int anotherObjNr = anotherObj.getRandom(false);

            for (int i = 0; i < lvl2Objects.Length; i++)
            {
                if (i < allSame)
                {
                    frames.Add(corObj);
                }
                else
                {
                    while (anotherObjNr == corObj)
                    {
                        anotherObjNr = anotherObj.getRandom(false);
                    }

                    frames.Add(anotherObjNr);
                }
            }

            ArrayUtils.randomizeList(ref frames);
            for (int i = 0; i < lvl2Objects.Length; i++)
            {
                lvl2Objects[i].GetComponent<ObjectSequence>().setCurrentChildIndex(frames[i]);
                lvl2Objects[i].GetComponent<ObjectSequence>().CurrentChild.GetComponentInChildren<_2dxFX_Color>()
                    ._Color = allColors[corColorNr];
            }
        }
        else
        {
            // All ten objects show corObj: allSame of them get the target colour and the rest one
            // other colour. For example, allSame 4, corColorNr 2 and another colour 5 give four
            // entries of 2 and six of 5 before shuffling.
            List<int> colorNrs = new List<int>();

            Randomizer anotherColor = new Randomizer(0, 6);
            int anotherColorNr = anotherColor.getRandom(false);

            for (int i = 0; i < lvl2Objects.Length; i++)
            {
                lvl2Objects[i].GetComponent<ObjectSequence>().setCurrentChildIndex(corObj);

                if (i < allSame)
                {
                    colorNrs.Add(corColorNr);
                }
                else
                {
                    while (anotherColorNr == corColorNr)
                    {
                        anotherColorNr = anotherColor.getRandom(false);
                    }

                    colorNrs.Add(anotherColorNr);
                }
            }

            ArrayUtils.randomizeList(ref colorNrs);
            for (int i = 0; i < lvl2Objects.Length; i++)
            {
                lvl2Objects[i].GetComponent<ObjectSequence>().CurrentChild.GetComponentInChildren<_2dxFX_Color>()
                    ._Color = allColors[colorNrs[i]];
            }
        }

        for (int i = 0; i < lvl2Objects.Length; i++)
        {
            lvl2Objects[i].transform.position = initPos[i];
            lvl2Objects[i].transform.DOScale(new Vector3(1, 1, 0), 0.3f).SetEase(Ease.Linear).SetDelay(0.05f * i);
        }

        newSound = true;
        StartCoroutine(NewSound(nrSound[corNr - 2], "nextSound1"));
    }

    /// <summary>
    /// Starts a prompt chain once the previous one has been stopped (its next step clears newSound)
    /// or has already finished (canStartSound). It claims the chain by clearing both flags, speaks
    /// the number and schedules the named next step for when the clip ends.
    /// </summary>
    private IEnumerator NewSound(SoundClip currentNewSound, string methodName)
    {
        yield return new WaitUntil(() => (!newSound || canStartSound) == true);
        Debug.Log("a");
        newSound = false;
        canStartSound = false;
        currentSound = sManager.Play(currentNewSound);
        Invoke(methodName, currentSound.Sound.Length);
    }

    /// <summary>
    /// Level-two second step: it applies the same stop check as nextSound, then speaks the colour
    /// and hands over to nextSound2.
    /// </summary>
    private void nextSound1()
    {
        sManager.StopAll();
        if (currentSound != null && !canStartSound && newSound)
        {
            currentSound.Stop();
            newSound = false;
            return;
        }

        currentSound = sManager.Play(colorSound[corColorNr]);
        Invoke("nextSound2", currentSound.Sound.Length);
    }

    /// <summary>
    /// Last level-two step, which speaks the kind and then hands over to click.
    /// </summary>
    private void nextSound2()
    {
        sManager.StopAll();
        if (currentSound != null && !canStartSound && newSound)
        {
            currentSound.Stop();
            newSound = false;
            return;
        }

        currentSound = sManager.Play(lvl2Sound[corObj]);
        Invoke("click", currentSound.Sound.Length);
    }

    /// <summary>
    /// Any marked object with the wrong kind, or with a tint not equal to allColors[corColorNr],
    /// fails at once. Otherwise every mark is correct and only the count must equal corNr; for
    /// example, two correct marks fail when corNr is 3.
    /// </summary>
    private void checkLvl2(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClickOnCheck)
        {
            var goodCounter = 0;
            for (int i = 0; i < allSelected.Count; i++)
            {
                if (allSelected[i].GetComponent<ObjectSequence>().CurrentChildIndex == corObj &&
                    allSelected[i].GetComponent<ObjectSequence>().CurrentChild.GetComponentInChildren<_2dxFX_Color>()
                        ._Color == allColors[corColorNr])
                {
                    goodCounter++;
                }
                else
                {
                    monkeyHead.GetComponent<ObjectSequence>().setCurrentChildIndex(2);
                    Debug.Log("not ok");
                    doBadClick();
                    return;
                }
            }

            if (goodCounter == corNr)
            {
                Debug.Log("ok");
                monkeyHead.GetComponent<ObjectSequence>().setCurrentChildIndex(1);
                canClickOnCheck = false;
                canClick = false;
                for (int i = 0; i < allSelected.Count; i++)
                {
                    allSelected[i].transform.DOMove(new Vector3(bagPos.transform.position.x, bagPos.transform.position.y, 0), 0.3f).SetEase(Ease.Linear);
                    allSelected[i].transform.DOScale(new Vector3(0.5f, 0.5f, 0), 0.3f).SetEase(Ease.Linear);
                }

                Invoke("effectMaker", 0.3f);


                for (int i = 0; i < circles.Length; i++)
                {
                    Destroy(circles[i]);
                }

                // The fifth correct level-two answer ends the game after 1.5 s; four level-one and
                // five level-two answers make the 9 passed to StarCounter.
                globCounter++;

                counter++;
                if (counter == 5)
                {
                    Invoke("doEndGameGood", 1.5f);
                }
                else
                {
                    Invoke("scaleItDown2", 0.4f);
                    Invoke("putQLvl2", 1.2f);
                }
            }
            else
            {
                Debug.Log("not ok");
                doBadClick();
                monkeyHead.GetComponent<ObjectSequence>().setCurrentChildIndex(2);
            }
        }
    }

    private void doEndGameGood()
    {
        StarCounter.setAnswers(9, badClicks);
        Navigator.getInstance().LoadLevel("StarsView");
    }

    /// <summary>
    /// Hides the level-two objects with the same stagger scaleItDown uses for level one.
    /// </summary>
    private void scaleItDown2()
    {
        for (int i = 0; i < lvl2Objects.Length; i++)
        {
            lvl2Objects[i].transform.DOScale(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.Linear).SetDelay(0.05f * i);
        }
    }

    private void Update()
    {
    }
}
