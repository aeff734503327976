/*
 * Scrolls a list of scene objects downward during normal and fever play and turns scroll distance
 * into score. Start reads the stage, coin and fever intervals from the config and the fastest
 * stage speed, then finds the score and game state objects by name. Each frame the distance is
 * scrollSpeed times the current stage's speed times the smoothed frame time. FirstStatge moves to
 * the next stage and raises the stage threshold.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class scrollManager : MonoBehaviour
{
    public List<GameObject> objectsForScroll;

    //배경 움직이기
    //유저가 판정했을 때 도는 스크롤

    public float _scrollSpeed; 
    public double speedIncreased_Value;
    public InGameScore gameScore;
    public InGameState gameStateMgr;
    public float scoreTime;
    public float scoreInterval;
    public double stageMaxSpeed;
    public int nextStage_Interval, nextCoin_Interval, nextFever_Interval;
    public int targetStageStep, targetCoinStep, targetFeverStep; //score 초과시 담음 스테이지가 넘어간다
    public InGameBlockManager blockManager;

    public static scrollManager _shared = null;
    public scrollManager Shared
    {
        get
        {
            return _shared;
        }
    }

    public float scrollSpeed
    {
        get
        {
            return _scrollSpeed;
        }
        set
        {
            _scrollSpeed = value;
        }
    }

    void Awake ()
    {
        _shared = this;
    }

    void Start()
	{
        // While scrollSpeed stays 0, nothing moves and no score is added.
        scrollSpeed = 0;
        scoreTime = 0;
        scoreInterval = 0.1f;

        // A missing config key gives null, which Convert.ToInt32 turns into 0.
        nextStage_Interval = Convert.ToInt32(GameDataManager.Shared.GetConfigValue("speedIncreased_Interval"));
        targetStageStep = nextStage_Interval;
        nextCoin_Interval = Convert.ToInt32(GameDataManager.Shared.GetConfigValue("coin_Interval"));
        targetCoinStep = nextCoin_Interval;
        nextFever_Interval = Convert.ToInt32(GameDataManager.Shared.GetConfigValue("fever_Interval"));
        targetFeverStep = nextFever_Interval;

        stageMaxSpeed = GameDataManager.Shared.GetMaxMoveSpeed();

        gameScore = GameObject.Find("ScoreManager").GetComponent<InGameScore>();
        gameStateMgr = GameObject.Find("GameState").GetComponent<InGameState>();
    }

	// Update is called once per frame
	void Update ()
	{
        InGameState.GameState gameState = gameStateMgr.eGameState;
        if (gameState == InGameState.GameState.E_GAME_NORMAL || gameState == InGameState.GameState.E_GAME_FEVER)
        {
            scoreTime += Time.deltaTime;

            float deltaValue = scrollSpeed * gameStateMgr.Stage.speed * Time.smoothDeltaTime;

            // Score is added at most once per 0.1 s of play and uses only the current frame's
            // distance. With scrollSpeed 5, stage speed 1.2 and a 0.016 s frame, a distance of
            // 0.096 times 20 rounds to 2 points.
            if (scoreTime > scoreInterval && scrollSpeed != 0)
            {
                scoreTime = 0;
                gameScore.GameScore += Convert.ToInt32(deltaValue * 20);

                // Outside fever, passing the fever threshold moves it up by one interval.
                if (gameScore.GameScore > targetFeverStep && gameState != InGameState.GameState.E_GAME_FEVER)
                {
                    targetFeverStep += nextFever_Interval;
                }
            }

            for (int i = 0; i < objectsForScroll.Count; i++)
            {
                // Destroyed or empty entries are skipped.
                if (objectsForScroll[i] != null)
                {
                    if (objectsForScroll[i].CompareTag("BottomTree"))
                    {
                        objectsForScroll[i].transform.position += Vector3.down * deltaValue;
                    }
                    else if (objectsForScroll[i].CompareTag("Star"))
                    {
                        // Objects tagged Star move a hundredth of the distance, so they appear to
                        // scroll more slowly.
                        objectsForScroll[i].transform.position += Vector3.down * deltaValue * 0.01f;
                    }
                    else
                    {
                        objectsForScroll[i].transform.position += Vector3.down * deltaValue;
                    }
                }
            }
        }

	}

    public void FirstStatge()
    {
        StageData sd;
        sd = GameDataManager.Shared.GetNextStage(gameStateMgr.Stage);
        // Each call raises the BGM pitch by 0.02, even when GetNextStage hands back the same last
        // stage.
        SoundManager.Shared.IncreasePitchBGM();
        gameStateMgr.Stage = sd;
        targetStageStep += nextStage_Interval;
    }

}
