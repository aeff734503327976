// Stand-in for the local-notification plug-in: keeps the ids of pending notifications and logs each
// call; nothing is scheduled on a device.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    // Ids sent and not yet cancelled.
    public static readonly HashSet<int> Pending = new HashSet<int>();

    internal static void Relaunch()
    {
        Pending.Clear();
    }

    public static void SendNotification(int id, long delaySeconds, string title, string message, Color32 bgColor,
        string bigIcon, bool sound, bool vibrate, bool lights, string smallIcon)
    {
        Pending.Add(id);
        Debug.Log("LocalNotification.SendNotification(" + id + ", in " + delaySeconds + " s, \"" + title + "\", \"" + message + "\")");
    }

    public static void CancelNotification(int id)
    {
        Pending.Remove(id);
        Debug.Log("LocalNotification.CancelNotification(" + id + ")");
    }
}
