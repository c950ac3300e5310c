/*
 * Builds cap3game1: a BooringPuzzleLevelManager with one easy level and one hard level. Each level
 * is an inactive object holding three clickable frames, nine puzzle pieces in a 3x3 grid above
 * them, and a replay button. Every frame has a normal background, a highlight background that
 * starts hidden, and ten flower and ten balloon ObjectSequences, each with one child per colour.
 * The two levels differ only in their difficulty value and their voice clips.
 */
using UnityEngine;
using System.Collections.Generic;
using SelbeRio.Events;
using SelbeRio.Visual;

/// <summary>Chapter 3: count the flowers, then the balloons of one colour, to uncover a puzzle.</summary>
public static class Cap3Puzzle
{
	static readonly string[] colours = { "red", "blue", "green", "yellow", "orange", "purple" };

	[Scene("cap3game1")]
	static void Puzzle()
	{
		Build.Camera();
		Build.CloseButton();
		BooringPuzzleLevelManager manager = Build.Obj("SCRIPT").AddComponent<BooringPuzzleLevelManager>();
		manager.bg = Build.Clip("bg", 30f);
		manager.goodEffect = Build.Particles("GoodEffect", manager.gameObject).gameObject.AddComponent<ParticleSystemEvent>();

		// Easy gets "1_flower" through "10_flower", ten clips. Hard gets "2" through "10", nine
		// clips, then two clips per colour, for 9 + 12 = 21 in all.
		List<string> easy = new List<string>(), hard = new List<string>();
		for (int n = 1; n <= 10; n++)
		{
			easy.Add(n + "_flower");
			if (n > 1) hard.Add(n.ToString());
		}
		foreach (string c in colours)
		{
			hard.Add("1_balloon_" + c);
			hard.Add(c + "_balloon");
		}
		manager.easyLevels = new[] { Level("EasyLevel", 0, easy.ToArray()) };
		manager.hardLevels = new[] { Level("HardLevel", 1, hard.ToArray()) };
	}

	/// <summary>An inactive level: three frames, nine puzzle pieces, the puzzle frame, a replay button.</summary>
	static BooringPuzzleLevel Level(string name, int difficulty, string[] voices)
	{
		GameObject go = Build.Obj(name);
		BooringPuzzleLevel level = go.AddComponent<BooringPuzzleLevel>();
		level.difficulty = difficulty;
		level.allS = Build.Clips(1.5f, voices);
		level.donePuzzleFX = Build.Clip("puzzle_done");
		level.badFX = Build.Clip("bad", 0.5f);
		level.replayBtn = Build.Box("Replay", go, -5.5f, 4, 1, 1);
		level.puzzleFrame = Build.Obj("PuzzleFrame", go, 0, 2.5f);
		level.puzzlePieces = new GameObject[9];
		// Piece i goes to column i % 3 and row i / 3, spaced 0.8 apart around x 0 and downward
		// from y 3.3. For example, Piece5 (i = 4) lands at (0, 2.5), exactly where the puzzle
		// frame sits.
		for (int i = 0; i < 9; i++)
			level.puzzlePieces[i] = Build.Obj("Piece" + (i + 1), go, (i % 3 - 1) * 0.8f, 3.3f - (i / 3) * 0.8f);
		level.frames = new PuzzleFrame[3];
		for (int f = 0; f < 3; f++)
		{
			// The frames are centred at x -4.2, 0 and 4.2. Each is 3.8 wide, which leaves 0.4
			// between frames.
			PuzzleFrame frame = Build.Box("Frame" + (f + 1), go, (f - 1) * 4.2f, -2.2f, 3.8f, 3.8f).AddComponent<PuzzleFrame>();
			frame.backgroundSprites = new[] { Build.Obj("Normal", frame.gameObject), Build.Obj("Highlight", frame.gameObject) };
			frame.backgroundSprites[1].SetActive(false);
			frame.flowers = Items(frame.gameObject, "flower");
			frame.baloons = Items(frame.gameObject, "balloon");
			level.frames[f] = frame;
		}
		go.SetActive(false);
		return level;
	}

	/// <summary>Ten items, each an ObjectSequence of the colours ("red_flower", ...).</summary>
	static ObjectSequence[] Items(GameObject frame, string item)
	{
		ObjectSequence[] items = new ObjectSequence[10];
		// The first five items form a row at y 0.6 and the last five a row at y -0.6. In each row
		// x runs -1.4, -0.7, 0, 0.7, 1.4 inside the frame.
		for (int i = 0; i < 10; i++)
			items[i] = Build.Sequence(item, frame, (i % 5 - 2) * 0.7f, i < 5 ? 0.6f : -0.6f,
				System.Array.ConvertAll(colours, c => c + "_" + item));
		return items;
	}
}
