/*
 * Stores audio clips assigned in the inspector: button sounds, a title, eight chapter clips and a
 * game button. Awake and Update are empty, so the component plays nothing itself and only holds
 * these references, in edit mode as well as play mode.
 */
using SelbeRio.Sound;
using UnityEngine;
using SelbeRio.Events;
using SelbeRio.Interface.Navigation;

[ExecuteInEditMode]
public class AddStandaloneSounds : MonoBehaviour {

	public AudioClip backBtn;
	public AudioClip closeBtn;
	public AudioClip continueBtn;
	public AudioClip CuprinsButton;
	public AudioClip restartBtn;
	public AudioClip settings;
	public AudioClip startBtn;
	public AudioClip title;
	public AudioClip TeachersWandBtn;
	
	public AudioClip cap1;
	public AudioClip cap2;
	public AudioClip cap3;
	public AudioClip cap4;
	public AudioClip cap5;
	public AudioClip cap6;
	public AudioClip cap7;
	public AudioClip cap8;

	public AudioClip gameBtn;

	// Use this for initialization
	void Awake () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
