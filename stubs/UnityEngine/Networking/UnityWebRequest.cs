// Stand-in for UnityEngine.Networking.UnityWebRequest and DownloadHandler: an HTTP request
// run through System.Net.Http (the shared client of WWW), polled through isDone.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		readonly string url;
		readonly string method;
		readonly byte[] uploadData;
		readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>();
		WebExchange exchange;
		DownloadHandler downloadHandlerResult;

		UnityWebRequest(string url, string method, byte[] uploadData)
		{
			this.url = url;
			this.method = method;
			this.uploadData = uploadData;
		}

		// A POST of the form's body with the form's Content-Type.
		public static UnityWebRequest Post(string uri, WWWForm formData)
		{
			UnityWebRequest request = new UnityWebRequest(uri, "POST", formData.data);
			foreach (KeyValuePair<string, string> h in formData.headers) request.SetRequestHeader(h.Key, h.Value);
			return request;
		}

		public void SetRequestHeader(string name, string value)
		{
			if (exchange != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its request headers cannot be altered");
			requestHeaders[name] = value;
		}

		public AsyncOperation Send()
		{
			if (exchange == null) exchange = new WebExchange(url, method == "POST" ? (uploadData ?? new byte[0]) : null, requestHeaders);
			return new UnityWebRequestAsyncOperation(this);
		}

		public bool isDone { get { return exchange != null && exchange.isDone; } }

		// True only for a transport failure (no HTTP response); an HTTP error status is not one.
		public bool isError { get { return isDone && exchange.transportError != null; } }

		public string error { get { return isError ? exchange.transportError : null; } }

		public float uploadProgress { get { return exchange == null ? 0f : exchange.uploadProgress; } }

		public DownloadHandler downloadHandler
		{
			get
			{
				if (downloadHandlerResult == null) downloadHandlerResult = new DownloadHandler(this);
				return downloadHandlerResult;
			}
		}

		internal byte[] ReceivedData()
		{
			return isDone && exchange.body != null ? exchange.body : null;
		}

		// Aborts a transfer still running.
		public void Dispose()
		{
			if (exchange != null) exchange.Abort();
		}
	}

	public class DownloadHandler
	{
		readonly UnityWebRequest owner;

		internal DownloadHandler(UnityWebRequest owner)
		{
			this.owner = owner;
		}

		public byte[] data { get { return owner.ReceivedData(); } }

		// The body decoded as UTF-8; empty until the request is done.
		public string text
		{
			get
			{
				byte[] d = owner.ReceivedData();
				return d == null ? string.Empty : Encoding.UTF8.GetString(d);
			}
		}
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		readonly UnityWebRequest request;

		internal UnityWebRequestAsyncOperation(UnityWebRequest request)
		{
			this.request = request;
		}

		public override bool isDone { get { return request.isDone; } }

		public override float progress { get { return request.isDone ? 1f : request.uploadProgress * 0.5f; } }
	}
}
