/*
 * Builds cap8game1 for MagicLamp. It makes two level objects, each with ten clickable
 * ObjectSequences in two rows of five, plus a check button, a replay button, bag and smoke
 * positions, and a monkey head with three states. It adds three prefabs and the voice clips.
 * Level-one items switch among three kinds and six bunny states. Level-two items switch among
 * three things, each with a _2dxFX_Color tint child.
 */
using UnityEngine;
using SelbeRio.Visual;

/// <summary>Chapter 8: the magic lamp (MagicLamp). Level one asks "number kind", level two "number colour kind".</summary>
public static class Cap8Lamp
{
	[Scene("cap8game1")]
	static void Build8()
	{
		Build.Camera();
		MagicLamp lamp = Build.Obj("SCRIPT").AddComponent<MagicLamp>();
		lamp.levels = new GameObject[] { Build.Obj("Level1"), Build.Obj("Level2") };
		lamp.lvl1Objects = new GameObject[10];
		lamp.lvl2Objects = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			// i % 5 sets x to -5, -3, -1, 1 or 3. Items 0 to 4 get y 2.5 and items 5 to 9 get y
			// 0.5, so both levels use the same ten places.
			float x = -5 + 2 * (i % 5), y = i < 5 ? 2.5f : 0.5f;
			ObjectSequence one = Build.Sequence("L1_" + i, lamp.levels[0], x, y, "Kind0", "Kind1", "Kind2", "Bunny3", "Bunny4", "Bunny5", "Bunny6", "Bunny7", "Bunny8");
			one.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
			lamp.lvl1Objects[i] = one.gameObject;
			ObjectSequence two = Build.Sequence("L2_" + i, lamp.levels[1], x, y, "Thing0", "Thing1", "Thing2");
			two.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
			foreach (Transform thing in two.transform) Build.Obj("Tint", thing.gameObject).AddComponent<_2dxFX_Color>();
			lamp.lvl2Objects[i] = two.gameObject;
		}
		lamp.checkBtn = Build.Box("CheckButton", null, 4, -3.5f, 1.2f, 1.2f);
		lamp.soundReplayBtn = Build.Box("ReplayButton", null, -5.5f, 4, 1, 1);
		lamp.bagPos = Build.Obj("Bag", null, 0, -3.5f);
		lamp.smoke = Build.Obj("Smoke", null, 0, 1.5f);
		lamp.monkeyHead = Build.Sequence("MonkeyHead", null, -4, -3.5f, "Waiting", "Happy", "Sad").gameObject;
		// The circle prefab is made from an empty object.
		lamp.circle = Engine.MakePrefab(Build.Obj("Circle"));
		lamp.clickEffect = Engine.MakePrefab(Build.Particles("ClickEffect", null, 0.5f, true).gameObject);
		lamp.clickEffect.AddComponent<ParticleSystemCleaner>();
		lamp.starsEffect = Engine.MakePrefab(Build.Particles("StarsEffect", null, 1f, true).gameObject);
		lamp.starsEffect.AddComponent<ParticleSystemCleaner>();
		// The nine clips cover the numbers 2 to 10, so number n is at index n - 2. For example,
		// "5" is nrS[3].
		lamp.nrS = Build.Clips(0.8f, "2", "3", "4", "5", "6", "7", "8", "9", "10");
		lamp.colorS = Build.Clips(0.8f, "colour0", "colour1", "colour2", "colour3", "colour4", "colour5", "colour6");
		lamp.lvl1S = Build.Clips(0.8f, "kind0", "kind1", "kind2", "bunnies");
		lamp.lvl2S = Build.Clips(0.8f, "thing0", "thing1", "thing2");
		lamp.bg = Build.Clip("bg", 30f);
		lamp.goodFX = Build.Clip("good", 0.5f);
		lamp.badFX = Build.Clip("bad", 0.5f);
		lamp.clickFX = Build.Clip("click", 0.2f);
		Build.CloseButton();
	}
}
