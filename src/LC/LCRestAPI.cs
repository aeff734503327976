using System.Security.Cryptography;

using UnityEngine;
using System.Collections;

namespace LC
{
public enum LCRestAPIHTTPType
{
	Get,
	Post
}

public enum LCRestAPIResultType
{
	Success,
	Error,
	RetryCountError,
	GetTimeoutError,
	DisconnectError,
	DataError,
	
	SslCATestError,
	SslCopatibilityTestError,
	
	eCount,
	NotUsed
}

public enum LCRestAPIConnectionType
{
	Wifi,			/**< @brief 연결 방법이 WiFi */
	LTE,			/**< @brief 연결 방법이 LTE */
	Disconnect		/**< @brief 연결 방법이 연결 할 수 없음 */
}

public enum LCRSAPISSLCATest {
	Self,
	Server
}


/// <summary>
/// Static entry point for HTTP calls. It hands each request to LCRestAPIObject and returns a
/// running send number.
/// </summary>
public class LCRestAPI
{
	private LCRestAPI ()
	{
	}

	////////////////////////////////////////////////////////////////////
	/// SendID
	///
	
	private static int sendID = 0;					/**< @brief sendID count */
	/// <summary>
	/// Guards sendID so concurrent callers never get the same number.
	/// </summary>
	private static object sendIDLock = new object();	/**< @brief Lock object for the sendID count */

	////////////////////////////////////////////////////////////////////
	/// Connection Check
	///
		
	public static float connectionCheckDelay = 0.5f;						/**< @brief ConnectionChekLogic을 호출하는 주기 설정 */

	public static LCRestAPIErrorCallback sendFailedByDisconnectCallback;	/**< @brief SendFailedByDisconnect의 기본 이벤트입니다. */
	public static LCRestAPIErrorCallback sendFailedByDisconnectCallbackInThisScene;	/**< @brief SendFailedByDisconnect의 기본 이벤트입니다. */

	public static LCRestAPIConnectedCallback connectionChangeCallback;		/**< @brief connectionChangeCallback의 기본 이벤트입니다. */
	public static LCRestAPIConnectedCallback connectionChangeCallbackInThisScene;		/**< @brief connectionChangeCallback의 기본 이벤트입니다. */

	/// <summary>
	/// From the device's reachability: Wifi on a local-area network, LTE on carrier data,
	/// Disconnect when not reachable.
	/// </summary>
	public static LCRestAPIConnectionType connectionType {
		get {
			if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
				return LCRestAPIConnectionType.Wifi;
			if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
				return LCRestAPIConnectionType.LTE;
			return LCRestAPIConnectionType.Disconnect;
		}
	}
		
	////////////////////////////////////////////////////////////////////
	/// Logic
	///
		
	public static int retryCountWhenSend = 1;					/**< @brief 네트워크 단절 등을 판단하여 재시도 하는 횟수 */
	/// <summary>
	/// Measured in milliseconds. int.MaxValue is about 24.8 days.
	/// </summary>
	public static int waitDelayWhenSend = int.MaxValue;			/**< @brief 시도 간격에 대한 ms 단위 대기 시간 설정 */
	public static bool isReturnCallbackWhenTryAgain = true;		/**< @brief 재시도 중 Callback을 반환할 것인지 설정 */
	
	public static bool isUserLCSecurityKey = false;					/**< @brief POST 데이터에 LCSecurityKey를 사용할 것인지 설정 */
	public static bool isUserLCSecurityKeyDevLog = false;			/**< @brief LCSecurityKey 관련 Log 출력 여부 */
		
	////////////////////////////////////////////////////////////////////
	/// Rest API functions
	//
	
	public static int SendByHTTPPost(string uri, LCRestAPIResultCallback callback, Hashtable getParameters = null, Hashtable postParameters = null, bool isSkipLCSecutiryKey = false, LCCallbackVoidFromT<float> progressCallback = null)
	{
		int currentSendID = 0;
		lock (sendIDLock) {				
			// Post-increment, so the first request gets 0, the next 1, and so on.
			currentSendID = sendID ++;
		}
		
		// The send number is not passed along; it is only returned to the caller.
		LCRestAPIObject.instance.SendByHTTP(uri, callback, LCRestAPIHTTPType.Post, getParameters, postParameters, isSkipLCSecutiryKey, progressCallback);
		
		return currentSendID;
	}
	
	public static int SendByHTTPGet(string uri, LCRestAPIResultCallback callback, Hashtable getParameters = null, bool isSkipLCSecutiryKey = false, LCCallbackVoidFromT<float> progressCallback = null) 
	{		
		int currentSendID = 0;
		lock (sendIDLock) {				
			currentSendID = sendID ++;
		}
		
		LCRestAPIObject.instance.SendByHTTP(uri, callback, LCRestAPIHTTPType.Get, getParameters, null, isSkipLCSecutiryKey, progressCallback);
		
		return currentSendID;
	}
		
	// given method 'JoinCallback' that call multiple Callback-function into SINGLE callback function
	public static LCRestAPIResultCallback JoinCallback (LCRestAPIResultCallback callback, params LCRestAPIResultCallback[] callbacks )
	{
		// The merged callback runs `callback` first, then `callbacks` in array order. Each gets
		// the same arguments, and null entries are skipped.
		return delegate(LCRestAPIResultType returnType, WWW www, string returnString, Hashtable returnTable) {
			if (callback != null)
				callback (returnType, www, returnString, returnTable);

			// An empty params array is allowed and only `callback` runs.
			foreach (var callback_ in callbacks)
			{
				if (callback_ != null)
					callback_ (returnType, www, returnString, returnTable);
			}
		};
	}
}
}
