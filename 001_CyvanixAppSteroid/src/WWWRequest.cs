/*
 * Describes one request for WWWRunner (URL, headers, method and optional body) and carries its
 * outcome once SetResponse is called. Static fields hold the timeouts the runner chooses between
 * by body size.
 */
using System;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid
{
    /// <summary>
    /// GET is 0 and POST is 1.
    /// </summary>
    public enum Method {
        GET = 0,
        POST
    }

    public class WWWRequest
    {
        /// <summary>
        /// 一般通信用タイムアウト時間
        /// </summary>
        public static float TimeoutSecound = 15f;
        /// <summary>
        /// ファイル送信用タイムアウト時間
        /// </summary>
        public static float TimeoutSendDataSecound = 30f;

        /// <summary>
        /// ファイル送信扱いとしてファイルサイズの最小値設定(Byte)
        /// </summary>
        public static int TimeoutDataSizeThreashold = 1048576;

        public string Url { get; protected set; }
        public byte[] Param { get; protected set; }
        /// <summary>
        /// WWWRunner assigns this each time the request starts, and uses it as the key in its
        /// in-flight table.
        /// </summary>
        public int id;

        /// <summary>
        /// Sent as request headers; after a completed run, WWWRunner replaces them with the
        /// response headers.
        /// </summary>
        public Dictionary<string, string> Headers;

        public Method Method;
        public Dictionary<string, string> Fields;

        public string Text { get; protected set; }
        public byte[] Data { get; protected set; }
        public int Status { get; protected set; }
        public string ErrorMessage { get; protected set; }

        public WWWRequest(string url, Dictionary<string, string> headers, Method method)
        {
            this.Url = url;
            this.Headers = headers;
            this.Method = method;
            // A null Param means the runner sends no body and uses the short timeout.
            this.Param = null;
        }

        public WWWRequest(string url, Dictionary<string, string> headers, Method method, byte[] param)
        {
            this.Url = url;
            this.Headers = headers;
            this.Method = method;
            this.Param = param;
        }

        public WWWRequest(string url, Dictionary<string, string> headers, Method method, Dictionary<string, string> fields)
        {
            this.Url = url;
            this.Headers = headers;
            this.Method = method;
            this.Fields = fields;
            this.Param = null;
        }

        /// <summary>
        /// Overwrites all three results together; the runner calls it on success, HTTP error,
        /// timeout, or when there is no network.
        /// </summary>
        public void SetResponse(int status, string text, byte[] data)
        {
            this.Status = status;
            this.Text = text;
            this.Data = data;
        }
    }
}
