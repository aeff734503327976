/*
 * On Start, zeroes GameScore, loads the stored best score, records the start time, finds the
 * GameState object and writes the best score into HighScoreLabel's text.
 */
using UnityEngine;

using UnityEngine.UI;

public class InGameScore : MonoBehaviour {
    public int GameScore = 0;
    public int BestScore = 0;
    GameObject gameState;

    float thisTime;

    Text text;
	
	// Use this for initialization
	void Start () {
        GameScore = 0;
        BestScore = GameDataManager.Shared.GetBestScore();

        thisTime = Time.time;

        gameState = GameObject.Find("GameState");

        GameObject.Find("HighScoreLabel").GetComponent<UILabel>().text = BestScore.ToString();
    }
}
