/*
 * Switches the game from menu to intro once MenuBar reports the game started. When play is normal
 * it hides this object, unless the object is named GameInfoObj. Each frame it eases local y toward
 * toMove, which starts at the object's initial height.
 */
using UnityEngine;

public class MenuTapped : MonoBehaviour {

	public float toMove;
	public float currentMove;

	public InGameState gameState;

	void Start()
	{
		toMove = gameObject.transform.localPosition.y;
		currentMove = toMove;
	}

	// Update is called once per frame
	void Update () {
		if(MenuBar.Instance.GameStarted && gameState.eGameState == InGameState.GameState.E_GAME_MENU)
		{
			// The switch happens once, because after it the state is no longer the menu state.
			gameState.eGameState = InGameState.GameState.E_GAME_INTRO;
		}

		else if(gameState.eGameState == InGameState.GameState.E_GAME_NORMAL && gameObject.activeInHierarchy && name != "GameInfoObj")
		{
			gameObject.SetActive(false);
		}

		if(gameState.eGameState == InGameState.GameState.E_GAME_MENU || gameState.eGameState == InGameState.GameState.E_GAME_INTRO)
		{
			// SmoothStep with t 0.2 gives an effective factor of about 0.104, so y covers roughly
			// 10% of the remaining gap per frame.
			currentMove = Mathf.SmoothStep(currentMove, toMove, 0.2f);
		}
		else
		{
			currentMove = Mathf.SmoothStep(currentMove, toMove, 0.2f);
		}

		transform.localPosition = new Vector3(transform.localPosition.x, currentMove, 0);
	}
}
