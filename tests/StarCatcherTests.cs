using System.Linq;
using UnityEngine;
using SelbeRio.Visual;
using Xunit;

public class StarCatcherTests
{
	/// <summary>
	/// With right false, this returns the first choice showing a different shape.
	/// </summary>
	static string Choice(int shape, bool right)
	{
		return new[] { "Choice1", "Choice2", "Choice3" }
			.First(n => (GameObject.Find(n).GetComponent<ObjectSequence>().CurrentChildIndex == shape) == right);
	}

	static float ShapeScale()
	{
		return GameObject.Find("shape").GetComponent<ObjectSequence>().CurrentChild.transform.localScale.x;
	}

	[Fact]
	public void PlaysThroughToStarsViewWithAWrongChoiceAndAReload()
	{
		Host.Start("cap6game1", 6);
		StarCatcher catcher = GameObject.Find("SCRIPT").GetComponent<StarCatcher>();
		Host.Wait(3);
		for (int level = 0; level < 8; level++)
		{
			// A shape prompt comes before levels 0, 3 and 6.
			if (level % 3 == 0)
			{
				int shape = TestUtil.Get<int>(catcher, "shapeNr");
				if (level == 0)
				{
					Host.Click("ReplayButton");
					// Two plays are expected: the prompt and the replay.
					Assert.Equal(2, TestUtil.Count("♪ " + catcher.shapesS[shape].name));
					string wrong = Choice(shape, false);
					Host.Click(wrong);
					Host.Wait(1);
					// Clicking the same wrong choice again must not raise badClicks past 1.
					Host.Click(wrong);
					Host.Wait(1);
					Assert.Equal(1, TestUtil.Get<int>(catcher, "badClicks"));
				}
				Host.Click(Choice(shape, true));
				Host.Wait(2);
			}
			Assert.Equal(0.25f, ShapeScale(), 3);
			for (int clicks = 0; catcher.currentLevel == level; clicks++)
			{
				Assert.True(clicks < 5, "level " + (level + 1) + " not solved");
				if (level == 1 && clicks == 1)
				{
					// One click leaves it resting over the 1.4 gap; reload brings back a fresh level.
					Assert.Equal(0.2f, ShapeScale(), 3);
					Host.Click("ReloadButton");
					Host.Wait(0.5f);
					Assert.Equal(0.25f, ShapeScale(), 3);
				}
				Host.Click("shape");
				Host.Wait(1.5f);
			}
			// The last level earns no star check here; the scene moves on to StarsView.
			if (level == 7) break;
			Assert.Equal(1u, catcher.stars[level].GetComponent<ObjectSequence>().CurrentChildIndex);
			Host.Wait(3); // past the fade and, after the third and sixth stars, the shape prompt
		}
		Host.Wait(0.1f);
		Assert.Equal(1, TestUtil.Count("not ok"));
		Assert.True(TestUtil.Printed("Had 6 possibilities to go wrong, went wrong: 1 times"));
		Assert.Equal("StarsView", Engine.SceneName);
	}
}
