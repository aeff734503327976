/*
 * Animates a stage object in two independent ways. While the game state is normal and RotateState
 * is set, it plays the cat's dump animation and tilts at 10 degrees per second about z toward the
 * cat's side. After ArrTPattern[0] seconds it restores the main title music, clears RotateState
 * and returns the cat to running. Otherwise it eases its rotation back to identity. Separately,
 * WoobleState bounces it between MoveRange above and below its start position, and clearing
 * WoobleState eases it back to the start.
 */
using UnityEngine;

public class MenuStageWobble : MonoBehaviour {

		float NowTime;
		public InGameScore gameScore;
		public Vector3 TempVec;
		public Vector3[] TempVecArr;
		public GameObject cat;
		public bool WoobleState;
		public InGameState gameState;
		public float rotate;


		public float Speed;
		public float MoveRange;
		public int[] ArrSPattern;
		public int[] ArrTPattern;
		public int CurrentScore;

		public int ArrIndex;
		public float RotateTime;
		public bool RotateState;
		public float distance ;
		int Index;
		void Start () 
		{
				TempVec = gameObject.transform.localPosition;
				ArrIndex = 0;
				gameState = GameObject.Find("GameState").GetComponent<InGameState>();
				NowTime = 0;
				rotate = 0;
				RotateTime = 0;
				RotateState = false;
		}

		// Update is called once per frame
		void Update () 
		{
		if(gameState.eGameState == InGameState.GameState.E_GAME_NORMAL)
		{
		if(RotateState)
		{
			GameObject.Find("CatAni").GetComponent<Animator>().Play("CatDump");
			RotateTime += Time.deltaTime;
			// distance grows at 0.5 per second below 0.5 and at 0.1 per second above it. At
			// exactly 0.5 neither branch runs, so it stays there.
			if(distance < 0.5f)
			{
				distance += 0.5f * Time.deltaTime;
			}
			else if(distance > 0.5f)
			{
				distance +=0.1f * Time.deltaTime;
			}
			// A cat on the left turns the stage positively about z, and any other cat position
			// turns it negatively.
			if(cat.GetComponent<InGameCat>().eCatPosition == InGameCat.CatPosition.E_CAT_LEFT)
			{
				rotate = 10* Time.deltaTime;
			}
			else
			{
				rotate = -10 * Time.deltaTime;
			}
			transform.Rotate(new Vector3(0f,0f,1f),rotate);
			// ArrTPattern needs at least one element. Its first entry is read as seconds, so 3
			// ends the tilt after just over 3 seconds.
			if(RotateTime > ArrTPattern[0])
			{
				SoundManager.Shared.isPlayingDuckDown = false;
				SoundManager.Shared.PlayBGMSound(SoundManager.eBGM.E_BGM_MAINTITLE);
				RotateTime = 0;
				Index++;
				RotateState = false;
				GameObject.Find("CatAni").GetComponent<Animator>().Play("CatRun");
			}
		}
		else 
		{
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.AngleAxis(0,Vector3.up),0.01f);
		}
		}
				if (WoobleState)
				{
						// Both targets are rebuilt every frame from TempVec, so MoveRange changes
						// apply at once. TempVecArr needs at least two slots.
						TempVecArr [0] = new Vector3 (TempVec.x, TempVec.y + MoveRange, transform.position.z);
						TempVecArr [1] = new Vector3 (TempVec.x, TempVec.y - MoveRange, transform.position.z);

						gameObject.transform.localPosition = Vector3.Lerp (gameObject.transform.localPosition, TempVecArr [ArrIndex], 0.1f);

						// At Speed 2 the target flips every half second, while the position covers
						// 10% of the remaining gap each frame.
						NowTime += Speed * Time.deltaTime;
			
						if (NowTime > 1) {
								ArrIndex++;
								ArrIndex = ArrIndex % TempVecArr.Length;
								NowTime = 0;
						}
				} else if (!WoobleState)
						gameObject.transform.localPosition = Vector3.Lerp (gameObject.transform.localPosition, TempVec, 0.1f);
		}
}
