/*
 * Shows a result of 0–3 stars, then returns to the "Interface_Capitol" scene. The static
 * setAnswers sets the count before this runs. Start shrinks every star, then grows the first
 * starCount stars one by one with a sound. After that it plays a spoken clip picked by the count
 * and loads the scene 1.5 seconds after the sequence ends.
 */
using SelbeRio.Interface.Navigation;
using SelbeRio.Sound;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class StarCounter : MonoBehaviour
{

    public GameObject[] stars;

    public AudioClip starSound;
    public AudioClip[] starTextSound;
    private SoundClip starClip;
    private SoundClip[] starTextClips;

    private Vector3 zeroScale;

    // Use this for initialization
    void Start ()
    {                        
        starClip = SoundManager.getInstance ().addSound (starSound, SoundManager.getInstance ().getLayerByName ("BACKGROUND"));
        starTextClips = SoundManager.getInstance ().addSounds (starTextSound, SoundManager.getInstance ().getLayerByName ("VOICE")).ToArray ();
        zeroScale = Vector3.zero;
        // z stays at 1, so the stars vanish in x and y only.
        zeroScale.z = 1;
        foreach (GameObject g in stars) {
            g.transform.localScale = zeroScale;
        }
        // With no stars, text clip 0 plays and the scene loads after 3 + 1.5 seconds.
        if (starCount == 0) {
            
            starTextClips [0].Play ();
            StartCoroutine (loadDelayed (3f));
        } else {
            // Star i scales up over 0.5 seconds after 0.5·i seconds, and its sound is delayed by
            // the same amount.
            for (int i=0; i<starCount; i++) {
                stars [i].transform.DOScale (Vector3.one, 0.5f).SetDelay (0.5f * i).SetEase (Ease.Linear);
                StartCoroutine (SoundManager.getInstance ().PlayWithDelay (starClip, 0.5f * i));
            }

            // The text clip is chosen by star count, so clips 0 to 3 must all be present.
            StartCoroutine (SoundManager.getInstance ().PlayWithDelay (starTextClips [starCount], 0.5f * starCount));

            // For example, with 2 stars the delay is 1 second plus the clip length, and
            // loadDelayed adds 1.5 seconds.
            StartCoroutine (loadDelayed (0.5f * starCount + starTextClips [starCount].Length));
        }
    }

    private IEnumerator loadDelayed (float varDelay)
    {
        yield return new WaitForSeconds (varDelay + 1.5f);
        Navigator.getInstance ().LoadLevel ("Interface_Capitol");
    }

    /// <summary>
    /// Static, so the value set by setAnswers carries into this scene; it is 3 until something sets
    /// it.
    /// </summary>
    private static int starCount = 3;

    public static void setAnswers (int total, int wrong)
    {

        // For example, total 8 and wrong 3 give 37.5%, so 62.5% is correct and the count is 2.
        // With total 0 the float result is infinite or NaN: infinity gives 0 stars, and NaN leaves
        // the count unchanged.
        float percentCorrect = wrong * 100f / total;
        percentCorrect = 100f - percentCorrect;
        Debug.Log ("Had " + total + " possibilities to go wrong, went wrong: " + wrong + " times, witch means " + percentCorrect + "% was correct!");
        if (percentCorrect < 25) {
            starCount = 0;
            return;
        }
        if (percentCorrect < 50 && percentCorrect >= 25) {
            starCount = 1;
            return;
        }
        if (percentCorrect < 75 && percentCorrect >= 50) {
            starCount = 2;
            return;
        }
        if (percentCorrect >= 75) {
            starCount = 3;
            return;
        }

    }
}
