using UnityEngine;

public class MenuContinue : MonoBehaviour 
{
	public GameObject gameState;
	public GameObject cat;

	public int Count;
	private float TempCount;

	// Use this for initialization
	void Start () 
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
		}

		// Stays true every frame after the countdown, so the state and die sound are set again
		// each frame.
		if(Count < 0)
		{
			gameState.GetComponent<InGameState>().eGameState = InGameState.GameState.E_GAME_FISH;
			SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_DIE);
		}

		gameObject.GetComponent<UILabel>().text = Count.ToString();	
	}
}
