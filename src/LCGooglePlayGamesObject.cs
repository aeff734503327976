/*
 * Keeps one LCGooglePlayGamesObject alive across scene loads. The first object to Awake is kept
 * and marked DontDestroyOnLoad, and later ones are destroyed. Reading instance when none exists
 * creates one and starts LCGooglePlayGames.Init if it has not run yet.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using LC;


public class LCGooglePlayGamesObject : MonoBehaviour
{
	///////////////////////////////////////////////////////////////////////
	/// Event Functions
	///
	
	public void Awake()
	{
		CheckInstance (this);
	}
	
	////////////////////////////////////////////////////////////////
	/// Instace
	///
	
	private static LCGooglePlayGamesObject lcGooglePlayGames = null;
	public static LCGooglePlayGamesObject instance {
		get {
			CheckInstance ();
			
			return lcGooglePlayGames;
		}
	}
	
	private static void CheckInstance()
	{
		CheckInstance (null);
	}
	
	private static void CheckInstance(LCGooglePlayGamesObject newLCGooglePlayGamesObject)
	{
		if (newLCGooglePlayGamesObject != null) {
			if (lcGooglePlayGames != null) {
				// The duplicate's whole GameObject is destroyed, not just this component.
				Destroy (newLCGooglePlayGamesObject.gameObject);
			} else {
				
				lcGooglePlayGames = newLCGooglePlayGamesObject;
				DontDestroyOnLoad (newLCGooglePlayGamesObject.gameObject);
			}
		} else {
			if (lcGooglePlayGames == null) {
				GameObject gameObject = new GameObject ();
				gameObject.name = "LCGooglePlayGames(AutoCreated)";
				
				// AddComponent runs Awake at once and registers the object before Init runs.
				// Init's own read of instance then finds it instead of creating another.
				gameObject.AddComponent <LCGooglePlayGamesObject> ();
				if (LCGooglePlayGames.isInit == false) {
					LCGooglePlayGames.Init(delegate(bool success) {
						
						if (success == true) {
							Debug.Log("Google Play Game Service Init : Success!!");
						} else {
							Debug.Log("Google Play Game Service Init : Failed");
						}
					});
				}
			}
		}
	}
}
