/*
 * Initializes Unity Ads on wake and shows video ads, giving the player a continue when a zone ad
 * is watched to the end. ShowAd attaches HandleShowResult as the result callback, and only a
 * Finished result calls AdsReward. AdsReward resumes play by finding scene objects by name, raises
 * the continue counters in UserManager, restarts the menu ad timer, restores sound volumes and
 * logs an analytics event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public class UnityAds : MonoBehaviour 
{
    [SerializeField] private string gameID = "YOUR_UNITY_ADS_GAME_ID";

    [SerializeField] private string zoneID = "rewardedVideoZone";

    /// <summary>
    /// 유니티 광고 디버그 로그 표시
    /// </summary>
    public bool showWarningLogs = true, showErrorLogs = true;
    public bool disableTestMode, showInfoLogs, showDebugLogs;

    static UnityAds _shared = null;
    public static UnityAds Shared
    {
        get
        {
            return _shared;
        }
    }

    void Awake()
    {
        // Shared is set before the early return, so it points at the newest instance even when the
        // SDK was already initialized.
        _shared = this;
        // Unity Ads 디버그 로그
        if (Advertisement.isInitialized)
        {
            Debug.LogWarning("Unity Ads is already initialized.");
            return;
        }

        // Starts from NONE and ORs in one flag for each enabled switch; with the default field
        // values only WARNING and ERROR end up set.
        Advertisement.debugLevel = Advertisement.DebugLevel.NONE;
        if (showInfoLogs)
        {
            Advertisement.debugLevel = Advertisement.debugLevel | Advertisement.DebugLevel.INFO;
        }
        if (showDebugLogs)
        {
            Advertisement.debugLevel = Advertisement.debugLevel | Advertisement.DebugLevel.DEBUG;
        }
        if (showWarningLogs)
        {
            Advertisement.debugLevel = Advertisement.debugLevel | Advertisement.DebugLevel.WARNING;
        }
        if (showErrorLogs)
        {
            Advertisement.debugLevel = Advertisement.debugLevel | Advertisement.DebugLevel.ERROR;
        }

        // 테스트모드인가
        bool isTestMode = Debug.isDebugBuild && !disableTestMode;
        Debug.Log(string.Format("Initializing Unity Ads for game ID {0} with test mode {1}...", gameID, isTestMode ? "enabled" : "disabled"));
        Advertisement.Initialize(gameID, isTestMode);
    }

    public void SimpleShowAd()
    {
        StartCoroutine(ShowAdWhenReady());
    }

    private IEnumerator ShowAdWhenReady()
    {
        // Polls once per frame until an ad is ready, then shows the default placement with no
        // result callback, so no reward follows.
        while (!Advertisement.isReady())
        {
            yield return null;
        }

        Advertisement.Show();
    }

    IEnumerator ReadyAd()
    {
        // With no network access the coroutine ends at once and no ad is shown.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            while (!Advertisement.isReady())
            {
                yield return null;
            }

            ShowAd();
        }
    }

    /// <summary>
    /// 상시 광고 체크
    /// </summary>
    /// <returns></returns>
    public bool CheckReadyAd()
    {
        // Always returns false whatever the ad's state; the ad, if any, appears later through the
        // coroutine.
        StartCoroutine("ReadyAd");
        return false;
    }


    /// <summary>
    /// 보상형 동영상 출력
    /// </summary>
    public void ShowAd()
    {
        //show option
        ShowOptions options = new ShowOptions();
        // 광고가 끝난 후 수행되어야하는 콜백을 할당합니다.
        options.resultCallback = HandleShowResult;
        //zone id 바탕으로 광고창 호출
        Advertisement.Show(zoneID, options);
    }

    /// <summary>
    /// hander에 따른 결과출력
    /// </summary>
    /// <param name="result"></param>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // 동영상을 다 보면 보상해줍니다.
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                AdsReward();
                break;
            case ShowResult.Skipped:
                //창 닫은경우 보상없음
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    /// <summary>
    /// 광고 끝날때까지 대기
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitForAd()
    {
        // Saves the time scale and pauses the game with 0, then restores the saved value once no
        // ad is showing.
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        yield return null;

        while (Advertisement.isShowing)
        {
            yield return null;
        }

        Time.timeScale = currentTimeScale;
    }

    public void AdsReward()
    {
        // GameObject.Find returns only active objects, so "Cat", "Continue", "GameState" and
        // "CatAni" must be active when the reward arrives or the lookup comes back null.
        GameObject.Find("Cat").GetComponent<InGameCat>().isCon = true;
        UserManager.Shared.isContinued++;
        UserManager.Shared.ContinuedCount ++;
        GameObject.Find("Continue").SetActive(false);
        GameObject.Find("GameState").GetComponent<InGameState>().eGameState = InGameState.GameState.E_GAME_NORMAL;
        GameObject.Find ("CatAni").GetComponent<Animator> ().Play ("CatRun");

        MenuAdsTimer.Shared.SetTimer ();
        MenuAdsTimer.Shared.StartTimer ();

        SoundManager.Shared.SetVolBGMSound(GameDataManager.Shared.isEnableBGM());
        SoundManager.Shared.SetVolSFXSound(GameDataManager.Shared.isEnableSFX());

		// The analytics score is game plus bonus score, for example 700 + 300 gives 1000.
		int totalScore = UserManager.Shared.GameScore + UserManager.Shared.BonusScore;
		Analytics.CustomEvent("WatchAD", new Dictionary<string, object>
			{
				{ "Score", totalScore }
			}
		);
    }
}
