/*
 * Runs one play session as a state machine over GameState. The eGameState setter calls
 * onChangedState on every assignment, and a throttled Update then applies what the current state
 * needs: it stops the scroller, opens the continue, game-over, pause or rating panels, and marks a
 * new best score with the donut. Start begins in E_GAME_MENU, or goes straight to E_GAME_INTRO
 * when a restart was requested. InGameTouchEvent reads eGameState to decide whether taps count.
 * OnApplicationPause moves a running game into E_GAME_PAUSE, sends a local notification when the
 * app is paused and cancels it on return.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class InGameState : MonoBehaviour {
    public enum GameState{
        E_GAME_MENU,
        E_GAME_INTRO,
        E_GAME_NORMAL,
        E_GAME_FEVER,
        E_GAME_CONTINUE,
        E_GAME_OVER,
        E_GAME_STOP,
        E_GAME_FISH,
        E_GAME_PAUSE,
        E_GAME_RATING
    }

    /// <summary>
    /// Set once the game-over box has been shown, so the record check, sound and achievement calls
    /// in E_GAME_OVER run a single time instead of on every half-second pass. Nothing in this class
    /// clears it.
    /// </summary>
    private bool OverBoxState;

    public GameObject Donut;
    public GameObject MaterialMNG;
    public GameObject Over;
    public GameObject Continue;
    public GameObject Cat;
    public GameObject ContinueBTN;
    public GameObject ContinueBG;
    public UILabel ContinueLabel;
    public GameObject NewRecord;
    public UIPanel blackground;

    public StageData _Stage;
    public float StageForDebug;

    public GameObject Rating;
    public bool ShowRate;
    
    public bool HighScored;
    public GameObject Resume;
    public StageData Stage{
        get{
            return _Stage;
        }
        // Copies value.speed into StageForDebug on each set. Assigning null throws before _Stage
        // changes.
        set{
            StageForDebug = value.speed;
            _Stage = value;
        }
    }
    
    public InGameScore scoreManager;

    public bool isShowRate;
    public bool isGamePause;

    public float NormalSpeed;
    public float FeverSpeed;


    public GameObject Score;
    public GameObject Button;
    public scrollManager scrollManager;
    public  float FeverTime;
    public GameState _eGameState;
    public GameState eGameState{
        get{
            return _eGameState;
        }
        // onChangedState runs before the new value is stored, so inside that hook _eGameState
        // still holds the old state. The hook also runs when the new state equals the old one.
        set{
            onChangedState (_eGameState, value);
            _eGameState = value;
        }
    }
    private bool feverEffectState;

    // The GameState kept from the last run; each TestScene load makes a new one, which takes over.
    private static InGameState keptState;

	private void Awake(){
        if (keptState != null)
            Destroy (keptState.gameObject);
        keptState = this;
        DontDestroyOnLoad (this.transform.gameObject);
	}
    /// <summary>
    /// Resets the per-run flags and picks the first stage before any state-driven Update pass.
    /// Donut is looked up by name here, which replaces any inspector reference.
    /// </summary>
    private void Start () {
        isShowRate = false;

        ShowRate = false;
        isGamePause = false;

        Application.targetFrameRate = 60;

        eGameState = GameState.E_GAME_MENU;

        HighScored = false;
        // A new run starts from the first stage, so it leaves the last stages' pool too.
        GameDataManager.Shared.LastStage = false;
        Stage = GameDataManager.Shared.GetFirstStage ();

        FeverTime = 0;

        FeverSpeed = 13;
        Donut = GameObject.Find ("Donut");
        Resume.SetActive(false);
        Over.SetActive(false);
        Donut.SetActive(false);
        Continue.SetActive(false);
        // Restart path: goes straight to E_GAME_INTRO and triggers the menu's fast start. It
        // clears UserRestart so the next load shows the menu again, and destroys the menu Button
        // rather than hiding it.
        if (GameDataManager.Shared.UserRestart) {
            eGameState = GameState.E_GAME_INTRO;
            GameObject.Find("Start").GetComponent<MenuButton>().UserStartFast();
            GameDataManager.Shared.UserRestart = false;
            Score.GetComponent<MenuTapped>().toMove = 323.0f;
            Destroy(Button.gameObject);
        }

    }

    public float _totalTime;
    /// <summary>
    /// State checks run at most once per 0.5 s of accumulated frame time. For example, at 60 fps
    /// about 30 frames pass between checks, so a state change can take up to half a second to show
    /// its panel.
    /// </summary>
    private void Update(){
        _totalTime += Time.deltaTime;
        // 항시 체크할 필요가 없을 경우 리턴
        if(_totalTime < 0.5)
        {
            return;
        }
        // 시간 체크 초기화
        _totalTime = 0f;
        if(eGameState == GameState.E_GAME_MENU) {
            this.scrollManager.scrollSpeed = 0;
        }
        // While in E_GAME_INTRO the donut is shown. Once its y is above -1.3, the cat's isSurp
        // flag is set and its Animator enabled, and both are applied again on every pass while the
        // state lasts.
        if (eGameState == GameState.E_GAME_INTRO) {
            Score.GetComponent<MenuTapped>().toMove = 323.0f;
            Donut.SetActive(true);
            if (Donut.transform.position.y > -1.3f) {
                Cat.GetComponent<InGameCat>().catAniState.isSurp = true;
                Cat.GetComponent<Animator>().enabled = true;
            }
        }

        if (eGameState == GameState.E_GAME_NORMAL) {
            this.scrollManager.scrollSpeed = NormalSpeed;
            // Fires once per run because both this HighScored and the donut's gate it, and not
            // once the donut has gone above the screen; "<=" means tying the best score already counts.
            if (UserManager.Shared.BestScore <= UserManager.Shared.GameScore + UserManager.Shared.BonusScore && !HighScored && Donut != null &&!Donut.GetComponent<InGameDonut>().HighScored) {
                // Stops the donut's own Animator and adds it to the scroller's objects, so from
                // then on it moves with the scrolled content.
                Donut.GetComponent<Animator>().enabled = false;
                this.scrollManager.objectsForScroll.Add(Donut);
                Donut.GetComponent<InGameDonut>().DonutAni.Play("DonutIdle");
                HighScored = true;
            }
        }
        // The price is ContinuedValue at index ContinuedCount - isContinued; for example,
        // ContinuedCount 3 and isContinued 1 read index 2. If CoinCount is below the price, the
        // button is dimmed to alpha 0.7 with the BG9 sprites. Otherwise it gets full alpha and BG7
        // with a pressed variant, and the label shows the same price either way.
        if(eGameState == GameState.E_GAME_CONTINUE) {
            
            if (UserManager.Shared.CoinCount < UserManager.Shared.ContinuedValue[UserManager.Shared.ContinuedCount - UserManager.Shared.isContinued]) {
                ContinueBTN.GetComponent<UIPanel>().alpha = 0.7f;
                ContinueBTN.GetComponent<UIPanel>().alpha = 0.7f;
                ContinueBG.GetComponent<UIButton>().normalSprite = "UI_BTN_BG9";
                ContinueBG.GetComponent<UIButton>().hoverSprite = "UI_BTN_BG9";
                ContinueBG.GetComponent<UIButton>().pressedSprite = "UI_BTN_BG9";
                ContinueLabel.text = UserManager.Shared.ContinuedValue[UserManager.Shared.ContinuedCount - UserManager.Shared.isContinued].ToString();
            }else{
                ContinueBG.GetComponent<UIButton>().normalSprite = "UI_BTN_BG7";
                ContinueBG.GetComponent<UIButton>().hoverSprite = "UI_BTN_BG7";
                ContinueBG.GetComponent<UIButton>().pressedSprite = "UI_BTN_BG7_On";
                ContinueBTN.GetComponent<UIPanel>().alpha = 1;
                ContinueBTN.GetComponent<UIPanel>().alpha = 1;
                ContinueLabel.text = UserManager.Shared.ContinuedValue[UserManager.Shared.ContinuedCount - UserManager.Shared.isContinued].ToString();
            }
            this.scrollManager.scrollSpeed = 0;
            Continue.SetActive(true);
        }

        if(eGameState == GameState.E_GAME_OVER) {
            
            if(!OverBoxState)
            { 
                // The rating prompt comes first. It opens when the dead count is a multiple of 11
                // (0, 11, 22 …) and ShowRate, isEnableRate() and RateState are all false.
                // RateState is set before switching, so a later return to E_GAME_OVER skips this
                // branch and shows the over box.
                if (GameDataManager.Shared.GetDeadCount() % 11 == 0 && !ShowRate && !GameDataManager.Shared.isEnableRate() && !UserManager.Shared.RateState)
                {
                    UserManager.Shared.RateState = true;
                    eGameState = GameState.E_GAME_RATING;
                }
                else{
                    // Uses a strict <, unlike the donut check in E_GAME_NORMAL. A score equal to
                    // BestScore gets the donut but not the NewRecord badge or sound.
                    if (UserManager.Shared.BestScore < UserManager.Shared.GameScore + UserManager.Shared.BonusScore)
                    {
                        NewRecord.SetActive(true);
                        SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_NEWRECORD);
                        GameDataManager.Shared.RecordCountPlus();
                        Debug.Log(GameDataManager.Shared.GetRecordCount().ToString());
                        // Each threshold call repeats on every later new record once its count is
                        // met. For example, at the 12th record both 15 and 16 are reported.
                        if (GameDataManager.Shared.GetRecordCount() >= 1)
                        {
                            GPGSMgr.Shared.ArchievementProgress(15);
                        }
                        if (GameDataManager.Shared.GetRecordCount() >= 10)
                        {
                            GPGSMgr.Shared.ArchievementProgress(16);
                        }
                        if (GameDataManager.Shared.GetRecordCount() >= 100)
                        {
                            GPGSMgr.Shared.ArchievementProgress(17);
                        }
                    }else{
                 
                        SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_POPUP);
                    }
                    Over.SetActive(true);
                    // The coroutine is started on this component, so evUpdate runs only while this
                    // object is active. The object named EveryShareButton must be findable at this
                    // moment.
                    StartCoroutine(GameObject.Find("EveryShareButton").GetComponent<MenuEveryShareButton>().evUpdate());
                    
                    Continue.SetActive(false);
                    this.scrollManager.scrollSpeed = 0;
                    OverBoxState = true;
                }
            }
            
            // The scroll is stopped on every pass in E_GAME_OVER, including the rating branch and
            // the passes after the box is shown.
            this.scrollManager.scrollSpeed = 0;
        }

        // This chain reads eGameState again, so a switch to E_GAME_RATING made above opens the
        // Rating panel in the same pass. isShowRate keeps it from being activated again.
        if (eGameState == GameState.E_GAME_FISH) {
            Continue.SetActive(false);
        } else if (eGameState == GameState.E_GAME_PAUSE) {
            Resume.SetActive(true);
            this.scrollManager.scrollSpeed = 0;
        } else if(eGameState == GameState.E_GAME_RATING && !isShowRate){
            isShowRate = true;
            Rating.SetActive(true);
        }
    }
    /// <summary>
    /// On pause, a game in E_GAME_NORMAL moves to E_GAME_PAUSE, the notification is sent, the ads
    /// timer stores its sleep time, and isGamePause is set. On return, isGamePause gates the
    /// restore, so only a return after a recorded pause reads the sleep time back and cancels
    /// notification 1.
    /// </summary>
    void OnApplicationPause(bool pause){
        if (pause) {
            if (eGameState == GameState.E_GAME_NORMAL) {
                eGameState = GameState.E_GAME_PAUSE;
            }
            LocalNotification.SendNotification(1, 259200, "DonutCat", "Do you want a Donut?", new Color32(0xff, 0x44, 0x44, 255), "none", true, true, true, "");
            MenuAdsTimer.Shared.SetSleepTime();
            isGamePause = true;
        } else if (isGamePause) {
            if (eGameState == GameState.E_GAME_NORMAL) {
                eGameState = GameState.E_GAME_PAUSE;
            }
            isGamePause = false;
            MenuAdsTimer.Shared.GetSleepTime();
            LocalNotification.CancelNotification(1);
        }
    }
    /// <summary>
    /// Runs side effects on entering a state. Entering E_GAME_FISH logs a GameOver analytics event
    /// with UserManager's GameScore and reports scoreManager's GameScore to the leaderboard.
    /// Entering E_GAME_CONTINUE writes the current coins into GameDataManager, and other states do
    /// nothing.
    /// </summary>
    public void onChangedState(GameState preState, GameState nextState){
        switch (nextState)
        {
            case GameState.E_GAME_FISH:
                { 
                        //Analytics 
                        string eventname = "GameOver";
                        Dictionary<string, object> eventvalues = new Dictionary<string, object>();
                        eventvalues.Add("Score", UserManager.Shared.GameScore);
                        Analytics.CustomEvent(eventname, eventvalues);
                        LC.LCGooglePlayGames.ReportScore(scoreManager.GameScore, "YOUR_LEADERBOARD_ID");
                        
                    }
                break;
            case GameState.E_GAME_CONTINUE:
                GameDataManager.Shared.SetCoin(UserManager.Shared.GetCoin());

                break;
            default:
                break;
        }

    }
}
