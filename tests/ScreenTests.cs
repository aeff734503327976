/*
 * Drives a scripted run to the record screen and checks what that screen and the result screen
 * then show. ToRecordScene plants a fixed coin count, combo stack and score before the run ends,
 * and returns the total that the labels are compared against. The first test records when each
 * result object first turns active, to check that they appear at a steady pace, and then restarts
 * into the result scene. The second test samples colours and the end-score offset over 240 frames
 * to check the cycling and the wobble ranges.
 */
using UnityEngine;
using Xunit;

public class ScreenTests
{
    // A run with a few coins and combos, to the record screen.
    static int ToRecordScene()
    {
        Play.Normal();
        UserManager.Shared.GameCoin = 4;
        UserManager.Shared.ComboStack = 3;
        UserManager.Shared.RealScore = 25f;
        Assert.True(Play.Until(() => Application.loadedLevelName == "RecordScene", 30f));
        // The total is GameScore plus BonusScore, both read after the scene change, so it includes
        // any bonus the game added for the planted combos.
        return UserManager.Shared.GameScore + UserManager.Shared.BonusScore;
    }

    static string Text(string name)
    {
        return Play.Get<UILabel>(name).text;
    }

    [Fact]
    public void RecordAndResultScreensRevealTheRunsLabelsOneByOne()
    {
        int total = ToRecordScene();
        MenuResult result = Play.Get<MenuResult>("Results");
        float[] shownAt = new float[result.ShowObj.Length];
        // Every object starts hidden, so a zero entry in shownAt means that object has not yet
        // been seen.
        Assert.All(result.ShowObj, o => Assert.False(o.activeSelf));
        for (int f = 0; f < 300 && !result.LerpState; f++)
        {
            Host.Frame(Play.Frame);
            for (int i = 0; i < shownAt.Length; i++)
            {
                if (shownAt[i] == 0f && result.ShowObj[i].activeSelf)
                    shownAt[i] = Time.time;
            }
        }
        Assert.True(result.LerpState);
        for (int i = 1; i < shownAt.Length; i++)
            Assert.InRange(shownAt[i] - shownAt[i - 1], 0.49f, 0.55f);

        Assert.Equal(total, GameDataManager.Shared.GetBestScore());
        Assert.Equal(total.ToString(), Text("BestScore"));
        Assert.Equal(UserManager.Shared.GameCoin.ToString(), Text("GameCoin"));
        // With ComboStack set to 3, the label must read "30".
        Assert.Equal((UserManager.Shared.ComboStack * 10).ToString(), Text("BonusCount"));
        Assert.Equal(total.ToString(), Text("EndScoreLabel"));
        Assert.Equal("BEST", Text("BestLabel"));

        Assert.True(Play.Until(() => GameObject.Find("ReStart") != null, 1f));
        Host.Frame(Play.Frame);
        Play.Click("ReStart");
        Assert.True(Play.Until(() => Application.loadedLevelName == "ResultScene", 1f));
        Assert.True(Play.Until(() => Play.Get<MenuResult>("Results").LerpState, 3f));
        Assert.Equal(total.ToString(), Text("EndScoreLabel"));
        Assert.Equal(total.ToString(), Text("BestScore"));
        Play.NoExceptions();
    }

    [Fact]
    public void RecordScreenCyclesTheBestColourAndWobblesTheScoreAndStar()
    {
        ToRecordScene();
        UILabel best = Play.Get<UILabel>("BestLabel");
        UISprite star = Play.Get<UISprite>("RecordStar");
        Transform end = Host.Named("EndScoreLabel").transform;
        Vector3 start = end.localPosition;
        float minBlue = 1f, maxBlue = 0f, minStarBlue = 1f, minX = 0f, maxX = 0f, maxY = 0f;
        for (int f = 0; f < 240; f++)
        {
            Host.Frame(Play.Frame);
            minBlue = Mathf.Min(minBlue, best.color.b);
            maxBlue = Mathf.Max(maxBlue, best.color.b);
            minStarBlue = Mathf.Min(minStarBlue, star.color.b);
            if (end.gameObject.activeSelf)
            {
                Vector3 d = end.localPosition - start;
                minX = Mathf.Min(minX, d.x);
                maxX = Mathf.Max(maxX, d.x);
                maxY = Mathf.Max(maxY, Mathf.Abs(d.y));
                // The offset from the starting position stays within -4 to 8 on x and within 4
                // either way on y; the checks after the loop require it to reach past -2, 5 and 2.
                Assert.InRange(d.x, -4.01f, 8.01f);
                Assert.True(Mathf.Abs(d.y) <= 4.01f);
            }
        }
        Assert.True(minBlue < 0.4f && maxBlue > 0.9f);
        Assert.True(minStarBlue < 0.4f);
        Assert.True(minX < -2f && maxX > 5f && maxY > 2f);
        Play.NoExceptions();
    }
}
