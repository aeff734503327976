// Stand-in for the Google Play Games plug-in: a local sign-in platform (sign-in succeeds at once,
// reports and saves succeed only while signed in) that logs each call; no Google services.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : LocalPlatform
    {
        private static PlayGamesPlatform instance = new PlayGamesPlatform();

        private PlayGamesPlatform() : base("PlayGamesPlatform")
        {
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                return instance;
            }
        }

        public static bool DebugLogEnabled { get; set; }

        // A new launch: no one signed in yet.
        internal static void Relaunch()
        {
            instance = new PlayGamesPlatform();
        }

        // Makes this platform the one Social's calls go to.
        public static void Activate()
        {
            Social.Active = instance;
            Debug.Log("PlayGamesPlatform.Activate");
        }

        public bool IsAuthenticated()
        {
            return localUser.authenticated;
        }

        public void SignOut()
        {
            SignOutUser();
            Debug.Log("PlayGamesPlatform.SignOut");
        }

        public void ShowLeaderboardUI(string leaderboardID)
        {
            Debug.Log("PlayGamesPlatform.ShowLeaderboardUI(" + leaderboardID + ")");
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            bool success = IsAuthenticated();
            Debug.Log("PlayGamesPlatform.IncrementAchievement(" + achievementID + ", " + steps + "): " + (success ? "reported" : "not signed in"));
            if (callback != null)
            {
                callback(success);
            }
        }

        // Saves nothing; tells the listener at once whether the save went through.
        public void UpdateState(int slot, byte[] data, OnStateLoadedListener listener)
        {
            bool success = IsAuthenticated();
            Debug.Log("PlayGamesPlatform.UpdateState(" + slot + ", " + (data == null ? 0 : data.Length) + " bytes): " + (success ? "saved" : "not signed in"));
            if (listener != null)
            {
                listener.OnStateSaved(success, slot);
            }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public interface OnStateLoadedListener
    {
        void OnStateLoaded(bool success, int slot, byte[] data);
        void OnStateSaved(bool success, int slot);
        byte[] OnStateConflict(int slot, byte[] localData, byte[] serverData);
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    // Not used by the game; here so its using directive compiles.
    public enum SavedGameStatus
    {
        Success,
        Failure
    }
}
