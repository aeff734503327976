/*
 * Each frame, this picks the cat's animation from the shared InGameState: idle in the menu, birth
 * in the intro when isSurp is set, run in normal play, and surprise in the stop and fish states.
 * isTap and isEnd are public one-shot flags that Update clears after acting on them.
 */
using UnityEngine;


public class CatAniState : MonoBehaviour
{
    public Animator thisAni;
    Animator CatAni;
    public GameObject Cat;
    public InGameState ingameState;
    public InGameState.GameState gameState;

    public bool isTap;
    public bool isEnd;
    public bool isSurp;

    void Start()
    {
        // This overwrites any Animator assigned in the inspector with the one on this object.
        thisAni = GetComponent<Animator>();
    }

    void Update()
    {
        switch (ingameState.eGameState)
        {
            case InGameState.GameState.E_GAME_MENU:
            {
                thisAni.Play("CatIdle");
                thisAni.speed = 1.0f;
                break;
            }
            case InGameState.GameState.E_GAME_INTRO:
            {
                if (isSurp)
                {
                    thisAni.speed = 1f;
                    thisAni.Play("CatBirth");
                }
                break;
            }
        }

        // isTap stays set until the state is normal, so a tap made in another state plays CatRun
        // later.
        if (isTap)
        {
            if (ingameState.eGameState == InGameState.GameState.E_GAME_NORMAL)
            {
                thisAni.Play("CatRun");
                isTap = false;
            }
        }

        // isEnd is cleared whatever the state, so it has an effect only in the normal or intro
        // state. In intro it enables the separate Cat object's Animator and plays CatIntro there.
        if (isEnd)
        {
            switch (ingameState.eGameState)
            {
                case InGameState.GameState.E_GAME_NORMAL:
                {
                    thisAni.Play("CatRun");
                    thisAni.speed = 1f;
                    break;
                }
                case InGameState.GameState.E_GAME_INTRO:
                {
                    Cat.GetComponent<Animator>().enabled = true;

                    Cat.GetComponent<Animator>().Play("CatIntro");
                    break;
                }
            }
            isEnd = false;
        }

        switch (ingameState.eGameState)
        {
            case InGameState.GameState.E_GAME_STOP:
            {
                thisAni.Play("CatSurp");
                break;
            }
            case InGameState.GameState.E_GAME_FISH:
            {
                thisAni.Play("CatSurp");
                break;
            }
        }
    }
}
