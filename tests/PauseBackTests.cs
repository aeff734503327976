using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PauseBackTests
{
    /// <summary>
    /// The back key, a frame for it, and one more so that a panel it opened has started.
    /// </summary>
    static void Back()
    {
        Host.Key(KeyCode.Escape);
        Host.Frame(Play.Frame);
        Host.Frame(Play.Frame);
    }

    /// <summary>
    /// Normal play with the scroll stopped and the score set; a branch on the cat's lane.
    /// </summary>
    static InGameState Hit(int score)
    {
        InGameState state = Play.State;
        state.NormalSpeed = 0f;
        state.scrollManager.scrollSpeed = 0f;
        Play.Get<InGameScore>("ScoreManager").GameScore = score;
        GameObject block = Play.Get<InGameCollectionBlock>("LBlockObjects").Blocks[9];
        block.SetActive(true);
        block.transform.position = new Vector3(-0.97f, -1.21f, 0f);
        Host.Frame(Play.Frame);
        return state;
    }

    /// <summary>
    /// A fresh launch whose save holds the dead count, a run ending at the score, and the fish
    /// ending up to the game-over panel or the rating popup.
    /// </summary>
    static InGameState Over(int score, int deaths)
    {
        Play.Launch();
        string data = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
        File.WriteAllText(Path.Combine(Path.GetDirectoryName(data), "PDSaveData.pdd"),
            "saveID\tsaveName\tsaveValue\n0\tBestScore\t0\n1\tCoin\t0\n2\tBGM\tOn\n3\tSFX\tOn\n4\tRate\tOff\n5\tDeadCount\t"
            + deaths + "\n6\tConDeadCount\t0\n7\tPlayCount\t0\n8\tRecordCount\t0");
        Play.Relaunch();
        Host.LoadScene("TestScene");
        Host.Run(0.6f, Play.Frame);
        Play.Click("Start");
        Assert.True(Play.Until(() => Play.State.eGameState == InGameState.GameState.E_GAME_NORMAL, 10f));
        InGameState state = Hit(score);
        Assert.True(Play.Until(() => state.Over.activeSelf || state.Rating.activeSelf, 10f));
        Host.Run(0.5f, Play.Frame);
        return state;
    }

    [Fact]
    public void TheAppPausingInNormalPlayPausesItUntilResumeAndNotifiesWhileAway()
    {
        LocalNotification.Pending.Clear();
        InGameState state = Play.Title();
        Host.Pause(true);
        Assert.Equal(InGameState.GameState.E_GAME_MENU, state.eGameState);
        Assert.Contains(1, LocalNotification.Pending);
        Host.Pause(false);
        Assert.Empty(LocalNotification.Pending);

        Play.Click("Start");
        Assert.True(Play.Until(() => state.eGameState == InGameState.GameState.E_GAME_NORMAL, 10f));
        Host.Pause(true);
        Assert.Equal(InGameState.GameState.E_GAME_PAUSE, state.eGameState);
        Assert.Contains(1, LocalNotification.Pending);
        Assert.True(Play.Until(() => state.Resume.activeSelf, 0.6f));
        Host.Pause(false);
        Assert.Empty(LocalNotification.Pending);
        int score = Play.Get<InGameScore>("ScoreManager").GameScore;
        Host.Run(1f, Play.Frame);
        Assert.Equal(InGameState.GameState.E_GAME_PAUSE, state.eGameState);
        Assert.Equal(score, Play.Get<InGameScore>("ScoreManager").GameScore);
        Play.Click("Resume");
        Assert.Equal(InGameState.GameState.E_GAME_NORMAL, state.eGameState);
        Assert.False(state.Resume.activeSelf);
        Play.NoExceptions();
    }

    [Fact]
    public void BackOnTheTitleOpensTheQuitBoxWhereNoClosesItAndYesQuits()
    {
        Play.Title();
        GameObject box = Host.Named("CloseBox");
        Back();
        Assert.True(box.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Play.Click("No");
        Assert.False(box.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Back();
        Back();
        Assert.False(box.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Back();
        Assert.False(Host.quitRequested);
        Play.Click("Yes");
        Assert.True(Host.quitRequested);
        Play.NoExceptions();
    }

    [Fact]
    public void BackClosesTheCreditsFirstThenTheOptions()
    {
        Play.Title();
        Play.Click("MenuButton");
        Assert.True(Play.Until(() => GameObject.Find("OptionButton") != null, 0.5f));
        Host.Frame(Play.Frame);
        Play.Click("OptionButton");
        Play.Click("CreditButton");
        Assert.True(GameObject.Find("CreditCamera") != null);
        Back();
        Assert.Null(GameObject.Find("CreditCamera"));
        Assert.False(UserManager.Shared.CreditState);
        Assert.Same(SoundManager.Shared.BGM_Sound[0], SoundManager.Shared.BGM_Source.clip);
        Assert.True(MenuBar.Instance.isOption);
        Back();
        Assert.False(MenuBar.Instance.isOption);
        Assert.Equal(-65.8f, Play.Get<MenuTapped>("Start").toMove);
        Play.Click("Start");
        Assert.Equal(InGameState.GameState.E_GAME_INTRO, Play.State.eGameState);
        Assert.False(UserManager.Shared.isOption);
        Play.NoExceptions();
    }

    [Fact]
    public void BackPausesAndResumesNormalPlayAndGivesUpTheContinueOffer()
    {
        InGameState state = Play.Normal();
        Back();
        Assert.Equal(InGameState.GameState.E_GAME_PAUSE, state.eGameState);
        Assert.True(Play.Until(() => state.Resume.activeSelf, 0.6f));
        Back();
        Assert.Equal(InGameState.GameState.E_GAME_NORMAL, state.eGameState);
        Assert.False(state.Resume.activeSelf);

        Hit(2000);
        Assert.True(Play.Until(() => state.Continue.activeSelf, 1.5f));
        Back();
        Assert.Equal(InGameState.GameState.E_GAME_FISH, state.eGameState);
        Play.NoExceptions();
    }

    [Fact]
    public void BackClosesTheRatingOrThanksPopupBackToTheGameOver()
    {
        foreach (bool thanks in new[] { false, true })
        {
            InGameState state = Over(10, 10);
            Assert.True(state.Rating.activeSelf);
            GameObject popup = state.Rating;
            if (thanks)
            {
                Play.Click("YesButton");
                popup = Host.Named("ThankPopUp");
                Assert.True(popup.activeSelf);
            }
            Back();
            Assert.False(popup.activeSelf);
            Assert.Equal(InGameState.GameState.E_GAME_OVER, state.eGameState);
            Assert.True(Play.Until(() => state.Over.activeSelf, 0.6f));
            Assert.Equal(thanks, GameDataManager.Shared.isEnableRate());
        }
        Play.NoExceptions();
    }

    [Fact]
    public void BackOnTheGameOverGoesThroughTheIrisToTheTitleOrAfterARecordToTheResults()
    {
        InGameState state = Over(0, 0);
        Assert.False(state.NewRecord.activeSelf);
        Back();
        Assert.True(Play.Until(() => Application.loadedLevelName == "LoadScene", 3f));

        state = Over(10, 0);
        Assert.True(state.NewRecord.activeSelf);
        Back();
        Assert.True(Play.Until(() => Application.loadedLevelName == "ResultScene", 1f));
    }
}
