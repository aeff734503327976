// Stand-in for the Facebook SDK: Init calls back at once, Login always succeeds, Feed logs the post;
// nothing reaches Facebook.
using System.Collections.Generic;
using UnityEngine;

public delegate void InitDelegate();

public delegate void HideUnityDelegate(bool isGameShown);

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
    public FBResult(string text, string error)
    {
        Text = text;
        Error = error;
    }

    // Null when the call succeeded.
    public string Error { get; private set; }

    public string Text { get; private set; }
}

public static class FB
{
    public static bool IsLoggedIn { get; private set; }

    internal static void Relaunch()
    {
        IsLoggedIn = false;
    }

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
    {
        Debug.Log("FB.Init");
        if (onInitComplete != null)
        {
            onInitComplete();
        }
    }

    public static void Login(string scope, FacebookDelegate callback)
    {
        // Login shows no dialog and never reports a cancel or an error, unlike the Facebook SDK,
        // where the user can refuse or cancel.
        IsLoggedIn = true;
        Debug.Log("FB.Login(" + scope + "): logged in");
        if (callback != null)
        {
            callback(new FBResult("logged in", null));
        }
    }

    public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription,
        string picture, string mediaSource, string actionName, string actionLink, string reference,
        Dictionary<string, string[]> properties, FacebookDelegate callback)
    {
        Debug.Log("FB.Feed to '" + toId + "': link " + link + ", name '" + linkName + "', caption '" + linkCaption
            + "', description '" + linkDescription + "', picture " + picture
            + (IsLoggedIn ? "" : " (not logged in, not posted)"));
        if (callback != null)
        {
            callback(IsLoggedIn ? new FBResult("posted", null) : new FBResult(null, "not logged in"));
        }
    }
}
