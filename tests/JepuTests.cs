/*
 * Plays the cap5game1 scene frame by frame for at most 150 s at 60 frames a second. The loop
 * presses Space 2.5 units before each gap or raised block, answers each egg's three cards, and
 * lets jepu run into the gap at 56 twice. It checks the respawn place, the mistake count and the
 * final log.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SelbeRio.Visual;
using Xunit;

public class JepuTests
{
	[Fact]
	public void RunsTheCourseJumpingGapsAnsweringEggsAndRespawningAtAFlag()
	{
		Host.Start("cap5game1", 5);
		JepuRuning run = GameObject.Find("SCRIPT").GetComponent<JepuRuning>();
		Transform jepu = run.jepu.transform;
		GameObject[][] groups = { run.ansGr0, run.ansGr1, run.ansGr2, run.ansGr3, run.ansGr4, run.ansGr5 };
		// Where gaps and raised blocks begin; jepu jumps 2.5 before each, but runs into the gap at 56 twice.
		List<float> jumps = new List<float> { 16, 30, 56, 66, 84, 118, 140, 150, 162, 200, 220, 240 };
		int falls = 0;
		for (int frame = 0; frame < 60 * 150 && Engine.SceneName == "cap5game1"; frame++)
		{
			// The 56 entry stays first in the list until two falls have happened, so no jump is
			// made there before then; continue skips this pass's wait.
			if (jumps.Count > 0 && !run.stopped && jepu.position.x > jumps[0] - 2.5f && (jumps[0] != 56 || falls == 2))
			{
				jumps.RemoveAt(0);
				Host.Space();
				continue;
			}
			// A fall must end below -3.4 past x 56; the loop then waits frame by frame until jepu
			// respawns at x 51 to 51.1.
			if (run.dead && jepu.position.x < 100)
			{
				falls++;
				Assert.True(jepu.position.y < -3.4f && jepu.position.x > 56);
				while (run.dead) Host.Wait(1 / 60f);
				Assert.InRange(jepu.position.x, 51f, 51.1f);
				// the wrong card at the first egg and the first fall in this stretch only
				Assert.Equal(2, TestUtil.Get<int>(run, "badClicks"));
			}
			if (TestUtil.Get<bool>(run, "canClick"))
			{
				uint answer = (uint)TestUtil.Get<int>(run, "corItemNr");
				GameObject[] cards = groups[TestUtil.Get<int>(run, "counter")];
				// Each egg's three cards show three different pictures.
				Assert.Equal(3, cards.Select(c => c.GetComponent<ObjectSequence>().CurrentChildIndex).Distinct().Count());
				// Only at the first egg is a wrong card clicked twice, which counts once.
				if (cards == run.ansGr0)
				{
					GameObject wrong = cards.First(c => c.GetComponent<ObjectSequence>().CurrentChildIndex != answer);
					Host.Click(wrong.name);
					Host.Click(wrong.name);
				}
				Host.Click(cards.First(c => c.GetComponent<ObjectSequence>().CurrentChildIndex == answer).name);
			}
			Host.Wait(1 / 60f);
		}
		// Two falls, six "ok" lines, and 2 mistakes: the wrong card and the first fall, as the
		// second fall adds none.
		Assert.Equal(2, falls);
		Assert.Equal(6, TestUtil.Count("ok"));
		Assert.Equal(2, TestUtil.Get<int>(run, "badClicks"));
		Assert.True(TestUtil.Printed("Had 17 possibilities to go wrong, went wrong: 2 times"));
		Assert.Equal("StarsView", Engine.SceneName);
	}
}
