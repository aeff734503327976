using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GameOverTests
{
    /// <summary>
    /// The save file with the given dead count, best score and rate, written before a launch.
    /// </summary>
    static void Save(int deaths, int best, string rate = "Off")
    {
        string data = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
        File.WriteAllText(Path.Combine(Path.GetDirectoryName(data), "PDSaveData.pdd"),
            "saveID\tsaveName\tsaveValue\n0\tBestScore\t" + best + "\n1\tCoin\t0\n2\tBGM\tOn\n3\tSFX\tOn\n4\tRate\t" + rate + "\n5\tDeadCount\t"
            + deaths + "\n6\tConDeadCount\t0\n7\tPlayCount\t0\n8\tRecordCount\t0");
    }

    static string Saved()
    {
        string data = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
        return File.ReadAllText(Path.Combine(Path.GetDirectoryName(data), "PDSaveData.pdd"));
    }

    /// <summary>
    /// A launch on the current save into normal play with the scroll stopped, a run that ends at
    /// the score with the coins in hand, a branch on the cat's lane, and the fish ending up to
    /// the game-over panel or the rating popup.
    /// </summary>
    static InGameState Over(int score, int coins)
    {
        Play.Relaunch();
        Host.LoadScene("TestScene");
        Host.Run(0.6f, Play.Frame);
        Play.Click("Start");
        InGameState state = Play.State;
        Assert.True(Play.Until(() => state.eGameState == InGameState.GameState.E_GAME_NORMAL, 10f));
        state.NormalSpeed = 0f;
        state.scrollManager.scrollSpeed = 0f;
        Play.Get<InGameScore>("ScoreManager").GameScore = score;
        UserManager.Shared.CoinCount = coins;
        GameObject block = Play.Get<InGameCollectionBlock>("LBlockObjects").Blocks[9];
        block.SetActive(true);
        block.transform.position = new Vector3(-0.97f, -1.21f, 0f);
        Assert.True(Play.Until(() => state.Over.activeSelf || state.Rating.activeSelf, 10f));
        Host.Run(0.5f, Play.Frame);
        return state;
    }

    [Fact]
    public void TheFishEndingCountsTheDeathSavesTheRunReportsItAndShowsTheGameOver()
    {
        Play.Launch();
        InGameState state = Over(999, 7);
        Assert.Equal("RecordScene", Application.loadedLevelName);
        Assert.Equal(InGameState.GameState.E_GAME_OVER, state.eGameState);
        Assert.Contains("0\tBestScore\t999\n1\tCoin\t7\n", Saved());
        Assert.Contains("5\tDeadCount\t1\n", Saved());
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
        Save(0, 500);
        InGameState state = Over(500, 0);
        Assert.False(state.NewRecord.activeSelf);
        Assert.Contains("0\tBestScore\t500\n", Saved());
        Assert.Contains("8\tRecordCount\t0", Saved());
        state = Over(501, 0);
        Assert.True(state.NewRecord.activeSelf);
        Assert.Contains("0\tBestScore\t501\n", Saved());
        Assert.Contains("8\tRecordCount\t1", Saved());
        Assert.Contains(Play.Log, line => line.StartsWith("Log: PlayGamesPlatform.ReportProgress(achievement_15,"));
    }

    [Fact]
    public void EveryEleventhDeathAsksForARatingAndYesRemindOrNoLeadsBackToTheGameOver()
    {
        foreach (string answer in new[] { "YesButton", "RemindButton", "NoButton" })
        {
            Play.Launch();
            Save(10, 0);
            InGameState state = Over(10, 0);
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
            Assert.Equal(answer != "RemindButton", GameDataManager.Shared.isEnableRate());
            Assert.Contains("4\tRate\t" + (answer != "RemindButton" ? "On" : "Off"), Saved());
            Play.NoExceptions();
        }
        Play.Launch();
        Save(10, 0, "On");
        Assert.True(Over(10, 0).Over.activeSelf);
    }

    [Fact]
    public void ReStartOpensTheResultScreenAndToMainGoesBackToTheTitle()
    {
        Play.Launch();
        Over(10, 0);
        Play.Click("ReStart");
        Assert.True(Play.Until(() => Application.loadedLevelName == "ResultScene", 1f));

        Over(10, 0);
        Play.Click("ToMain");
        Assert.True(Play.Until(() => Application.loadedLevelName == "TestScene", 8f));
        Host.Run(0.6f, Play.Frame);
        Assert.Equal(InGameState.GameState.E_GAME_MENU, Play.State.eGameState);
        Assert.True(GameObject.Find("Start") != null);
        Play.NoExceptions();
    }
}
