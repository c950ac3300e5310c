using System.Linq;
using UnityEngine;
using Xunit;

public class PuzzleTests
{
	[Fact]
	public void BothLevelsPlayThroughToStarsViewWithAWrongFrameCountedOncePerQuestion()
	{
		Host.Start("cap3game1", 3);
		BooringPuzzleLevelManager manager = GameObject.Find("SCRIPT").GetComponent<BooringPuzzleLevelManager>();
		BooringPuzzleLevel[] levels = { manager.easyLevels[0], manager.hardLevels[0] };
		int answers = 0;
		for (int step = 0; Engine.SceneName == "cap3game1" && step < 3000; step++)
		{
			// The easy level is active first, then the hard one.
			BooringPuzzleLevel level = levels[0].gameObject.activeSelf ? levels[0] : levels[1];
			if (!level.gameObject.activeSelf || !level.canClick || !level.puzzleFrame.activeSelf)
			{
				Host.Wait(0.1f);
				continue;
			}
			// Nine answers per level; the first question of each level gets a wrong frame.
			if (answers % 9 == 0)
			{
				// A wrong frame, released twice on one question, counts once; hovering highlights it.
				PuzzleFrame wrong = level.frames.First(f => f != level.askedFrame);
				Host.Click(wrong.name);
				Host.Click(wrong.name);
				Assert.True(wrong.backgroundSprites[1].activeSelf);
				Assert.Equal(answers / 9 + 1, TestUtil.Get<int>(manager, "badClicks"));
			}
			Host.Click(level.askedFrame.name);
			answers++;
			// One more piece shows per answer, starting again at each level.
			Assert.Equal((answers - 1) % 9 + 1, level.puzzlePieces.Count(p => p.activeSelf));
		}
		// 18 answers over two levels; 36 possibilities is 2 per answer.
		Assert.Equal(18, answers);
		Assert.True(TestUtil.Printed("Had 36 possibilities to go wrong, went wrong: 2 times"));
		Assert.False(TestUtil.Printed("Exception"));
		Assert.Equal("StarsView", Engine.SceneName);
	}
}
