/*
 * Checks what ending a run through Play.Over leads to: the saved and reported results, the
 * new-record flag, the rating prompt and its answers, and the buttons that leave the game-over
 * screen.
 */
using UnityEngine;
using Xunit;

public class GameOverTests
{
    [Fact]
    public void TheFishEndingCountsTheDeathSavesTheRunReportsItAndShowsTheGameOver()
    {
        Play.Launch();
        // A score of 999 with 7 coins must reach RecordScene, save both values and the first
        // death, and report two achievements and the score.
        InGameState state = Play.Over(999, 7);
        Assert.Equal("RecordScene", Application.loadedLevelName);
        Assert.Equal(InGameState.GameState.E_GAME_OVER, state.eGameState);
        Assert.Contains("0\tBestScore\t999\n1\tCoin\t7\n", Play.Saved());
        Assert.Contains("5\tDeadCount\t1\n", Play.Saved());
        foreach (string report in new[] { "ReportProgress(achievement_2,", "ReportProgress(achievement_13,", "ReportScore(999," })
            Assert.Contains(Play.Log, line => line.StartsWith("Log: PlayGamesPlatform." + report));
        Assert.True(state.Over.activeSelf);
        Assert.False(state.Rating.activeSelf);
        Play.NoExceptions();
    }

    [Fact]
    public void OnlyAScoreAboveTheBestIsANewRecord()
    {
        Play.Launch();
        // With a saved best of 500, only 501 is a new record; it raises RecordCount to 1 and
        // reports achievement_15.
        Play.WriteSave(500, 0);
        InGameState state = Play.Over(500, 0);
        Assert.False(state.NewRecord.activeSelf);
        Assert.Contains("0\tBestScore\t500\n", Play.Saved());
        Assert.Contains("8\tRecordCount\t0", Play.Saved());
        state = Play.Over(501, 0);
        Assert.True(state.NewRecord.activeSelf);
        Assert.Contains("0\tBestScore\t501\n", Play.Saved());
        Assert.Contains("8\tRecordCount\t1", Play.Saved());
        Assert.Contains(Play.Log, line => line.StartsWith("Log: PlayGamesPlatform.ReportProgress(achievement_15,"));
    }

    [Fact]
    public void EveryEleventhDeathAsksForARatingAndYesRemindOrNoLeadsBackToTheGameOver()
    {
        // Each answer gets a fresh launch and the save from WriteSave(0, 10) with Rate off, where
        // this ending opens the rating prompt instead of the game-over panel.
        foreach (string answer in new[] { "YesButton", "RemindButton", "NoButton" })
        {
            Play.Launch();
            Play.WriteSave(0, 10);
            InGameState state = Play.Over(10, 0);
            Assert.True(state.Rating.activeSelf);
            Assert.False(state.Over.activeSelf);
            Play.Click(answer);
            Assert.False(state.Rating.activeSelf);
            if (answer == "YesButton")
            {
                Assert.Contains(Play.Log, line => line.StartsWith("Log: Application.OpenURL"));
                Assert.True(Host.Named("ThankPopUp").activeSelf);
                Play.Click("OKThxButton");
                Assert.False(Host.Named("ThankPopUp").activeSelf);
            }
            Assert.True(Play.Until(() => state.Over.activeSelf, 0.6f));
            Assert.Equal(InGameState.GameState.E_GAME_OVER, state.eGameState);
            // Remind leaves Rate off, while Yes and No both save it as On.
            Assert.Equal(answer != "RemindButton", GameDataManager.Shared.isEnableRate());
            Assert.Contains("4\tRate\t" + (answer != "RemindButton" ? "On" : "Off"), Play.Saved());
            Play.NoExceptions();
        }
        Play.Launch();
        // With Rate already On, the same ending goes straight to the game-over panel.
        Play.WriteSave(0, 10, "On");
        Assert.True(Play.Over(10, 0).Over.activeSelf);
    }

    [Fact]
    public void ReStartOpensTheResultScreenAndToMainGoesBackToTheTitle()
    {
        Play.Launch();
        Play.Over(10, 0);
        Play.Click("ReStart");
        Assert.True(Play.Until(() => Application.loadedLevelName == "ResultScene", 1f));

        Play.Over(10, 0);
        Play.Click("ToMain");
        // ToMain may take up to 8 s to reach TestScene, after which the title menu shows Start and
        // no ReStart.
        Assert.True(Play.Until(() => Application.loadedLevelName == "TestScene", 8f));
        Host.Run(0.6f, Play.Frame);
        Assert.Equal(InGameState.GameState.E_GAME_MENU, Play.State.eGameState);
        Assert.True(GameObject.Find("Start") != null);
        Assert.Null(GameObject.Find("ReStart"));
        Play.NoExceptions();
    }
}
