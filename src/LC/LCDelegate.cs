/*
 * Declares the callback shapes the LC code passes around: a finish callback with a success flag, a
 * callback that receives one, a one-value callback, platform sign-in results, and REST results,
 * errors and connection changes.
 */
using UnityEngine;
using System.Collections;

namespace LC
{
public delegate void LCCallbackOnFinish(bool isSuccess);
public delegate void LCCallbackVoidFromFinish(LCCallbackOnFinish onFinish);
public delegate void LCCallbackVoidFromT<T>(T value);

public delegate void LCGooglePlaySuccessCallback(bool success);
public delegate void LCGameCenterCallback(bool success);

public delegate void LCRestAPIResultCallback(LCRestAPIResultType resultType, WWW www, string resultString, Hashtable resultTable);
public delegate void LCRestAPIErrorCallback(LCRestAPIResultType resultType, string errorString);
public delegate void LCRestAPIConnectedCallback(LCRestAPIConnectionType connectionType);
}
