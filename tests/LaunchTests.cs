using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void LaunchWaitsOnTheSplashAndTheLoaderThenShowsTheSavedBest()
    {
        string root = Play.Launch();
        System.IO.File.WriteAllText(System.IO.Path.Combine(root, "PDSaveData.pdd"),
            "saveID\tsaveName\tsaveValue\n0\tBestScore\t321\n1\tCoin\t0\n2\tBGM\tOn\n3\tSFX\tOn\n4\tRate\tOff\n5\tDeadCount\t0\n6\tConDeadCount\t0\n7\tPlayCount\t0\n8\tRecordCount\t0");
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
