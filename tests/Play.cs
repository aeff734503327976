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

    public static void Click(string name)
    {
        GameObject target = GameObject.Find(name);
        Assert.True(target != null, "no active " + name);
        Host.Click(target);
        Host.Frame(Frame);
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
