// The start: does the host's part for the game's scripts. It registers the scene builders, loads
// CIScene and runs frames at 60 per second while it reads one command a line from standard input,
// printing a status line after each. The log goes to standard error.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Runs a command loop over a console: most commands act on the scene through the host and then
/// advance it by one frame, and a status line is printed after each command.
/// </summary>
public static class Program
{
    /// <summary>
    /// One frame step of 1/60 s, about 0.0167 s. Every command that advances time uses it, and wait
    /// passes it to Host.Run as the step.
    /// </summary>
    const float FrameTime = 1f / 60f;

    public static void Main()
    {
        // Both the running thread and threads started later use the invariant culture. Number
        // formatting and parsing that give no culture then use a dot for decimals, whatever the
        // machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Host.LoadScene("CIScene");
        // One frame runs before the first status line, so the scene's objects have had a frame
        // before anything is reported.
        Host.Frame(FrameTime);
        Console.WriteLine(Status());

        string line;
        while (!Host.quitRequested && (line = Console.ReadLine()) != null)
        {
            // The count of 3 keeps at most three words, and the last one holds the rest of the
            // line. For example, "send Cat EventA B" gives send, Cat and "EventA B".
            string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped without an echo or a status line.
            if (words.Length == 0 || words[0].StartsWith("#"))
                continue;
            Console.WriteLine("> " + line.Trim());
            string answer = Run(words);
            if (answer != null)
                Console.WriteLine(answer);
            Console.WriteLine(Status());
        }
    }

    static string Run(string[] words)
    {
        string arg = words.Length > 1 ? words[1] : string.Empty;
        GameObject target;
        switch (words[0])
        {
            case "wait":
                // wait returns here instead of breaking, so it adds no frame beyond those Host.Run
                // runs for the given seconds. A non-numeric argument makes float.Parse throw.
                Host.Run(float.Parse(arg, CultureInfo.InvariantCulture), FrameTime);
                return null;
            case "tap":
                Host.Tap();
                break;
            case "key":
                // Only "k" gives K. Any other argument, including none, sends Escape.
                Host.Key(arg == "k" ? KeyCode.K : KeyCode.Escape);
                break;
            case "pause":
                Host.Pause(true);
                break;
            case "resume":
                Host.Pause(false);
                break;
            case "click":
            case "send":
                target = GameObject.Find(arg);
                // A name that finds nothing answers with a message and runs no frame.
                if (target == null)
                    return "no active object " + arg;
                // The click or message happens inside the one frame this call runs, and the return
                // below skips the shared frame at the end. A send with no third word finds the
                // target but sends nothing.
                Host.Frame(FrameTime, () =>
                {
                    if (words[0] == "click")
                        Host.Click(target);
                    else if (words.Length > 2)
                        target.SendMessage(words[2]);
                });
                return null;
            case "mouse":
                // The second and third words are the pointer's x and y, and z is always 0.
                Host.MouseTo(new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0f));
                break;
            case "show":
                // show only reports, so no frame runs.
                return Show(arg);
            default:
                return "unknown command " + words[0];
        }
        // tap, key, pause, resume and mouse all reach here and get one frame for the input to take
        // effect.
        Host.Frame(FrameTime);
        return null;
    }

    static string Show(string name)
    {
        // This uses Host.Named rather than the GameObject.Find that click and send use, because
        // show also reports objects that are inactive in the hierarchy.
        GameObject target = Host.Named(name);
        if (target == null)
            return name + ": none";
        // A line reads, for instance, "Start: active button UI_BTN_Start". The label, sprite and
        // button parts are added only for the components the object has.
        string text = name + ": " + (target.activeInHierarchy ? "active" : "inactive");
        UILabel label = target.GetComponent<UILabel>();
        if (label != null)
            text += " label \"" + label.text + "\"";
        UISprite sprite = target.GetComponent<UISprite>();
        if (sprite != null)
            text += " sprite " + sprite.spriteName;
        UIButton button = target.GetComponent<UIButton>();
        if (button != null)
            text += " button " + button.normalSprite;
        return text;
    }

    static string Status()
    {
        string text = "scene " + Application.loadedLevelName;
        GameObject stateObject = GameObject.Find("GameState");
        InGameState state = stateObject != null ? stateObject.GetComponent<InGameState>() : null;
        text += " | state " + (state != null ? state.eGameState.ToString() : "-");
        UserManager user = UserManager.Shared;
        // The cast to object makes this a plain reference test and skips any == overload on the
        // type.
        if ((object)user != null)
        {
            text += " | score " + user.GameScore + " bonus " + user.BonusScore + " coins " + user.CoinCount + " run coins " + user.GameCoin;
        }
        GameDataManager data = GameDataManager.Shared;
        if ((object)data != null)
        {
            text += " | best " + data.GetBestScore() + " deaths " + data.GetDeadCount();
            text += " | BGM " + (data.isEnableBGM() ? "on" : "off") + " SFX " + (data.isEnableSFX() ? "on" : "off");
        }
        GameObject cat = GameObject.Find("Cat");
        if (cat != null)
            text += " | cat " + (cat.GetComponent<InGameCat>().eCatPosition == InGameCat.CatPosition.E_CAT_LEFT ? "left" : "right");
        // The stage speed shows only once a pattern sequence is set, with two decimals, so 5
        // prints as 5.00.
        if (state != null && state.Stage.patternSeq != null)
            text += " | stage speed " + state.Stage.speed.ToString("0.00", CultureInfo.InvariantCulture);
        return text;
    }
}
