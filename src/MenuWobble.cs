/*
 * Moves the object around a repeating triangle of three points near its start position. Except for
 * three named objects, it also cycles a UISprite's color through targetColors. An object named
 * EndScoreLabel also shows game plus bonus score in its UILabel. Speed is both the position lerp
 * factor and the leg timer: it grows by interval (14.1) per second and resets past 1, so each leg
 * lasts about 0.07 s.
 */
using UnityEngine;

public class MenuWobble : MonoBehaviour {

	public float interval;
	
	public float totalTime;
	
	public Color[] targetColors;
	
	public int colorIndex;
	
	public float term;

	float NowTime;
	int changeColor;

	float Speed;

	public Vector3 TempVec;
	public Vector3[] TempVecArr;

	public float MoveRange;

	public int ArrIndex;

	void Start () {

		TempVec = gameObject.transform.localPosition; 
		// With MoveRange 2 and a start of (0,0), the points are (-2,2), (4,0) and (-2,-2).
		// TempVecArr must have three slots.
		TempVecArr [0] = new Vector3 (TempVec.x - MoveRange, TempVec.y + MoveRange, transform.position.z);
		TempVecArr [1] = new Vector3 (TempVec.x + MoveRange + (MoveRange), TempVec.y, transform.position.z);
		TempVecArr [2] = new Vector3 (TempVec.x - MoveRange, TempVec.y - MoveRange, transform.position.z);
		NowTime = 0;
		changeColor = 0;
		interval = 14.1f;
		totalTime = 0;
		term = 0;
		colorIndex = 0;
	}

	// Update is called once per frame
	void Update () 
	{    
		// Because Speed rises from 0 within each leg, a leg begins slowly and its last frames lerp
		// almost all the way to the target.
		gameObject.transform.localPosition = Vector3.Lerp (gameObject.transform.localPosition, TempVecArr [ArrIndex], Speed);
		
		Speed += interval * Time.deltaTime;
		
		if (Speed > 1) {
			ArrIndex++;
			ArrIndex = ArrIndex % 3;
			Speed = 0;
		}



		if (name == "EndScoreLabel") 
		{
			GetComponent<UILabel>().text = (UserManager.Shared.BonusScore + UserManager.Shared.GameScore).ToString();
		}
		if(name != "EndScoreLabel" && name != "CountDown" && name != "Main Camera")
		{
			gameObject.GetComponent<UISprite>().color = Color.Lerp(gameObject.GetComponent<UISprite>().color, targetColors[colorIndex], term);
			
			totalTime += Time.deltaTime;
			
			term += interval * Time.deltaTime;
			
			// colorIndex wraps by targetColors.Length, so the array must be non-empty for
			// sprite-colored objects.
			if (term > 1)
			{
				colorIndex++;
				colorIndex = colorIndex % targetColors.Length;
				term = 0;
			}
		}
	}
}
