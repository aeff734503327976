// Stand-in for Unity's Social API: a plain local sign-in platform. Sign-in succeeds at once,
// reports succeed only while signed in, and each call is logged; nothing leaves the machine.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static ISocialPlatform active = new LocalPlatform();

        // The platform the calls below go to; a plain local one until another is activated.
        public static ISocialPlatform Active
        {
            get
            {
                return active;
            }
            set
            {
                active = value ?? new LocalPlatform();
            }
        }

        internal static void Relaunch()
        {
            active = new LocalPlatform();
            GooglePlayGames.PlayGamesPlatform.Relaunch();
        }

        public static ILocalUser localUser
        {
            get
            {
                return Active.localUser;
            }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        long value { get; }
    }

    public interface IAchievement
    {
    }

    // The plain platform: one local user whose sign-in always succeeds. Logs under its name.
    public class LocalPlatform : ISocialPlatform
    {
        private readonly LocalUser user;

        public LocalPlatform() : this("Social")
        {
        }

        protected LocalPlatform(string logName)
        {
            LogName = logName;
            user = new LocalUser(this);
        }

        protected string LogName { get; private set; }

        public ILocalUser localUser
        {
            get
            {
                return user;
            }
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool success = user.authenticated;
            Debug.Log(LogName + ".ReportProgress(" + achievementID + ", " + progress + "): " + (success ? "reported" : "not signed in"));
            if (callback != null)
            {
                callback(success);
            }
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool success = user.authenticated;
            Debug.Log(LogName + ".ReportScore(" + score + ", " + board + "): " + (success ? "reported" : "not signed in"));
            if (callback != null)
            {
                callback(success);
            }
        }

        public void ShowAchievementsUI()
        {
            Debug.Log(LogName + ".ShowAchievementsUI");
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log(LogName + ".ShowLeaderboardUI");
        }

        protected void SignOutUser()
        {
            user.authenticated = false;
        }

        private class LocalUser : ILocalUser
        {
            private readonly LocalPlatform platform;

            public LocalUser(LocalPlatform platform)
            {
                this.platform = platform;
            }

            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Debug.Log(platform.LogName + ".Authenticate: signed in");
                if (callback != null)
                {
                    callback(true);
                }
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    // The iOS platform, here the same local sign-in (the Android build never activates it).
    public class GameCenterPlatform : LocalPlatform
    {
        /// <summary>
        /// Unlike Unity's GameCenterPlatform, which signs in and reports through Apple's Game
        /// Center, this one uses LocalPlatform's local sign-in, which always succeeds. Its log
        /// lines start with GameCenterPlatform.
        /// </summary>
        public GameCenterPlatform() : base("GameCenterPlatform")
        {
        }
    }
}
