/*
 * Keeps one Facebook SDK component reachable through Shared, starts FB.Init when the first
 * instance wakes, and posts the player's total score to the feed. CallFBFeed checks login first:
 * when the player is logged out it only starts the login and drops the post, so the caller has to
 * call it again after login succeeds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FBManager : MonoBehaviour {

	public bool FBcomplete;

    private static FBManager _shared = null;
    public static FBManager Shared {
        get {
            return _shared;
        }
    }

    void Awake() {
        // Only the first instance to wake stores itself and starts initialization; later instances
        // leave Shared unchanged.
        if (Shared == null) {
            _shared = this;
            StartCoroutine (CallFBInit ());
        }
    }

    IEnumerator CallFBInit()
    {
        FB.Init(OnInitComplete, OnHideUnity, null);
		if(FBcomplete)
			yield return null;
    }

	void OnInitComplete() {
		FBcomplete = true;
    }

    void OnHideUnity(bool isGameShown) {
        Debug.Log("Is game showing? " + isGameShown);
    }

    void CallFBLogin() {
        FB.Login("email", LoginCallback);
    }

    void LoginCallback(FBResult result) {
        if (result.Error == null && FB.IsLoggedIn) {
            print("Logged In");
        } else {
            print ("Failed");
        }
        
    }

	public void CallFBFeed() {

	    if (!FB.IsLoggedIn) {
			CallFBLogin ();
			return;
		}

		// Total is bonus plus game score, for example 120 + 880 gives "1000".
		string totalScore = (UserManager.Shared.BonusScore+UserManager.Shared.GameScore).ToString();

		string FeedLinkDescription = "I GOT " + totalScore + "Point!  " + Environment.NewLine + Environment.NewLine;

		FB.Feed(
			string.Empty,
			"http://game-portal.example/redirect.php?game=donutcat",
			FeedLinkDescription,
			"#Donut Cat",
			"Catch the weird two-footed donut!",
			"http://cdn.game-portal.example/DonutCat_FB_Posting_image.png",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			null,
			null
			);
	}

}
