/*
 * Eases a UIPanel's square clip region toward a target size each frame. In TestScene it opens the
 * clip during the intro and fish states, and it closes the clip once gameEnd is set. When the clip
 * is nearly shut, LoadScene is loaded asynchronously.
 */
using UnityEngine;

public class MenuCropIRIS : MonoBehaviour {
	float Size;
	float toSize;
	
	Vector4 currentVec;
	
	public float Speed;
	
	public bool gameEnd;
	
	GameObject gameState;
	
	bool isLoadStarted;
	int k;

	// Use this for initialization
	void Start () {
		currentVec = this.transform.GetComponent<UIPanel>().baseClipRegion;
		
		if(Application.loadedLevelName == "TestScene")
		{
			// gameState is found only in TestScene; elsewhere it stays null, which the speed check
			// in Update allows for.
			gameState = GameObject.Find("GameState");
		}
		
		Size = currentVec.w;
		
		Speed = 0.2f;
		
		gameEnd = false;
		
		SoundManager.Shared.PlaySFXSound (SoundManager.eSFX.E_SFX_IRISIN);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Application.loadedLevelName == "TestScene")
		{
			if(gameState.GetComponent<InGameState>().eGameState == InGameState.GameState.E_GAME_FISH || 
			   gameState.GetComponent<InGameState>().eGameState == InGameState.GameState.E_GAME_INTRO)				   
			{
				
				toSize = 6000;
			}
		}
		if(gameEnd == true)
		{
			if(isLoadStarted == false)
			{
				// LoadScene is loaded once the clip drops below 1, and isLoadStarted stops it being
				// loaded again.
				if(Size < 1)
				{
					
					
					System.GC.Collect();
					isLoadStarted = true;
					Application.LoadLevelAsync("LoadScene");
					
				}
			}
			
			toSize = 0;
			
		}
		
		
		if(gameState != null && (gameState.GetComponent<InGameState>().eGameState == InGameState.GameState.E_GAME_FISH || 
		   gameState.GetComponent<InGameState>().eGameState == InGameState.GameState.E_GAME_INTRO))	
		{
			Speed = 0.1f;
		}else{
			
			Speed = 0.2f;
		}
		
		// SmoothStep with a fixed t moves a constant share of the remaining gap each frame: t 0.2
		// gives 0.2²×(3−0.4)=0.104, about 10%, and t 0.1 gives 2.8%. Closing from 6000 at about
		// 10% per frame takes about 80 frames to drop below 1. toSize starts at 0, so outside the
		// opening states the clip also eases toward 0.
		Size = Mathf.SmoothStep(Size, toSize, Speed);	
		this.transform.GetComponent<UIPanel>().baseClipRegion =new Vector4 (0,0,Size,Size);
	}
}
