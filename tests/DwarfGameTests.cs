/*
 * Plays the cap1game1 scene to its end. WaitForTaps polls until taps are open, and Wrong picks a
 * wrong dwarf by position. The test checks that repeated taps on one wrong dwarf count once per
 * question and that the replay button speaks three lines. It checks that the found dwarf is never
 * counted and that the final log holds the total of 3. CloseButtonBringsCapitolBack checks that
 * the close button leads to Interface_Capitol.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DwarfGameTests
{
	static void WaitForTaps(DwarfGame game)
	{
		// Stops after at most 100 steps of 0.1 s (10 s), or sooner once taps are open or the scene
		// has changed.
		for (int i = 0; i < 100 && !game.canClick && Engine.SceneName == "cap1game1"; i++) Host.Wait(0.1f);
	}

	static string Wrong(DwarfGame game, int skip)
	{
		// Takes dwarfs other than the selected one whose eyes object is inactive, skipping the
		// first skip of them.
		return game.dwarfs.Where(d => d != game.selectedDwarf && !d.eyes.activeSelf).Skip(skip).First().name;
	}

	[Fact]
	public void RightAndWrongDwarfsPlayThroughToStarsView()
	{
		Host.Start("cap1game1", 1);
		DwarfGame game = GameObject.Find("SCRIPT").GetComponent<DwarfGame>();
		WaitForTaps(game);
		// One wrong dwarf tapped twice counts once, a second one counts too.
		string wrong = Wrong(game, 0);
		Host.Click(wrong);
		Host.Click(wrong);
		Host.Click(Wrong(game, 1));
		// Two: the first dwarf tapped twice counts once, and the second counts once.
		Assert.Equal(2, TestUtil.Get<int>(game, "badClicks"));
		int spoken = Engine.Lines.Count(l => l.StartsWith("♪ "));
		Host.Click("ReplayButton");
		Host.Wait(2f);
		// Within 2 s the replay adds exactly three "♪ " lines.
		Assert.Equal(spoken + 3, Engine.Lines.Count(l => l.StartsWith("♪ ")));
		string found = game.selectedDwarf.name;
		Host.Click(found);
		WaitForTaps(game);
		// A found dwarf is never wrong; the same wrong dwarf counts again in a new question.
		Host.Click(found);
		// If the new question asks for the old wrong dwarf, another wrong one is taken.
		if (wrong == game.selectedDwarf.name) wrong = Wrong(game, 0);
		Host.Click(wrong);
		Host.Click(wrong);
		int bad = TestUtil.Get<int>(game, "badClicks");
		Assert.Equal(3, bad);
		// From here on only right dwarfs are tapped, so badClicks must not change until the scene
		// ends.
		while (Engine.SceneName == "cap1game1")
		{
			Assert.Equal(bad, TestUtil.Get<int>(game, "badClicks"));
			Host.Click(game.selectedDwarf.name);
			WaitForTaps(game);
		}
		Assert.Equal("StarsView", Engine.SceneName);
		// Seven prompts without " und " and seven with it.
		Assert.Equal(7, Engine.Lines.Count(l => l.StartsWith("ask: ") && !l.Contains(" und ")));
		Assert.Equal(7, Engine.Lines.Count(l => l.StartsWith("ask: ") && l.Contains(" und ")));
		Assert.True(TestUtil.Printed("Had 42 possibilities to go wrong, went wrong: 3 times"));
	}

	[Fact]
	public void CloseButtonBringsCapitolBack()
	{
		Host.Start("cap1game1", 1);
		Host.Wait(0.5f);
		Host.Click("CloseButton");
		Host.Wait(0.1f);
		Assert.Equal("Interface_Capitol", Engine.SceneName);
	}
}
