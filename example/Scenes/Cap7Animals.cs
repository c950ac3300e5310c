/*
 * Builds cap7game1 for AnimalsAndRooms. Round fills the script's own button, object, frame and
 * voice arrays for three rounds. The scene also gets a replay button, a hidden fade, two particle
 * prefabs and clips. Round two's pictures are the six animals in small and big forms. Round three
 * adds four room boxes and moves each thing onto its room.
 */
using UnityEngine;
using SelbeRio.Visual;

/// <summary>cap7game1: three rounds of picture questions; round three puts each object into its room.</summary>
public static class Cap7Animals
{
	static readonly string[] Animals = { "Hund", "Katze", "Maus", "Pferd", "Kuh", "Schwein", "Schaf", "Ziege", "Huhn", "Ente", "Hase" };
	static readonly string[] Pairs = { "Baer", "Elefant", "Loewe", "Giraffe", "Affe", "Zebra" };
	static readonly string[] Things = { "Herd", "Sofa", "Bett", "Kuehlschrank", "Fernseher", "Schrank", "Badewanne", "Sessel" };
	// lvl3Rooms in the order the script maps them: 6 -> 0, 2 and 5 -> 1, 0 and 3 -> 2, the rest -> 3.
	static readonly string[] Rooms = { "Bad", "Schlafzimmer", "Kueche", "Wohnzimmer" };
	/// <summary>
	/// Holds one entry per Things item, read at the end of Cap7Game1 to pick that thing's room.
	/// </summary>
	static readonly int[] RoomOf = { 2, 3, 1, 2, 3, 1, 0, 3 };

	[Scene("cap7game1")]
	static void Cap7Game1()
	{
		Build.Camera();
		Build.CloseButton();
		AnimalsAndRooms game = Build.Obj("SCRIPT").AddComponent<AnimalsAndRooms>();
		game.soundReplayBtn = Build.Box("ReplayButton", null, -6, 4.3f, 0.8f, 0.8f);
		game.screenFade = Build.Obj("ScreenFade").AddComponent<SpriteRenderer>();
		game.screenFade.color = new Color(0, 0, 0, 0);
		game.screenFade.gameObject.SetActive(false);
		game.clickEffect = Effect("ClickEffect");
		game.animalEffect = Effect("AnimalEffect");
		game.bg = Build.Clip("bg", 60f);
		game.goodFX = Build.Clip("good", 0.5f);
		game.badFX = Build.Clip("bad", 0.5f);

		// The pairs alternate: index 2i holds the small form and 2i+1 the big form, for example
		// "Baer_klein" then "Baer_gross".
		string[] pairs = new string[12];
		for (int i = 0; i < 6; i++)
		{
			pairs[2 * i] = Pairs[i] + "_klein";
			pairs[2 * i + 1] = Pairs[i] + "_gross";
		}
		// Round writes into the arrays it is given, so these must already exist. Each needs four
		// buttons and frames, plus object and voice slots at least as many as the pictures: 11, 12
		// and 8.
		game.levels[0] = Round(1, Animals, game.lvl1Btns, game.lvl1Obj, game.lvl1Cadru, game.lvl1S);
		game.levels[1] = Round(2, pairs, game.lvl2Btns, game.lvl2Obj, game.lvl2Cadru, game.lvl2S);
		game.levels[2] = Round(3, Things, game.lvl3Btns, game.lvl3Obj, game.lvl3Cadru, game.lvl3S);
		// The rooms are centred at x -4.8, -1.6, 1.6 and 4.8 under level three. Each is 3 wide,
		// which leaves 0.2 between rooms.
		for (int i = 0; i < 4; i++)
			game.lvl3Rooms[i] = Build.Box(Rooms[i], game.levels[2], -4.8f + 3.2f * i, 1.5f, 3f, 2.5f);
		// The things are moved by world position, so this must run after the rooms exist. Several
		// things share a room, so they share its exact position.
		for (int i = 0; i < Things.Length; i++)
			game.lvl3Obj[i].transform.position = game.lvl3Rooms[RoomOf[i]].transform.position;
	}

	/// <summary>A round: four buttons showing one of the pictures, their frames, the pictures' objects and voices.</summary>
	static GameObject Round(int n, string[] pics, GameObject[] btns, GameObject[] objs, GameObject[] frames, AudioClip[] voices)
	{
		GameObject level = Build.Obj("Level" + n);
		for (int i = 0; i < 4; i++)
		{
			float x = -4.5f + 3 * i;
			// Each button is a sequence over every picture in its round, so any picture can be
			// shown on it.
			btns[i] = Build.Sequence("L" + n + "Button" + (i + 1), level, x, -3, pics).gameObject;
			btns[i].AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
			frames[i] = Build.Obj("L" + n + "Frame" + (i + 1), level, x, -3);
		}
		for (int i = 0; i < pics.Length; i++)
		{
			// The objects form a row from x -5.5 in steps of 1, so round two's twelve reach 5.5.
			objs[i] = Build.Obj("Bild_" + pics[i], level, -5.5f + i, 2);
			voices[i] = Build.Clip(pics[i], 1.5f);
		}
		return level;
	}

	/// <summary>
	/// A self-playing 0.5 s particle object with a cleaner, turned into a prefab by
	/// Engine.MakePrefab.
	/// </summary>
	static GameObject Effect(string name)
	{
		GameObject fx = Build.Particles(name, null, 0.5f, true).gameObject;
		fx.AddComponent<ParticleSystemCleaner>();
		return Engine.MakePrefab(fx);
	}
}
