using System;
using System.IO;
using System.Linq;
using UnityEngine;
using SelbeRio.Events;
using Xunit;

/// <summary>
/// These tests rely on shared static state (the engine's scene, the print log, StarCounter), so
/// each test starts its own scene before asserting.
/// </summary>
public class ScreensTests
{
	[Fact]
	public void StartUpLogsVersionKeepsIntroMovieAndLoadsVideoPlayer()
	{
		Host.Start("Init", 1);
		Host.Wait(0.1f);
		Assert.True(TestUtil.Printed("Client has right version."));
		Assert.Equal("logo.mp4", SelbeRio.Interface.MovieConfig.current.file);
		Assert.Equal("VideoPlayer", Engine.SceneName);
	}

	[Fact]
	public void GameButtonLoadsTutorialsOnceHoweverOftenClicked()
	{
		Host.Start("Interface_Capitol", 1);
		Host.Wait(0.1f);
		MouseEventSystem button = GameObject.Find("GameButton").GetComponent<MouseEventSystem>();
		button.dispatch(MouseEventType.CLICK);
		// The second click arrives before any wait, so both clicks land on the same frame and the
		// tutorials must still load only once.
		button.dispatch(MouseEventType.CLICK);
		Host.Wait(0.5f);
		Assert.Equal("Tutorials", Engine.SceneName);
		Assert.Equal(1, TestUtil.Count("== scene Tutorials =="));
	}

	[Fact]
	public void TutorialsShowsTheChapterAndAClickLoadsItsGame()
	{
		Host.Start("Tutorials", 3);
		Host.Wait(0.1f);
		Assert.True(GameObject.Find("TutorialImage3").activeSelf);
		Assert.Null(GameObject.Find("TutorialImage1"));
		Assert.Equal(1, TestUtil.Count("♪ tutorial3"));
		Host.Tap();
		Assert.Equal("cap3game1", Engine.SceneName);
	}

	[Fact]
	public void StarScreenGrowsEarnedStarsSpeaksCountAndReturns()
	{
		// One wrong in four is 25% wrong, which is still the three-star band. Four wrong in four
		// gives zero stars.
		StarCounter.setAnswers(4, 1);
		Host.Start("StarsView", 1);
		Host.Wait(2f);
		Assert.All(new[] { "Star1", "Star2", "Star3" }, s => Assert.Equal(1f, GameObject.Find(s).transform.localScale.x));
		Assert.Equal(3, TestUtil.Count("♪ star"));
		Assert.Equal(1, TestUtil.Count("♪ stars3"));
		Host.Wait(3.1f);
		Assert.Equal("Interface_Capitol", Engine.SceneName);

		StarCounter.setAnswers(4, 4);
		Host.Start("StarsView", 1);
		Host.Wait(0.1f);
		Assert.Equal(0f, GameObject.Find("Star1").transform.localScale.x);
		Assert.Equal(1, TestUtil.Count("♪ stars0"));
	}

	/// <summary>
	/// Each pair sits on either side of a band edge. At most 25 wrong gives 3 stars, at most 50
	/// gives 2, at most 75 gives 1, and more gives 0.
	/// </summary>
	[Theory]
	[InlineData(76, 0)]
	[InlineData(75, 1)]
	[InlineData(51, 1)]
	[InlineData(50, 2)]
	[InlineData(26, 2)]
	[InlineData(25, 3)]
	public void StarBandsFollowTheShareCorrect(int wrong, int stars)
	{
		StarCounter.setAnswers(100, wrong);
		// starCount is private static and read by name, so renaming it breaks this test.
		Assert.Equal(stars, (int)typeof(StarCounter).GetField("starCount", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null));
	}

	[Fact]
	public void RandomEffectPlaysOneEffectAtATime()
	{
		Host.Start("StarsView", 1);
		ParticleSystem[] effects = GameObject.Find("Effects").GetComponentsInChildren<ParticleSystem>();
		bool[] played = new bool[3];
		for (int frame = 0; frame < 300; frame++)
		{
			Engine.Frame();
			Assert.True(effects.Count(e => e.isPlaying) <= 1);
			for (int i = 0; i < 3; i++) played[i] |= effects[i].isPlaying;
		}
		Assert.True(played.Count(p => p) >= 2);
	}

	[Fact]
	public void ElementShowsItsGermanIndicator()
	{
		Host.Start("Interface_Capitol", 1);
		// The indicator is created only after the first frame, not on scene start.
		Assert.Null(GameObject.Find("IndicatorStar"));
		Host.Wait(0.1f);
		Assert.NotNull(GameObject.Find("IndicatorStar"));
	}

	[Fact]
	public void TeachersWandAsksExplorerForTheTeachersFolder()
	{
		string stubs = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(stubs, "stubs", "explorer.exe"))) stubs = Path.GetDirectoryName(stubs);
		string log = Path.GetTempFileName();
		// The stubs folder goes in front, so the stub explorer is found before any real one. The
		// ':' separator is the Unix PATH form.
		Environment.SetEnvironmentVariable("PATH", Path.Combine(stubs, "stubs") + ":" + Environment.GetEnvironmentVariable("PATH"));
		Environment.SetEnvironmentVariable("EXPLORER_LOG", log);
		Host.Start("Interface_Capitol", 1);
		Host.Wait(0.1f);
		Host.Click("TeachersWandButton");
		// Polls for at most 100 × 50 ms = 5 s until the stub has written to the log.
		for (int i = 0; i < 100 && new FileInfo(log).Length == 0; i++) System.Threading.Thread.Sleep(50);
		// The expected folder is a sibling of the data folder, under its parent directory.
		string expected = Path.Combine(Path.GetDirectoryName(Application.dataPath), "Zauberstab des Lehrers");
		Assert.Equal("explorer: " + expected, File.ReadAllText(log).Trim());
		// The frame goes on without waiting for Explorer.
		Assert.False(TestUtil.Printed("Exception"));
	}
}
