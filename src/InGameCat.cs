/*
 * Moves the player cat between two fixed lanes, detects crashes into blocks and turns each crash
 * into a game-state change. A crash mutes the music, sets the state to E_GAME_STOP and raises
 * CollState. ChooseStateAfterHit, run every frame from Update, then waits 0.7 seconds and picks
 * E_GAME_CONTINUE or E_GAME_FISH. While isCon is set, the sprite is drawn half transparent and
 * crashes are ignored until ContinuedTime passes 3 seconds. The intro ends once the cat rises
 * above CatYPosition with isSurp set.
 */
using UnityEngine;

public class InGameCat : MonoBehaviour {
    /// <summary>
    /// Seconds since the last crash; it only grows while CollState is true and is reset to 0 once
    /// the post-crash state is chosen.
    /// </summary>
    private float CollTime = 0;
    public MenuStageWobble gameCamera;
    public GameObject effectManager;

    public CatAniState catAniState;
    public InGameState gameState;
    public Animator catAni;
    /// <summary>
    /// Update snaps LEFT to x = -0.19 and RIGHT to x = 0.32; other scripts write eCatPosition.
    /// </summary>
    public enum CatPosition { E_CAT_RIGHT = -1, E_CAT_LEFT = 1 };
    public CatPosition eCatPosition;

    public GameObject _FeverParticle;
    public ParticleSystem _Evasion;
    public bool FeverState;
    public bool CollState;
    public bool isTap;
    public bool isSurp;
    public bool isCon;
    private float ContinuedTime = 0;

    private float    DeadX = 0.4f;
    private float CatYPosition;

    // Use this for initialization
    void Start() {
        // Both the intro exit height and the lane height; lanes sit at -1.201 - 0.01 = -1.211.
        CatYPosition = -1.201f;

        eCatPosition = CatPosition.E_CAT_LEFT;
        FeverState = false;
        CollState = false;
        isTap = false;
        isSurp = false;
        isCon = false;
        ContinuedTime = 0;

        _Evasion.Stop();
    }

    // Update is called once per frame
    void Update() {
        // ContinuedTime only grows here, so the reset below can only happen after isCon was set.
        if(isCon) {
            GameObject.Find("CatAni").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);

            ContinuedTime += Time.deltaTime;
        }

        // At 60 frames per second this passes on about frame 181, giving back full opacity and
        // making crashes count again.
        if(ContinuedTime > 3)
        {
            GameObject.Find("CatAni").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
            ContinuedTime = 0;
            isCon = false;
        }

        ChooseStateAfterHit();

        if(transform.position.y > CatYPosition 
            && gameState.eGameState == InGameState.GameState.E_GAME_INTRO
            && isSurp == true)
        {
            // Turns off this object's Animator so the intro animation stops driving the cat before
            // play starts.
            GetComponent<Animator>().enabled = false;
            gameState.eGameState = InGameState.GameState.E_GAME_NORMAL;
            
            catAni.Play("CatRun");
            catAni.speed = 0.8f;
        }

        // Lane snapping runs only in play states, so the cat is left where it is during intro,
        // stop and game over.
        if(gameState.eGameState != InGameState.GameState.E_GAME_OVER
            && gameState.eGameState != InGameState.GameState.E_GAME_STOP
            && gameState.eGameState != InGameState.GameState.E_GAME_INTRO)
        {
            if(eCatPosition == CatPosition.E_CAT_LEFT)
            {
                // The exact comparison means any drift in x puts the cat straight back in its
                // lane, with y reset to the lane height as well.
                if(gameObject.transform.position.x != -0.19f)
                {
                    gameObject.transform.position = new Vector3(-0.19f, CatYPosition - 0.01f, 0f);
                }
            }

            if(eCatPosition == CatPosition.E_CAT_RIGHT)
            {
                if(gameObject.transform.position.x != 0.32f)
                {
                    gameObject.transform.position = new Vector3(0.32f, CatYPosition - 0.01f, 0f);
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Only E_GAME_NORMAL crashes count, and only while isCon is false. A block named
        // FirstBlock adds to the consecutive-death count; any other block resets that count.
        if(other.CompareTag("blocks")) {
            if(gameState.eGameState == InGameState.GameState.E_GAME_NORMAL
                && isCon == false
                && other.name == "FirstBlock")
            {
                SoundManager.Shared.BGM_Source.volume = 0.0f;
                GameDataManager.Shared.conDeadCountPlus();
                Debug.Log(GameDataManager.Shared.GetconDeadCount());

                // The checks are independent, so a count of 5 passes both the first and the second
                // check, and each qualifying crash repeats every report it qualifies for.
                if ( GameDataManager.Shared.GetconDeadCount() >= 3)
                {
                    GPGSMgr.Shared.ArchievementProgress(8); //업적:연속 사망 3회
                }
                if (GameDataManager.Shared.GetconDeadCount() >= 5)
                {
                    GPGSMgr.Shared.ArchievementProgress(9); //업적:연속 사망 5회
                }
                if (GameDataManager.Shared.GetconDeadCount() >= 10)
                {
                    GPGSMgr.Shared.ArchievementProgress(10); //업적:연속 사망 10회
                }
                if (GameDataManager.Shared.GetconDeadCount() >= 20)
                {
                    GPGSMgr.Shared.ArchievementProgress(11); //업적:연속 사망 20회
                }
                

                // Renaming stops this block from matching FirstBlock on any later contact.
                other.name = "99";
                Debug.Log("FirstBlock");
                catAniState.thisAni.Play("CatSurp");
                SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_DIE);
                gameState.eGameState = InGameState.GameState.E_GAME_STOP;

                CollState = true;
            }

            else if(gameState.eGameState == InGameState.GameState.E_GAME_NORMAL
                     && isCon == false
                     && other.name != "FirstBlock")
            {
                SoundManager.Shared.BGM_Source.volume = 0.0f;
                GameDataManager.Shared.ResetconDeadCount();
                Debug.Log("ChangeOver");
                catAniState.thisAni.Play("CatSurp");
                SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_DIE);
                gameState.eGameState = InGameState.GameState.E_GAME_STOP;

                CollState = true;
            }
        }
    }

    /// <summary>
    /// After 0.7 seconds in E_GAME_STOP, offers a continue if fewer than 3 continues were used and
    /// GameScore + BonusScore is above 1000; otherwise it goes to the fish ending. Example: 900 +
    /// 150 = 1050 with 2 continues gives E_GAME_CONTINUE, while a total of exactly 1000 gives
    /// E_GAME_FISH.
    /// </summary>
    void ChooseStateAfterHit()
    {
        if(CollState)
        {
            CollTime += Time.deltaTime;

            // If the state leaves E_GAME_STOP before this point, CollTime keeps growing and the
            // choice waits until the state is E_GAME_STOP again.
            if(CollTime > 0.7f && gameState.eGameState == InGameState.GameState.E_GAME_STOP)
            {
                if (UserManager.Shared.ContinuedCount < 3 &&
                    (UserManager.Shared.GameScore + UserManager.Shared.BonusScore) > 1000)
                {
                    gameState.eGameState = InGameState.GameState.E_GAME_CONTINUE;
                    SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_POPUP);
                }

                else
                    gameState.eGameState = InGameState.GameState.E_GAME_FISH;

                CollState = false;
                CollTime = 0;
            }

        }
    }

   
}
