/*
 * Holds plain request and response data for web calls, and adds a WebClient subclass that applies
 * a configurable timeout in milliseconds to each request it creates. A request object copies its
 * Timeout from FASWebClient.DefaultTimeout when it is constructed.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Cyvanix.AppSteroid.Models;
using UnityEngine;

namespace Cyvanix.AppSteroid.Util
{
    public class WebClientRequest
    {
        public string Url;
        public enum HttpMethod { GET, POST };
        public HttpMethod Method;
        public Dictionary<string, string> Headers = new Dictionary<string, string>();
        public byte[] Data;
        public Dictionary<string, object> Fields = new Dictionary<string, object>();
        /// <summary>
        /// The static default is read per instance, so changing DefaultTimeout only affects
        /// requests created afterward.
        /// </summary>
        public int Timeout = FASWebClient.DefaultTimeout;
    }

    public class WebClientResponse
    {
        /// <summary>
        /// Holds the transport outcome as a WebExceptionStatus, not as an HTTP status code.
        /// </summary>
        public WebExceptionStatus Status;
        public string Text;
        public byte[] Data;

        public WebClientResponse(WebExceptionStatus status, string text, byte[] data)
        {
            Status = status;
            Text = text;
            Data = data;
        }
    }

    /// <summary>
    /// .NET 2.0向けのWebClient
    /// Unityに標準搭載のWWWクラスには先方からのレスポンスがない場合に無限に待ち続けてしまうバグが存在しています。
    /// 現在広く使われているラッパー(Unity3D.Iphone.WWWRetainedConnection.jar)ではデフォルトタイムアウトをAndroid:60秒、iphone:10秒に設定し、対応していますが、ネットワーク環境によってはうまく動かない場合が存在する外部ライブラリーです。
    /// また、一度WWWのクラスでのリクエストができなくなると、WWWのクラスを再度インスタンス化する、もしくはUnityアプリケーションを再起動しない限り回復できないです。
    /// 本ライブラリのUnityでWebClient互換クラスをFASWebClientとして提供しています。
    /// </summary>
    public class FASWebClient : WebClient
    {
        // コネクションタイムアウト時 15秒 default
        public static int DefaultTimeout = 15000;

        /// <summary>
        /// The value is in milliseconds. The parameterless constructor sets it to the current
        /// DefaultTimeout, which is 15000 unless it has been changed.
        /// </summary>
        public int Timeout {get; set;}

        public FASWebClient()
        {
            Timeout = DefaultTimeout;
        }

        public FASWebClient(int timeout)
        {
            Timeout = timeout;
        }

        /// <summary>
        /// WebClient has no timeout setting of its own, so this override applies the instance
        /// Timeout to each WebRequest it creates.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest wc = base.GetWebRequest(address);
            wc.Timeout = this.Timeout;
            return wc;
        }
    }
}
