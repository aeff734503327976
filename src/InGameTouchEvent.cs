/*
 * Turns touches into cat moves. Each touch that has just begun during E_GAME_NORMAL or
 * E_GAME_FEVER flips the cat to the other side, rotates it 180 degrees about the x axis and plays
 * CatTap. When the Found object reports isCool, the tap also adds BasicComboScore and one combo.
 * The component also measures time without a new touch and reports two achievements for long idle
 * stretches. Game state is read from the InGameState on the object named GameState, which Start
 * finds by name.
 */
using UnityEngine;

public class InGameTouchEvent : MonoBehaviour {
    public GameObject Cat;
    public GameObject gameState;
    public GameObject _Continue;
    public GameObject Found;

    public GameObject CLFound;
    public GameObject CRFound;
    public int BasicComboScore;

    /// <summary>
    /// Seconds since the last begun touch or mouse press on this object. It keeps counting in every
    /// state, including menu and pause.
    /// </summary>
    public float notouchTime;
    public MenuStageWobble stageWooble;
    /// <summary>
    /// These flags make each idle achievement report at most once per component lifetime. They are
    /// not cleared when a touch resets notouchTime.
    /// </summary>
    public bool Check10;
    public bool Check60;
	// Use this for initialization

    void Start () {
        Check10 = false;
        Check60 = false;
        // Points added per cool tap; setting it in Start overrides any inspector value.
        BasicComboScore = 10;
        notouchTime = 0;
        Cat = GameObject.Find("Cat");
        gameState = GameObject.Find("GameState");
    }
	
	// Update is called once per frame
    public int tapCount;
    void Update () {

        if (gameState.GetComponent<InGameState>().eGameState == InGameState.GameState.E_GAME_NORMAL) {
            CLFound.GetComponent<UIPanel>().alpha = 1;
            CRFound.GetComponent<UIPanel>().alpha = 1;
        }

        notouchTime += Time.deltaTime;
        // For example, 61 s without a new touch reports achievement 0, and 181 s reports
        // achievement 1.
        if (notouchTime > 60 && !Check10) {
            GPGSMgr.Shared.ArchievementProgress(0);
            Check10 = true;
        }
        if (notouchTime > 180 && !Check60) {
            GPGSMgr.Shared.ArchievementProgress(1);
            Check60 = true;
        }

        tapCount = Input.touchCount;
        // Each touch that began in the same frame is handled in turn. Two fingers landing together
        // flip the cat twice, back to its starting side, and can score twice.
        for (int i = 0; i < tapCount; i++) {
            if (Input.GetTouch(i).phase == TouchPhase.Began) {
                notouchTime = 0;
                if(gameState.GetComponent<InGameState>().eGameState == InGameState.GameState.E_GAME_NORMAL || gameState.GetComponent<InGameState>().eGameState == InGameState.GameState.E_GAME_FEVER) {
                    stageWooble.distance = 0;
                    SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAPS);
                    // If CatTap is still playing, Rebind resets the Animator to its default state
                    // before CatTap is played again. The branches further down skip this reset.
                    if (Cat.GetComponent<InGameCat>().catAni.GetCurrentAnimatorStateInfo(0).IsName("CatTap")) {
                        Cat.GetComponent<InGameCat>().catAni.Rebind();
                        // Moving from left to right plays the bonus on the right and rotates about
                        // Vector3.right. Moving right to left uses the left side and Vector3.left,
                        // which undoes the earlier rotation.
                        if (Cat.GetComponent<InGameCat>().eCatPosition == InGameCat.CatPosition.E_CAT_LEFT) {
                            if (Found.GetComponent<InGameFound>().isCool) {
                                SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_BONUSGET);
                                UserManager.Shared.RealScore += BasicComboScore;
                                UserManager.Shared.ComboStack += 1;
                                InGameBonus.Shared.RightAniPlay(InGameBonus.BonusInfo.E_BONUS_10);
                            }
                            Cat.GetComponent<InGameCat>().eCatPosition = InGameCat.CatPosition.E_CAT_RIGHT;
                            Cat.GetComponent<InGameCat>().catAni.Play("CatTap");
                            Cat.transform.Rotate(Vector3.right, 180);
                        } else if (Cat.GetComponent<InGameCat>().eCatPosition == InGameCat.CatPosition.E_CAT_RIGHT) {
                            if (Found.GetComponent<InGameFound>().isCool) {
                                SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_BONUSGET);
                                UserManager.Shared.RealScore += BasicComboScore;
                                UserManager.Shared.ComboStack += 1;
                                InGameBonus.Shared.LeftAniPlay(InGameBonus.BonusInfo.E_BONUS_10);
                            }
                            Cat.GetComponent<InGameCat>().eCatPosition = InGameCat.CatPosition.E_CAT_LEFT;
                            Cat.GetComponent<InGameCat>().catAni.Play("CatTap");
                            Cat.transform.Rotate(Vector3.left, 180);
                        }
                    } else if (Cat.GetComponent<InGameCat>().eCatPosition == InGameCat.CatPosition.E_CAT_LEFT) {
                        if (Found.GetComponent<InGameFound>().isCool) {
                            SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_BONUSGET);
                            UserManager.Shared.RealScore += BasicComboScore;
                            UserManager.Shared.ComboStack += 1;
                            InGameBonus.Shared.RightAniPlay(InGameBonus.BonusInfo.E_BONUS_10);
                        }
                        Cat.GetComponent<InGameCat>().catAni.Play("CatTap");
                        Cat.transform.Rotate(Vector3.right, 180);
                        Cat.GetComponent<InGameCat>().eCatPosition = InGameCat.CatPosition.E_CAT_RIGHT;
                    } else if (Cat.GetComponent<InGameCat>().eCatPosition == InGameCat.CatPosition.E_CAT_RIGHT) {
                        if (Found.GetComponent<InGameFound>().isCool) {
                            SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_BONUSGET);
                            UserManager.Shared.RealScore += BasicComboScore;
                            UserManager.Shared.ComboStack += 1;
                            InGameBonus.Shared.LeftAniPlay(InGameBonus.BonusInfo.E_BONUS_10);
                        }
                        Cat.GetComponent<InGameCat>().catAni.Play("CatTap");
                        Cat.transform.Rotate(Vector3.left, 180);
                        Cat.GetComponent<InGameCat>().eCatPosition = InGameCat.CatPosition.E_CAT_LEFT;
                    }
                }
            }
        }
	}
    /// <summary>
    /// Mouse presses on this object's collider count as activity for the idle timer but do not move
    /// the cat.
    /// </summary>
    void OnMouseDown() {
        notouchTime = 0;
    }
}
