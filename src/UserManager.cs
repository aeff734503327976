/*
 * Holds per-run player values for the play scene. Start resets the counters, sets Shared, finds
 * the score, option and game state objects by name, and reads the saved coin count from
 * GameDataManager. While the TestScene level is loaded, Update shows or hides the recording
 * markers according to Everyplay's recording state. It also enables the option animator once
 * isOption is set and copies the score values from InGameScore each frame.
 */
using UnityEngine;

public class UserManager : MonoBehaviour
{

	//UserManager Instance

	//싱글톤 패턴 원리,비결
	private static UserManager _shared = null;

	/// <summary>
	/// _shared is assigned in Start, not Awake, so Shared is null before this object's Start has
	/// run.
	/// </summary>
	public static UserManager Shared
	{
		get
		{
			return _shared;
		}
	}

    public GameObject Cat;

    //회원정보

    //기본적인 회원 정보 선언

    //플레이어 상태 평가
    public bool EveryRECState;
    public bool Tests;
    public bool EverySessionState;
    public int isContinued;

    public Animator Option;
    public GameObject RECShow;
    public GameObject isRecorded;

    public InGameScore scoreManager;

    public float RealScore;
    public bool isOption;

    public int GameScore, BestScore;
    public int CoinCount;
    public int GameCoin;
    public int LuckyStack;
    public int CoinStack;
    public int GoodScore;
    public int LuckyScore;
    public int ComboStack;
    public int BonusScore;

    public float GetCoinTime;
    public int ContinuedCount;
    public int[] ContinuedValue;


    public bool CreditState;
    public bool RateState;
    public bool ThanksState;

    private InGameState gameState;

    public UISprite GPGSSprite;
	// Use this for initialization
	void Start () 
    {

        EverySessionState = false;
        RateState = false;
        ThanksState = false;
		//UserManager 주소값
		_shared = this;
        ContinuedCount = 0;

        BonusScore = 0;

        LuckyScore = 0;
        GoodScore = 0;
        LuckyStack = 0;
        CoinStack = 0;
        RealScore = 0;

        GetCoinTime = 0;

        CreditState = false;

        isOption = false;

        isContinued = 0;

        // GameObject.Find needs active objects with these exact names in the scene. Otherwise it
        // returns null and the GetComponent call throws.
        scoreManager = GameObject.Find("ScoreManager").GetComponent<InGameScore>();

        Option = GameObject.Find("Option").GetComponent<Animator>();

        gameState = GameObject.Find("GameState").GetComponent<InGameState>();

        Debug.Log("EveryPlay : " + Everyplay.IsRecording());
        if (Everyplay.IsRecording())
        {
            EveryRECState = true;
        }
        else
        {
            EveryRECState = false;
        }

        CoinCount = GameDataManager.Shared.GetCoin();


        Option.enabled = false;


	}

    void Update()
    {
        if (Application.loadedLevelName == "TestScene")
        {
            if (Everyplay.IsRecording())
            {
                // isRecorded changes only at game over, while RECShow follows the recording state
                // on every frame.
                if (gameState.eGameState == InGameState.GameState.E_GAME_OVER)
                {
                    isRecorded.SetActive(true);
                }

                RECShow.SetActive(true);
            }
            else
            {
                if (gameState.eGameState == InGameState.GameState.E_GAME_OVER)
                {
                    isRecorded.SetActive(false);
                }
                RECShow.SetActive(false);
            }

            if (isOption)
            {
                Option.enabled = true;
            }

            GameScore = scoreManager.GameScore;
            BestScore = scoreManager.BestScore;
            // The cast truncates toward zero, so a RealScore of 12.9 gives a BonusScore of 12.
            BonusScore = (int)RealScore;
        }
    }

    #region 아이템
    public int GetCoin()
    {
        return CoinCount;
    }
    #endregion

    public void PlusGameScore(int num)
    {
        // Adds straight to InGameScore, and GameScore here catches up on the next Update.
        scoreManager.GameScore += num;
    }


    public void OnFinishedVideoAds()
    {
        // Changes the in-memory count that Start read from the save.
        CoinCount += 300;
    }
}
