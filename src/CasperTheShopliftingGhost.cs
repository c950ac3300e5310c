/*
 * Runs a find-the-item round. A voice clip and a text sprite name one on-screen item, and the
 * player clicks the matching item. Start registers sounds, gives each item a random sprite, hooks
 * item and replay clicks, then calls askQ. askQ picks an item, shows the text child of the same
 * name, plays the clip at that child's index and enables clicks when the clip ends. A correct
 * click flies the item to targetPosition, and the tween's completion asks the next question; after
 * toAsk questions the results scene loads.
 */
using System;
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using SelbeRio.Visual;
using SelbeRio.Events;
using SelbeRio.GameUtil;
using SelbeRio.Sound;
using SelbeRio.Interface;
using SelbeRio.Interface.Navigation;


public class CasperTheShopliftingGhost : MonoBehaviour {

    /// <summary>
    /// Only x and y are used, as the end point of the item's flight.
    /// </summary>
    public Vector3 targetPosition;
    public ObjectSequence[] items;
    public ObjectSequence text;
    public ObjectSequence casper;

    //особые эффекты
    public ParticleSystemCleaner goodEffectPrefab;

    /// <summary>
    /// Questions asked so far; askQ compares it with toAsk before asking.
    /// </summary>
    [ReadOnly]
    public int asked;
    public bool canClick;
    public AudioClip bg;

    //sounds
    public int toAsk = 5;

    /// <summary>
    /// Indexed like text.children, since askQ plays itemsSounds at the text's current child index;
    /// both must share one order.
    /// </summary>
    public AudioClip[] itemsS = new AudioClip[12];
    public AudioClip[] goodS = new AudioClip[3];
    public AudioClip[] badS = new AudioClip[3];

    public GameObject replaySoundBtn;

    //randomizers
    private Randomizer itemRandom = new Randomizer(1, 12);
    private Randomizer qRandom = new Randomizer(1, 7);

    //sounds
    private SoundManager sManager;
    private SoundClip bgClip;
    private SoundClip[] itemsSounds = new SoundClip[12];
    private SoundClip[] goodSounds = new SoundClip[3];
    private SoundClip[] badSounds   = new SoundClip[3];
    private AudibleSound curSound;

    /// <summary>
    /// Items already collected; clicks on them are ignored for the rest of the round.
    /// </summary>
    private List<GameObject> inTheBasket = new List<GameObject>();
    private List<ObjectSequence> badClicksList;
    private int badClicks;

    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        sManager.getLayerByName("BACKGROUND").Volume = 0.126f;
        sManager.Play(bgClip).loop = true;

        //items sounds, 12 pcs
        for(int i =0; i<itemsS.Length; i++)
        {
            itemsSounds[i] = sManager.addSound(itemsS[i], "VOICE");
        }
        //good audio
        for(int i =0; i<goodS.Length; i++)
        {
            goodSounds[i] = sManager.addSound(goodS[i], "VOICE");
        }
        //bad audio
        for(int i=0; i<badS.Length;i++)
        {
            badSounds[i] = sManager.addSound(badS[i], "VOICE");
        }

        replaySoundBtn.AddComponent<MouseEventSystem>();
        replaySoundBtn.GetComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(replaySound);

        foreach(ObjectSequence item in items)
        {
            // itemRandom starts at 1, so subtracting one gives a child index.
            item.CurrentChildIndex = (uint)(itemRandom.getRandom() - 1);
            item.gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent += new GenericMouseEvent<ObjectSequence>.MouseDelegate(itemClick);
        }
        askQ();
    }

    private void replaySound(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.UP && canClick == true)
        {
            if (curSound != null)
            {
                curSound.Stop();
            }
            curSound = sManager.Play(itemsSounds[text.CurrentChildIndex]);
        }
    }

    //events

    private void itemClick(ObjectSequence target, MouseEventType type)
    {
        if(type == MouseEventType.UP)
        {
            if(canClick==true)
            {
                if(!(inTheBasket.Contains(target.gameObject)))
                {
                    // Picks which of the three good or bad clips to play.
                    Randomizer randAudio = new Randomizer(0, 2);
                    int tempRand = randAudio.getRandom();
                    // Correct when the item's current sprite has the same name as the text's
                    // current child.
                    if (target.CurrentChild.name == text.CurrentChild.name)
                    {
                        //good click!
                         Debug.Log("good click");

                        target.CurrentChild.GetComponent<SpriteRenderer>().sortingOrder = 1;

                        if(curSound!=null)
                        {
                            curSound.Stop();
                        }
                        sManager.Play(goodSounds[tempRand]); 


                        //move items into the box
                        canClick = false;
                        //switch casper animation
                        casper.CurrentChildIndex = 1;
                        // X moves over 0.5 s, then Y over 0.5 s after a 0.5 s delay, so the item
                        // arrives at 1 s and itemTweenDone asks the next question.
                        target.transform.DOMoveX(targetPosition.x, 0.5f).SetEase(Ease.Linear);
                        target.transform.DOMoveY(targetPosition.y, 0.5f).SetEase(Ease.Linear).SetDelay(0.5f).OnComplete(itemTweenDone);
                        Instantiate(goodEffectPrefab, target.transform.position, new Quaternion());
                        inTheBasket.Add(target.gameObject);
                    }
                    else
                    {
                        // Each wrong item counts once per question, since askQ resets
                        // badClicksList.
                        if (!(badClicksList.Contains(target)))
                        {
                            //switch casper animation
                            casper.CurrentChildIndex = 2;
                            // Casper shows frame 2 for one second, then frame 0 again.
                            StartCoroutine(casperToNormal());
                            //bad click
                            if (curSound != null)
                            {
                                curSound.Stop();
                            }
                            badClicks += 1;
                            curSound = sManager.Play(badSounds[tempRand]);
                            badClicksList.Add(target);
                        }
                    }
                }
            }
        }
    }

    private IEnumerator casperToNormal()
    {
        yield return new WaitForSeconds(1);
        casper.CurrentChildIndex = 0;
    }

    private void itemTweenDone()
    {
        casper.CurrentChildIndex = 0;
        askQ();
    }


    private void askQ()
    {
        // Checked before asking, so with toAsk 5 the sixth call ends the round after five answered
        // questions.
        if(asked>=toAsk)
        {
            Debug.Log("end game good!");
            StarCounter.setAnswers(20, badClicks);
            Navigator.getInstance().LoadLevel("StarsView");
            return;
        }
        badClicksList = new List<ObjectSequence>();
        int tempRandomAnswer = qRandom.getRandom();
        int tempIndex = -1;
        for (int i = 0; i < text.children.Length; i++)
        {
            // The item comes from qRandom's last drawn value; the loop keeps the last text child
            // whose name matches that item's sprite.
            if (text.children[i].name == items[qRandom.randomRule.getLastBlock() - 1].CurrentChild.name)
            {
                tempIndex = i;
            }
        }
        // Every sprite name an item can show must exist among text.children, or the question
        // cannot be asked.
        if (tempIndex == -1) throw new Exception("Somethign went wrong, couldnt find text called:" + items[qRandom.randomRule.getLastBlock() - 1].CurrentChild.name);
        text.setCurrentChildIndex( tempIndex);
        Debug.Log("asking for: "+text.CurrentChild.name);
        // click runs after the clip's length, so clicks stay off while the question is spoken.
        Invoke("click", sManager.Play(itemsSounds[text.CurrentChildIndex]).Sound.Length);
        asked += 1;
    }

    private void click()
    {
        canClick = true;
    }
}
