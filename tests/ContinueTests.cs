/*
 * Checks the continue offer that opens when a branch stops a normal run: paying coins, watching an
 * ad, and the countdown running out or the panel being closed. Every test starts from Offer, and
 * Hit brings on later offers within the same run.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ContinueTests
{
    /// <summary>
    /// Normal play with the scroll stopped and a score of 2000; the coins in hand; a branch hits
    /// the cat, and the continue panel opens.
    /// </summary>
    static InGameState Offer(int coins)
    {
        Play.Normal();
        InGameState state = Play.Still();
        Play.Get<InGameScore>("ScoreManager").GameScore = 2000;
        UserManager.Shared.CoinCount = coins;
        Hit(state);
        return state;
    }

    /// <summary>
    /// A branch arrives on the cat's lane; once it stops the run, waits for the continue panel.
    /// </summary>
    static void Hit(InGameState state)
    {
        Play.Hit();
        // A hit the run survives returns at once, so Hit also serves hits that must not stop the
        // run. Otherwise the panel gets 1.5 s to open and one frame to settle.
        if (state.eGameState == InGameState.GameState.E_GAME_STOP)
        {
            Assert.True(Play.Until(() => state.Continue.activeSelf, 1.5f));
            Host.Frame(Play.Frame);
        }
    }

    [Fact]
    public void PayingTheCoinsContinuesTheRunAndSavesThemAndTooFewCoinsDoNothing()
    {
        InGameState state = Offer(250);
        Assert.Equal("100", state.ContinueLabel.text);
        Host.Run(1.2f, Play.Frame);
        Assert.Equal("2", Play.Get<UILabel>("CountDown").text);
        // With 250 coins the 100-coin price is paid: the run goes on, and the 150 coins left are
        // saved at once.
        Play.Click("ContinueBtn");
        Assert.Equal(InGameState.GameState.E_GAME_NORMAL, state.eGameState);
        Assert.False(state.Continue.activeSelf);
        Assert.Equal(150, UserManager.Shared.CoinCount);
        Assert.Contains("1\tCoin\t150", Play.Saved());
        Assert.Equal(1, UserManager.Shared.ContinuedCount);

        // A hit 2.8 s after continuing must not stop the run, but one 0.3 s later does. That offer
        // costs 200, with the countdown back at 3.
        Host.Run(2.8f, Play.Frame);
        Hit(state);
        Assert.Equal(InGameState.GameState.E_GAME_NORMAL, state.eGameState);
        Host.Run(0.3f, Play.Frame);
        Hit(state);
        Assert.Equal("200", state.ContinueLabel.text);
        Assert.Equal("3", Play.Get<UILabel>("CountDown").text);
        // 150 coins can't pay 200: the button shows UI_BTN_BG9, and a click leaves both the state
        // and the coins as they were.
        Assert.Equal("UI_BTN_BG9", state.ContinueBG.GetComponent<UIButton>().normalSprite);
        Play.Click("ContinueBtn");
        Assert.Equal(InGameState.GameState.E_GAME_CONTINUE, state.eGameState);
        Assert.Equal(150, UserManager.Shared.CoinCount);
        Play.NoExceptions();
    }

    [Fact]
    public void AWatchedAdContinuesTheRunAtTheSamePriceAndStartsTheThreeMinuteCooldown()
    {
        InGameState state = Offer(0);
        // A finished ad must continue the run within 0.5 s and start a three-minute cooldown.
        Play.Click("AD");
        Assert.True(Play.Until(() => state.eGameState == InGameState.GameState.E_GAME_NORMAL, 0.5f));
        Assert.False(state.Continue.activeSelf);
        Assert.Equal(1, UserManager.Shared.isContinued);
        Assert.Equal(1, UserManager.Shared.ContinuedCount);
        Assert.False(MenuAdsTimer.Shared.AdsEnable);
        Assert.Equal(3, MenuAdsTimer.Shared.Minute);

        // The next offer keeps the price of 100. During the cooldown a second AD click must show
        // no ad and must not continue the run.
        Host.Run(3.1f, Play.Frame);
        Hit(state);
        Assert.Equal("100", state.ContinueLabel.text);
        Play.Click("AD");
        Host.Run(0.2f, Play.Frame);
        Assert.Equal(InGameState.GameState.E_GAME_CONTINUE, state.eGameState);
        Assert.Single(Play.Log, line => line.StartsWith("Log: Advertisement.Show("));
        Play.NoExceptions();
    }

    [Fact]
    public void ASkippedOrFailedAdGivesNoContinue()
    {
        InGameState state = Offer(0);
        try
        {
            foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
            {
                Advertisement.EndResult = result;
                Play.Click("AD");
                Host.Run(0.2f, Play.Frame);
                Assert.Contains("Log: Advertisement show ended: " + result, Play.Log);
                Assert.Equal(InGameState.GameState.E_GAME_CONTINUE, state.eGameState);
                Assert.Equal(0, UserManager.Shared.isContinued);
                Assert.True(MenuAdsTimer.Shared.AdsEnable);
            }
        }
        finally
        {
            // EndResult is static, so it goes back to Finished even when an assertion fails.
            Advertisement.EndResult = ShowResult.Finished;
        }
    }

    [Fact]
    public void TheCountdownRunningOutOrCloseBtnEndsInTheFish()
    {
        InGameState state = Offer(0);
        Assert.Equal("3", Play.Get<UILabel>("CountDown").text);
        // 3.5 s after the offer the state is still E_GAME_CONTINUE. It must reach E_GAME_FISH
        // within another second, logging one GameOver event and one score report.
        Host.Run(3.5f, Play.Frame);
        Assert.Equal(InGameState.GameState.E_GAME_CONTINUE, state.eGameState);
        Assert.True(Play.Until(() => state.eGameState == InGameState.GameState.E_GAME_FISH, 1f));
        Host.Run(0.6f, Play.Frame);
        Assert.Single(Play.Log, line => line.StartsWith("Log: Analytics.CustomEvent GameOver"));
        Assert.Single(Play.Log, line => line.Contains(".ReportScore("));

        state = Offer(0);
        Play.Click("CloseBtn");
        Assert.Equal(InGameState.GameState.E_GAME_FISH, state.eGameState);
        Play.NoExceptions();
    }
}
