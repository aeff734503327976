// Drives the game as the start does: a fresh launch with its own save folder, the example's
// scenes, frames at 60 per second, and the log kept for the assertions.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public const float Frame = 1f / 60f;
    public static readonly List<string> Log = new List<string>();
    static bool listening;

    /// <summary>
    /// Everything ended, a new empty save folder, the log cleared; returns the save folder's
    /// parent, where PDSaveData.pdd goes.
    /// </summary>
    public static string Launch()
    {
        string root = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(root, "data"));
        Relaunch();
        return root;
    }

    /// <summary>
    /// A new launch that keeps the save folder.
    /// </summary>
    public static void Relaunch()
    {
        Host.Reset();
        Log.Clear();
        if (!listening)
        {
            Application.logMessageReceived += (text, stack, type) => Log.Add(type + ": " + text);
            listening = true;
        }
        Scenes.Register();
        Host.LoadScene("CIScene");
    }

    /// <summary>
    /// From a fresh launch to the title of TestScene, without the splash waits.
    /// </summary>
    public static InGameState Title()
    {
        Launch();
        Host.LoadScene("TestScene");
        Host.Run(0.6f, Frame);
        return State;
    }

    public static InGameState State
    {
        get { return GameObject.Find("GameState").GetComponent<InGameState>(); }
    }

    /// <summary>
    /// Title, Start, and the intro until normal play.
    /// </summary>
    public static InGameState Normal()
    {
        InGameState state = Title();
        Click("Start");
        Assert.True(Until(() => State.eGameState == InGameState.GameState.E_GAME_NORMAL, 10f));
        return State;
    }

    /// <summary>
    /// Normal play with the scroll stopped, so only the pieces a test places reach the cat.
    /// </summary>
    public static InGameState Still()
    {
        InGameState state = State;
        Assert.True(Until(() => state.eGameState == InGameState.GameState.E_GAME_NORMAL, 10f));
        state.NormalSpeed = 0f;
        state.scrollManager.scrollSpeed = 0f;
        return state;
    }

    /// <summary>
    /// Places the piece at x, y as a fresh arrival: off for a frame, then on for its trigger.
    /// </summary>
    public static void Put(GameObject piece, float x, float y)
    {
        piece.SetActive(false);
        Host.Frame(Frame);
        piece.transform.position = new Vector3(x, y, 0f);
        piece.SetActive(true);
        Host.Frame(Frame);
    }

    /// <summary>
    /// The last left branch, put on the cat in the left lane.
    /// </summary>
    public static void Hit()
    {
        InGameCollectionBlock pool = Get<InGameCollectionBlock>("LBlockObjects");
        Put(pool.Blocks[pool.Blocks.Length - 1], -0.97f, CatY);
    }

    public const float CatY = -1.21f;

    static string SavePath
    {
        get { return Path.Combine(Path.GetDirectoryName(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")), "PDSaveData.pdd"); }
    }

    public static string Saved()
    {
        return File.ReadAllText(SavePath);
    }

    /// <summary>
    /// The save file, written before a launch, with the best score, dead count and rate given.
    /// </summary>
    public static void WriteSave(int best, int deaths, string rate = "Off")
    {
        File.WriteAllText(SavePath, "saveID\tsaveName\tsaveValue\n0\tBestScore\t" + best + "\n1\tCoin\t0\n2\tBGM\tOn\n3\tSFX\tOn\n4\tRate\t"
            + rate + "\n5\tDeadCount\t" + deaths + "\n6\tConDeadCount\t0\n7\tPlayCount\t0\n8\tRecordCount\t0");
    }

    /// <summary>
    /// A launch on the current save into normal play with the scroll stopped, a run that ends at
    /// the score with the coins in hand, a branch on the cat's lane, and the fish ending up to
    /// the game-over panel or the rating popup.
    /// </summary>
    public static InGameState Over(int score, int coins)
    {
        Relaunch();
        Host.LoadScene("TestScene");
        Host.Run(0.6f, Frame);
        Click("Start");
        InGameState state = Still();
        Get<InGameScore>("ScoreManager").GameScore = score;
        UserManager.Shared.CoinCount = coins;
        Hit();
        Assert.True(Until(() => state.Over.activeSelf || state.Rating.activeSelf, 10f));
        Host.Run(0.5f, Frame);
        return state;
    }

    public static void Click(string name)
    {
        GameObject target = GameObject.Find(name);
        Assert.True(target != null, "no active " + name);
        Host.Frame(Frame, () => Host.Click(target));
    }

    /// <summary>
    /// Runs frames until the condition holds or the time is up; says whether it held.
    /// </summary>
    public static bool Until(Func<bool> condition, float seconds)
    {
        for (float t = 0f; t < seconds; t += Frame)
        {
            if (condition())
                return true;
            Host.Frame(Frame);
        }
        return condition();
    }

    public static T Get<T>(string name)
    {
        GameObject go = Host.Named(name);
        Assert.True(go != null, "no " + name);
        return go.GetComponent<T>();
    }

    public static void NoExceptions()
    {
        Assert.DoesNotContain(Log, line => line.StartsWith("Exception") || line.StartsWith("Error"));
    }
}
