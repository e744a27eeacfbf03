/*
 * Wraps the video endpoints of the FAS server for a Unity client: listing, uploading, downloading,
 * deleting, liking and counting plays. It also handles a YouTube upload and reads a device
 * capability list from bundled resources. Most server calls first check the client's access token.
 * If the token is invalid, they ask the user service to log in again and then re-run the same call
 * with the same arguments, or report NotLogIn. Requests either go through FAS.Instance.WWWRunner
 * with a response delegate or run as coroutines on the client's MonoBehaviour, and results reach
 * the caller through callbacks rather than return values.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cyvanix.AppSteroid.Models;
using Cyvanix.AppSteroid.Util;

namespace Cyvanix.AppSteroid.Services
{
	public class VideoService
    {
        protected FASClient client;
        /// <summary>
        /// The client supplies the access token and the user service that the authenticated calls
        /// read on each invocation, so token changes after construction are picked up.
        /// </summary>
        public VideoService(FASClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// A page equal to this value is left out of the list URLs, so asking for page 1 sends the
        /// same request as asking for no page.
        /// </summary>
        private static readonly uint DefaultPageNumber = 1;

        /// <summary>
        /// Uploads post to this host, while the list, delete, like and playback-count calls use
        /// FAS.Host.
        /// </summary>
        public string UploadHost
        {
            get
            {
                return FAS.VideoUploadHost;
            }
        }

        public void GetVideoList(uint page, string query, Action<IList<Video>, ListMeta, Error> callback)
        {
            // An invalid token triggers one re-login; on success the method calls itself again
            // with the same page, query and callback, and on failure the callback gets an empty
            // list, null meta and NotLogIn.
            if (!client.AccessToken.IsValid()) {
                client.UserServece.ReLogIn((Error loginError) =>
                {
                    if (loginError == null) GetVideoList(page, query, callback);
                    else callback(new List<Video>(), null, new Error(Error.ErrorCode.NotLogIn));
                });
                return;
            }

            IList<Video> videos;

            Error error = null;
            ListMeta meta = null;

            // Each FAS request carries the same four headers: the accepted media type, the session
            // token, the configured app id and an SDK version string of the form platform/version.
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add(FAS.ReqestHeaderFieldAccept, FAS.HeaderAcceptMediaType);
            headers.Add(FAS.HeaderSessionToken, client.AccessToken.Token);
            headers.Add(FAS.HeaderApplicationId, FASConfig.Instance.appId);
            headers.Add(FAS.HeaderSDKVersion, FAS.PlatformAndroid + "/" + FAS.Version);

            string escapedQuery = WWW.EscapeURL(query);

            // The query is URL-escaped before use. For example, page 1 with an empty query gives
            // /videos, page 1 with query cat gives /videos?query=cat, and page 3 with query cat
            // gives /videos?page=3&query=cat.
            WWWRequest request = new WWWRequest(FAS.SchemeHttps + "://" + FAS.Host + "/videos" + (page == DefaultPageNumber && string.IsNullOrEmpty(query) ? string.Empty : "?") + (page == DefaultPageNumber ? string.Empty : "page=" + page) + (page == DefaultPageNumber ? string.Empty : "&")  + (string.IsNullOrEmpty(escapedQuery) ? string.Empty : "query=" + escapedQuery), headers, Method.GET);

            FAS.Instance.WWWRunner.DoRequest(request, delegate(WWWRequest response)
                {
                    // Any status other than 200 becomes an Error built from the status and body,
                    // and the callback receives an empty list rather than null.
                    if (response.Status != 200) {
                        error = new Error(response.Status, response.Text);

                        callback(new List<Video>(), null, error);
                        return;
                    }

                    // ParseJsonVideoList fills videos, meta and error, and all three are forwarded
                    // unchanged, so a parse failure reaches the caller through error.
                    Video.ParseJsonVideoList(response.Text, out videos, out meta, out error);

                    callback(videos, meta, error);
                }
            );
        }

        public void GetCurrentUserVideoList(uint page, Action<IList<Video>, ListMeta, Error> callback)
        {
            if (!client.AccessToken.IsValid()) {
                client.UserServece.ReLogIn((Error loginError) =>
                {
                    if (loginError == null) GetCurrentUserVideoList(page, callback);
                    else callback(new List<Video>(), null, new Error(Error.ErrorCode.NotLogIn));
                });
                return;
            }

            IList<Video> videos;

            Error error = null;
            ListMeta meta = null;

            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add(FAS.ReqestHeaderFieldAccept, FAS.HeaderAcceptMediaType);
            headers.Add(FAS.HeaderSessionToken, client.AccessToken.Token);
            headers.Add(FAS.HeaderApplicationId, FASConfig.Instance.appId);
            headers.Add(FAS.HeaderSDKVersion, FAS.PlatformAndroid + "/" + FAS.Version);

            // Page 1 requests /account/videos, and page 2 requests /account/videos?page=2.
            WWWRequest request = new WWWRequest(FAS.SchemeHttps + "://" + FAS.Host + "/account/videos" + (page == DefaultPageNumber ? string.Empty : "?page=" + page), headers, Method.GET);

            FAS.Instance.WWWRunner.DoRequest(request, delegate(WWWRequest response)
                {
                    if (response.Status != 200) {
                        error = new Error(response.Status, response.Text);

                        callback(new List<Video>(), null, error);
                        return;
                    }

                    Video.ParseJsonVideoList(response.Text, out videos, out meta, out error);

                    callback(videos, meta, error);
                }
            );
        }

		/// <summary>
		/// Returns at once; the upload runs as a coroutine on the client's MonoBehaviour, so it
		/// stops if that object is disabled or destroyed.
		/// </summary>
		public void UploadVideo(string videoFilePath, Texture2D thumbnail, string title, Action<Video, Error> callback, Action<float> uploadProgress)
		{
            FAS.Instance.Client.GetMono().StartCoroutine(UploadVideoCoroutine(videoFilePath, thumbnail, title, callback, uploadProgress));
		}

		// Upload video. Use Coroutine
		private IEnumerator UploadVideoCoroutine(string videoFilePath, Texture2D thumbnail, string title, Action<Video, Error> callback, Action<float> uploadProgress)
		{
			// Input checks run before the token check, so a missing file or a bad title fails with
			// its own error code without triggering a re-login.
			if(!File.Exists(videoFilePath))
			{
				callback(null, new Error(Error.ErrorCode.InvalidParameters));
				yield break;
			}

			// Length is counted in text elements, so a surrogate pair or a letter with combining
			// marks counts as one character against Video.TitleMaxLength.
			if(!string.IsNullOrEmpty(title) && new System.Globalization.StringInfo(title).LengthInTextElements > Video.TitleMaxLength)
			{
				callback(null, new Error(Error.ErrorCode.TextTooLong));
				yield break;
			}

			if(WordFilter.IsNG(title))
			{
				callback(null, new Error(Error.ErrorCode.ContainsInappropriateKeyword));
				yield break;
			}

            if (!client.AccessToken.IsValid()) {
                client.UserServece.ReLogIn((Error loginError) =>
                {
                    // After a successful re-login the upload restarts through UploadVideo, which
                    // starts a fresh coroutine and repeats the checks, while this coroutine ends.
                    if (loginError == null) UploadVideo(videoFilePath, thumbnail, title, callback, uploadProgress);
                    else callback(null, new Error(Error.ErrorCode.NotLogIn));
                });
                yield break;
            }

			Video video = null;
			Error error = null;

			WWWForm wwwForm = new WWWForm();
			if(!string.IsNullOrEmpty(title)) wwwForm.AddField("title", title);
			// The thumbnail is optional; when present it is PNG-encoded and sent as a second file
			// part alongside the video.
			if(thumbnail != null) wwwForm.AddBinaryData("thumbnail", thumbnail.EncodeToPNG(), "thumbnail.png", "image/png");
			// The whole video file is read into memory and placed in the form as the data part.
			wwwForm.AddBinaryData("data", File.ReadAllBytes(videoFilePath), Path.GetFileName(videoFilePath), "video/*");

            var www = UnityEngine.Networking.UnityWebRequest.Post(FAS.SchemeHttps + "://" + UploadHost + "/videos", wwwForm);

			www.SetRequestHeader(FAS.ReqestHeaderFieldAccept, FAS.HeaderAcceptMediaType);
			www.SetRequestHeader(FAS.HeaderSessionToken, client.AccessToken.Token);
            www.SetRequestHeader(FAS.HeaderApplicationId, FASConfig.Instance.appId);
            www.SetRequestHeader(FAS.HeaderSDKVersion, FAS.PlatformAndroid + "/" + FAS.Version);

            www.Send();

            // Timeout is measured with Time.time, which is scaled game time, against
            // WWWRequest.TimeoutSendDataSecound for the whole transfer rather than for a period of
            // inactivity.
            var startTime = Time.time;
			while(!www.isDone)
            {
                if(Time.time - startTime > WWWRequest.TimeoutSendDataSecound)
                {
                    www.Dispose();
                    callback(null, new Error(Error.ErrorCode.WWWTimeout));
                    yield break;
                }

				// Progress is capped at 0.95 while the request is in flight, so the caller only
				// sees the final value after a successful response.
				uploadProgress(Mathf.Min(0.95f, www.uploadProgress));

				// A yielded value that Unity does not treat specially waits one frame, so progress
				// is polled once per frame.
				yield return 1;
			}

			if(www.isError)
            {
                error = new Error(201, www.error);
				callback(null, error);
			}
            else
            {
                // The last progress report and the parsed Video are only delivered on success; on
                // a transport error only the callback with the error runs.
                uploadProgress(www.uploadProgress);
                video = Video.ParseJson(www.downloadHandler.text, out error);
				callback(video, error);
			}
		}

        /// <summary>
        /// Downloads are plain GETs through WWW with no FAS headers or token, and this coroutine
        /// has no timeout.
        /// </summary>
        public void DownloadVideo(string videoUrl, Action<byte[], Error> callback, Action<float> bytesDownloaded)
		{
            FAS.Instance.Client.GetMono().StartCoroutine(DownloadVideoCoroutine(videoUrl, callback, bytesDownloaded));
		}

        public void DownloadVideo(string videoUrl, Action<byte[], Error> callback)
		{
            FAS.Instance.Client.GetMono().StartCoroutine(DownloadVideoCoroutine(videoUrl, callback, null));
		}

		// Download Video
        private IEnumerator DownloadVideoCoroutine(string videoUrl, Action<byte[], Error> callback, Action<float> progress)
		{
			// The URL is used exactly as given, without escaping or added headers.
			var www = new WWW(videoUrl);
			while(!www.isDone)
            {
                // Progress is optional; the overload without it passes null, and this check skips
                // the reports.
                if(progress != null)
                    progress(www.progress);
                
				yield return 1;
			}

            // Any non-empty WWW error produces a null byte array and a new Error. Otherwise the
            // full response body is returned with a null error.
            if(!string.IsNullOrEmpty(www.error)){
				callback(null, new Error(Error.ErrorCode.YoutubeUploadingFailed));
            }
            else
            {
                callback(www.bytes, null);
            }
		}

        public void DeleteVideo(string videoId, Action<Error> callback)
        {
            Error error = null;

            if (!client.AccessToken.IsValid()) {
                client.UserServece.ReLogIn((Error loginError) =>
                {
                    if (loginError == null) DeleteVideo(videoId, callback);
                    else callback(new Error(Error.ErrorCode.NotLogIn));
                });
                return;
            }

            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add(FAS.ReqestHeaderFieldAccept, FAS.HeaderAcceptMediaType);
            headers.Add(FAS.HeaderSessionToken, client.AccessToken.Token);
            headers.Add(FAS.HeaderApplicationId, FASConfig.Instance.appId);
            headers.Add(FAS.HeaderSDKVersion, FAS.PlatformAndroid + "/" + FAS.Version);

            WWWForm form = new WWWForm();
            // The request is a POST carrying a _method field of delete in its form body, not an
            // HTTP DELETE verb.
            form.AddField("_method", "delete");

            WWWRequest request = new WWWRequest(FAS.SchemeHttps + "://" + FAS.Host + "/videos/" + videoId, headers, Method.POST, form.data);

            FAS.Instance.WWWRunner.DoRequest(request, delegate(WWWRequest response)
                {
                    // Both 200 and 201 count as success, and in that case error is still null, so
                    // the callback receives null.
                    if(response.Status != 200 && response.Status != 201)
                    {
                        error = new Error(response.Status, response.Text);

                        callback(error);
                    }
                    else
                    {
                        callback(error);
                    }
                }
            );
        }

		/// <summary>
		/// Posts straight to the YouTube upload API with the given bearer token. There is no FAS
		/// token check or re-login on this path.
		/// </summary>
		public void UploadVideoToYoutube(string videoFilePath, string token, string title, string description, Action<Error> callback, Action<float> uploadProgress)
		{
			Dictionary<string, string> headers = new Dictionary<string, string>();
			headers.Add("Authorization", "Bearer " + token);

			WWWForm form = new WWWForm();

			// youtube に投稿する動画の情報(title)を埋め込む。
			// https://developers.google.com/youtube/v3/docs/videos/insert
			Dictionary<string, Dictionary<string, string>> snippetStatus = new Dictionary<string, Dictionary<string, string>> ();
			Dictionary<string, string> snippet = new Dictionary<string, string> ();
			snippet.Add("title", title);
			snippet.Add("description", description);
			snippetStatus.Add("snippet", snippet);
			Dictionary<string, string> status = new Dictionary<string, string> ();
			// The video is published with privacyStatus public.
			status.Add ("privacyStatus", "public");
			snippetStatus.Add("status", status);
			string snippetStatusString = Json.Serialize(snippetStatus);

			// The metadata JSON is sent as UTF-8 bytes, so non-ASCII titles
			// are kept intact.
			form.AddBinaryData("snippet", System.Text.Encoding.UTF8.GetBytes(snippetStatusString), null, "application/json");
			form.AddBinaryData("file", File.ReadAllBytes(videoFilePath), Path.GetFileName(videoFilePath), "video/*");

			// The form's own headers, including the multipart Content-Type with its boundary, are
			// copied into the request headers so the server can split the body into the snippet
			// and file parts.
			foreach (KeyValuePair<string, string> kvp in form.headers) {
				headers.Add(kvp.Key.ToString(), kvp.Value.ToString());
			}
			// The part parameter lists status and snippet, which matches the two metadata sections
			// serialized above.
			string url = "https://www.googleapis.com/upload/youtube/v3/videos?part=status%2Csnippet";

			WWWRequest request = new WWWRequest(url, headers, Method.POST, form.data);
			Error error = null;

			// Only status 200 counts as success here, and uploadProgress is handed to the runner
			// to report transfer progress.
			FAS.Instance.WWWRunner.DoRequest(request, delegate(WWWRequest response)
				{
					if(response.Status != 200)
					{
						error = new Error(response.Status, response.Text);

						callback(error);
					}
					else
					{
						callback(null);
					}
				}
				, uploadProgress
			);
		}


        public void LikeVideo(string videoId, Action<Video, Error> callback)
        {
            if (!client.AccessToken.IsValid()) {
                client.UserServece.ReLogIn((Error loginError) =>
                {
                    if (loginError == null) LikeVideo(videoId, callback);
                    else callback(null, new Error(Error.ErrorCode.NotLogIn));
                });
                return;
            }

            Video video = null;
            Error error = null;

            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add(FAS.ReqestHeaderFieldAccept, FAS.HeaderAcceptMediaType);
            headers.Add(FAS.HeaderSessionToken, client.AccessToken.Token);
            headers.Add(FAS.HeaderApplicationId, FASConfig.Instance.appId);
            headers.Add(FAS.HeaderSDKVersion, FAS.PlatformAndroid + "/" + FAS.Version);

			WWWForm form = new WWWForm ();
			// The request is a POST with a _method field of put, the same override pattern used
			// for delete.
			form.AddField ("_method", "put");

            WWWRequest request = new WWWRequest(FAS.SchemeHttps + "://" + FAS.Host + "/videos/" + videoId + "/like" , headers, Method.POST, form.data);

            FAS.Instance.WWWRunner.DoRequest(request, delegate(WWWRequest response)
                {
                    // On 200 or 201 the body is parsed as the updated Video; any parse error is
                    // passed along with it.
                    if(response.Status != 200 && response.Status != 201)
                    {
                        error = new Error(response.Status, response.Text);

                        callback(null, error);
                        return;
                    }

                    video = Video.ParseJson(response.Text, out error);
                    callback(video, error);
                }
            );
        }

        public void UnlikeVideo(string videoId, Action<Video, Error> callback)
        {
            if (!client.AccessToken.IsValid()) {
                client.UserServece.ReLogIn((Error loginError) =>
                {
                    if (loginError == null) UnlikeVideo(videoId, callback);
                    else callback(null, new Error(Error.ErrorCode.NotLogIn));
                });
                return;
            }

            Video video = null;
            Error error = null;

            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add(FAS.ReqestHeaderFieldAccept, FAS.HeaderAcceptMediaType);
            headers.Add(FAS.HeaderSessionToken, client.AccessToken.Token);
            headers.Add(FAS.HeaderApplicationId, FASConfig.Instance.appId);
            headers.Add(FAS.HeaderSDKVersion, FAS.PlatformAndroid + "/" + FAS.Version);

            WWWForm form = new WWWForm ();
            form.AddField ("_method", "put");
            // This is the same request shape as the like call, but it targets /unlike.
            WWWRequest request = new WWWRequest(FAS.SchemeHttps + "://" + FAS.Host + "/videos/" + videoId + "/unlike" , headers, Method.POST, form.data);

            FAS.Instance.WWWRunner.DoRequest(request, delegate(WWWRequest response)
                {
                    // Unlike accepts 200 or 204 rather than 201, and it parses the body the same
                    // way as the like call.
                    if(response.Status != 200 && response.Status != 204)
                    {
                        error = new Error(response.Status, response.Text);

                        callback(null, error);
                        return;
                    }

                    video = Video.ParseJson(response.Text, out error);
                    callback(video, error);
                }
            );
        }

        public void IncrementVideoPlaybackCount(string videoId, Action<Video, Error> callback)
        {
            if (!client.AccessToken.IsValid()) {
                client.UserServece.ReLogIn((Error loginError) =>
                {
                    if (loginError == null) IncrementVideoPlaybackCount(videoId, callback);
                    else callback(null, new Error(Error.ErrorCode.NotLogIn));
                });
                return;
            }

			Video video = null;
			Error error = null;

			Dictionary<string, string> headers = new Dictionary<string, string>();
			headers.Add(FAS.ReqestHeaderFieldAccept, FAS.HeaderAcceptMediaType);
			headers.Add(FAS.HeaderSessionToken, client.AccessToken.Token);
			headers.Add(FAS.HeaderApplicationId, FASConfig.Instance.appId);
            headers.Add(FAS.HeaderSDKVersion, FAS.PlatformAndroid + "/" + FAS.Version);

			WWWForm form = new WWWForm ();
			form.AddField ("_method", "put");
			// The server is asked to raise the playback count, and the response body is parsed as
			// the updated Video.
			WWWRequest request = new WWWRequest(FAS.SchemeHttps + "://" + FAS.Host + "/videos/" + videoId + "/increment_playback_count" , headers, Method.POST, form.data);

			FAS.Instance.WWWRunner.DoRequest(request, delegate(WWWRequest response)
				{
					if(response.Status != 200 && response.Status != 204)
					{
						error = new Error(response.Status, response.Text);

						callback(null, error);
						return;
					}

					video = Video.ParseJson(response.Text,out error);
					callback(video, error);
				}
			);
		}

        /// <summary>
        /// Loads a bundled JSON resource listing device models and hands them to the callback.
        /// There is no network access and no token check.
        /// </summary>
        public void ReadyVideoRecordingCapbilityDeviceList(bool capability, Action<List<string>, Error> callback)
        {
            string text = string.Empty;

            TextAsset textAsset;
            // For example, capability true on iPhone loads
            // FASVideoRecordingCapabilityWhiteListIOS. Capability false on any other platform,
            // including the editor, loads FASVideoRecordingCapabilityBlackListAndroid.
            string filename = "FASVideoRecordingCapability" + (capability == true ? "WhiteList" : "BlackList");

            filename += (Application.platform == RuntimePlatform.IPhonePlayer ? "IOS" : "Android");
            
            textAsset = Resources.Load(filename) as TextAsset;
            text=textAsset.text;

            try
            {
                System.Collections.IDictionary info = Json.Deserialize(text) as System.Collections.IDictionary;
                // A document without a device_models key yields a null list and an InvalidJson
                // error.
                if(info.Contains("device_models"))
                {
                    System.Collections.IList deviceModels = (System.Collections.IList)info["device_models"];

                    List<string> deviceModelList = new List<string>();

                    foreach (string model in deviceModels)
                    {
                        // Model names are uppercased, so a match against this list needs the other
                        // side uppercased too.
                        deviceModelList.Add(model.ToUpper());
                    }

                    callback(deviceModelList, null);
                }
                else
                {
                    callback(null, new Error(Error.ErrorCode.InvalidJson));
                }
            }
            catch
            {
                // Deserialization failures, a root that is not a dictionary, and null or
                // non-string entries all end here as InvalidJson with a null list.
                callback(null, new Error(Error.ErrorCode.InvalidJson));
            }
        }
    }
}
