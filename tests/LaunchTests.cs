/*
 * Checks start-up: the first scene holds just under five seconds, the loader then reaches
 * TestScene, and a best score saved before relaunch shows on the title.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void LaunchWaitsOnTheSplashAndTheLoaderThenShowsTheSavedBest()
    {
        Play.Launch();
        // 321 is the saved best that must be read back on launch.
        Play.WriteSave(321, 0);
        Play.Relaunch();
        Host.Run(4.9f, Play.Frame);
        Assert.Equal("CIScene", Application.loadedLevelName);
        Assert.True(Play.Until(() => Application.loadedLevelName == "TestScene", 0.5f));
        Assert.Contains("Log: Loaded scene LoadScene", Play.Log);
        Assert.Contains(Play.Log, line => line.Contains("FB.Init"));
        Host.Run(0.1f, Play.Frame);
        Assert.Equal("321", Play.Get<UILabel>("HighScoreLabel").text);
        Assert.Equal(InGameState.GameState.E_GAME_MENU, Play.State.eGameState);
        Play.NoExceptions();
    }
}
