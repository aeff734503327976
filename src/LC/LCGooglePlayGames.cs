using System.Text;

using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace LC
{
public class LCGooglePlayGames
{
		public static LCGooglePlaySuccessCallback lcGooglePlaySignInSuccessCallback;
		public static LCGooglePlaySuccessCallback lcGooglePlayReportAchievementSuccessCallback;
		public static LCGooglePlaySuccessCallback lcGooglePlayIncrementAchievementSuccessCallback;
		public static LCGooglePlaySuccessCallback lcGooglePlayReportScoreSuccessCallback;

		public static LCGooglePlaySuccessCallback onInitCallback = null;
		private static bool isLCGooglePlayGamesInit = false;

		// 버튼으로 인해서 SignIn 된 경우와, 로직 상에서 SignIn 된 경우 구분하여 진행합니다.
		// isButton == true => 계정 선택 창 보이기, isButton == false => 계정 선택 창 보이지 않기
		public static bool isButton = false;

		private LCGooglePlayGames()
		{
		}

		#region Simple API
		public static void Init()
		{
			Init(null);
		}

		public static void Init(LCGooglePlaySuccessCallback callback)
		{
			if (PlayerPrefs.GetString("IsGoogleSignedInUserCanceled") == "true")
			{
		        	return;
			}
			
			LCGooglePlayGamesObject lcGooglePlayGames = LCGooglePlayGamesObject.instance;
			onInitCallback = callback;
			Initialization ();

			if (!isLoggedIn()) {
				SignIn();
			}
		}

		private static void OnInit()	
		{
			LCDebug.CoreLog("LCGooglePlayGames.OnInit");
			
			isLCGooglePlayGamesInit = true;
			
			if (onInitCallback != null) {
				onInitCallback(true);
			}
		}

		public static bool isInit {
			get {
				return isLCGooglePlayGamesInit;
			}
		}

		#region Initialization
		public static void Initialization()
		{
			UnityEngine.Debug.Log("GPGS INIT");

			// recommended for debugging:
			PlayGamesPlatform.DebugLogEnabled = true;
			
			// Activate the Google Play Games platform
			PlayGamesPlatform.Activate();

			OnInit ();
		}
		#endregion

		#region Connection Check Function
		public static bool isLoggedIn()
		{
			if (PlayGamesPlatform.Instance.IsAuthenticated ())
				return true;
			return false;
		}
		#endregion

		#region Basic Function
		public static bool SignIn()
		{
			// Initialization 시 SignIn 호출 - 별도의 버튼 Callback 없을 때(isButton == false)
			return SignIn(null, false);
		}

			public static bool SignIn(bool isButtonClicked)
		{
				return SignIn(null, isButtonClicked);
		}

			public static bool SignIn(LCGooglePlaySuccessCallback callBack)
		{
				return SignIn(callBack, false);
		}

			public static bool SignIn(LCGooglePlaySuccessCallback callBack, bool isButtonClicked) {
				isButton = isButtonClicked;
				if (PlayerPrefs.GetString("IsGoogleSignedInUserCanceled") == "true" && !isButtonClicked)
			{
				return false;
			}
			
			if (!isInit) {
				Initialization();
			}
			
			bool isSuccess = false;
			lcGooglePlaySignInSuccessCallback = callBack;

			UnityEngine.Debug.Log("Try GPGS Login");

			Social.localUser.Authenticate(delegate(bool success) {
				if (success) {
					UnityEngine.Debug.Log ("GooglePlay/GameCenter Authenticate Succeed");
					// to user signed in
					PlayerPrefs.SetString("IsGoogleSignedIn", "true");
					PlayerPrefs.SetString("IsGoogleSignedInUserCanceled", "false");
					PlayerPrefs.Save();
				}
				else {
					UnityEngine.Debug.Log ("GooglePlay/GameCenter Login Failed");
					PlayerPrefs.SetString("IsGoogleSignedInUserCanceled", "true");
					PlayerPrefs.Save();
				}
				
				isSuccess = success;
				if (lcGooglePlaySignInSuccessCallback != null) {
					lcGooglePlaySignInSuccessCallback(success);
				}
			});
			return isSuccess;
		}
		
		public static void SignOut()
		{
			#if UNITY_ANDROID
			PlayGamesPlatform.Instance.SignOut ();
			PlayerPrefs.SetString("IsGoogleSignedIn", "false");
			PlayerPrefs.Save();
			#endif
		}
		#endregion

		#region Ranking function
		public static void ShowAchievementUI() {
			UnityEngine.Debug.Log("LCGooglePlayGames.ShowAchievementUI()");
			UnityEngine.Social.ShowAchievementsUI();
		}
		
		public static void ShowLeaderboardUI() {
			UnityEngine.Debug.Log("LCGooglePlayGames.ShowLeaderboardUI()");
			UnityEngine.Social.ShowLeaderboardUI();
		}
		public static void ShowLeaderboardUI(string leaderboardID) {
			UnityEngine.Debug.Log("LCGooglePlayGames.ShowLeaderboardUI("+leaderboardID+")");
			#if UNITY_ANDROID
			((PlayGamesPlatform) UnityEngine.Social.Active).ShowLeaderboardUI(leaderboardID);
			#endif
		}
		#endregion
		#region Achievement function
		
		
		public static bool ReportProgressAchievement(string id, float percent) {
			bool isSuccess = false;
			UnityEngine.Social.ReportProgress(id, percent, (bool success) => {
				if (success) {
					UnityEngine.Debug.Log(string.Format("Google Play Games : ReportProgress Success - ID : {0}, Percent : {1} %", id, percent));
				}
				else {
					UnityEngine.Debug.Log(string.Format("Google Play Games : ReportProgress Failed - ID : {0}, Percent : {1} %", id, percent));
				}
				isSuccess = success;
				if (lcGooglePlayReportAchievementSuccessCallback != null) {
					lcGooglePlayReportAchievementSuccessCallback(success);
				}
			});
			return isSuccess;
		}
		
		
		public static bool IncrementAchievement(string id, int steps) {
			bool isSuccess = false;
			((PlayGamesPlatform) UnityEngine.Social.Active).IncrementAchievement(id, steps, (bool success) => {
				if (success) {
					UnityEngine.Debug.Log(string.Format("Google Play Games : IncrementAchievement Success - ID : {0}, Steps : {1} %", id, steps));
				}
				else {
					UnityEngine.Debug.Log(string.Format("Google Play Games : IncrementAchievement Failed - ID : {0}, Steps : {1} %", id, steps));
				}
				isSuccess = success;
				if (lcGooglePlayIncrementAchievementSuccessCallback != null) {
					lcGooglePlayIncrementAchievementSuccessCallback(success);
				}
			});
			return isSuccess;
		}
		#endregion
		/////////////////////////////////////
		//// Score function
		///
		
		public static bool ReportScore(long score, string id) {
			bool isSuccess = false;
			
			UnityEngine.Social.ReportScore(score, id, (bool success) => {
				if (success) {
					UnityEngine.Debug.Log(string.Format("Google Play Games : ReportScore Success - ID : {0}, Score : {1} %", id, score));
				}
				else {
					UnityEngine.Debug.Log(string.Format("Google Play Games : ReportScore Failed - ID : {0}, Score : {1} %", id, score));
				}
				isSuccess = success;
				if (lcGooglePlayReportScoreSuccessCallback != null) {
					lcGooglePlayReportScoreSuccessCallback(success);
				}
			});
			return isSuccess;
		}

		#endregion // ~ Simple API
}

public class LCGooglePlayForGameState: OnStateLoadedListener
{
	private LCGooglePlaySuccessCallback lcGooglePlaySaveStateSuccessCallback;	
	private LCGooglePlaySuccessCallback lcGooglePlayLoadStateSuccessCallback;

	public LCGooglePlayForGameState()
	{
	}

	void SaveState()
	{
		byte[] saveDatae = ObjectToByteArray(null);
        int slotNum = 0;
        ((PlayGamesPlatform)Social.Active).UpdateState(slotNum, saveDatae, this);
	}

	/// <summary>
	/// Ons the state saved.
	/// </summary>
	/// <param name="success">If set to <c>true</c> success.</param>
	/// <param name="slot">Slot.</param>
	public void OnStateSaved(bool success, int slot)
	{
		string debugText = string.Empty;
		
		if (success) {
			debugText = string.Format("Google Game Play : Save State SUCCEED - Slot Num : {0}", slot);
		}
		else {
			debugText = string.Format("Google Game Play : Save State FAILED - Slot Num : {0}", slot);
		}
		
		UnityEngine.Debug.Log(debugText);
	}

	void LoadState()
	{
	}
	
	/// <summary>
	/// Ons the state loaded. 다른 기기에 들어왔을 때 실행됨.
	/// </summary>
	/// <param name="success">If set to <c>true</c> success.</param>
	/// <param name="slot">Slot.</param>
	/// <param name="data">Data.</param>
	public void OnStateLoaded(bool success, int slot, byte[] data)
	{
		if (success) {
		} else {
			UnityEngine.Debug.Log(string.Format("Google Game Play : Load State FAILED - Slot Num : {0}", slot));
		}
		
	}
	
	/// <summary>
	/// Ons the state conflict. 최초에 server local 데이터 비교시 conflict 발생시 실행함
	/// </summary>
	/// <returns>The state conflict.</returns>
	/// <param name="slot">Slot.</param>
	/// <param name="localData">Local data.</param>
	/// <param name="serverData">Server data.</param>
	public byte[] OnStateConflict(int slot, byte[] localData, byte[] serverData)
	{
		UnityEngine.Debug.Log(string.Format("Google Game Play : Confilict Occured - Slot Num : {0}", slot));
		
		return ObjectToByteArray(null);
	}
	
	private byte[] ObjectToByteArray(object obj)
	{
		if (obj == null)
			return null;
		
		return Encoding.UTF8.GetBytes(JsonUtility.ToJson(obj));
	}
	
	private object ByteArrayToAnObject(byte[] byteArray)
	{
		return Encoding.UTF8.GetString(byteArray);
	}
}

}
