/*
 * Tests the shared framework without a game scene: the randomizers and list shuffling, mouse
 * events on boxes, particle and sound events, ObjectSequence, the Navigator and the playlist
 * action name parser. Each engine test starts from Engine.Reset, and each sound test also resets
 * the SoundManager before asking for its instance. Runner is an empty MonoBehaviour used to host
 * coroutines and, in the FlappyChar test, as a component to click on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SelbeRio.Events;
using SelbeRio.GameUtil;
using SelbeRio.GameUtil.RandomizerRules;
using SelbeRio.Interface;
using SelbeRio.Interface.CapitolInterface;
using SelbeRio.Interface.Events;
using SelbeRio.Interface.InterfacePlayList;
using SelbeRio.Interface.Navigation;
using SelbeRio.Sound;
using SelbeRio.Visual;
using Xunit;

public class Runner : MonoBehaviour { }

public class RandomizerTests
{
	[Fact]
	public void PoolGivesEachValueOnceThenRefillsOrThrowsAsTold()
	{
		// Bounds 1 and 4 are both included, and false turns off refilling; after draw i, 3 - i
		// numbers are left.
		Randomizer r = new Randomizer(1, 4, false);
		List<int> drawn = new List<int>();
		for (int i = 0; i < 4; i++)
		{
			drawn.Add(r.getRandom());
			Assert.Equal(drawn[i], r.randomRule.getLastBlock());
			Assert.Equal(3 - i, r.randomRule.getNumbersLeft());
		}
		Assert.Equal(new[] { 1, 2, 3, 4 }, drawn.OrderBy(n => n));
		Assert.False(r.randomRule.hasNumbersLeft());
		// An empty pool without refilling throws; passing true draws again from 1 to 4.
		Assert.Throws<InvalidOperationException>(() => r.getRandom());
		Assert.InRange(r.getRandom(true), 1, 4);
		// The two-argument constructor refills on its own, so five draws from two values do not
		// throw.
		Randomizer auto = new Randomizer(0, 1);
		for (int i = 0; i < 5; i++) Assert.InRange(auto.getRandom(), 0, 1);
	}

	[Fact]
	public void SemiRandomNeverRepeatsTheValueBeforeAndNeverRunsOut()
	{
		// Over 0 to 2, 200 draws never give the value just drawn, never run out, and reach all
		// three values.
		Randomizer r = Randomizer.CreateRandomizer<SemiRandom>(0, 2, false);
		int last = -1;
		HashSet<int> seen = new HashSet<int>();
		for (int i = 0; i < 200; i++)
		{
			int n = r.getRandom();
			Assert.NotEqual(last, n);
			seen.Add(last = n);
		}
		Assert.Equal(3, seen.Count);
	}

	[Fact]
	public void RandomizeListKeepsTheSameElements()
	{
		List<int> list = Enumerable.Range(0, 10).ToList();
		ArrayUtils.randomizeList(ref list);
		Assert.Equal(Enumerable.Range(0, 10), list.OrderBy(n => n));
	}
}

public class MouseEventTests
{
	[Fact]
	public void PressAndReleaseGiveDownUpClickOnlyToEnabledListeners()
	{
		Engine.Reset();
		Build.Camera();
		List<string> heard = new List<string>();
		foreach (string name in new[] { "A", "B" })
			Build.Box(name, null, name == "A" ? -2 : 2, 0).AddComponent<MouseEventSystem>().MouseEvent += (t, e) => heard.Add(t.name + (int)e);
		Engine.Frame();
		Host.Click("A");
		Host.Drag("A", 2, 0);
		// A click on A gives DOWN, UP and CLICK; a drag from A to B's position gives DOWN on A and
		// UP on B, with no CLICK.
		Assert.Equal(new[] { "A" + (int)MouseEventType.DOWN, "A" + (int)MouseEventType.UP, "A" + (int)MouseEventType.CLICK, "A" + (int)MouseEventType.DOWN, "B" + (int)MouseEventType.UP }, heard);
		heard.Clear();
		GameObject.Find("A").GetComponent<MouseEventSystem>().enabled = false;
		Host.Click("A");
		Assert.Empty(heard);
	}

	[Fact]
	public void EnterAndExitOnlyWithCaptureMouseMoveEvents()
	{
		Engine.Reset();
		Build.Camera();
		List<MouseEventType> heard = new List<MouseEventType>();
		Build.Box("A").AddComponent<MouseEventSystem>().MouseEvent += (t, e) => heard.Add(e);
		Vector3 on = Camera.main.WorldToScreenPoint(Vector3.zero), off = Camera.main.WorldToScreenPoint(new Vector3(4, 4, 0));
		// Without capturing move events, moving onto and off the box gives nothing; with it, ENTER
		// and then EXIT.
		foreach (bool capture in new[] { false, true })
		{
			MouseEventProccessor.Instance.captureMouseMouveEvents = capture;
			Engine.SetMouse(on);
			Engine.Frame();
			Engine.SetMouse(off);
			Engine.Frame();
		}
		Assert.Equal(new[] { MouseEventType.ENTER, MouseEventType.EXIT }, heard);
	}

	[Fact]
	public void ParticleSystemDoneFiresOncePerStopAndResetEventDropsHandlers()
	{
		Engine.Reset();
		ParticleSystem ps = Build.Particles("FX", null, 0.5f);
		ParticleSystemEvent ev = ps.gameObject.AddComponent<ParticleSystemEvent>();
		int done = 0;
		ev.ParticleSystemDone += t => done++;
		ps.Play();
		Host.Wait(1.5f);
		// Each Play is followed by exactly one ParticleSystemDone, and after ResetEvent the
		// handler hears nothing.
		Assert.Equal(1, done);
		ps.Play();
		Host.Wait(1f);
		Assert.Equal(2, done);
		ev.ResetEvent();
		ps.Play();
		Host.Wait(1f);
		Assert.Equal(2, done);
	}
}

public class SoundTests
{
	[Fact]
	public void PlaylistPlaysItsClipsInOrderOverItsLengthAndStopEndsIt()
	{
		Engine.Reset();
		SoundManager.reset();
		SoundManager sm = SoundManager.getInstance();
		SoundPlaylist list = sm.createPlaylist(new List<SoundClip> { sm.addSound(Build.Clip("a", 1f), "VOICE"), sm.addSound(Build.Clip("b", 0.5f), "VOICE") });
		// 1 s plus 0.5 s.
		Assert.Equal(1.5f, list.totalLength, 3);
		list.Play();
		Host.Wait(0.9f);
		// At 0.9 s only a has started; b starts once a ends at 1 s.
		Assert.Equal(new[] { "♪ a" }, Engine.Lines);
		Host.Wait(0.2f);
		Assert.Equal(new[] { "♪ a", "♪ b" }, Engine.Lines);
		list.Play();
		Host.Wait(0.5f);
		// Stopped at 0.5 s, while a is still playing, so b never starts again.
		list.Stop();
		Host.Wait(2f);
		Assert.Equal(1, TestUtil.Count("♪ b"));
	}

	[Fact]
	public void LayersFindTheirClipsSetVolumeAndStopAllKeepsLoopingSounds()
	{
		Engine.Reset();
		SoundManager.reset();
		SoundManager sm = SoundManager.getInstance();
		SoundClip music = sm.addSound(Build.Clip("music", 1f), "BACKGROUND");
		SoundClip word = sm.addSound(Build.Clip("word", 5f), "VOICE");
		Assert.Same(word, sm.getLayerByName("VOICE").getSoundByName("word"));
		Assert.Null(sm.getLayerByName("VOICE").getSoundByName("music"));
		AudibleSound bg = sm.Play(music);
		bg.loop = true;
		AudibleSound voice = sm.Play(word);
		sm.getLayerByName("BACKGROUND").Volume = 0.126f;
		// The layer's volume reaches the AudioSource playing music.
		Assert.Contains(GameObject.Find("SoundManager").GetComponentsInChildren<AudioSource>(), s => s.clip.name == "music" && s.volume == 0.126f);
		sm.StopAll();
		Host.Wait(2f);
		// StopAll keeps the looping music playing but stops the 5 s voice clip.
		Assert.True(bg.isPlaying);
		Assert.False(voice.isPlaying);
	}

	[Fact]
	public void PlayWithDelayStartsAfterTheDelay()
	{
		Engine.Reset();
		SoundManager.reset();
		SoundClip clip = SoundManager.getInstance().addSound(Build.Clip("late"), "SFX");
		// PlayWithDelay is a coroutine, so it needs a MonoBehaviour such as Runner to run it.
		Build.Obj("Runner").AddComponent<Runner>().StartCoroutine(SoundManager.getInstance().PlayWithDelay(clip, 1f));
		Host.Wait(0.9f);
		Assert.Empty(Engine.Lines);
		Host.Wait(0.2f);
		Assert.Equal(1, TestUtil.Count("♪ late"));
	}
}

public class InterfaceTests
{
	[Fact]
	public void ObjectSequenceShowsExactlyTheChosenChild()
	{
		Engine.Reset();
		ObjectSequence seq = Build.Sequence("Seq", null, 0, 0, "a", "b", "c");
		seq.setCurrentChildIndex(2);
		// setCurrentChildIndex and the CurrentChildIndex setter both leave only the chosen child
		// active.
		Assert.Equal(new[] { false, false, true }, seq.children.Select(c => c.activeSelf));
		Assert.Equal("c", seq.CurrentChild.name);
		seq.CurrentChildIndex = 1;
		Assert.Equal("b", seq.CurrentChild.name);
		Assert.Equal(new[] { false, true, false }, seq.children.Select(c => c.activeSelf));
	}

	[Fact]
	public void NavigatorKeepsSceneToLoadUntilLoadedAndStartCapitolLoadsTheChapterScreen()
	{
		Host.Start("VideoPlayer", 1);
		Navigator.getInstance().LoadLevel("Tutorials");
		// LoadLevel only sets sceneToLoad; the load happens on the next frame, which then clears
		// it.
		Assert.Equal("Tutorials", Navigator.getInstance().sceneToLoad);
		Engine.Frame();
		Assert.Equal("Tutorials", Engine.SceneName);
		Assert.Equal(string.Empty, Navigator.getInstance().sceneToLoad);
		NavigationEventSystem.getInstance().dispatchNavivigationStartEvent(new NavigationEventParams(NavigationEventParams.EventType.START, NavigationEventParams.NavigationTargetType.CAPITOL, string.Empty));
		Engine.Frame();
		Assert.Equal("Interface_Capitol", Engine.SceneName);
	}

	[Fact]
	public void ParserMapsPlaylistActionsToElements()
	{
		InterfaceActionNameParser parser = new InterfaceActionNameParser();
		// NONE with NONE gives null; a MOVIE part "cap2part3" gives lesson 3; MOVIE with NONE and
		// GAME with PART give a game; a non-numeric part throws FormatException.
		Assert.Null(parser.parse(new InterfaceAction(ActionType.NONE, ActionSubType.NONE, "cap1part1")));
		IElement lesson = parser.parse(new InterfaceAction(ActionType.MOVIE, ActionSubType.PART, "cap2part3"));
		Assert.Equal(CapElementType.LESSON, lesson.type);
		Assert.Equal(3, lesson.index);
		Assert.Equal(CapElementType.GAME, parser.parse(new InterfaceAction(ActionType.MOVIE, ActionSubType.NONE, "part2")).type);
		Assert.Equal(CapElementType.GAME, parser.parse(new InterfaceAction(ActionType.GAME, ActionSubType.PART, "part4")).type);
		Assert.Throws<FormatException>(() => parser.parse(new InterfaceAction(ActionType.GAME, ActionSubType.NONE, "cap1partx")));
	}
}
