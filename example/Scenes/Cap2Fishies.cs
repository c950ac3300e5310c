using UnityEngine;
using SelbeRio.Visual;

/// <summary>cap2game1: card rounds (which fish was named?) and path rounds (swim that fish).</summary>
public static class Cap2Fishies
{
	static readonly string[] animals = { "Goldfisch", "Clownfisch", "Kugelfisch", "Schwertfisch" };

	[Scene("cap2game1")]
	static void Fishies()
	{
		Build.Camera();
		Build.CloseButton();
		FishiesLevelManager manager = Build.Obj("SCRIPT").AddComponent<FishiesLevelManager>();
		manager.types = new[] { FishiesLevelManager.LevelType.BOORING, FishiesLevelManager.LevelType.FUN, FishiesLevelManager.LevelType.BOORING, FishiesLevelManager.LevelType.FUN };
		manager.animalS = Build.Clips(1.5f, animals);
		manager.bg = Build.Clip("bg", 60f);
		manager.goodFX = Build.Clip("goodFX");
		manager.badFX = Build.Clip("badFX");
		manager.goodFXBooringLevel = Build.Clip("goodFXBooringLevel", 1.5f);
		manager.badFXBooringLevel = Build.Clip("badFXBooringLevel");
		manager.goodFXLineDragger = Build.Clip("goodFXLineDragger", 0.5f);
		manager.badFXLineDragger = Build.Clip("badFXLineDragger", 0.5f);
		manager.playButton = Build.Box("Play", null, -1.5f, -4.4f);
		manager.stopButton = Build.Box("Stop", null, 0, -4.4f);
		manager.restartButton = Build.Box("Restart", null, 1.5f, -4.4f);
		manager.playButton.SetActive(false);
		manager.stopButton.SetActive(false);

		BooringLevel booring = Build.Obj("BooringLevel").AddComponent<BooringLevel>();
		booring.gameManager = manager;
		booring.replayBtn = Build.Box("Replay", booring.gameObject, 0, 3);
		booring.cards = new ObjectSequence[4];
		for (int i = 0; i < 4; i++)
		{
			booring.cards[i] = Build.Sequence("Card" + (i + 1), booring.gameObject, -4.5f + 3 * i, 0, animals);
			booring.cards[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2.5f, 2.5f);
		}
		booring.gameObject.SetActive(false);
		manager.booringLevel = booring;

		ParticleSystemCleaner bad = Build.Particles("BadEffect", null, 1f, true).gameObject.AddComponent<ParticleSystemCleaner>();
		Engine.MakePrefab(bad.gameObject);
		manager.levels = new[] {
			// Straight, the path misses both starfish; through them it clears rock and shark.
			Level("Level1", manager, bad, new[] { -2.5f, 2.5f, 2.5f, 2.5f }, new[] { 0, 2.5f }, -4, 4, -3),
			// Straight, the path hits the rock.
			Level("Level2", manager, bad, new[] { -2.5f, -2.5f, 2.5f, 2.5f }, new[] { 1.7f, 0 }, -4, 4, 3.8f) };
	}

	/// <summary>An inactive path level: fish at the start, three points on a straight line to the end.</summary>
	static LineDragger Level(string name, FishiesLevelManager manager, ParticleSystemCleaner bad, float[] stars, float[] rock, float sharkFrom, float sharkTo, float sharkY)
	{
		LineDragger level = Build.Obj(name).AddComponent<LineDragger>();
		GameObject go = level.gameObject;
		level.gameManager = manager;
		level.badEffectprefab = bad;
		// The kinematic body sits on the animal, the colliders on its fish, so the animal's
		// ColliderEventSystem hears the fish's triggers.
		level.animal = Build.Sequence("Animal", go, -5.5f, 0, animals);
		level.animal.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
		foreach (Transform fish in level.animal.transform)
		{
			fish.gameObject.AddComponent<Animator>();
			BoxCollider2D box = fish.gameObject.AddComponent<BoxCollider2D>();
			box.size = new Vector2(1, 0.6f);
			box.isTrigger = true;
		}

		PathCreator path = Build.Obj("Path", go, -5.5f, 0).AddComponent<PathCreator>();
		path.pathRenderer = path.gameObject.AddComponent<LineRenderer>();
		path.startObject = Build.Obj("Start", go, -5.5f, 0).transform;
		path.endObject = Build.Obj("End", go, 5.5f, 0).transform;
		path.IntermediateObject = new Transform[3];
		for (int i = 0; i < 3; i++)
			path.IntermediateObject[i] = Build.Box("Point" + (i + 1), go, -2.5f + 2.5f * i, 0, 0.6f, 0.6f).transform;
		level.creator = path;

		level.starfish = new GameObject[stars.Length / 2];
		for (int i = 0; i < level.starfish.Length; i++)
			level.starfish[i] = Met(Build.Box("Starfish" + (i + 1), go, stars[2 * i], stars[2 * i + 1], 0.8f, 0.8f));
		Shark shark = Met(Build.Box("Shark", go, sharkFrom, sharkY, 1.5f, 0.8f)).AddComponent<Shark>();
		shark.endPoint = new Vector3(sharkTo, sharkY, 0);
		level.obstacles = new[] { Met(Build.Box("Rock", go, rock[0], rock[1], 0.8f, 0.8f)), shark.gameObject };
		go.SetActive(false);
		return level;
	}

	/// <summary>What the kinematic fish meets needs a dynamic body, as in Unity; a trigger without
	/// gravity, so nothing falls or is pushed. The drag points have none, so the fish passes them.</summary>
	static GameObject Met(GameObject thing)
	{
		thing.GetComponent<BoxCollider2D>().isTrigger = true;
		thing.AddComponent<Rigidbody2D>().gravityScale = 0;
		return thing;
	}
}
