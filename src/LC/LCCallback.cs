/*
 * Joins several asynchronous requests into one completion. JoinRequest starts every request with a
 * shared onFinish. The caller's callback gets true once all requests report success, or false at
 * the first failure; any report after that is only logged.
 */
using UnityEngine;
using System;

namespace LC
{
    // Use this method as reference when create LCCallback.
    public class LCCallback
    {
        private LCCallback() { }

        public static void JoinRequest(LCCallbackOnFinish callback, params LCCallbackVoidFromFinish[] requests)
        {
            var thisLock = new System.Object();

            var isFinish = false;
            var requestCountMax = requests.Length;
            var requestCount = 0;

            LCCallbackOnFinish onFinish = (isSuccess) =>
            {
                // The lock guards the counter and the finish flag when requests report from other
                // threads. For example, with three requests, the third success triggers
                // callback(true).
                lock (thisLock)
                {
                    LCDebug.CoreLog(requestCount + 1 + " / " + requestCountMax + " = " + isSuccess.ToString() + ( isFinish ? " but already finish." : System.String.Empty ));

                    if (false == isFinish && true == isSuccess)
                    {
                        requestCount += 1;

                        if (requestCount >= requestCountMax)
                        {
                            if (null != callback)
                                callback(true);

                            isFinish = true;
                        }
                    }
                    else if (false == isFinish && false == isSuccess)
                    {
                        // Callback failure.
                        if (null != callback)
                            callback(false);

                        isFinish = true;
                    }
                }
            };

            // With no requests, callback is never called.
            foreach (var request in requests)
                request(onFinish);
        }
    }
}
