/*
 * Runs a two-level listening game: each dwarf gets random shirt, pants and shoe colors, a voice
 * playlist names the color of one or two clothing parts of a target dwarf, and the player clicks
 * the matching dwarf. Start registers the clips with the SoundManager, wires the mouse handlers,
 * then calls MakeDwarfs and askQ. A correct click lights that dwarf's eyes, and when its particle
 * effect finishes askQ picks the next target. Once every dwarf's eyes are on, level 0 moves to
 * level 1 with recolored dwarfs, and level 1 ends the game by reporting bad clicks and loading the
 * StarsView scene.
 */
using UnityEngine;
using SelbeRio;
using SelbeRio.Events;
using SelbeRio.GameUtil;
using SelbeRio.Sound;
using SelbeRio.Interface.Navigation;
using System.Collections.Generic;
using System;

public class DwarfGame : MonoBehaviour
{
    public Dwarf[] dwarfs;
    public DwarfGame.DwarfColor[] predefColors;
    /// <summary>
    /// Recreated by MakeDwarfs; askQ subtracts 1 from its draws to get an index into dwarfs.
    /// </summary>
    Randomizer dwarfRandom;
    public Dwarf selectedDwarf;
    [ReadOnly]
    public int currentLevel = 0;
    /// <summary>
    /// Starts false and is set true only by click, which runs on a delay after each question
    /// starts, so players cannot answer while the question is still being spoken.
    /// </summary>
    [ReadOnly]
    public bool canClick = false;

	// Audio
	public AudioClip bg;
	public AudioClip goodFX;
	public AudioClip badFX;
	/// <summary>
	/// Holds at most 14 entries, because Start copies each one into allSounds, which is fixed at 14
	/// slots.
	/// </summary>
	public AudioClip[] allS = new AudioClip[14];
	private SoundClip[] allSounds = new SoundClip[14];
    public GameObject replayBtn;

    //Sound
	SoundManager sManager;
	SoundClip goodFXClip;
	SoundClip badFXClip;
	SoundClip bgClip;
    //Stuff
    List<Dwarf> badClicksList;
    /// <summary>
    /// Counted over the whole game and never reset, then passed to StarCounter when the game ends.
    /// </summary>
    private int badClicks;
    /// <summary>
    /// The clips of the current question, kept so the replay button can rebuild the same playlist.
    /// </summary>
    List<SoundClip> curSounds = new List<SoundClip>();
    SoundPlaylist currentPlaylist;
    /// <summary>
    /// SoundManager.reset runs first, so the clips and layers it registers start from a reset
    /// manager.
    /// </summary>
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
		bgClip  = sManager.addSound(bg,"BACKGROUND");
	    goodFXClip = sManager.addSound(goodFX,"SFX");
	 	badFXClip = sManager.addSound(badFX,"SFX");
		// Lowers only the BACKGROUND layer, so voice and effect clips stay at full volume over the
		// loop.
		sManager.getLayerByName("BACKGROUND").Volume = 0.126f;
		sManager.Play(bgClip).loop = true;
		
        for(int i = 0; i < allS.Length;i++){
			allSounds[i] = sManager.addSound(allS[i],"VOICE");
		}

