// Stand-in for UnityEngine.WWW: an HTTP request run through System.Net.Http, polled from coroutines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's WWW, this stub has no constructors taking a WWWForm or post data without
	/// headers, and no texture, audioClip or assetBundle results.
	/// </summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly WebExchange exchange;

		public WWW(string url)
		{
			exchange = new WebExchange(url, null, null);
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			exchange = new WebExchange(url, postData, headers);
		}

		public override bool keepWaiting { get { return !exchange.isDone; } }

		public bool isDone { get { return exchange.isDone; } }
		public float progress { get { return exchange.downloadProgress; } }
		public float uploadProgress { get { return exchange.uploadProgress; } }

		// null on success; "404 Not Found" for an HTTP error status; a message on a network failure.
		public string error
		{
			get
			{
				if (!exchange.isDone) return null;
				if (exchange.transportError != null) return exchange.transportError;
				if (exchange.statusCode >= 400) return exchange.statusCode + " " + exchange.reasonPhrase;
				return null;
			}
		}

		public byte[] bytes { get { return exchange.isDone && exchange.body != null ? exchange.body : new byte[0]; } }
		/// <summary>
		/// The body is always decoded as UTF-8 here, while Unity's WWW uses the charset named in
		/// the response Content-Type.
		/// </summary>
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public Dictionary<string, string> responseHeaders
		{
			get { return exchange.isDone && exchange.responseHeaders != null ? exchange.responseHeaders : new Dictionary<string, string>(); }
		}

		public void Dispose() { exchange.Abort(); }

		// Percent-escapes for a URL query; a space becomes "+".
		public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
		public static string EscapeURL(string s, Encoding e)
		{
			if (s == null) return null;
			return HttpUtility.UrlEncode(s, e);
		}

		// The reverse of EscapeURL: "%xx" sequences and "+" (space) are decoded.
		public static string UnEscapeURL(string s) { return UnEscapeURL(s, Encoding.UTF8); }
		public static string UnEscapeURL(string s, Encoding e)
		{
			if (s == null) return null;
			return HttpUtility.UrlDecode(s, e);
		}
	}

	// One HTTP exchange on the shared HttpClient; WWW and UnityWebRequest read its results once isDone.
	internal sealed class WebExchange
	{
		static readonly HttpClient sClient = new HttpClient(CreateHandler()) { Timeout = Timeout.InfiniteTimeSpan };

		readonly CancellationTokenSource cts = new CancellationTokenSource();
		volatile bool done;
		long sentBytes, totalSendBytes;
		long receivedBytes, totalReceiveBytes = -1;

		public int statusCode;
		public string reasonPhrase;
		public string transportError;	// set when no HTTP response came back
		public byte[] body;
		public Dictionary<string, string> responseHeaders;

		public WebExchange(string url, byte[] postData, Dictionary<string, string> headers)
		{
			HttpRequestMessage request;
			try {
				request = BuildRequest(url, postData, headers);
			} catch (Exception ex) {
				transportError = ex.Message;
				done = true;
				return;
			}
			Task.Run(() => RunAsync(request));
		}

		public bool isDone { get { return done; } }

		public float uploadProgress
		{
			get
			{
				if (done) return 1f;
				long total = Interlocked.Read(ref totalSendBytes);
				return total <= 0 ? 0f : (float)Interlocked.Read(ref sentBytes) / total;
			}
		}

		public float downloadProgress
		{
			get
			{
				if (done) return 1f;
				long total = Interlocked.Read(ref totalReceiveBytes);
				return total <= 0 ? 0f : (float)Interlocked.Read(ref receivedBytes) / total;
			}
		}

		// Cancels the transfer; nothing is reported afterwards.
		public void Abort()
		{
			try { cts.Cancel(); } catch (ObjectDisposedException) { }
		}

		HttpRequestMessage BuildRequest(string url, byte[] postData, Dictionary<string, string> headers)
		{
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null) {
				totalSendBytes = postData.Length;
				request.Content = new ProgressContent(postData, this);
				request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			}
			if (headers != null) {
				foreach (KeyValuePair<string, string> h in headers) {
					if (string.Equals(h.Key, "Content-Length", StringComparison.OrdinalIgnoreCase)) continue;
					if (h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase)) {
						if (request.Content == null) continue;
						request.Content.Headers.Remove(h.Key);
						request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					} else {
						request.Headers.Remove(h.Key);
						request.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				}
			}
			return request;
		}

		async Task RunAsync(HttpRequestMessage request)
		{
			try {
				using (request)
				using (HttpResponseMessage response = await sClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cts.Token).ConfigureAwait(false)) {
					Interlocked.Exchange(ref sentBytes, Interlocked.Read(ref totalSendBytes));
					if (response.Content.Headers.ContentLength.HasValue) Interlocked.Exchange(ref totalReceiveBytes, response.Content.Headers.ContentLength.Value);
					MemoryStream ms = new MemoryStream();
					using (Stream stream = await response.Content.ReadAsStreamAsync(cts.Token).ConfigureAwait(false)) {
						byte[] buffer = new byte[81920];
						int n;
						while ((n = await stream.ReadAsync(buffer, 0, buffer.Length, cts.Token).ConfigureAwait(false)) > 0) {
							ms.Write(buffer, 0, n);
							Interlocked.Add(ref receivedBytes, n);
						}
					}
					Dictionary<string, string> h = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					h["STATUS"] = "HTTP/" + response.Version.ToString(2) + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
					foreach (KeyValuePair<string, IEnumerable<string>> kv in response.Headers) h[kv.Key] = string.Join(", ", kv.Value);
					foreach (KeyValuePair<string, IEnumerable<string>> kv in response.Content.Headers) h[kv.Key] = string.Join(", ", kv.Value);
					statusCode = (int)response.StatusCode;
					reasonPhrase = response.ReasonPhrase;
					body = ms.ToArray();
					responseHeaders = h;
				}
			} catch (OperationCanceledException) when (cts.IsCancellationRequested) {
				transportError = "Aborted";
			} catch (HttpRequestException ex) {
				transportError = ex.InnerException is System.Security.Authentication.AuthenticationException ? "SSL CA certificate error" : "Cannot connect to destination host";
			} catch (Exception ex) {
				transportError = ex.Message;
			}
			done = true;
		}

		static HttpClientHandler CreateHandler()
		{
			HttpClientHandler handler = new HttpClientHandler();
			// A certificate without a trusted chain is accepted only from a loopback host (the local
			// server stand-in); every other host is validated normally.
			handler.ServerCertificateCustomValidationCallback = (request, cert, chain, errors) => {
				if (errors == SslPolicyErrors.None) return true;
				return errors == SslPolicyErrors.RemoteCertificateChainErrors && IsLoopback(request.RequestUri);
			};
			return handler;
		}

		static bool IsLoopback(Uri uri)
		{
			if (uri == null) return false;
			string host = uri.Host.Trim('[', ']');
			if (string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase)) return true;
			IPAddress address;
			return IPAddress.TryParse(host, out address) && IPAddress.IsLoopback(address);
		}

		// Request body that counts the bytes written, for uploadProgress.
		sealed class ProgressContent : HttpContent
		{
			readonly byte[] data;
			readonly WebExchange owner;

			public ProgressContent(byte[] data, WebExchange owner)
			{
				this.data = data;
				this.owner = owner;
			}

			protected override async Task SerializeToStreamAsync(Stream stream, TransportContext context)
			{
				const int chunk = 65536;
				for (int offset = 0; offset < data.Length; offset += chunk) {
					int n = Math.Min(chunk, data.Length - offset);
					await stream.WriteAsync(data, offset, n, owner.cts.Token).ConfigureAwait(false);
					Interlocked.Add(ref owner.sentBytes, n);
				}
			}

			protected override bool TryComputeLength(out long length)
			{
				length = data.Length;
				return true;
			}
		}
	}
}
