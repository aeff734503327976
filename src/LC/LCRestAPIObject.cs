using UnityEngine;
using System.Collections;

namespace LC
{
/// <summary>
/// A single persistent component that runs LCRestAPI's requests as coroutines.
/// </summary>
public class LCRestAPIObject : MonoBehaviour
{
	public void Awake()
	{
		CheckInstance (this);
	}

	private static LCRestAPIObject lcRestAPIObject = null;
	public static LCRestAPIObject instance {
		get {
			// Creates the object on first access if none exists yet.
			CheckInstance (null);

			return lcRestAPIObject;
		}
	}

	private static void CheckInstance(LCRestAPIObject newLCRestAPIObject)
	{
		if (newLCRestAPIObject != null) {
			// The first registered instance wins; later ones are removed.
			if (lcRestAPIObject != null) {
				Destroy (newLCRestAPIObject.gameObject);
			} else {
				lcRestAPIObject = newLCRestAPIObject;
				DontDestroyOnLoad (newLCRestAPIObject.gameObject);
			}
		} else if (lcRestAPIObject == null) {
			// AddComponent runs Awake right away, which registers the new instance.
			GameObject gameObject = new GameObject ("LCRestAPI(AutoCreated)");
			gameObject.AddComponent <LCRestAPIObject> ();
		}
	}

	/// <summary>
	/// GET parameters go into the query string, POST parameters into a form. There is no security
	/// key, so isSkipLCSecutiryKey changes nothing.
	/// </summary>
	public void SendByHTTP(string uri, LCRestAPIResultCallback callback, LCRestAPIHTTPType httpType, Hashtable getParameters, Hashtable postParameters, bool isSkipLCSecutiryKey, LCCallbackVoidFromT<float> progressCallback)
	{
		if (getParameters != null) {
			foreach (DictionaryEntry parameter in getParameters) {
				uri += (uri.Contains ("?") ? "&" : "?") + WWW.EscapeURL (parameter.Key.ToString ()) + "=" + WWW.EscapeURL (parameter.Value.ToString ());
			}
		}

		WWW www;
		if (httpType == LCRestAPIHTTPType.Post) {
			WWWForm form = new WWWForm ();
			if (postParameters != null) {
				foreach (DictionaryEntry parameter in postParameters) {
					form.AddField (parameter.Key.ToString (), parameter.Value.ToString ());
				}
			}
			www = new WWW (uri, form);
		} else {
			www = new WWW (uri);
		}

		StartCoroutine (WaitForResponse (www, callback, progressCallback));
	}

	private IEnumerator WaitForResponse(WWW www, LCRestAPIResultCallback callback, LCCallbackVoidFromT<float> progressCallback)
	{
		while (!www.isDone) {
			if (progressCallback != null)
				progressCallback (www.progress);

			yield return null;
		}

		// The response headers travel in the Hashtable argument.
		Hashtable headers = new Hashtable (www.responseHeaders);

		if (string.IsNullOrEmpty (www.error))
			callback (LCRestAPIResultType.Success, www, www.text, headers);
		else
			callback (LCRestAPIResultType.Error, www, www.error, headers);
	}
}
}
