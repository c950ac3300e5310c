/*
 * Shows the image and plays the spoken instruction for the current chapter. On any mouse press it
 * loads that chapter's first game scene once.
 */
using UnityEngine;
using SelbeRio.Sound;
using SelbeRio.Events;
using SelbeRio.Interface.Navigation;
using SelbeRio.Data;
using SelbeRio.Interface.InterfacePlayList;

public class Tutorials : MonoBehaviour
{
	public AudioClip[] cerinte;
	public GameObject[] images;
	public GameObject continueButton;
	private SoundClip[] cerinteClips;
	
	private bool canClick = true;
	
	// Use this for initialization
	void Start ()
	{
		cerinteClips = SoundManager.getInstance ().addSounds (cerinte, SoundManager.getInstance ().getLayerByName ("VOICE")).ToArray ();
		foreach (GameObject g in images) {
			g.SetActive (false);
		}
		// The chapter index picks the image and the clip, so both arrays need an entry at that
		// index.
		images [ActionList.currentChapterIndex].SetActive (true);
		cerinteClips [ActionList.currentChapterIndex].Play ();
	}

	void Update ()
	{
		// Left, right or middle press all count, and the press can be anywhere on screen.
		if (Input.GetMouseButtonDown (0) || Input.GetMouseButtonDown (1) || Input.GetMouseButtonDown (2)) {
			if (canClick && Navigator.getInstance ().sceneToLoad == string.Empty) { 
				canClick = false;
				// The index is zero-based, so chapter index 0 loads "cap1game1".
				Navigator.getInstance ().LoadLevel ("cap" + (ActionList.currentChapterIndex + 1) + "game1");
			}
		}
	}
}
