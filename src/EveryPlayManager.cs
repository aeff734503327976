/*
 * Wraps the Everyplay recording API for the game. Thin methods start, stop, query and show
 * recordings. UploadEveryplay stops any running recording, attaches the combined game and bonus
 * score as metadata, opens the sharing modal and subscribes to the upload-complete event, whose
 * handler clears UserManager's EveryRECState. Face-cam toggling runs as a coroutine; without
 * permission it requests it and sets a pending flag that the permission callback consumes. The
 * first instance to wake becomes the static Shared reference.
 */
using UnityEngine;
using System.Collections;

public class EveryPlayManager : MonoBehaviour {

	private static EveryPlayManager _shared = null;
    public static EveryPlayManager Shared
    {
        get
        {
            return _shared;
        }
    }

	bool faceCamPermissionGranted;
    bool startFaceCamWhenPermissionGranted;

	void Awake()
	{
		// The permission handler is added on every Awake, before the singleton check, and
		// OnDestroy removes it along with the upload handler.
		Everyplay.FaceCamRecordingPermission += FaceCamRecordingPermission;

		if(_shared == null)
		{
			_shared = this;
		}
	}

	void OnDestroy()
	{
		Everyplay.FaceCamRecordingPermission -= FaceCamRecordingPermission;
		Everyplay.UploadDidComplete -= HandleUploadDidComplete;
	}

	public bool isRecEveryPlay()
	{
		return Everyplay.IsRecording ();
	}

	public void StartEveryPlay()
	{
		Everyplay.StartRecording ();
	}

	public void StopEveryPlay()
	{
		Everyplay.StopRecording ();
	}

	public void OpenEveryPlay()
	{
		Everyplay.Show ();
	}

	public void FaceCamStart()
	{
		StartCoroutine (FaceCamToggle ());
	}

	public void UploadEveryplay()
	{
		if (Everyplay.IsRecording ()) {
						Everyplay.StopRecording ();
		}
		Everyplay.SetMetadata ("Score", (UserManager.Shared.GameScore + UserManager.Shared.BonusScore));
		Everyplay.ShowSharingModal ();
		// Removing before adding keeps repeated uploads from stacking duplicate handlers, since
		// removing a handler that is not subscribed does nothing to a C# event.
		Everyplay.UploadDidComplete -= HandleUploadDidComplete;
		Everyplay.UploadDidComplete += HandleUploadDidComplete;
	}

	void HandleUploadDidComplete (int videoId)
	{
		Debug.Log ("Upload Complete");
		UserManager.Shared.EveryRECState = false;
	}

	void FaceCamRecordingPermission(bool granted) {
		
		faceCamPermissionGranted = granted;
		// Once granted, starts the pending session, and the pending flag clears only once a session
		// is confirmed running.
		if (granted && startFaceCamWhenPermissionGranted) {
			Everyplay.FaceCamStartSession();
			if (Everyplay.FaceCamIsSessionRunning()) {
				startFaceCamWhenPermissionGranted = false;
			}
		}
	}
	
	IEnumerator FaceCamToggle() {
		// The toggle waits until the current frame has finished rendering before it checks
		// permission and session state.
		yield return new WaitForEndOfFrame();
		if (faceCamPermissionGranted) {
			if (!Everyplay.FaceCamIsSessionRunning()) {
				Everyplay.FaceCamStartSession();
			} else if (Everyplay.FaceCamIsSessionRunning()) {
				Everyplay.FaceCamStopSession();
			}
		} else {
			Everyplay.FaceCamRequestRecordingPermission ();

			// Implementation for FaceCamRecordingPermission will automatically
			// call Everyplay.FaceCamStartSession() if the user did grant
			// recording permission.
			startFaceCamWhenPermissionGranted = true;
		}
	}
}
