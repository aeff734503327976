// Stand-in for the Everyplay SDK: keeps the recording, metadata and face-cam state and logs each
// call; no video. The sharing modal's upload and the face-cam permission answer come on a later frame.
using System.Collections.Generic;
using UnityEngine;

public static class Everyplay
{
    public delegate void UploadDidCompleteDelegate(int videoId);

    public delegate void FaceCamPermissionDelegate(bool granted);

    public static event UploadDidCompleteDelegate UploadDidComplete;

    public static event FaceCamPermissionDelegate FaceCamRecordingPermission;

    private static bool recording;
    private static bool faceCamPermission;
    private static bool faceCamSession;
    private static int lastVideoId;
    private static readonly Dictionary<string, object> metadata = new Dictionary<string, object>();

    internal static void Relaunch()
    {
        recording = false;
        faceCamPermission = false;
        faceCamSession = false;
        metadata.Clear();
        UploadDidComplete = null;
        FaceCamRecordingPermission = null;
    }

    public static bool IsRecording()
    {
        return recording;
    }

    public static void StartRecording()
    {
        recording = true;
        metadata.Clear();
        Debug.Log("Everyplay.StartRecording");
    }

    public static void StopRecording()
    {
        recording = false;
        Debug.Log("Everyplay.StopRecording");
    }

    public static void Show()
    {
        Debug.Log("Everyplay.Show");
    }

    public static void SetMetadata(string key, object value)
    {
        metadata[key] = value;
        Debug.Log("Everyplay.SetMetadata(" + key + ", " + value + ")");
    }

    // Opens the sharing modal; the upload completes on a later frame, so handlers added right
    // after this call still hear it.
    public static void ShowSharingModal()
    {
        int videoId = ++lastVideoId;
        Debug.Log("Everyplay.ShowSharingModal (video " + videoId + ")");
        Host.Later(() =>
        {
            Debug.Log("Everyplay upload complete (video " + videoId + ")");
            UploadDidCompleteDelegate handlers = UploadDidComplete;
            if (handlers != null)
            {
                handlers(videoId);
            }
        });
    }

    // The player grants the camera; the answer comes on a later frame, as from a system dialog.
    public static void FaceCamRequestRecordingPermission()
    {
        Debug.Log("Everyplay.FaceCamRequestRecordingPermission");
        Host.Later(() =>
        {
            faceCamPermission = true;
            Debug.Log("Everyplay face-cam permission granted");
            FaceCamPermissionDelegate handlers = FaceCamRecordingPermission;
            if (handlers != null)
            {
                handlers(true);
            }
        });
    }

    // Starts only once permission was granted.
    public static void FaceCamStartSession()
    {
        faceCamSession = faceCamPermission;
        Debug.Log("Everyplay.FaceCamStartSession: " + (faceCamSession ? "running" : "no permission"));
    }

    public static void FaceCamStopSession()
    {
        faceCamSession = false;
        Debug.Log("Everyplay.FaceCamStopSession");
    }

    public static bool FaceCamIsSessionRunning()
    {
        return faceCamSession;
    }
}
