/*
 * Fills a UILabel according to its object name. ScoreLabel shows game plus bonus score, CoinLabel
 * shows the game coins and UserCoinLabel shows the stored coin count. Any other name instead
 * cycles the label's color through targetColors. Start caches the label and sets the color rate to
 * 5 for CountDown and 12 otherwise. In TestScene, Start also seeds currentScore from the
 * ScoreManager's InGameScore.
 */
using UnityEngine;

public class MenuScoreLabel : MonoBehaviour {

	public int currentScore;
	public int toScore;

	public float interval;

	public float totalTime;

	public Color[] targetColors;

	public int colorIndex;

	public float term;

	UILabel thisLabel;

	float NowTime;
	int changeColor;

	// Use this for initialization
	void Start ()
	{
		if(Application.loadedLevelName == "TestScene" && name != "EndScoreLabel") currentScore = GameObject.Find("ScoreManager").GetComponent<InGameScore>().GameScore;
		changeColor = 0;
		interval = 12;
		if (name == "CountDown") 
			interval = 5;
		totalTime = 0;
		term = 0;
		colorIndex = 0;
		thisLabel = GetComponent<UILabel>();
	}

	// Update is called once per frame
	void Update () {
		if (name == "ScoreLabel") 
		{
			currentScore = UserManager.Shared.BonusScore + UserManager.Shared.GameScore;
			thisLabel.text = currentScore.ToString();
		}
		else if(name == "CoinLabel")
		{
			thisLabel.text = UserManager.Shared.GameCoin.ToString ();
		}
		else if (name == "UserCoinLabel") 
		{
			thisLabel.text = UserManager.Shared.CoinCount.ToString ();
		}
		else 
		{
			if(name == "EndScoreLabel")
			{
				gameObject.GetComponent<UILabel>().color = Color.Lerp(gameObject.GetComponent<UILabel>().color, targetColors[colorIndex], term);
			}
			else 
			{
				gameObject.GetComponent<UILabel>().color = Color.Lerp(gameObject.GetComponent<UILabel>().color, targetColors[colorIndex], term);
			}
			totalTime += Time.deltaTime;
			
			// term rises by interval per second, so at 12 each target color is chased for about
			// 0.083 s before colorIndex advances. The modulo wrap requires targetColors to be
			// non-empty.
			term += interval * Time.deltaTime;

			if (term > 1)
			{
				colorIndex++;
				colorIndex = colorIndex % targetColors.Length;
				term = 0;
			}
		}
	}
}
