/*
 * Builds cap5game1, a side-scrolling run. It makes the JepuRuning script, the jepu object with a
 * body, a collider and jump detection, and the ground blocks from Blocks. It adds five flags, six
 * sunike triggers and six trigger eggs, each egg with three item cards above it. The sunike and
 * the eggs report to the script through JepuCollAndAnim. The replay button, the scaling bar and
 * the close button are parented to the camera, so they stay on screen as it moves.
 */
using UnityEngine;
using SelbeRio.Visual;

/// <summary>
/// cap5game1: jepu runs right over ground with gaps and raised blocks, and stops at six eggs for a
/// spoken item. jepu's collider is 1x1, so it stands at y = block top + 0.5 (the heights in jepuY).
/// </summary>
public static class Cap5Jepu
{
	/// <summary>
	/// G is the top of the low blocks, and P1 and P2 are the tops of raised ones. Anything resting
	/// on a block sits 0.5 above its top, as the G + 0.5 and P1 + 0.5 entries show.
	/// </summary>
	const float G = -3.708706f, P1 = -1.382161f, P2 = -0.092161f;

	/// <summary>Left, right and top of each solid block, down to y -6; the gaps between are bottomless.</summary>
	static readonly float[] Blocks = {
		-10, 16, G, 19, 30, G, 30, 48, P1, 48, 56, G, 59, 66, G, 66, 84, P1, 87, 100, P1, 100, 118, G,
		121, 140, G, 143, 150, G, 150, 162, P1, 162, 180, P2, 180, 200, G, 203, 220, G, 223, 240, G, 243, 290, G };
	static readonly float[] EggX = { 40, 74, 95, 132, 172, 255 };
	/// <summary>
	/// Each egg rests on the block under its x. Egg 40 sits on block 30..48 with top P1, so its y
	/// is P1 + 0.5 = -0.882161. Egg 172 sits on block 162..180 with top P2, so its y is 0.4078398.
	/// </summary>
	static readonly float[] EggY = { -0.8821608f, -0.8821602f, -0.8821602f, -3.208706f, 0.4078398f, -3.208706f };
	static readonly float[] FlagX = { -2, 51, 104, 146, 186 };
	static readonly float[] SunikeXY = { 10, G + 0.5f, 26, G + 0.5f, 78, P1 + 0.5f, 112, G + 0.5f, 190, G + 0.5f, 230, G + 0.5f };
	static readonly string[] Items = { "Apfel", "Ball", "Buch", "Auto", "Haus", "Hund", "Katze", "Baum", "Blume", "Fisch", "Hut", "Schuh", "Stern", "Uhr" };
	static readonly string[] Colours = { "red", "blue", "yellow", "green", "purple", "orange", "pink", "white" };

	[Scene("cap5game1")]
	static void Jepu()
	{
		Camera cam = Build.Camera(3.5f, 0);
		JepuRuning run = Build.Obj("SCRIPT").AddComponent<JepuRuning>();
		GameObject jepu = Build.Obj("jepu", null, 0, G + 0.5f);
		run.jepu = jepu.AddComponent<Animator>();
		jepu.AddComponent<Rigidbody2D>();
		jepu.AddComponent<PolygonCollider2D>();
		jepu.AddComponent<JumpDetect>().reference = run;
		run.jumpForce = 400;

		run.groundHolder = Build.Obj("Ground");
		// Each block is centred at the midpoint of its edges, with height top + 6, so it spans y
		// -6 up to its top. For example, -10..16 at G gives width 26, centre (3, -4.854), height
		// 2.291.
		for (int i = 0; i < Blocks.Length; i += 3)
			Build.Box("Block" + (i / 3 + 1), run.groundHolder, (Blocks[i] + Blocks[i + 1]) / 2, (Blocks[i + 2] - 6) / 2, Blocks[i + 1] - Blocks[i], Blocks[i + 2] + 6);
		// run.flags, run.eggs and the ansGr arrays are filled by index and are not created here,
		// so each must already hold enough slots.
		for (int i = 0; i < FlagX.Length; i++)
			run.flags[i] = Build.Obj("Flag" + (i + 1), null, FlagX[i], G + 0.5f);
		for (int i = 0; i < SunikeXY.Length; i += 2)
		{
			GameObject sunike = Build.Box("sunike" + (i / 2 + 1), null, SunikeXY[i], SunikeXY[i + 1]);
			sunike.GetComponent<BoxCollider2D>().isTrigger = true;
			sunike.AddComponent<JepuCollAndAnim>().mainReference = run;
		}

		// The array holds the six existing array references, so assigning groups[i][j] fills
		// run.ansGr0 through ansGr5 directly.
		GameObject[][] groups = { run.ansGr0, run.ansGr1, run.ansGr2, run.ansGr3, run.ansGr4, run.ansGr5 };
		for (int i = 0; i < 6; i++)
		{
			GameObject egg = Build.Sequence("Eggs" + (i + 1), null, EggX[i], EggY[i], Colours).gameObject;
			egg.AddComponent<BoxCollider2D>().isTrigger = true;
			egg.AddComponent<JepuCollAndAnim>().mainReference = run;
			run.eggs[i] = egg;
			for (int j = 0; j < 3; j++)
			{
				// The cards float 2.2 above their egg, at x offsets 1.5, 3.1 and 4.7.
				groups[i][j] = Build.Sequence("Card" + (i + 1) + "_" + (j + 1), null, EggX[i] + 1.5f + 1.6f * j, EggY[i] + 2.2f, Items).gameObject;
				groups[i][j].AddComponent<BoxCollider2D>().size = new Vector2(1.4f, 1.4f);
			}
		}

		run.bar = Build.Obj("ScalingBar", cam.gameObject, 0, 4.3f).AddComponent<ScalingBar>();
		run.soundReplay = Build.Box("SoundReplay", cam.gameObject, -5.8f, 4.2f);
		// Passing false to SetParent keeps the local position (6.2, 4.5), which is now measured
		// from the camera.
		Build.CloseButton().transform.SetParent(cam.transform, false);
		run.poofEffect = Effect("Poof");
		run.goodEffect = Effect("Good");

		run.bg = Build.Clip("jepu_bg", 60);
		run.jumpFX = Build.Clip("jump", 0.3f);
		run.fallFX = Build.Clip("fall", 0.5f);
		run.hitFX = Build.Clip("hit", 0.3f);
		run.itemS = Build.Clips(1, Items);
		run.goodS = Build.Clips(1, "good1", "good2", "good3");
		run.badS = Build.Clips(1, "bad1", "bad2", "bad3");
	}

	/// <summary>
	/// A self-playing 0.5 s particle object with a cleaner. The value returned is whatever
	/// Engine.MakePrefab gives back.
	/// </summary>
	static GameObject Effect(string name)
	{
		GameObject effect = Build.Particles(name, null, 0.5f, true).gameObject;
		effect.AddComponent<ParticleSystemCleaner>();
		return Engine.MakePrefab(effect);
	}
}
