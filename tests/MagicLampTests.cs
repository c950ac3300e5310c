/*
 * Plays both levels of the cap8game1 scene, nine questions in all, into StarsView. WaitForPrompt
 * runs frames until both click flags are set, and Fits decides from the private fields whether an
 * object matches the asked kind, and on the second level also the colour. Replay checks that the
 * replay button speaks each prompt part once more while the "bg" sound keeps playing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SelbeRio.Visual;
using Xunit;

public class MagicLampTests
{
	static MagicLamp lamp;
	static T Get<T>(string field) { return TestUtil.Get<T>(lamp, field); }

	static void WaitForPrompt()
	{
		// Runs at most 600 frames.
		for (int f = 0; f < 600 && !(Get<bool>("canClick") && Get<bool>("canStartSound")); f++) Engine.Frame();
	}

	static bool Fits(GameObject o)
	{
		ObjectSequence seq = o.GetComponent<ObjectSequence>();
		int kind = Get<int>("corObj");
		// On the first level, kind 3 accepts any child index from 3 up; other kinds need the exact
		// index.
		if (Get<int>("curLevel") == 0) return kind == 3 ? seq.CurrentChildIndex >= 3 : seq.CurrentChildIndex == kind;
		// On the second level, the _2dxFX_Color colour in the shown child must also equal
		// allColors[corColorNr].
		return seq.CurrentChildIndex == kind && seq.CurrentChild.GetComponentInChildren<_2dxFX_Color>()._Color == lamp.allColors[Get<int>("corColorNr")];
	}

	static void Replay(params string[] chain)
	{
		// Counts before the replay, so each chain line must appear exactly once more after it.
		int[] before = chain.Select(c => TestUtil.Count("♪ " + c)).ToArray();
		Host.Click("ReplayButton");
		WaitForPrompt();
		for (int i = 0; i < chain.Length; i++) Assert.Equal(before[i] + 1, TestUtil.Count("♪ " + chain[i]));
		AudioSource bg = GameObject.Find("SoundManager").GetComponentsInChildren<AudioSource>().Single(s => s.clip.name == "bg");
		Assert.True(bg.isPlaying);
	}

	[Fact]
	public void PlaysBothLevelsToStarsViewCountingOneWrongCheckPerQuestion()
	{
		Host.Start("cap8game1", 8);
		lamp = GameObject.Find("SCRIPT").GetComponent<MagicLamp>();
		WaitForPrompt();
		for (int q = 0; q < 9; q++)
		{
			int level = Get<int>("curLevel"), nr = Get<int>("corNr");
			GameObject[] objs = level == 0 ? lamp.lvl1Objects : lamp.lvl2Objects;
			List<GameObject> good = objs.Where(Fits).ToList();
			// Question 4 is already on the second level, whose prompt includes the colour.
			if (q == 4) Replay(nr.ToString(), "colour" + Get<int>("corColorNr"), lamp.lvl2S[Get<int>("corObj")].name);
			if (q == 0)
			{
				Replay(nr.ToString(), lamp.lvl1S[Get<int>("corObj")].name);
				// One of several right objects: a wrong count, counted once however often checked.
				Host.Click(good[0].name);
				Host.Click("CheckButton");
				Host.Click("CheckButton");
				Host.Click(good[0].name);
			}
			if (q == 4)
			{
				// A wrong object, circled then freed again.
				GameObject wrong = objs.First(o => !Fits(o));
				Host.Click(wrong.name);
				Host.Click("CheckButton");
				Host.Click(wrong.name);
				// Clicking the wrong object a second time frees it, so nothing is left selected.
				Assert.Empty(Get<List<GameObject>>("allSelected"));
			}
			// Selects the first nr fitting objects, the asked number, and checks.
			foreach (GameObject o in good.Take(nr)) Host.Click(o.name);
			Host.Click("CheckButton");
			Host.Wait(1f);
			if (q < 8) WaitForPrompt();
		}
		// Two: the wrong count checked twice at question 0, and the wrong object at question 4.
		Assert.Equal(2, Get<int>("badClicks"));
		Host.Wait(1f);
		Assert.Equal(9, TestUtil.Count("ok"));
		Assert.Equal(2, TestUtil.Count("Counted bad click"));
		Assert.Equal("StarsView", Engine.SceneName);
	}
}
