/*
 * Plays one randomly chosen particle effect at a time, switching every intervarlBetweenEffects
 * seconds.
 */
using UnityEngine;
using SelbeRio.GameUtil;

public class RandomEffect : MonoBehaviour
{

    public float intervarlBetweenEffects = 1f;
    public ParticleSystem[] effects;
    private float lastEffect;
    private Randomizer effectRandom;

    // Use this for initialization
    void Awake ()
    {

        // All effects start stopped, so nothing plays until the first interval has passed.
        foreach (ParticleSystem p in effects) {
            p.Stop ();
        }

        // The randomizer yields values from 1 up, and they are reduced by one before indexing
        // effects.
        effectRandom = new Randomizer (1, effects.Length, false);

        lastEffect = Time.time;
    }
	
    // Update is called once per frame
    void Update ()
    {
        // Each time the interval passes, every effect is stopped and a single new one is started.
        if (lastEffect + intervarlBetweenEffects < Time.time) {
            foreach (ParticleSystem p in effects) {
                p.Stop ();
            }

            lastEffect = Time.time;

            effects [effectRandom.getRandom (true) - 1].Play ();
        }
    }
}
