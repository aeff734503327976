/*
 * Each frame writes a value picked by the object's name into its UILabel: best score, game coins,
 * combo stack times ten (3 shows 30), or game plus bonus score.
 */
using UnityEngine;

public class MenuLerpScore : MonoBehaviour {

	public int FromScore;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(name == "BestScore") FromScore = GameDataManager.Shared.GetBestScore();
		else if(name == "GameCoin") FromScore = UserManager.Shared.GameCoin;
		else if (name == "BonusCount") FromScore = UserManager.Shared.ComboStack * 10;
		else if (name == "EndScoreLabel") FromScore = UserManager.Shared.GameScore + UserManager.Shared.BonusScore;
		if (name != "BestLabel")	GetComponent<UILabel> ().text = FromScore.ToString ();
	}
}
