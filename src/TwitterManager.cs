/*
 * Captures the current screen and posts it to Twitter with the player's total score.
 * TwitterPostScreenShot starts a coroutine that waits for the end of the frame so the rendered
 * image is complete before ReadPixels copies it, then passes the text and texture to SPTwitter.
 */
using UnityEngine;
using System.Collections;
using System;

public class TwitterManager : MonoBehaviour {

	private static TwitterManager _shared;
	public static TwitterManager Shared { get { return _shared; } }

	//자신의 트위터에서 제공하는 키를 넣어주세요
	static string TWITTER_CONSUMER_KEY = "your_consumer_key";
	static string TWITTER_CONSUMER_SECRET = "your_consumer_secret";
	void Awake()
	{
        _shared = this;
		SPTwitter.instance.Init(TWITTER_CONSUMER_KEY, TWITTER_CONSUMER_SECRET);
	}

	IEnumerator PostScreenshot()
	{
		yield return new WaitForEndOfFrame();
		
		// 현재 화면을 캡쳐해서 사진으로 가져옵니다.
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		// Copies the full screen from the bottom-left corner into the texture; Apply then uploads
		// the pixels.
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
        
        string totalScore = (UserManager.Shared.BonusScore+UserManager.Shared.GameScore).ToString();

		string FeedLinkDescription = "I GOT " + totalScore + "Point!  " + Environment.NewLine + Environment.NewLine
			+ "http://game-portal.example/redirect.php?game=donutcat";

		SPTwitter.instance.Post(FeedLinkDescription, tex);
		Debug.Log("OpenTwitter");

		// The texture is freed as soon as Post returns.
		Destroy(tex);
	}
	
	public void TwitterPostScreenShot()
	{
		StartCoroutine(PostScreenshot());
	}
}
