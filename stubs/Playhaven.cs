// Stand-in for the Playhaven SDK: init, app-open and content requests are only logged; no content
// is fetched or shown.
using UnityEngine;

public static class Playhaven
{
    // extra: the third argument, which the game passes as null.
    public static void init(string token, string secret, object extra)
    {
        Debug.Log("Playhaven.init(" + token + ")");
    }

    public static void requestAppOpen()
    {
        Debug.Log("Playhaven.requestAppOpen");
    }

    // extra: the fourth argument, which the game passes as null.
    public static void sendContentRequest(string placement, bool showOverlay, bool autoShow, object extra)
    {
        Debug.Log("Playhaven.sendContentRequest(" + placement + ", " + showOverlay + ", " + autoShow + ")");
    }
}
