using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.IO;
using System.Net.Sockets;

#if UNITY_IPHONE
#endif

using UnityEngine;
namespace Cyvanix.AppSteroid.Util
{
    /// <summary>
    /// Webクライアントのラッパークラス
    /// </summary>
    public class WebClientRunner : MonoBehaviour
    {
        private Action<WebClientResponse> callback = null;
        private Action<float> progress = null;

        private WebClientRequest request = null;
        private WebClientResponse response = null;

        private bool isDone = false;

        /// <summary>
        /// Webリクエストを行うメソッド
        /// </summary>
        /// <param name="request">Request.</param>
        /// <param name="callback">コールバック</param>
        public static void DoRequest(WebClientRequest request, Action<WebClientResponse> callback)
        {
            WebClientRunner.DoRequest(request, callback, null);
        }

        /// <summary>
        /// Webリクエストを行うメソッド(進捗取得付き)
        /// </summary>
        /// <param name="request">Request.</param>
        /// <param name="callback">コールバック</param>
        /// <param name="progress">送信の進捗状況(0〜1の値)</param>
        public static void DoRequest(WebClientRequest request, Action<WebClientResponse> callback, Action<float> progress)
        {
            if (request.Method == WebClientRequest.HttpMethod.GET)
            {
                Get(request, callback, progress);
            }
            else if (request.Method == WebClientRequest.HttpMethod.POST)
            {
                Post(request, callback, progress);
            }
        }

        /// <summary>
        /// POSTリクエストを行うメソッド
        /// </summary>
        /// <param name="request">Request.</param>
        /// <param name="callback">コールバック</param>
        public static void Post(WebClientRequest request, Action<WebClientResponse> callback)
        {
            WebClientRunner.Post(request, callback, null);
        }

        /// <summary>
        /// POSTリクエストを行うメソッド(進捗取得付き)
        /// </summary>
        /// <param name="request">Request.</param>
        /// <param name="callback">コールバック.</param>
        /// <param name="progress">送信の進捗状況(0〜1の値)</param>
        public static void Post(WebClientRequest request, Action<WebClientResponse> callback, Action<float> progress)
        {
            if (request.Data != null)
            {
                WebClientRunner.PostData(request, callback, progress);
                return;
            }

            GameObject go = new GameObject("WebClientRunner");
            WebClientRunner wcr = go.AddComponent<WebClientRunner>();

            FASWebClient client = new FASWebClient(request.Timeout);
            client.Encoding = System.Text.Encoding.UTF8;
            foreach (KeyValuePair<string, string> kvp in request.Headers)
            {
                client.Headers.Add(kvp.Key, kvp.Value);
            }

            NameValueCollection nvc = new NameValueCollection();
            foreach (KeyValuePair<string, object> kvp in request.Fields)
            {
                nvc.Add(kvp.Key, kvp.Value.ToString());
            }

            wcr.callback = callback;
            wcr.request = request;
            wcr.progress = progress;
            try
            {
                client.UploadValuesCompleted += (object sender, UploadValuesCompletedEventArgs eventArgs) =>
                {
                    string errorMessage = string.Empty;
                    if (eventArgs.Error != null)
                    {
                        // エラー
                        WebExceptionStatus errorStatus = WebExceptionStatus.UnknownError;

                        if (eventArgs.Error is WebException)
                        {
                            WebException ex = (WebException)eventArgs.Error;
                            errorStatus = ex.Status;
                            if (ex.Response != null)
                            {
                                HttpWebResponse httpResponse = (HttpWebResponse)ex.Response;
                                Stream stream = httpResponse.GetResponseStream();
                                if (stream != null)
                                {
                                    using (StreamReader streamReader = new StreamReader(stream))
                                    {
                                        errorMessage = streamReader.ReadToEnd();
                                    }
                                }
                                else
                                {
                                    errorMessage = ex.Status.ToString();
                                }
                            }
                        }
                        wcr.response = new WebClientResponse(errorStatus, errorMessage, null);
                    }
                    else
                    {
                        errorMessage = System.Text.Encoding.UTF8.GetString(eventArgs.Result);
                        wcr.response = new WebClientResponse(WebExceptionStatus.Success, errorMessage, null);
                    }
                    wcr.isDone = true;
                };
                client.UploadValuesAsync(new System.Uri(request.Url), nvc);
            }
            catch
            {
                // リクエスト失敗
                Debug.LogError("WebClient Error : " + request.Url);
                wcr.response = new WebClientResponse(WebExceptionStatus.UnknownError, string.Empty, null);
                wcr.isDone = true;
            }
        }

