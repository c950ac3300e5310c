/*
 * Builds cap4game1 for CasperTheShopliftingGhost. It creates seven clickable shelf items, each an
 * ObjectSequence over sprite children for all twelve kinds. It also adds a Text sequence over the
 * same kinds, a Casper with three states, a target position for the basket, and a particle prefab
 * for correct answers.
 */
using UnityEngine;
using SelbeRio.Visual;

/// <summary>Chapter 4: Casper's basket. Seven shelf items, the asked word, Casper and the basket.</summary>
public static class Cap4Casper
{
	/// <summary>
	/// Each item's children, the Text sequence's children and itemsS all follow this order. As a
	/// result, one index means the same kind in all three.
	/// </summary>
	static readonly string[] kinds = { "Apfel", "Banane", "Brot", "Milch", "Kaese", "Ei", "Tomate", "Birne", "Wurst", "Saft", "Kuchen", "Fisch" };

	[Scene("cap4game1")]
	static void Cap4Game1()
	{
		Build.Camera();
		CasperTheShopliftingGhost game = Build.Obj("SCRIPT").AddComponent<CasperTheShopliftingGhost>();
		game.items = new ObjectSequence[7];
		for (int i = 0; i < 7; i++)
		{
			// The items run from x -5.5 to 3.5 in steps of 1.5.
			GameObject item = Build.Box("Item" + (i + 1), null, -5.5f + i * 1.5f, -1, 1, 1);
			foreach (string kind in kinds) Build.Obj(kind, item).AddComponent<SpriteRenderer>();
			game.items[i] = item.AddComponent<ObjectSequence>();
		}
		game.text = Build.Sequence("Text", null, 0, 3.5f, kinds);
		game.casper = Build.Sequence("Casper", null, 4.5f, 2, "CasperNormal", "CasperHappy", "CasperSad");
		game.targetPosition = new Vector3(5, -3.5f, 0);

		ParticleSystem effect = Build.Particles("GoodEffect", null, 1f, true);
		effect.gameObject.AddComponent<ParticleSystemCleaner>();
		game.goodEffectPrefab = Engine.MakePrefab(effect.gameObject).GetComponent<ParticleSystemCleaner>();

		game.itemsS = Build.Clips(1.5f, kinds);
		game.goodS = Build.Clips(1f, "good1", "good2", "good3");
		game.badS = Build.Clips(1f, "bad1", "bad2", "bad3");
		game.bg = Build.Clip("bg", 60f);
		game.replaySoundBtn = Build.Box("ReplaySound", null, -5.5f, 4, 1, 1);
		Build.CloseButton();
	}
}
