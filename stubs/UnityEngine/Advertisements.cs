// Stand-in for Unity Ads: initialization, readiness and a show that ends on a later frame with a
// result tests can set (EndResult); logs each call, shows no ad.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        [Flags]
        public enum DebugLevel
        {
            NONE = 0,
            ERROR = 1,
            WARNING = 2,
            INFO = 4,
            DEBUG = 8
        }

        public static DebugLevel debugLevel { get; set; }

        public static bool isInitialized { get; private set; }

        public static bool isShowing { get; private set; }

        // The result each show ends with; tests set Skipped or Failed to try those paths.
        public static ShowResult EndResult { get; set; } = ShowResult.Finished;

        internal static void Relaunch()
        {
            isInitialized = false;
            isShowing = false;
            debugLevel = DebugLevel.NONE;
            EndResult = ShowResult.Finished;
        }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Debug.Log("Advertisement.Initialize(" + gameId + ", test mode " + testMode + ")");
        }

        public static bool isReady()
        {
            return isInitialized;
        }

        public static void Show()
        {
            Show(null, null);
        }

        // Shows until a later frame, then ends with EndResult and calls the options' callback.
        public static void Show(string zoneId, ShowOptions options)
        {
            Action<ShowResult> callback = options == null ? null : options.resultCallback;
            if (!isInitialized || isShowing)
            {
                Debug.LogWarning("Advertisement.Show(" + zoneId + "): " + (isShowing ? "already showing" : "not initialized"));
                if (callback != null)
                {
                    Host.Later(() => callback(ShowResult.Failed));
                }
                return;
            }
            isShowing = true;
            Debug.Log("Advertisement.Show(" + (zoneId ?? "default") + ")");
            Host.Later(() =>
            {
                ShowResult result = EndResult;
                isShowing = false;
                Debug.Log("Advertisement show ended: " + result);
                if (callback != null)
                {
                    callback(result);
                }
            });
        }
    }
}
