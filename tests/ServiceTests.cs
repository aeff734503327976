/*
 * Checks the game's links to outside services from the title and game-over screens: Google Play
 * Games sign-in and reports, the LCGooglePlayGames wrapper, the page and more-games buttons,
 * Everyplay recording and face cam, feed and tweet posting, and the rewarded-ad cooldown. Title
 * goes through the splash and loader into the title scene. RunUntilCrash starts a run and forces a
 * hit, with a score that either leads to the Continue offer or goes straight to Over. Most checks
 * read lines the services write to Play.Log, so clearing it before a step leaves only that step's
 * lines. The cooldown tests plant LastPlayTime and the minutes and seconds left in PlayerPrefs to
 * mimic time spent away.
 */
using System;
using System.Collections.Generic;
using GooglePlayGames;
using LC;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ServiceTests
{
    // Through the splash and the loader, so FBManager is there.
    static void Title()
    {
        Play.Launch();
        Host.Tap();
        Assert.True(Play.Until(() => Application.loadedLevelName == "TestScene", 1f));
        Host.Run(0.6f, Play.Frame);
    }

    static void Reveal(string folder, string button)
    {
        Play.Click(folder);
        Assert.True(Play.Until(() => GameObject.Find(button) != null, 1f));
        Host.Frame(Play.Frame);
    }

    static void RunUntilCrash(bool forContinue)
    {
        Play.Click("Start");
        Play.Still();
        // A score of 1500 is waited on as the Continue case, and zero as the Over case.
        UserManager.Shared.RealScore = forContinue ? 1500f : 0f;
        Play.Hit();
        Assert.True(Play.Until(() => GameObject.Find(forContinue ? "Continue" : "Over") != null, 10f));
        Host.Frame(Play.Frame);
    }

    static bool Logged(string text)
    {
        // Matches any log line that contains the text, so a short fragment also matches longer
        // lines.
        return Play.Log.Exists(line => line.Contains(text));
    }

    [Fact]
    public void GooglePlaySignsInAtStartAndItsButtonsShowTheUis()
    {
        Title();
        Assert.True(Social.localUser.authenticated);
        // Loading the title scene again must keep the session signed in.
        Host.LoadScene("TestScene");
        Host.Run(0.6f, Play.Frame);
        Assert.True(Social.localUser.authenticated);
        Reveal("MenuButton", "GooglePlayButton");
        Play.Click("GooglePlayButton");
        Host.Frame(Play.Frame);
        Play.Click("LeaderB");
        Play.Click("AchivementB");
        Assert.True(Logged("PlayGamesPlatform.ShowLeaderboardUI") && Logged("PlayGamesPlatform.ShowAchievementsUI"));

        GPGSMgr.Shared.ArchievementProgress(15);
        GPGSMgr.Shared.LeaderboardProgress(500);
        // Both reports are logged as reported, the achievement at 100.
        Assert.True(Logged("ReportProgress(achievement_15, 100): reported") && Logged("ReportScore(500, YOUR_LEADERBOARD_ID): reported"));

        // This SignIn call returns false and leaves the user signed out, so the next achievement
        // report logs a failure and the leaderboard button shows nothing, though the user ends up
        // authenticated again.
        Assert.False(GPGSMgr.Shared.SignIn() || Social.localUser.authenticated);
        Play.Log.Clear();
        GPGSMgr.Shared.ArchievementProgress(16);
        Play.Click("LeaderB");
        Assert.Contains("Log: Failed to report achievement", Play.Log);
        Assert.True(!Logged("ShowLeaderboardUI") && Social.localUser.authenticated);
        Play.NoExceptions();
    }

    [Fact]
    public void LcGooglePlayGamesInitSignsInReportsAndSignsOut()
    {
        Play.Launch();
        bool? initialised = null;
        LCGooglePlayGames.Init(ok => initialised = ok);
        Assert.True(LCGooglePlayGames.isInit && LCGooglePlayGames.isLoggedIn());
        // A successful Init stores "true" under IsGoogleSignedIn, and SignOut below stores
        // "false".
        Assert.Equal("true", PlayerPrefs.GetString("IsGoogleSignedIn"));
        // Each report's outcome reaches its callback when the report ends.
        List<bool> outcomes = new List<bool>();
        LCGooglePlayGames.lcGooglePlayReportScoreSuccessCallback = LCGooglePlayGames.lcGooglePlayReportAchievementSuccessCallback
            = LCGooglePlayGames.lcGooglePlayIncrementAchievementSuccessCallback = outcomes.Add;
        Assert.True(LCGooglePlayGames.ReportScore(700, "board") && LCGooglePlayGames.ReportProgressAchievement("a1", 50f));
        Assert.True(LCGooglePlayGames.IncrementAchievement("a2", 3));
        LCGooglePlayGames.ShowLeaderboardUI("board");
        Assert.True(Logged("PlayGamesPlatform.ShowLeaderboardUI(board)"));

        LCGooglePlayGames.SignOut();
        Assert.False(LCGooglePlayGames.isLoggedIn() || LCGooglePlayGames.ReportScore(1, "board"));
        // The three reports made while signed in each call back true; the score sent after SignOut
        // calls back false, and ReportScore itself returns false.
        Assert.Equal(new[] { true, true, true, false }, outcomes);
        LCGooglePlayGames.lcGooglePlayReportScoreSuccessCallback = LCGooglePlayGames.lcGooglePlayReportAchievementSuccessCallback
            = LCGooglePlayGames.lcGooglePlayIncrementAchievementSuccessCallback = null;
        Assert.Equal("false", PlayerPrefs.GetString("IsGoogleSignedIn"));

        PlayerPrefs.SetString("IsGoogleSignedInUserCanceled", "true");
        // With IsGoogleSignedInUserCanceled set, a plain SignIn does nothing; passing true as the
        // second argument signs in anyway and calls back true.
        Assert.False(LCGooglePlayGames.SignIn() || LCGooglePlayGames.isLoggedIn());
        bool? signedIn = null;
        Assert.True(LCGooglePlayGames.SignIn(ok => signedIn = ok, true) && signedIn == true);
        // A sign-in that succeeds lets the automatic one run again.
        LCGooglePlayGames.SignOut();
        Assert.True(LCGooglePlayGames.SignIn());
        // Init(callback) must call back the callback it was given.
        Assert.True(initialised);
    }

    [Fact]
    public void TitleSharingButtonsOpenThePageMoreGamesEveryplayAndTheFaceCam()
    {
        Title();
        Reveal("MenuButton", "MoreGamesButton");
        Play.Click("FacebookButton");
        Play.Click("MoreGamesButton");
        // The page button logs a FanPage custom event with zero score and zero play time, since
        // nothing has been played yet.
        Assert.True(Logged("OpenURL https://www.facebook.com/examplegamestudio") && Logged("CustomEvent FanPage {Score=0, PlayTime=0}"));
        Assert.True(Logged("Playhaven.sendContentRequest(more_games, True, True)"));

        Reveal("EveryPlayButton", "CameraButton");
        Play.Click("RECButton");
        // REC toggles recording and EveryRECState together, and the sprite name follows the on
        // state.
        Assert.True(Everyplay.IsRecording() && UserManager.Shared.EveryRECState);
        Assert.Equal("UI_BTN_EveryPlay_REC_On", Play.Get<UISprite>("RECSprite").spriteName);
        Play.Click("RECButton");
        Assert.False(Everyplay.IsRecording() || UserManager.Shared.EveryRECState);

        UISprite cam = Play.Get<UISprite>("CameraSprite");
        Play.Click("CameraButton");
        Assert.True(Logged("Everyplay.FaceCamRequestRecordingPermission"));
        // The face-cam button first asks for recording permission; the session isn't running
        // straight after, and the camera sprite only turns on after two frames.
        Assert.False(Everyplay.FaceCamIsSessionRunning());
        Host.Frame(Play.Frame);
        Host.Frame(Play.Frame);
        Assert.Equal("UI_BTN_EveryPlay_Camera_On", cam.spriteName);
        Play.Click("CameraButton");
        Host.Frame(Play.Frame);
        Assert.Equal("UI_BTN_EveryPlay_Camera_Off", cam.spriteName);

        // The folder never reveals it (see MenuTests).
        Host.Named("StreamButton").SetActive(true);
        Host.Frame(Play.Frame);
        Play.Log.Clear();
        Play.Click("StreamButton");
        Assert.Contains("Log: Everyplay.Show", Play.Log);
        Play.NoExceptions();
    }

    [Fact]
    public void GameOverSharingPostsToFacebookAfterLoginTwitterAndEveryplay()
    {
        Title();
        Reveal("EveryPlayButton", "RECButton");
        Play.Click("RECButton");
        RunUntilCrash(false);
        string total = (UserManager.Shared.GameScore + UserManager.Shared.BonusScore).ToString();

        Play.Click("FacebookSButton");
        // The first click only logs in; the feed post comes from the second click, with the run
        // total in its name.
        Assert.True(FB.IsLoggedIn && !Logged("FB.Feed"));
        Play.Click("FacebookSButton");
        Assert.True(Logged("FB.Feed to '': link http://game-portal.example/redirect.php?game=donutcat, name 'I GOT " + total + "Point!"));

        Host.Click(GameObject.Find("EveryShareButton"));
        Assert.False(Everyplay.IsRecording());
        Assert.True(Logged("Everyplay.SetMetadata(Score, " + total + ")") && Logged("Everyplay.ShowSharingModal"));
        // Sharing stops the recording and tags it with the total; EveryRECState is still true on
        // the click's frame and false after one more frame.
        Assert.True(UserManager.Shared.EveryRECState);
        Host.Frame(Play.Frame);
        Assert.False(UserManager.Shared.EveryRECState);
        Play.Log.Clear();
        Play.Click("EveryShareButton");
        Assert.Contains("Log: Everyplay.Show", Play.Log);

        Host.Click(GameObject.Find("TwitterButton"));
        // The tweet is posted one frame after the click, with an image attached.
        Assert.False(Logged("SPTwitter.Post"));
        Host.Frame(Play.Frame);
        Assert.True(Logged("SPTwitter.Post(\"I GOT " + total + "Point!") && Logged("with image)"));
        Play.NoExceptions();
    }

    [Fact]
    public void AdRewardStartsTheCooldownAndTheNextOfferShowsIt()
    {
        Title();
        RunUntilCrash(true);
        Host.Run(0.2f, Play.Frame);
        MenuAdsController ad = Play.Get<MenuAdsController>("AD");
        Assert.Equal("UI_BTN_BG8", ad.AD.normalSprite);
        Assert.True(ad.Button.alpha == 1f && ad.ShowAds.activeSelf && !ad.Min.activeSelf);

        Play.Click("AD");
        // Watching the ad resumes normal play, hides Continue and starts a three-minute cooldown;
        // just over a second later the timer reads 2:59.
        Assert.True(Play.Until(() => Play.State.eGameState == InGameState.GameState.E_GAME_NORMAL, 1f));
        Assert.True(!Host.Named("Continue").activeSelf && Logged("Analytics.CustomEvent WatchAD"));
        MenuAdsTimer timer = MenuAdsTimer.Shared;
        Assert.True(!timer.AdsEnable && timer.Minute == 3);
        Host.Run(1.05f, Play.Frame);
        Assert.True(timer.Minute == 2 && timer.Second == 59);

        Host.Run(2.1f, Play.Frame);
        Play.Hit();
        Assert.True(Play.Until(() => GameObject.Find("Continue") != null, 2f));
        Host.Run(0.2f, Play.Frame);
        Play.Log.Clear();
        Play.Click("AD");
        // While the cooldown runs, pressing AD shows no ad, swaps to the BG9 sprite at 0.7 alpha
        // and shows the time left split across two labels.
        Assert.False(Logged("Advertisement.Show"));
        Assert.Equal("UI_BTN_BG9", ad.AD.normalSprite);
        Assert.True(ad.Button.alpha == 0.7f && ad.Min.activeSelf);
        Assert.Equal("02:" + timer.Second.ToString("00"), ad.MinLabel.text + ":" + ad.SecLabel.text);
    }

    static void SaveCooldown(int min, int sec, int secondsAway)
    {
        // LastPlayTime is stored as the binary form of a time secondsAway in the past, so the game
        // sees that much time as elapsed since the saved minutes and seconds were written.
        PlayerPrefs.SetString("LastPlayTime", DateTime.Now.AddSeconds(-secondsAway).ToBinary().ToString());
        PlayerPrefs.SetInt("CurrentLeftMin", min);
        PlayerPrefs.SetInt("CurrentLeftSec", sec);
        PlayerPrefs.Save();
    }

    static int Left()
    {
        return MenuAdsTimer.Shared.Minute * 60 + MenuAdsTimer.Shared.Second;
    }

    [Fact]
    public void AdCooldownIsCarriedAcrossARelaunchAndAPause()
    {
        Play.Launch();
        SaveCooldown(2, 50, 100);
        Play.Relaunch();
        Assert.False(MenuAdsTimer.Shared.AdsEnable);
        // For example, 2 min 50 s saved with 100 s away leaves 170 − 100 = 70 seconds, with up to
        // two seconds allowed for time that passes during the relaunch.
        Assert.InRange(Left(), 68, 70);
        Host.LoadScene("TestScene");
        Host.Run(0.6f, Play.Frame);
        RunUntilCrash(true);
        Host.Run(0.2f, Play.Frame);
        MenuAdsController ad = Play.Get<MenuAdsController>("AD");
        Assert.Equal("UI_BTN_BG9", ad.AD.pressedSprite);
        Assert.True(ad.Button.alpha == 0.7f && !ad.ShowAds.activeSelf && ad.Times.activeSelf);
        Assert.Equal(MenuAdsTimer.Shared.Minute.ToString("00") + MenuAdsTimer.Shared.Second.ToString("00"), ad.MinLabel.text + ad.SecLabel.text);

        int left = Left();
        Host.Pause(true);
        // Pausing writes the time left back to CurrentLeftMin and CurrentLeftSec.
        Assert.Equal(left, PlayerPrefs.GetInt("CurrentLeftMin") * 60 + PlayerPrefs.GetInt("CurrentLeftSec"));
        SaveCooldown(left / 60, left % 60, 30);
        Host.Pause(false);
        // On resume the 30 seconds away are taken off the saved time, so about left − 30 remains.
        Assert.InRange(Left(), left - 32, left - 30);
        Host.Pause(true);
        SaveCooldown(0, 5, 8);
        Host.Pause(false);
        // 5 seconds left with 8 seconds away goes below zero, so the ad is enabled again within
        // about a second; the relaunch below with 20 left and 25 away does the same.
        Assert.True(Play.Until(() => MenuAdsTimer.Shared.AdsEnable, 1.1f));

        SaveCooldown(0, 20, 25);
        Play.Relaunch();
        Assert.True(Play.Until(() => MenuAdsTimer.Shared.AdsEnable, 1.1f));
        Play.NoExceptions();
    }
}
