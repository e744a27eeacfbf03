/*
 * Calls the ad endpoints. GenerateSession posts to /ad_sessions and hands back the new id;
 * GetCreatives and the event calls build their URLs from FAS.AdSessionId, so they need a session
 * id stored there first. The four event methods differ only in the event name that SendEvent
 * posts. The Get*List calls go to /ads/<kind> and, unlike the other calls, send the user session
 * token.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Cyvanix.AppSteroid.Models;
using Cyvanix.AppSteroid.Services.Api;

namespace Cyvanix.AppSteroid.Services
{
	/// <summary>
	/// The community's own advertising: an ad session (FAS keeps its id in FAS.AdSessionId), the
	/// creatives to show, and the funnel of each creative (listed, video played, detail shown,
	/// converted), reported with the session id. No user session is needed, so FAS asks for the
	/// ad session before log-in.
	/// </summary>
	public class AdvertisementService
	{
		/// <summary>
		/// The number of creatives asked for when the caller gives no count.
		/// </summary>
		public static readonly uint DefaultCreativeCount = 5;

		protected FASClient client;

		public AdvertisementService(FASClient client)
		{
			this.client = client;
		}

		public void GenerateSession(Action<string, Error> callback)
		{
			GenerateSession(false, callback);
		}

		// A testing session's events are not counted.
		public void GenerateSession(bool testing, Action<string, Error> callback)
		{
			WWWForm form = new WWWForm();
			// Sent as the text "true" or "false" in the form.
			form.AddField("testing", testing ? "true" : "false");
			// The session flag false leaves out the token header and skips the re-log-in check.
			ApiRequest.Send(client, false, ApiRequest.Url("/ad_sessions"), form, (string text, Error error) => {
				IDictionary<string, object> json = error == null ? Json.Deserialize(text) as IDictionary<string, object> : null;
				// A successful answer that is not an object, or has no non-empty id, is turned
				// into InvalidJson, so the callback gets either an id or an error, never both.
				if (error == null && (json == null || string.IsNullOrEmpty(ModelJson.GetString(json, "id")))) {
					error = new Error(Error.ErrorCode.InvalidJson);
				}
				callback(error == null ? ModelJson.GetString(json, "id") : null, error);
			});
		}

		public void GetCreatives(Creative.CreativeType creativeType, Action<IList<Creative>, Error> callback)
		{
			GetCreatives(creativeType, DefaultCreativeCount, callback);
		}

		public void GetCreatives(Creative.CreativeType creativeType, uint count, Action<IList<Creative>, Error> callback)
		{
			// For example, count 5 gives the query "?creative_type=<enum member name in lower
			// case>&count=5"; the session id is escaped into the path.
			string url = ApiRequest.Url("/ad_sessions/" + WWW.EscapeURL(FAS.AdSessionId) + "/creatives" + ApiRequest.Query("creative_type", creativeType.ToString().ToLowerInvariant(), "count", count));
			// The paging meta is dropped; on an error the callback gets an empty list.
			ApiRequest.SendList<Creative>(client, false, url, null, Creative.ParseJsonCreativeList, (IList<Creative> creatives, ListMeta meta, Error error) => callback(creatives, error));
		}

		public void SendListed(string creativeId, Action<Error> callback)
		{
			SendEvent(creativeId, "listed", callback);
		}

		public void SendVideoPlayback(string creativeId, Action<Error> callback)
		{
			SendEvent(creativeId, "video_playback", callback);
		}

		public void SendAppDetailShown(string creativeId, Action<Error> callback)
		{
			SendEvent(creativeId, "app_detail_shown", callback);
		}

		public void SendConverted(string creativeId, Action<Error> callback)
		{
			SendEvent(creativeId, "converted", callback);
		}

		// count advertised apps, threads, videos or events (the lists that creatives replaced).
		public void GetAppList(uint count, Action<IList<App>, ListMeta, Error> callback)
		{
			// These lists send the user session, so an expired token triggers a re-log-in first.
			ApiRequest.SendList<App>(client, true, ListUrl("apps", count), null, App.ParseJsonAppList, callback);
		}

		public void GetThreadList(uint count, Action<IList<Thread>, ListMeta, Error> callback)
		{
			ApiRequest.SendList<Thread>(client, true, ListUrl("threads", count), null, Thread.ParseJsonThreadList, callback);
		}

		public void GetVideoList(uint count, Action<IList<Video>, ListMeta, Error> callback)
		{
			ApiRequest.SendList<Video>(client, true, ListUrl("videos", count), null, Video.ParseJsonVideoList, callback);
		}

		public void GetEventList(uint count, Action<IList<GameEvent>, ListMeta, Error> callback)
		{
			ApiRequest.SendList<GameEvent>(client, true, ListUrl("events", count), null, GameEvent.ParseJsonGameEventList, callback);
		}

		private void SendEvent(string creativeId, string eventName, Action<Error> callback)
		{
			// A missing creative id fails at once with InvalidParameters and sends no request.
			if (string.IsNullOrEmpty(creativeId)) {
				callback(new Error(Error.ErrorCode.InvalidParameters));
				return;
			}
			WWWForm form = new WWWForm();
			form.AddField("event", eventName);
			// A POST whose form carries only "event"; the callback receives just the error, which
			// is null on success.
			ApiRequest.Send(client, false, ApiRequest.Url("/ad_sessions/" + WWW.EscapeURL(FAS.AdSessionId) + "/creatives/" + WWW.EscapeURL(creativeId) + "/events"), form, callback);
		}

		private static string ListUrl(string kind, uint count)
		{
			// ListUrl("videos", 5) gives FAS.SchemeHttps + "://" + FAS.Host +
			// "/ads/videos?count=5".
			return ApiRequest.Url("/ads/" + kind + ApiRequest.Query("count", count));
		}
	}
}
