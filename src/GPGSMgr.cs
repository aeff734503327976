/*
 * Wraps Google Play Games through Unity's Social API: Start activates the platform and tries to
 * sign in, and the UI and reporting methods act for the signed-in local user. Asking for the
 * leaderboard or achievements while signed out starts sign-in and shows nothing. Shared points at
 * whichever instance woke last.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class GPGSMgr : MonoBehaviour {

	private static GPGSMgr _shared;
	public static GPGSMgr Shared {
		get {
			return _shared;
		}
	}

	void Awake() {
		_shared = this;
	}

	[DllImport("__Internal")]
	private static extern void _ReportAchievement(string achievementID, float progress);
	public string[] IDiOS;
	public string[] IDAndroid;

	public void Start() {
		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
		GooglePlayGames.PlayGamesPlatform.Activate();
		if (!IsSignIn ())
			SignIn ();
	}

	// 로그인되어있는가
	public bool IsSignIn()
	{
		return Social.localUser.authenticated;
	}

	// 로그인
	public bool SignIn()
	{
		// Called while already signed in, this signs out and returns false, so it works as a
		// toggle.
		if (IsSignIn ()) {
			SignOut ();
			return false;
		}
		bool result = false;
		Social.localUser.Authenticate((bool success) => {
			result = success;
		});
		return result;
	}

	// 로그아웃
	public void SignOut()
	{
		if(Social.localUser.authenticated)
			((GooglePlayGames.PlayGamesPlatform)Social.Active).SignOut ();
	}

	// 리더보더 UI
	public void ShowLeaderboard()
	{
		if(IsSignIn())Social.ShowLeaderboardUI();
		else SignIn ();
	}

	// 도전과제 UI
	public void ShowAchievement()
	{
		if(IsSignIn())Social.ShowAchievementsUI();
		else SignIn ();
	}

	// index에 따라 achievement 오픈
	public void ArchievementProgress(int index)
	{
		// index picks an entry in IDAndroid and must be within its bounds; progress 100 marks the
		// achievement complete.
		Social.ReportProgress(IDAndroid[index], 100f, (bool result) => {
			if(result)
				Debug.Log("Successfully reported achievement progress");
			else
				Debug.Log("Failed to report achievement");
		});
	}

	// 리더보더 진행상황
	public void LeaderboardProgress(long Score)
	{
		Social.ReportScore(Score, "YOUR_LEADERBOARD_ID", null);
	}
}
