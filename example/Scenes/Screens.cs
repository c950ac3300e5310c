/*
 * Builds the scenes around the games. Init holds only a GlobalInit, and VideoPlayer is empty.
 * Interface_Capitol has a game button, a teacher's wand button, and one GAME element whose
 * indicator is a GermanIndicator with a hidden star. Tutorials pairs eight three-second clips with
 * eight images and adds a continue object. StarsView has three stars, their sounds, and three
 * particle effects held by a RandomEffect.
 */
using UnityEngine;
using SelbeRio.Interface.CapitolInterface;

/// <summary>The screens around the games: start-up, video, chapter screen, tutorials, stars.</summary>
public static class Screens
{
	[Scene("Init")]
	static void Init()
	{
		Build.Obj("GlobalInit").AddComponent<GlobalInit>();
	}

	/// <summary>Video playback is not rebuilt: an empty scene.</summary>
	[Scene("VideoPlayer")]
	static void VideoPlayer()
	{
	}

	[Scene("Interface_Capitol")]
	static void Capitol()
	{
		Build.Camera();
		Build.Box("GameButton", null, -3, 0, 2, 1).AddComponent<GameButton>();
		Build.Box("TeachersWandButton", null, 3, 0, 2, 1).AddComponent<TeachersWandButton>();
		GermanIndicator german = Build.Obj("GermanIndicator", null, 0, 3).AddComponent<GermanIndicator>();
		german.indicator = Build.Obj("IndicatorStar", german.gameObject);
		// The star starts hidden.
		german.indicator.SetActive(false);
		Element element = Build.Obj("Element", null, 0, 2).AddComponent<Element>();
		element.type = CapElementType.GAME;
		element.indicator = german;
	}

	[Scene("Tutorials")]
	static void Tutorials()
	{
		Build.Camera();
		Tutorials tutorials = Build.Obj("Tutorials").AddComponent<Tutorials>();
		// cerinte and images must have the same length, since both are filled in the same loop
		// over i.
		tutorials.cerinte = new AudioClip[8];
		tutorials.images = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			tutorials.cerinte[i] = Build.Clip("tutorial" + (i + 1), 3f);
			tutorials.images[i] = Build.Obj("TutorialImage" + (i + 1), tutorials.gameObject);
		}
		tutorials.continueButton = Build.Obj("Continue", tutorials.gameObject, 0, -4);
	}

	[Scene("StarsView")]
	static void StarsView()
	{
		Build.Camera();
		StarCounter counter = Build.Obj("StarCounter").AddComponent<StarCounter>();
		counter.stars = new GameObject[3];
		// The stars sit at x -2, 0 and 2.
		for (int i = 0; i < 3; i++) counter.stars[i] = Build.Obj("Star" + (i + 1), counter.gameObject, (i - 1) * 2, 0);
		counter.starSound = Build.Clip("star", 0.5f);
		// Four clips, one more than the number of stars.
		counter.starTextSound = Build.Clips(2f, "stars0", "stars1", "stars2", "stars3");
		RandomEffect random = Build.Obj("Effects").AddComponent<RandomEffect>();
		random.effects = new ParticleSystem[3];
		// These effects keep playOnAwake false, so they do not start on their own.
		for (int i = 0; i < 3; i++) random.effects[i] = Build.Particles("Effect" + (i + 1), random.gameObject, 0.8f);
	}
}
