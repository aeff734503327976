using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

namespace LC
{
public class LCGameCenter
{
	private LCGameCenter()
	{
	}
	
	private static string gamecenterLeaderboardID = "com.seldetro.panda.DiscoGlobalRanking";
	private static string[] gamecenterAchievementIDs = new string[] 
	{	"com.seldetro.panda.CanBeBetter", 
		"com.seldetro.panda.Trainee", 
		"com.seldetro.panda.Amateur", 
		"com.seldetro.panda.ProDancer", 
		"com.seldetro.panda.StarDancer", 
		"com.seldetro.panda.SuperStar" 
	};
	
	private static int[] gamecenterAchievementScores = new int[] 
	{
		10000, 
		300000, 
		700000, 
		1000000,
		1500000,
		2000000 
	};
	
	/////////////////////////////////////////////////
	//// Utility Function
	///
	
	// Connection Check Function
	public static bool isLoggedIn()
	{
		return UnityEngine.Social.localUser.authenticated;
	}
	
	/////////////////////////////////////////////////
	//// Basic Function
	///
	
	public static void SignIn()
	{
		SignIn(null);
	}

	public static string[] GetAchievementIDArray()
	{
		return gamecenterAchievementIDs;
	}

	public static int[] GetAchievementScoreArray ()
	{
		return gamecenterAchievementScores;
	}

	public static string GetLeaderboardID()
	{
		return gamecenterLeaderboardID;
	}

	public static void SignIn(LCGameCenterCallback callback) {
		#if UNITY_IOS
		LCDebug.CoreLog("LCGameCenter.SignIn()");
			
		UnityEngine.Social.localUser.Authenticate(success => {
			LCDebug.CoreLog("GameCenter Authenticate Success = " + success);
				
			// Callback 함수가 있는 경우 호출
			if (callback != null) {
				callback(success);
			}
		});
		#endif
	}
	
	public static void ShowAchievementUI() {
		UnityEngine.Debug.Log("LCGameCenter.ShowAchievementUI()");
		UnityEngine.Social.ShowAchievementsUI();
	}
	
	public static void ShowLeaderboardUI() {
		UnityEngine.Debug.Log("LCGameCenter.ShowLeaderboardUI()");
		UnityEngine.Social.ShowLeaderboardUI();
	}
	
	public static void ReportScore(long score) {
		ReportScore(score, gamecenterLeaderboardID);
	}

	public static void ReportScore(long score, string leaderboardID) {
		ReportScore(score, leaderboardID, null);
	}
	
	public static void ReportScore(long score, string leaderboardID, LCGameCenterCallback callback) {
		#if UNITY_IOS
			UnityEngine.Social.ReportScore(score, leaderboardID, (bool success) => {
				if (success) {
					UnityEngine.Debug.Log("LCGameCenter : ReportScore Success - " + score);
				}
				else {
					UnityEngine.Debug.Log("LCGameCenter : ReportScore Failed - " + score);
				}
				
				// Callback 함수가 있는 경우 호출
				if (callback != null) {
					callback(success);
				}
			});
		#endif
	}
	
	// Scores Example
	private static void LoadScores(IScore[] scores) {
		if (scores.Length == 0) {
			UnityEngine.Debug.Log("LCGameCenter.Error : no scores found");
		}
		else {
            for (int i = 0; i < scores.Length; i ++ ) {
				UnityEngine.Debug.Log("LCGameCenter : Got Rank " + (i + 1) + " " + scores[i].value);
			}
		}
	}
	
	public static void ReportProgressAchievement(string id, float percent) {
		ReportProgressAchievement(id, percent, null);
	}
	
	public static void ReportProgressAchievement(string id, float percent, LCGameCenterCallback callback) {
		#if UNITY_IOS
			UnityEngine.Social.ReportProgress(id, percent, (bool success) => {
				UnityEngine.Debug.Log("LCGameCenter.ReportProgressAchievement(" + id + ", " + percent + ") returned " + success);
				
				// Callback 함수가 있는 경우 호출
				if (callback != null) {
					callback(success);
				}
			});
		#endif
	}
	
	// Achievements Example
	private static void LoadAchievements(IAchievement[] achievements) {
		if (achievements.Length == 0) {
			UnityEngine.Debug.Log("LCGameCenter.Error : no achievement found");
		}
		else {
			UnityEngine.Debug.Log("LCGameCenter : Got " + achievements.Length + " achievements");
		}
	}
}
}
