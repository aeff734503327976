/*
 * Covers what pausing the app and pressing the back key do in each game state: the title, options
 * and credits, normal play, the continue offer, the rating popups and the game over. The checks
 * read the game state, panel visibility, Time.timeScale, pending local notifications and
 * Host.quitRequested.
 */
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

    [Fact]
    public void TheAppPausingInNormalPlayPausesItUntilResumeAndNotifiesWhileAway()
    {
        // Pending notifications are cleared so that only the ones this test schedules are counted.
        LocalNotification.Pending.Clear();
        InGameState state = Play.Title();
        // On the title, pausing the app leaves the state alone but schedules notification 1, and
        // resuming the app cancels it.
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
        Play.Click("Resume");
        Assert.Equal(InGameState.GameState.E_GAME_NORMAL, state.eGameState);
        // Pausing and resuming the app while the game is already paused leaves the game paused. A
        // second later the state and the score are unchanged until Resume is clicked.
        Host.Pause(true);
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
        // Back opens the quit box and sets the time scale to 0. No closes the box and restores 1.
        Back();
        Assert.True(box.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Play.Click("No");
        Assert.False(box.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        // Back toggles the box, so two presses leave it closed. The third press opens it for Yes,
        // which is the only thing that requests quitting.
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
        // Closing the credits brings back the first background clip.
        Assert.Same(SoundManager.Shared.BGM_Sound[0], SoundManager.Shared.BGM_Source.clip);
        Assert.True(MenuBar.Instance.isOption);
        Back();
        Assert.False(MenuBar.Instance.isOption);
        // Closing the options returns Start to -65.8, and clicking Start then begins the intro.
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

        Play.Still();
        // A score of 2000 makes the hit offer a continue. Back declines the offer and goes to the
        // fish state.
        Play.Get<InGameScore>("ScoreManager").GameScore = 2000;
        Play.Hit();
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
            Play.Launch();
            // Runs once without answering the rating and once after its Yes. Back closes whichever
            // popup is open, the game over panel follows within 0.6 s, and isEnableRate is true
            // only after Yes.
            Play.WriteSave(0, 10);
            InGameState state = Play.Over(10, 0);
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
        Play.Launch();
        InGameState state = Play.Over(0, 0);
        Assert.False(state.NewRecord.activeSelf);
        // Without a new record, back leads to LoadScene. With a new record it leads to ResultScene
        // within a second.
        Back();
        Assert.True(Play.Until(() => Application.loadedLevelName == "LoadScene", 3f));

        Play.Launch();
        state = Play.Over(10, 0);
        Assert.True(state.NewRecord.activeSelf);
        Back();
        Assert.True(Play.Until(() => Application.loadedLevelName == "ResultScene", 1f));
    }
}
