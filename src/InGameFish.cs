/*
 * Plays the fish ending that follows a crash. While the state is E_GAME_FISH, it plays FishAttack,
 * copies CameraWooble into the camera's wobble flag and hides the cat once CatDead is set. When
 * FishActive is set, it asks for RecordScene. After 0.2 seconds, it records the death, reports
 * achievements, saves the best score and coins, and moves to E_GAME_OVER. ChangedState makes that
 * bookkeeping happen once.
 */
using UnityEngine;

public class InGameFish : MonoBehaviour {
    public InGameState gameState;
    public bool isEnd;
    public GameObject Cat;
    public bool CatDead;
    public bool CameraWooble;
    public bool FishActive; // 물고기 에니 실행
    public bool FishEat;    // 물고기 소리 2
    public bool FishEatBf;  // 물고기 소리 1
    public bool FishUp;
    public GameObject wCamera;
    public float Count;
    public bool ChangedState;
	// Use this for initialization
	void Start () {
        Count = 0;
        isEnd = false;
        FishActive = false;
        FishEat = false;
        FishEatBf = false;
        ChangedState = false;
        FishUp = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(gameState.eGameState == InGameState.GameState.E_GAME_FISH)
        {
            GetComponent<Animator>().enabled = true;
            GetComponent<Animator>().Play("FishAttack");

            if(CameraWooble)
            {
                wCamera.GetComponent<MenuStageWobble>().WoobleState = true;
            }

            else
            {
                wCamera.GetComponent<MenuStageWobble>().WoobleState = false;
            }

            if(CatDead)
            {
                Cat.SetActive(false);
            }
        }

        if(FishActive == true)
        {
            // This call repeats on every frame while FishActive stays true.
            GameObject.Find("MenuAutoFade").GetComponent<MenuAutoFade>().LoadLevel("RecordScene", 0.2f, 0.2f, Color.white);

            Count += Time.deltaTime;

            if (Count > 0.2f && ChangedState == false)
            {
                GameDataManager.Shared.DeadCountPlus();

                // Achievements and best score use the total of GameScore and BonusScore.
                int curScore = UserManager.Shared.GameScore+UserManager.Shared.BonusScore;

                // The thresholds are checked independently, so a score of 12000 passes both the
                // 1000 and the 10000 checks. The 999 check needs an exact match.
                if(curScore >= 1000)
                {
                    GPGSMgr.Shared.ArchievementProgress(19); //업적:점수 1000점 이상
                }

                if(curScore == 999)
                {
                    GPGSMgr.Shared.ArchievementProgress(13); //업적:점수 999점 히든업적
                }

                if(curScore >= 5000)
                {
                    GPGSMgr.Shared.ArchievementProgress(20); //업적:점수 5000점 이상
                }

                if (curScore >= 10000)
                {
                    GPGSMgr.Shared.ArchievementProgress(21); //업적:점수 10000점 이상
                }

                if (curScore >= 50000)
                {
                    GPGSMgr.Shared.ArchievementProgress(22); //업적:점수 50000점 이상
                }

                if (curScore >= 100000)
                {
                    GPGSMgr.Shared.ArchievementProgress(23); //업적:점수 100000점 이상
                }


                if (GameDataManager.Shared.GetDeadCount() >= 1)
                {
                    GPGSMgr.Shared.ArchievementProgress(2); //업적:사망 1회
                }

                if(GameDataManager.Shared.GetDeadCount() >= 10)
                {
                    GPGSMgr.Shared.ArchievementProgress(3); //업적:사망 10회
                }

                if(GameDataManager.Shared.GetDeadCount() >= 50)
                {
                    GPGSMgr.Shared.ArchievementProgress(4); //업적:사망 50회
                }

                if (GameDataManager.Shared.GetDeadCount() >= 100)
                {
                    GPGSMgr.Shared.ArchievementProgress(5); //업적:사망 100회
                }

                if (GameDataManager.Shared.GetDeadCount() >= 1000)
                {
                    GPGSMgr.Shared.ArchievementProgress(6); //업적:사망 1000회
                }

                if (GameDataManager.Shared.GetDeadCount() >= 10000)
                {
                    GPGSMgr.Shared.ArchievementProgress(7); //업적:사망 10000회
                }

                ChangedState = true;

                // Only a strictly higher total is saved, so a tie leaves the stored best score as
                // it is.
                if (UserManager.Shared.BestScore < (UserManager.Shared.GameScore + UserManager.Shared.BonusScore))
                {
                    UserManager.Shared.BestScore = (UserManager.Shared.GameScore + UserManager.Shared.BonusScore);

                    GameDataManager.Shared.SetBestScore(UserManager.Shared.GameScore + UserManager.Shared.BonusScore);

                    // The leaderboard is updated only while signed in; the local best score is
                    // saved either way.
                    if(GPGSMgr.Shared.IsSignIn() == true)
                    {
                        GPGSMgr.Shared.LeaderboardProgress((UserManager.Shared.GameScore + UserManager.Shared.BonusScore));
                    }
                }

                GameDataManager.Shared.SetCoin(UserManager.Shared.CoinCount);

                gameState.eGameState = InGameState.GameState.E_GAME_OVER;
                
                // Preloads InGameState's _totalTime timer when entering E_GAME_OVER.
                gameState._totalTime = 0.45f;
            }
        }

        // isEnd hides the fish only while the state is still E_GAME_FISH.
        if(isEnd == true && gameState.eGameState == InGameState.GameState.E_GAME_FISH)
        {
            gameObject.SetActive(false);
            
        }
	}

    public void EventFishEat()
    {
        SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_FEAT2);
    }

    public void EventFishEatBf()
    {
        SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_FEAT1);
    }

    public void EventFishUp()
    {
        SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_FUP);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if ( other.CompareTag("blocks") || other.CompareTag("Coin") )
        {
            // Blocks and coins the fish touches stop being kinematic, so the physics engine moves
            // them from then on; each one needs a Rigidbody2D.
            other.GetComponent<Rigidbody2D>().isKinematic = false;
        }
    }
}
