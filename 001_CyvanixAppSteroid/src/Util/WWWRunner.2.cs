/*
 * Runs HTTP requests through Unity's WWW inside coroutines hosted on the given MonoBehaviour, and
 * reports each result by filling in the WWWRequest and invoking the callback. With no network, the
 * request fails at once with status 6 and no coroutine starts. Otherwise every request gets an id
 * from a static counter and is registered in a static dictionary that all instances share. A
 * polling coroutine and a timeout coroutine then race, and whichever removes that dictionary entry
 * first is the one that sets the response and calls back. The timeout length depends on the size
 * of the body.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cyvanix.AppSteroid.Models;

using UnityEngine;

namespace Cyvanix.AppSteroid.Util
{
    /// <summary>
    /// WWWのラッパ
    /// </summary>
    public class WWWRunner
    {
        /// <summary>
        /// Host for both coroutines each request starts: the polling loop and its timeout checker.
        /// </summary>
        private MonoBehaviour mono;

        /// <summary>
        /// Shared by every WWWRunner instance, so ids keep rising across instances; the first
        /// request ever gets id 1.
        /// </summary>
        private static int count = 0;
        /// <summary>
        /// Holds only requests still in flight; removing an entry is how the poller and the timeout
        /// checker decide which of them reports.
        /// </summary>
        private static Dictionary<int, WWW> wwwRequests = new Dictionary<int, WWW>();

        /// <summary>
        /// Initializes a new instance of the <see cref="WWWRunner"/> class.
        /// </summary>
        /// <param name="mono">Mono.</param>
        public WWWRunner(MonoBehaviour mono)
        {
            this.mono = mono;
        }
        /// <summary>
        /// WWWによるリクエスト
        /// </summary>
        /// <param name="wwwRequest">WWWRequest.</param>
        /// <param name="callback">Callback.</param>
        public void DoRequest(WWWRequest wwwRequest, Action<WWWRequest> callback)
        {
            // The callback runs synchronously here, before DoRequest returns, with status 6 and
            // the enum name as text.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                wwwRequest.SetResponse(6, Error.ErrorCode.NetworkNotReachable.ToString(), null);
                callback.Invoke(wwwRequest);
                return;
            }
            mono.StartCoroutine(DoRequestCoroutine(wwwRequest, callback, null));
        }

        /// <summary>
        /// WWWによるリクエスト
        /// </summary>
        /// <param name="wwwRequest">WWWRequest.</param>
        /// <param name="callback">Callback.</param>
        public void DoRequest(WWWRequest wwwRequest, Action<WWWRequest> callback, Action<float> uploadProgress)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                wwwRequest.SetResponse(6, Error.ErrorCode.NetworkNotReachable.ToString(), null);
                callback.Invoke(wwwRequest);
                return;
            }
            mono.StartCoroutine(DoRequestCoroutine(wwwRequest, callback, uploadProgress));
        }

        /// <summary>
        /// Copies the request headers, starts the download, and registers it before starting the
        /// timeout, because the checker looks the request up by id.
        /// </summary>
        private IEnumerator DoRequestCoroutine(WWWRequest wwwRequest, Action<WWWRequest> callback, Action<float> uploadProgress)
        {
            byte[] postData = wwwRequest.Param;
            Dictionary<string, string> wwwHeaders = new Dictionary<string, string>();
            // Null headers just leave the WWW with an empty header dictionary.
            if (wwwRequest.Headers != null)
            {
                foreach (KeyValuePair<string, string> iter in wwwRequest.Headers)
                {
                    wwwHeaders.Add(iter.Key, iter.Value);
                }
            }
            WWW www = new WWW(wwwRequest.Url, postData, wwwHeaders);
            count++;
            wwwRequest.id = count;
            wwwRequests.Add(wwwRequest.id, www);

            if (postData != null)
            {
                // The threshold is inclusive: a 1048576-byte body waits TimeoutSecound (15s by
                // default), while 1048577 bytes waits TimeoutSendDataSecound (30s).
                mono.StartCoroutine(TimeOutChecker(wwwRequest,
                        (postData.Length <= WWWRequest.TimeoutDataSizeThreashold) ?
                        WWWRequest.TimeoutSecound : WWWRequest.TimeoutSendDataSecound, callback));
            }
            else
            {
                mono.StartCoroutine(TimeOutChecker(wwwRequest, WWWRequest.TimeoutSecound, callback));
            }

            // Polls once per frame, reporting upload progress, until the WWW is done.
            while (true)
            {
                try
                {
                    if (www == null) yield break;
                    if (www.isDone) break;
                    if (uploadProgress != null) uploadProgress(www.uploadProgress);
                }
                catch
                {
                    // Leaving here ends the coroutine without a callback, so only the timeout
                    // checker can still report this request.
                    yield break;//何かわからんアンドロイドエラーが非常にまれに発生するので。。
                }
                yield return 1;
            }
            // A missing entry means the timeout checker already disposed the WWW and called back,
            // so the coroutine stops here to avoid a second callback.
            if (!wwwRequests.ContainsKey(wwwRequest.id)) yield break;
            wwwRequests.Remove(wwwRequest.id);
            // From here on, the request's Headers hold the response headers, not the ones that
            // were sent.
            wwwRequest.Headers = www.responseHeaders;

            int responseCode = 200;
            byte[] responseData = null;
            string responseText = string.Empty;
            string errorMsg = www.error;
            if (!string.IsNullOrEmpty(errorMsg))
            {
                // The status comes from the first three characters of the error text, so "404 Not
                // Found" gives 404.
                responseCode = ParseResponseCode(errorMsg);
                responseText = www.error;
            }
            else
            {
                responseText = www.text;
                if (www.bytes.Length > 0)
                {
                    responseData = new byte[www.bytes.Length];
                    www.bytes.CopyTo(responseData, 0);
                }
            }

            wwwRequest.SetResponse(responseCode, responseText, responseData);
            www.Dispose();
            www = null;

            callback.Invoke(wwwRequest);
        }

        private IEnumerator TimeOutChecker(WWWRequest wwwRequest, float timeout, Action<WWWRequest> callback)
        {
            yield return new WaitForSeconds(timeout);
            if (wwwRequests.ContainsKey(wwwRequest.id))
            {
                WWW www = wwwRequests[wwwRequest.id];
                www.Dispose();
                wwwRequests.Remove(wwwRequest.id);

                // A timeout reports status 13 with the text "Timeout" and no data.
                wwwRequest.SetResponse(13, "Timeout", null);

                callback.Invoke(wwwRequest);
            }
        }

        /// <summary>
        /// "500 Internal Server Error" yields 500; text such as "Timed out" throws FormatException
        /// and yields -1.
        /// </summary>
        private int ParseResponseCode(string text)
        {
            int responseCode = -1;

            try
            {
                responseCode = int.Parse(text.Substring(0, 3));
            }
            catch (System.FormatException)
            {
                responseCode = -1;
            }

            return responseCode;
        }




    }
}

namespace Cyvanix.AppSteroid
{
    public enum WWWError : long
    {
        Unspecified = 0,
    }
}
