/*
 * Initializes Playhaven on wake and reports an app open at launch and each time the app resumes
 * from pause; SendContentMoreGames requests the "more_games" placement.
 */
using UnityEngine;

public class PHManager : MonoBehaviour {

    public string androidAppToken, androidAppSecret;

    public string iosAppToken, iosAppSecret;

    private static PHManager _shared = null;
    public static PHManager Shared {
        get {
            return _shared;
        }
    }

    public void Awake() {
        _shared = this;
		Playhaven.init (androidAppToken,androidAppSecret,null);
		Playhaven.requestAppOpen ();
    }

	void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus == false)
			Playhaven.requestAppOpen ();
    }

	//직접 팝업 출력 및 컨텐츠 요청.
	public void SendContentMoreGames()
	{
		Playhaven.sendContentRequest("more_games", true , true,null);  //요청시작
	}

}
