/*
 * Builds the cap1game1 scene. It makes a camera, a close button and a DwarfGame script, then gives
 * the script eight named colours, fourteen half-second voice clips, background and effect clips, a
 * replay button and seven clickable dwarfs. Each dwarf carries three tinted clothing children,
 * eyes that start hidden, and a particle effect with a ParticleSystemEvent. The dwarfs are stored
 * in game.dwarfs in order from left to right.
 */
using UnityEngine;
using SelbeRio.Events;

/// <summary>Chapter 1: find the dwarf by the colours of his clothes (DwarfGame, Dwarf).</summary>
public static class Cap1Dwarfs
{
	/// <summary>
	/// Child names in the order that tints[0], tints[1] and tints[2] are handed to shirt, pants and
	/// shoes.
	/// </summary>
	static readonly string[] parts = { "Shirt", "Pants", "Shoes" };

	[Scene("cap1game1")]
	static void Cap1Game1()
	{
		Build.Camera();
		Build.CloseButton();
		DwarfGame game = Build.Obj("SCRIPT").AddComponent<DwarfGame>();
		game.predefColors = new DwarfGame.DwarfColor[] {
			new DwarfGame.DwarfColor(1, 0, 0, "rot"), new DwarfGame.DwarfColor(0, 0, 1, "blau"),
			new DwarfGame.DwarfColor(1, 1, 0, "gelb"), new DwarfGame.DwarfColor(0, 1, 0, "gruen"),
			new DwarfGame.DwarfColor(0, 0, 0, "schwarz"), new DwarfGame.DwarfColor(1, 1, 1, "weiss"),
			new DwarfGame.DwarfColor(1, 0.5f, 0, "orange"), new DwarfGame.DwarfColor(0.5f, 0, 0.5f, "lila") };
		game.allS = Build.Clips(0.5f, "das", "die", "und", "SHIRT", "PANTS", "SHOES",
			"rot", "blau", "gelb", "gruen", "schwarz", "weiss", "orange", "lila");
		game.bg = Build.Clip("bg", 20f);
		game.goodFX = Build.Clip("goodFX", 1f);
		game.badFX = Build.Clip("badFX", 0.5f);
		game.replayBtn = Build.Box("ReplayButton", null, -6, 4.3f, 0.8f, 0.8f);

		game.dwarfs = new Dwarf[7];
		for (int i = 0; i < 7; i++)
		{
			// The dwarfs are 1.8 apart starting at x -5.4, so the seventh sits at -5.4 + 1.8 * 6 =
			// 5.4. Each box is 1.4 wide, which leaves a 0.4 gap between neighbours.
			Dwarf dwarf = Build.Box("Dwarf" + (i + 1), null, -5.4f + 1.8f * i, -1, 1.4f, 3).AddComponent<Dwarf>();
			_2dxFX_ColorRGB[] tints = new _2dxFX_ColorRGB[3];
			// The parts stack downward from y 0.3 in steps of 0.7, relative to the dwarf: shirt at
			// 0.3, pants at -0.4, shoes at -1.1.
			for (int p = 0; p < 3; p++)
				tints[p] = Build.Obj(parts[p], dwarf.gameObject, 0, 0.3f - 0.7f * p).AddComponent<_2dxFX_ColorRGB>();
			dwarf.shirt = tints[0];
			dwarf.pants = tints[1];
			dwarf.shoes = tints[2];
			dwarf.eyes = Build.Obj("Eyes", dwarf.gameObject, 0, 1);
			dwarf.eyes.SetActive(false);
			dwarf.goodEffect = Build.Particles("GoodEffect", dwarf.gameObject, 1.5f).gameObject.AddComponent<ParticleSystemEvent>();
			game.dwarfs[i] = dwarf;
		}
	}
}