        // GetOrAddComponent avoids adding a second MouseEventSystem if the button already has one.
        replayBtn.GetOrAddComponent<MouseEventSystem>().MouseEvent += replaySound;
        foreach (Dwarf d in dwarfs)
        {
            DwarfMouseEvent dwarfEvent = d.gameObject.AddComponent<DwarfMouseEvent>();
            dwarfEvent.MouseEvent += dwarfClick;
        }
        MakeDwarfs();
        askQ();

    }

    /// <summary>
    /// Stops any running playlist before rebuilding one from curSounds, so a repeat never overlaps
    /// the question still being spoken.
    /// </summary>
    private void replaySound(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.OnClicked)
        {
            if (canClick)
            {
                if (currentPlaylist != null)
                    currentPlaylist.Stop();
                currentPlaylist = sManager.createPlaylist(curSounds);
                currentPlaylist.Play();
            }
        }
    }


    private void dwarfClick(Dwarf target, MouseEventType type)
    {
        if (type == MouseEventType.OnClicked)
        {
            if (canClick)
            {
                // A match lights the eyes and blocks input; askQ runs only once the particle
                // effect signals goodEffectDone.
                if (this.selectedDwarf == target)
                {
                    selectedDwarf.eyes.SetActive(true);
                    selectedDwarf.goodEffect.attachedParticleSystem.Play();
                    selectedDwarf.goodEffect.ResetEvent();

                    selectedDwarf.goodEffect.ParticleSystemDone += goodEffectDone;
                    canClick = false;
                    if (currentPlaylist != null)
                        currentPlaylist.Stop();
                    sManager.Play(goodFXClip);

                }
                else
                {
                    Debug.Log("bad click!");
                    // Dwarfs already found are ignored, and each wrong dwarf counts at most once
                    // per question, because askQ clears badClicksList. For example, clicking the
                    // same wrong dwarf three times adds 1 to badClicks.
                    if (!target.eyes.activeSelf)
                    {
                        if (!badClicksList.Contains(target))
                        {
                            sManager.Play(badFXClip);
                            badClicksList.Add(target);
                            badClicks++;
                        }
                    }
                }
            }


        }
    }

    private void goodEffectDone(ParticleSystemEvent target)
    {
        selectedDwarf.goodEffect.attachedParticleSystem.Stop();
        askQ();
    }

    /// <summary>
    /// Colors every dwarf one clothing part at a time, drawing from a fresh color Randomizer for
    /// each part, and turns off every dwarf's eyes so all of them count as unfound again.
    /// </summary>
    public void MakeDwarfs()
    {
        dwarfRandom = new Randomizer(1, 7);
        Dwarf.ElementType[] element = new Dwarf.ElementType[] { Dwarf.ElementType.SHIRT, Dwarf.ElementType.PANTS, Dwarf.ElementType.SHOES };
    
        //if easy level
        if(currentLevel == 0)
        {
            foreach (Dwarf.ElementType type in element)
            {
                Randomizer color = new Randomizer(1, predefColors.Length);
                foreach (Dwarf d in dwarfs)
                {
                    d.setColor(type,predefColors[color.getRandom()-1]);
                    d.eyes.SetActive(false);
                }
            }
        }
        else
        {
            // On level 1, a single draw from rand selects one clothing part, read back through
            // getLastBlock; that part's colors are drawn with getRandom(true), and the other parts
            // with plain getRandom.
            Randomizer rand = new Randomizer(1, 3);
            rand.getRandom();

            foreach (Dwarf.ElementType type in element)
            {
                Randomizer color = new Randomizer(1, predefColors.Length);
                foreach (Dwarf d in dwarfs)
                {
                    // Compares the enum's integer value with the draw minus 1, the same mapping
                    // askQ uses when it casts a draw to ElementType.
                    if((int)type == rand.randomRule.getLastBlock()-1)
                        d.setColor(type, predefColors[color.getRandom(true)-1]);
                    else
                        d.setColor(type, predefColors[color.getRandom()-1]);

                    d.eyes.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Clears the per-question bad-click list, and advances the level or ends the game once every
    /// dwarf has been found. It then picks a target dwarf and builds the spoken question from VOICE
    /// clips found by word, by the color's name and by the enum name.
    /// </summary>
    void askQ()
    {
        badClicksList = new List<Dwarf>();
        Randomizer elementRandom = new Randomizer(1,3);
        bool allDone = true;

        foreach(Dwarf d in dwarfs)
        {
            if (!d.eyes.activeSelf)
                allDone = false;
        } 

        if(allDone)
        {
            if(currentLevel < 1)
            {
                currentLevel++;
                MakeDwarfs();
            }
            else
            {
                Debug.Log("end game good!");
                // Returns at once after loading the next scene, so no new question is built.
                StarCounter.setAnswers(42,badClicks);
                Navigator.getInstance().LoadLevel("StarsView");
                return;
            }
        }

        curSounds = new List<SoundClip>();

        if (currentLevel == 0)
        {
            selectedDwarf = dwarfs[dwarfRandom.getRandom() - 1];
            // The draw minus 1 is cast to the enum, so a draw of 1 gives the member with value 0.
            Dwarf.ElementType type = (Dwarf.ElementType)(elementRandom.getRandom() - 1);
            string types = type.ToString();
            string colors = selectedDwarf.elementColors[type].name;

            // click is called by its string name, so renaming that method silently stops input
            // from ever unlocking.
            Invoke("click", 2.3f);

            // SHIRT takes the article das; every other part takes die.
            if (type == Dwarf.ElementType.SHIRT)
            {
                Debug.Log("ask: das " + colors + " " + types);

                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName("das"));
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName(colors));
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName(types));

                if (currentPlaylist != null)
                    currentPlaylist.Stop();
                currentPlaylist = sManager.createPlaylist(curSounds);
                currentPlaylist.Play();
            }
            else
            {
                Debug.Log("ask: die " + colors + " " + types);
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName("die"));
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName(colors));
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName(types));
                if (currentPlaylist != null)
                    currentPlaylist.Stop();
                currentPlaylist = sManager.createPlaylist(curSounds);
                currentPlaylist.Play();
            }
        }
        else
        {
           
            selectedDwarf = dwarfs[dwarfRandom.getRandom() - 1];
            Dwarf.ElementType type = (Dwarf.ElementType)(elementRandom.getRandom() - 1);
            string types = type.ToString();
            string colors = selectedDwarf.elementColors[type].name;


            // The second part comes from the same elementRandom as the first, and its color is
            // read from the same target dwarf.
            type = (Dwarf.ElementType)(elementRandom.getRandom() - 1);
            string types2 = type.ToString();
            string colors2 = selectedDwarf.elementColors[type].name;

            // Only when exactly one of the two parts is SHIRT does das appear, placed before that
            // part; every other pair is spoken with die before both.
            if (types == "SHIRT" && types2 != "SHIRT")
            {
                Debug.Log("ask: das " + colors + " " + types + " und die " + colors2 + " " + types2);
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName("das"));
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName(colors));
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName(types));
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName("und"));
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName("die"));
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName(colors2));
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName(types2));
            }
            else if (types != "SHIRT" && types2 == "SHIRT")
            {
                Debug.Log("ask: die " + colors + " " + types + " und das " + colors2 + " " + types2);
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName("die"));
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName(colors));
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName(types));
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName("und"));
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName("das"));
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName(colors2));
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName(types2));
            }
            else
            {
                Debug.Log("ask: die " + colors + " " + types + " und die " + colors2 + " " + types2);
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName("die"));
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName(colors));
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName(types));
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName("und"));
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName("die"));
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName(colors2));
                curSounds.Add(sManager.getLayerByName("VOICE").getSoundByName(types2));
            }

            if (currentPlaylist != null)
                currentPlaylist.Stop();
            currentPlaylist = sManager.createPlaylist(curSounds);
            currentPlaylist.Play();
            // Level 1 waits 4 seconds before accepting clicks, because its question is longer than
            // level 0's, which waits 2.3 seconds.
            Invoke("click", 4f);
        }
 

    }

    void click()
    {
        canClick = true;
    }

    void Update()
    {
    }

    [Serializable]
    public struct DwarfColor
    {
        public float red;
        public float green;
        public float blue;
        public string name;

        public DwarfColor(float red, float green, float blue, string name)
        {
            this.red = red;
            this.green = green;
            this.blue = blue;
            this.name = name;
        }


        /// <summary>
        /// Compares only the three channels and ignores name, and it casts obj to DwarfColor
        /// without checking its type first.
        /// </summary>
        public override bool Equals(object obj)
        {
            var color = (DwarfColor)obj;
            return color.red == red && green == color.green && blue == color.blue;
        }

        public override int GetHashCode()
        {
            // Uses only the channels Equals compares, so equal colors give equal hashes. For
            // example, red 1, green 0.5 and blue 0.5 give round(0.125) = 0 plus round(2) = 2, so
            // the hash is 2.
            return Mathf.RoundToInt(red * green * blue * blue) + Mathf.RoundToInt(red + green + blue);
        }
    }
}


/// <summary>
/// Closes the generic type so Start can add it with AddComponent, since Unity cannot add an open
/// generic component.
/// </summary>
public class DwarfMouseEvent : GenericMouseEvent<Dwarf> { }
