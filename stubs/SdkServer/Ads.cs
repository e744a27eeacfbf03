// The SDK server stand-in's advertising (the paths of the SDK's AdvertisementService): ad
// sessions (no user session needed), the creatives of a type, each creative's tracking events
// (listed, video_playback, app_detail_shown, converted; a testing session's are accepted but not
// recorded) and the legacy ads lists of apps, threads, videos and events. There are no creatives
// until the operator adds them with AddCreative; EventsOf reads what was recorded.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace SdkServer
{
	public static class Ads
	{
		static readonly string[] sEventNames = { "listed", "video_playback", "app_detail_shown", "converted" };

		static readonly object sLock = new object();
		static readonly List<Dictionary<string, object>> sCreatives = new List<Dictionary<string, object>>();
		static readonly Dictionary<string, bool> sSessions = new Dictionary<string, bool>();	// id -> testing
		static readonly List<(string sessionId, string creativeId, string name)> sEvents = new List<(string, string, string)>();

		// The operator's side: adds a creative of a type ("app", "thread", "video" or "event") and returns its id.
		public static string AddCreative(string creativeType, string title, string url)
		{
			string id = Guid.NewGuid().ToString("N").Substring(0, 12);
			lock (sLock) sCreatives.Add(new Dictionary<string, object> { { "id", id }, { "creative_type", creativeType }, { "title", title }, { "url", url } });
			return id;
		}

		// the recorded events of a creative, oldest first
		public static List<string> EventsOf(string creativeId)
		{
			lock (sLock) return sEvents.Where(e => e.creativeId == creativeId).Select(e => e.name).ToList();
		}

		public static void Map(RouteGroupBuilder open, RouteGroupBuilder session)
		{
			open.MapPost("/ad_sessions", (HttpContext context) => {
				string id = Guid.NewGuid().ToString("N");
				lock (sLock) sSessions[id] = SdkServerHost.Form(context, "testing") == "true";
				return Results.Json(new Dictionary<string, object> { { "id", id } }, statusCode: 201);
			});
			open.MapGet("/ad_sessions/{sessionId}/creatives", (HttpContext context, string sessionId) => {
				string type = context.Request.Query["creative_type"];
				lock (sLock) {
					if (!sSessions.ContainsKey(sessionId)) return Results.NotFound();
					return SdkServerHost.Page(context, "creatives", Count(context, sCreatives.Where(c => (string)c["creative_type"] == type)));
				}
			});
			open.MapPost("/ad_sessions/{sessionId}/creatives/{creativeId}/events", (HttpContext context, string sessionId, string creativeId) => {
				string name = SdkServerHost.Form(context, "event");
				lock (sLock) {
					if (!sSessions.ContainsKey(sessionId) || !sCreatives.Any(c => (string)c["id"] == creativeId)) return Results.NotFound();
					if (!sEventNames.Contains(name)) return Results.StatusCode(422);
					if (!sSessions[sessionId]) sEvents.Add((sessionId, creativeId, name));
				}
				return Results.StatusCode(201);
			});

			session.MapGet("/ads/apps", (HttpContext context) => SdkServerHost.Page(context, "apps", Count(context, Apps.AllApps())));
			session.MapGet("/ads/threads", (HttpContext context) => SdkServerHost.Page(context, "threads", Count(context, Apps.AllThreads())));
			session.MapGet("/ads/videos", (HttpContext context) => SdkServerHost.Page(context, "videos", Count(context, Videos.Listed(null, null))));
			session.MapGet("/ads/events", (HttpContext context) => SdkServerHost.Page(context, "events", Count(context, Apps.AllEvents())));
		}

		// the first ?count items (all when count is missing)
		static List<object> Count(HttpContext context, IEnumerable<object> items)
		{
			int count;
			return int.TryParse(context.Request.Query["count"], out count) ? items.Take(count).ToList() : items.ToList();
		}
	}
}
