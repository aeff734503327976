// Stand-in for the SPTwitter plug-in: Init and Post only log (the text and the image's presence);
// nothing reaches Twitter.
using UnityEngine;

public class SPTwitter
{
    private static readonly SPTwitter shared = new SPTwitter();

    private SPTwitter()
    {
    }

    public static SPTwitter instance
    {
        get
        {
            return shared;
        }
    }

    public void Init(string consumerKey, string consumerSecret)
    {
        Debug.Log("SPTwitter.Init(" + consumerKey + ")");
    }

    public void Post(string text, Texture2D image)
    {
        Debug.Log("SPTwitter.Post(\"" + text + "\", " + (image == null ? "no image" : "with image") + ")");
    }
}
