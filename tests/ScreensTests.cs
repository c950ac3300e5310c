using UnityEngine;
using Xunit;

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
}