        /// <summary>
        /// POSTDATAでWebリクエストを行うメソッド(進捗取得付き)
        /// </summary>
        /// <param name="request">Request.</param>
        /// <param name="callback">コールバック.</param>
        /// <param name="progress">Progress.</param>
        public static void PostData(WebClientRequest request, Action<WebClientResponse> callback, Action<float> progress)
        {
            GameObject go = new GameObject("WebClientRunner");
            WebClientRunner wcr = go.AddComponent<WebClientRunner>();

            FASWebClient client = new FASWebClient(request.Timeout);
            client.Encoding = System.Text.Encoding.UTF8;
            foreach (KeyValuePair<string, string> kvp in request.Headers)
            {
                client.Headers.Add(kvp.Key, kvp.Value);
            }

            client.Headers.Add("content-type", "application/x-www-form-urlencoded");

            wcr.callback = callback;
            wcr.request = request;
            wcr.progress = progress;
            try
            {
                client.UploadStringCompleted += (object sender, UploadStringCompletedEventArgs eventArgs) =>
                {
                    string errorMessage = string.Empty;
                    if (eventArgs.Error != null)
                    {
                        // エラー
                        WebExceptionStatus errorStatus = WebExceptionStatus.UnknownError;

                        if (eventArgs.Error is WebException)
                        {
                            WebException ex = (WebException)eventArgs.Error;
                            errorStatus = ex.Status;
                            if (ex.Response != null)
                            {
                                HttpWebResponse httpResponse = (HttpWebResponse)ex.Response;
                                Stream stream = httpResponse.GetResponseStream();
                                Debug.Log("WebExxeption : " + ex.Status);
                                if (stream != null)
                                {
                                    using (StreamReader streamReader = new StreamReader(stream))
                                    {
                                        errorMessage = streamReader.ReadToEnd();
                                    }
                                }
                                else
                                {
                                    errorMessage = ex.Status.ToString();
                                }
                            }
                        }
                        wcr.response = new WebClientResponse(errorStatus, errorMessage, null);
                    }
                    else
                    {
                        errorMessage = eventArgs.Result;
                        wcr.response = new WebClientResponse(WebExceptionStatus.Success, errorMessage, null);
                    }

                    wcr.isDone = true;
                };
                client.UploadStringAsync(new Uri(request.Url), System.Text.Encoding.UTF8.GetString(request.Data));
            }
            catch (System.Exception e)
            {
                // リクエスト失敗
                Debug.LogError("WebClient Error : " + request.Url);
                Debug.LogException(e);
                wcr.response = new WebClientResponse(WebExceptionStatus.UnknownError, string.Empty, null);
                wcr.isDone = true;
            }
        }

        /// <summary>
        /// GETリクエストを行うメソッド
        /// </summary>
        /// <param name="request">Request.</param>
        /// <param name="callback">コールバック.</param>
        public static void Get(WebClientRequest request, Action<WebClientResponse> callback)
        {
            WebClientRunner.Get(request, callback, null);
        }

