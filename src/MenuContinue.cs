using UnityEngine;

public class MenuContinue : MonoBehaviour 
{
	public GameObject gameState;
	public GameObject cat;

	public int Count;
	private float TempCount;

	// Runs each time the panel opens, so every offer counts down from 3.
	void OnEnable () 
	{
		Count = 3;
		TempCount = 0.0f;	
	}
	
	// Update is called once per frame
	void Update () 
	{
		TempCount += Time.deltaTime;

		// Each full second takes one off Count, so 3, 2, 1, 0 each show about a second.
		if(TempCount > 1.0f)
		{
			Count--;
			TempCount = 0.0f;

			// Once, when the countdown runs out, as CloseBtn does.
			if(Count < 0)
			{
				gameState.GetComponent<InGameState>().eGameState = InGameState.GameState.E_GAME_FISH;
				SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_DIE);
			}
		}

		gameObject.GetComponent<UILabel>().text = Count.ToString();	
	}
}
