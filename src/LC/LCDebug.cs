/*
 * Wraps Unity's Debug logging behind two independent static switches: the Log family checks
 * isDebug and the CoreLog family checks isCoreDebug. Each text message gets a timestamp prefix
 * from GetFrontText and is passed on, with or without a context object. Exceptions are forwarded
 * unchanged. The switches are read on every call, so changing them affects all later calls at
 * once.
 */
using UnityEngine;
using System;

namespace LC
{

public class LCDebug
{
	/// <summary>
	/// The constructor is private and every member is static, so the class is never instantiated.
	/// </summary>
	private LCDebug()
	{
	}

	//////////////////////////////////////////////////////////////////////////////////////////
	/// LC Log
	///
	
	
	public static bool isCoreDebug = true;
	/// <summary>
	/// This gates only the Log family, and isCoreDebug gates the CoreLog family, so either kind of
	/// output can be silenced without the other. Both start true.
	/// </summary>
	public static bool isDebug = true;
	
	
	public static void Log(object message)
	{
		if (isDebug) {
			// message must be non-null because ToString is called on it. Each enabled call also
			// pays for one time lookup and one string format.
			UnityEngine.Debug.Log(GetFrontText() + message.ToString());
		}
	}
	
	public static void Log(object message, UnityEngine.Object context)
	{
		if (isDebug) {
			UnityEngine.Debug.Log(GetFrontText() + message.ToString(), context);
		}
	}
	
	public static void LogWarning(object message)
	{
		if (isDebug) {
			UnityEngine.Debug.LogWarning(GetFrontText() + message.ToString());
		}
	}
	
	public static void LogWarning(object message, UnityEngine.Object context)
	{
		if (isDebug) {
			UnityEngine.Debug.LogWarning(GetFrontText() + message.ToString(), context);
		}
	}
	
	public static void LogError(object message)
	{
		if (isDebug) {
			UnityEngine.Debug.LogError(GetFrontText() + message.ToString());
		}
	}
	
	public static void LogError(object message, UnityEngine.Object context)
	{
		if (isDebug) {
			UnityEngine.Debug.LogError(GetFrontText() + message.ToString(), context);
		}
	}
	
	public static void LogException(System.Exception exception)
	{
		if (isDebug) {
			// Exceptions skip GetFrontText, so their entries carry no timestamp prefix.
			UnityEngine.Debug.LogException(exception);
		}
	}
	
	public static void LogException(System.Exception exception, UnityEngine.Object context)
	{
		if (isDebug) {
			UnityEngine.Debug.LogException(exception, context);
		}
	}
	
	//////////////////////////////////////////////////////////////////////////////////////////
	/// LC Core Log
	///
	
	
	public static void CoreLog(object message)
	{
		// The message is unchanged, but output is gated by isCoreDebug instead of isDebug.
		if (isCoreDebug) {
			UnityEngine.Debug.Log(GetFrontText() + message.ToString());
		}
	}
	
	public static void CoreLog(object message, UnityEngine.Object context)
	{
		if (isCoreDebug) {
			UnityEngine.Debug.Log(GetFrontText() + message.ToString(), context);
		}
	}
	
	public static void CoreLogWarning(object message)
	{
		if (isCoreDebug) {
			UnityEngine.Debug.LogWarning(GetFrontText() + message.ToString());
		}
	}
	
	public static void CoreLogWarning(object message, UnityEngine.Object context)
	{
		if (isCoreDebug) {
			UnityEngine.Debug.LogWarning(GetFrontText() + message.ToString(), context);
		}
	}
	
	public static void CoreLogError(object message)
	{
		if (isCoreDebug) {
			UnityEngine.Debug.LogError(GetFrontText() + message.ToString());
		}
	}
	
	public static void CoreLogError(object message, UnityEngine.Object context)
	{
		if (isCoreDebug) {
			UnityEngine.Debug.LogError(GetFrontText() + message.ToString(), context);
		}
	}
	
	public static void CoreLogException(System.Exception exception)
	{
		if (isCoreDebug) {
			UnityEngine.Debug.LogException(exception);
		}
	}
	
	public static void CoreLogException(System.Exception exception, UnityEngine.Object context)
	{
		if (isCoreDebug) {
			UnityEngine.Debug.LogException(exception, context);
		}
	}
	
	//////////////////////////////////////////////////////////////////////////////////////////
	private static string GetFrontText()
	{
		// Both times come from the same source. The raw value is labelled U and its ToLocalTime
		// conversion is labelled L.
		DateTime localTime = LCTimeHelper.currentDateTime.ToLocalTime ();
		DateTime utcTime = LCTimeHelper.currentDateTime;
		// Each field is padded to two digits. A source time of 03:07:09 that converts to local
		// 12:07:09 gives "03:07:09U(12:07:09L) => ", and the message follows the arrow directly.
		string convertText = string.Format("{0:00}:{1:00}:{2:00}U({3:00}:{4:00}:{5:00}L) => ", 
		                                   utcTime.Hour, utcTime.Minute, utcTime.Second, localTime.Hour, 
		                                   localTime.Minute, localTime.Second);
		
		
		return convertText;
	}
}
}
