/*
 * Runs a pick-the-card round. On enable it draws a target face, plays the VOICE sound named after
 * that face on the first card, and deals faces to the cards. A mouse-down on a card is then judged
 * against the target. Start wires the replay button and a SequenceMouseEvent on each card;
 * OnEnable calls Start first if needed, so those components exist before it re-enables them. Each
 * click locks input through canClick until a delayed nextStep or nextStepNoDispatch unlocks it,
 * timed to the feedback sound.
 */
using UnityEngine;
using SelbeRio.Visual;
using UnityEngine.Events;
using SelbeRio.Events;
using System.Collections.Generic;
using SelbeRio.Sound;
using SelbeRio.GameUtil;

public class BooringLevel : MonoBehaviour
{
    /// <summary>
    /// Raised from nextStep with true for the target card and false for a wrong one; cardClick
    /// ignores every click while no handler is attached.
    /// </summary>
    public event UnityAction<bool> CardClick;
    public ObjectSequence[] cards;

    public Randomizer cardRandom = new Randomizer(1, 4);

	public AudioClip goodFX;
	public AudioClip badFX;

	public GameObject replayBtn;

    [ReadOnly]
    public bool canClick = true;

    private bool lastGood;
    private SequenceMouseEvent[] mouseEventComponents;
    private bool started = false;

	private AudibleSound curSound;
	public FishiesLevelManager gameManager;

    void Start()
    {
        // OnEnable can call Start before Unity does, so this guard keeps the handlers from being
        // attached twice.
        if (started == true) return;
		replayBtn.GetOrAddComponent<MouseEventSystem>().MouseEvent += soundReplay;
        mouseEventComponents = new SequenceMouseEvent[cards.Length];

        for (int i = 0; i < cards.Length; i++)
        {
            ObjectSequence o = cards[i];
            SequenceMouseEvent seq = o.gameObject.GetOrAddComponent<SequenceMouseEvent>();
            mouseEventComponents[i] = seq;
            seq.MouseEvent += cardClick;
        }
        started = true;
    }
		/// <summary>
		/// Cards picked wrongly since the last OnEnable; picking one of them again unlocks input
		/// without raising CardClick.
		/// </summary>
		private List<ObjectSequence> badClicksList;
		void soundReplay(GameObject target, SelbeRio.Events.MouseEventType type){
			if (type == SelbeRio.Events.MouseEventType.MOUSE_DOWN && canClick == true) {
				if(curSound!=null) curSound.Stop();
				curSound.Play();
			}
		}
    void cardClick(ObjectSequence target, SelbeRio.Events.MouseEventType type)
    {
        if (type == SelbeRio.Events.MouseEventType.MOUSE_DOWN && canClick == true &&  CardClick != null)
        {
            canClick = false;

			// The code treats the last draw minus one as the target child index: if the draw was
			// 3, only a card showing child index 2 counts as good.
			lastGood = target.CurrentChildIndex == cardRandom.randomRule.getLastBlock() - 1;
			if (lastGood) {
				Debug.Log ("good click");
				// The unlock is scheduled 0.8 seconds before the good sound ends, so CardClick
				// fires while the clip is still playing.
				Invoke("nextStep", gameManager.sManager.Play(gameManager.goodFXBooringLevelClip).Sound.Length-0.8f);
			} else {
				Debug.Log ("bad click");
				if(badClicksList.Contains(target)==false){
					badClicksList.Add(target);
					Invoke("nextStep", gameManager.sManager.Play(gameManager.badFXBooringLevelClip).Sound.Length);
				}else{
					Invoke("nextStepNoDispatch", gameManager.sManager.Play(gameManager.badFXBooringLevelClip).Sound.Length);
				}
			}

			// This card stays unclickable until the next OnEnable turns every card handler back
			// on.
			target.gameObject.GetComponent<SequenceMouseEvent> ().enabled = false;
        }
    }

    void nextStep()
    {
        CardClick(lastGood);
        canClick = true;
    }
	void nextStepNoDispatch()
	{
		canClick = true;
	}

    void OnEnable()
    {
		if (started == false) Start ();
		badClicksList = new List<ObjectSequence>();
		canClick = true;
        Randomizer r = new Randomizer(1, 4);
		cardRandom.getRandom();

		Debug.Log ("Asking for:" + cards [0].children [cardRandom.randomRule.getLastBlock () - 1].name);
		// Kept so the replay button can stop and restart the same prompt.
		curSound = gameManager.sManager.getLayerByName ("VOICE").getSoundByName (cards [0].children [cardRandom.randomRule.getLastBlock () - 1].name).Play ();


        foreach (ObjectSequence o in cards)
        {
            // A fresh 1..4 randomizer deals each face once, so exactly one card shows the target.
            o.setCurrentChildIndex(r.getRandom() - 1);
        }

        foreach (SequenceMouseEvent s in mouseEventComponents)
        {
            s.enabled = true;
        }

    }
}
