/*
 * Builds cap6game1 for StarCatcher. It makes a choose-shape screen with three clickable choices,
 * eight inactive levels, eight star slots across the top, two buttons, a transparent screen fader
 * and a particle prefab. Each level holds two ledges, a shape ObjectSequence with a dynamic body
 * whose children carry ScaleClick, and a trigger star below the gap. The choices, every level
 * shape and shapesS all follow the order of shapes.
 */
using UnityEngine;
using SelbeRio.Visual;

/// <summary>Chapter 6: choose the spoken shape, then shrink it by clicks until it falls onto the star.</summary>
public static class Cap6Stars
{
	static readonly string[] shapes = { "Circles", "Squares", "Triangles" };

	[Scene("cap6game1")]
	static void Game()
	{
		Build.Camera();
		Build.CloseButton();
		StarCatcher catcher = Build.Obj("SCRIPT").AddComponent<StarCatcher>();

		catcher.chooseShapeLvl = Build.Obj("ChooseShape");
		for (int i = 0; i < 3; i++)
		{
			ObjectSequence choice = Build.Sequence("Choice" + (i + 1), catcher.chooseShapeLvl, (i - 1) * 3, 0, shapes);
			choice.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
			// shapesToChoose, lvls, mainCharacter and stars are filled by index and must already
			// have three, eight, eight and eight slots.
			catcher.shapesToChoose[i] = choice.gameObject;
		}

		// Each level: a shape 2 wide resting on two ledges over a gap of 1.8, 1.4 or 1.0, so it needs
		// 1, 2 or 3 clicks (0.25 → 0.20 → 0.15 → 0.10 of its 8-wide box) to fall onto the star below.
		for (int i = 0; i < 8; i++)
		{
			GameObject lvl = Build.Obj("Level" + (i + 1));
			// i % 3 cycles through 0, 1 and 2. Levels 1, 4 and 7 get a gap of 1.8, levels 2, 5 and
			// 8 get 1.4, and levels 3 and 6 get 1.0.
			float gap = 1.8f - 0.4f * (i % 3);
			// The ledges are 7 wide, with their inner edges at plus and minus gap / 2. With gap
			// 1.8, the left ledge is centred at -4.4 and spans -7.9 to -0.9.
			Build.Box("LedgeLeft", lvl, -3.5f - gap / 2, 0, 7, 0.5f);
			Build.Box("LedgeRight", lvl, 3.5f + gap / 2, 0, 7, 0.5f);
			// The shape's 8-wide box at scale 0.25 is 2 tall. It rests on the ledge top at 0.25
			// when its centre is at 0.25 + 1 = 1.25, so starting at 1.26 leaves 0.01 of clearance.
			ObjectSequence shape = Build.Sequence("shape", lvl, 0, 1.26f, shapes);
			shape.gameObject.AddComponent<Rigidbody2D>();
			foreach (Transform child in shape.transform)
			{
				child.localScale = new Vector3(0.25f, 0.25f, 1);
				child.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(8, 8);
				child.gameObject.AddComponent<ScaleClick>();
			}
			GameObject star = Build.Box("LevelStar", lvl, 0, -3.5f);
			star.GetComponent<BoxCollider2D>().isTrigger = true;
			star.AddComponent<StarCollider>();
			lvl.SetActive(false);
			catcher.lvls[i] = lvl;
			catcher.mainCharacter[i] = shape.gameObject;
		}

		for (int i = 0; i < 8; i++)
			catcher.stars[i] = Build.Sequence("Star" + (i + 1), null, -2.8f + i * 0.8f, 4.3f, "StarEmpty", "StarEarned").gameObject;

		catcher.reloadBtn = Build.Box("ReloadButton", null, -5.8f, 4.3f, 0.8f, 0.8f);
		catcher.soundReplayBtn = Build.Box("ReplayButton", null, -4.8f, 4.3f, 0.8f, 0.8f);
		// z -5 puts the fader between the camera at -10 and the scene at 0. Alpha 0 makes it start
		// fully clear.
		catcher.screenFader = Build.Obj("ScreenFader", null, 0, 0, -5).AddComponent<SpriteRenderer>();
		catcher.screenFader.color = new Color(0, 0, 0, 0);

		ParticleSystem effect = Build.Particles("StarEffect", null, 1f, true);
		effect.gameObject.AddComponent<ParticleSystemCleaner>();
		catcher.effect = Engine.MakePrefab(effect.gameObject);

		catcher.shapesS = Build.Clips(2f, shapes);
		catcher.goodS = Build.Clips(1f, "good1", "good2", "good3");
		catcher.badS = Build.Clips(1f, "bad1", "bad2", "bad3");
		catcher.bg = Build.Clip("music", 60f);
		catcher.goodFX = Build.Clip("starFX", 0.5f);
	}
}
