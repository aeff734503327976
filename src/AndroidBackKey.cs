/*
 * Each frame, this turns an Escape press (or K, without Escape's check) into exactly one action,
 * picked by an ordered if/else chain. Credits and the rating or thanks popups are handled first,
 * then the option panel, then the current InGameState. Depending on that state it switches
 * continue to fish, toggles normal and pause, leaves game over for the result scene or the iris
 * ending, or, in the menu, toggles a close box while freezing time. SetTime is the public way to
 * undo that menu freeze.
 */
using UnityEngine;

public class AndroidBackKey : MonoBehaviour {

    public GameObject Pause;
    public GameObject NewRecord;
    public InGameState gameState;
    public GameObject CloseBox;
    /// <summary>
    /// True while the close box is shown and Time.timeScale is 0; Update and SetTime keep the three
    /// in step.
    /// </summary>
    public bool TimeScaleState;
    bool QuitState;
    float deelay;
    public GameObject Option;

    void Awake()
    {
        CloseBox.SetActive(false);
        QuitState = false;
        TimeScaleState = false;
        deelay = 0.0f;
    }

    void Update()
    {
        // Escape counts only while deelay equals zero, while K triggers the same handling with no
        // such check.
        if ((Input.GetKeyDown(KeyCode.Escape) && deelay == 0) || Input.GetKeyDown(KeyCode.K))
        {
            // Only the first matching branch runs per press, so open credits or popups take
            // precedence over any game state.
            if (UserManager.Shared.CreditState)
            {
                SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_CLOSETAP);
                SoundManager.Shared.PlayBGMSound(SoundManager.eBGM.E_BGM_MAINTITLE);
                GameObject.Find("CreditCamera").SetActive(false);
                UserManager.Shared.CreditState = false;
            }
            else if (gameState.eGameState == InGameState.GameState.E_GAME_RATING && UserManager.Shared.RateState)
            {
                UserManager.Shared.RateState = false;
                GameObject.Find("RatePopUp").SetActive(false);
                gameState.eGameState = InGameState.GameState.E_GAME_OVER;
                gameState.ShowRate = true;
            }
            else if (gameState.eGameState == InGameState.GameState.E_GAME_RATING && UserManager.Shared.ThanksState)
            {
                UserManager.Shared.ThanksState = false;
                GameObject.Find("ThankPopUp").SetActive(false);
                // Same outcome as the rating branch, but InGameState is fetched by the object name
                // "GameState" instead of through the gameState field.
                GameObject.Find("GameState").GetComponent<InGameState>().eGameState = InGameState.GameState.E_GAME_OVER;
                GameObject.Find("GameState").GetComponent<InGameState>().ShowRate = true;
            }
            else if (MenuBar.Instance.isOption)
            {
                MenuBar.Instance.isOption = false;
                UserManager.Shared.isOption = false;
                // Closing options assigns fixed toMove targets to the Buttons, Logo and Start
                // MenuTapped components.
                GameObject.Find("Buttons").GetComponent<MenuTapped>().toMove = -310.7f;
                GameObject.Find("Logo").GetComponent<MenuTapped>().toMove = -3.9f;
                GameObject.Find("Start").GetComponent<MenuTapped>().toMove = -65.8f;
                // Rebind resets the Animator before InBoxClose plays, so the close animation
                // starts from its initial state.
                Option.GetComponent<Animator>().Rebind();
                Option.GetComponent<Animator>().Play("InBoxClose");
                GameObject.Find("MenuButtons").GetComponent<MenuMenuButtons>().ButtonState = false;
                GameObject.Find("EveryPlayButtons").GetComponent<MenuEveryPlayButtons>().ButtonState = false;
            }
            else if (gameState.eGameState == InGameState.GameState.E_GAME_CONTINUE)
            {
                gameState.eGameState = InGameState.GameState.E_GAME_FISH;
            }
            else if (gameState.eGameState == InGameState.GameState.E_GAME_NORMAL)
            {
                gameState.eGameState = InGameState.GameState.E_GAME_PAUSE;
            }
            else if (gameState.eGameState == InGameState.GameState.E_GAME_PAUSE)
            {
                Pause.SetActive(false);
                gameState.eGameState = InGameState.GameState.E_GAME_NORMAL;
            }
            else if (gameState.eGameState == InGameState.GameState.E_GAME_OVER && NewRecord.activeInHierarchy)
            {
                GameObject.Find("MenuAutoFade").GetComponent<MenuAutoFade>().m_Fading = false;
                GameObject.Find("MenuAutoFade").GetComponent<MenuAutoFade>().LoadLevel("ResultScene", 0.2f, 0.2f, Color.black);
            }
            else if (gameState.eGameState == InGameState.GameState.E_GAME_OVER)
            {
                GameObject.Find("IRIS").GetComponent<MenuCropIRIS>().gameEnd = true;
            }
            else if (gameState.eGameState == InGameState.GameState.E_GAME_MENU)
            {
                // Each menu press toggles: the first sets timeScale to 0 and shows the close box,
                // and the next restores 1 and hides it.
                if (!TimeScaleState)
                {
                    Time.timeScale = 0f;
                    CloseBox.SetActive(true);
                    TimeScaleState = true;
                }
                else if (TimeScaleState)
                {
                    Time.timeScale = 1f;
                    CloseBox.SetActive(false);
                    TimeScaleState = false;
                }
            }
        }
    }

    /// <summary>
    /// Restores timeScale 1 and hides the close box, resetting TimeScaleState so the next menu
    /// press opens the box again.
    /// </summary>
    public void SetTime()
    {
        Time.timeScale = 1.0f;
        CloseBox.SetActive(false);
        TimeScaleState = false;
    }

    public void OpenDialog()
    {
    }
}