        /// <summary>
        /// GETリクエストを行うメソッド(進捗取得付き)
        /// </summary>
        /// <param name="request">Request.</param>
        /// <param name="callback">コールバック.</param>
        /// <param name="progress">送信の進捗状況(0〜1の値)</param>
        public static void Get(WebClientRequest request, Action<WebClientResponse> callback, Action<float> progress)
        {
            GameObject go = new GameObject("WebClientRunner");
            WebClientRunner wcr = go.AddComponent<WebClientRunner>();

            FASWebClient client = new FASWebClient(request.Timeout);
            client.Encoding = System.Text.Encoding.UTF8;
            foreach (KeyValuePair<string, string> kvp in request.Headers)
            {
                client.Headers.Add(kvp.Key, kvp.Value);
            }

            NameValueCollection nvc = new NameValueCollection();

            wcr.callback = callback;
            wcr.request = request;
            wcr.progress = progress;
            try
            {

                client.DownloadStringCompleted += (object sender, DownloadStringCompletedEventArgs eventArgs) =>
                {
                    string errorMessage = string.Empty;

                    if (eventArgs.Error != null)
                    {
                        // エラー
                        WebExceptionStatus errorStatus = WebExceptionStatus.UnknownError;

                        if (eventArgs.Error is WebException)
                        {
                            WebException ex = (WebException)eventArgs.Error;
                            if (ex.Response != null)
                            {
                                HttpWebResponse httpResponse = (HttpWebResponse)ex.Response;
                                errorStatus = ex.Status;
                                Stream stream = httpResponse.GetResponseStream();
                                if (stream != null)
                                {
                                    using (StreamReader streamReader = new StreamReader(stream))
                                    {
                                        errorMessage = streamReader.ReadToEnd();
                                    }
                                }
                                else
                                {
                                    errorMessage = ex.Status.ToString();
                                }
                            }
                            else
                            {
                                errorStatus = ex.Status;
                            }
                        }
                        wcr.response = new WebClientResponse(errorStatus, errorMessage, null);
                    }
                    else
                    {
                        errorMessage = eventArgs.Result;
                        wcr.response = new WebClientResponse(WebExceptionStatus.Success, errorMessage, null);
                    }

                    wcr.isDone = true;
                };
                client.DownloadStringAsync(new Uri(request.Url), nvc);
            }
            catch
            {
                // リクエスト失敗
                Debug.LogError("WebClient Error : " + request.Url);
                wcr.response = new WebClientResponse(WebExceptionStatus.UnknownError, string.Empty, null);
                wcr.isDone = true;
            }
        }

        /// <summary>
        /// GETリクエストを行うメソッド(データ通信用)
        /// </summary>
        /// <param name="request">Request.</param>
        /// <param name="callback">コールバック.</param>
        public static void DownloadData(WebClientRequest request, Action<WebClientResponse> callback)
        {
            GameObject go = new GameObject("WebClientRunner");
            WebClientRunner wcr = go.AddComponent<WebClientRunner>();

            FASWebClient client = new FASWebClient(request.Timeout);
            client.Encoding = System.Text.Encoding.UTF8;
            foreach (KeyValuePair<string, string> kvp in request.Headers)
            {
                client.Headers.Add(kvp.Key, kvp.Value);
            }

            NameValueCollection nvc = new NameValueCollection();

            wcr.callback = callback;
            wcr.request = request;
            try
            {

                client.DownloadDataCompleted += (object sender, DownloadDataCompletedEventArgs eventArgs) =>
                {
                    string errorMessage = string.Empty;

                    if (eventArgs.Error != null)
                    {
                        Debug.LogError("Data download error " + eventArgs.Error.ToString());
                        // エラー
                        WebExceptionStatus errorStatus = WebExceptionStatus.UnknownError;

                        if (eventArgs.Error is WebException)
                        {
                            WebException ex = (WebException)eventArgs.Error;
                            if (ex.Response != null)
                            {
                                HttpWebResponse httpResponse = (HttpWebResponse)ex.Response;
                                errorStatus = ex.Status;
                                Stream stream = httpResponse.GetResponseStream();
                                if (stream != null)
                                {
                                    using (StreamReader streamReader = new StreamReader(stream))
                                    {
                                        errorMessage = streamReader.ReadToEnd();
                                    }
                                }
                                else
                                {
                                    errorMessage = ex.Status.ToString();
                                }
                            }
                            else
                            {
                                errorStatus = ex.Status;
                            }
                        }
                        wcr.response = new WebClientResponse(errorStatus, errorMessage, null);
                    }
                    else
                    {
                        Debug.Log("Data download success!");
                        wcr.response = new WebClientResponse(WebExceptionStatus.Success, errorMessage, eventArgs.Result);
                    }

                    wcr.isDone = true;
                };
                client.DownloadDataAsync(new Uri(request.Url), nvc);
            }
            catch
            {
                // リクエスト失敗
                Debug.LogError("WebClient Error : " + request.Url);
                wcr.response = new WebClientResponse(WebExceptionStatus.UnknownError, string.Empty, null);
                wcr.isDone = true;
            }
        }

        void Awake()
        {
            DontDestroyOnLoad(this.gameObject);
            this.gameObject.hideFlags = HideFlags.HideAndDontSave;
        }

        void Update()
        {
            if (isDone && callback != null)
            {
                callback(response);
                Destroy(this.gameObject);
            }
            else if (callback == null)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
