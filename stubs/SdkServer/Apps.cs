// The SDK server stand-in's apps (the paths of the SDK's AppsService and the developer's app list
// of UtilityService): an app's overview, its forum threads, videos and events. The store starts
// empty; the operator adds apps with AddApp and their threads and events with AddThread/AddEvent.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace SdkServer
{
	public static class Apps
	{
		public const string ApplicationHeader = "X-Cyvanix-Application-Id";

		class AppRecord
		{
			public string Id, Name, Developer;
			public readonly List<Dictionary<string, object>> Threads = new List<Dictionary<string, object>>();
			public readonly List<Dictionary<string, object>> Events = new List<Dictionary<string, object>>();

			public object ToJson()
			{
				return new Dictionary<string, object> { { "id", Id }, { "name", Name }, { "developer", Developer } };
			}
		}

		static readonly List<AppRecord> sApps = new List<AppRecord>();

		// The operator's side: adds an app (or renames an existing one) of a developer.
		public static void AddApp(string id, string name, string developer)
		{
			lock (sApps) {
				AppRecord app = sApps.FirstOrDefault(a => a.Id == id);
				if (app == null) sApps.Add(app = new AppRecord { Id = id });
				app.Name = name;
				app.Developer = developer;
			}
		}

		// adds a forum thread to an added app and returns its id
		public static string AddThread(string appId, string title)
		{
			return AddItem(appId, title, a => a.Threads);
		}

		// adds an event to an added app and returns its id
		public static string AddEvent(string appId, string title)
		{
			return AddItem(appId, title, a => a.Events);
		}

		static string AddItem(string appId, string title, Func<AppRecord, List<Dictionary<string, object>>> items)
		{
			string id = Guid.NewGuid().ToString("N").Substring(0, 12);
			lock (sApps) items(sApps.First(a => a.Id == appId)).Add(new Dictionary<string, object> { { "id", id }, { "title", title }, { "app_id", appId } });
			return id;
		}

		// every app, thread and event (the ads lists)
		internal static List<object> AllApps()
		{
			lock (sApps) return sApps.Select(a => a.ToJson()).ToList();
		}

		internal static List<object> AllThreads()
		{
			lock (sApps) return sApps.SelectMany(a => a.Threads).Cast<object>().ToList();
		}

		internal static List<object> AllEvents()
		{
			lock (sApps) return sApps.SelectMany(a => a.Events).Cast<object>().ToList();
		}

		public static void Map(RouteGroupBuilder open, RouteGroupBuilder session)
		{
			session.MapGet("/apps/{appId}", (string appId) => Found(appId, app => Results.Json(app.ToJson())));
			session.MapGet("/apps/{appId}/threads", (HttpContext context, string appId) => Found(appId, app => SdkServerHost.Page(context, "threads", app.Threads.ToList())));
			session.MapGet("/apps/{appId}/events", (HttpContext context, string appId) => Found(appId, app => SdkServerHost.Page(context, "events", app.Events.ToList())));
			session.MapGet("/apps/{appId}/videos", (HttpContext context, string appId) => Found(appId, app => SdkServerHost.Page(context, "videos", Videos.Listed(appId, context.Request.Query["query"]))));

			// the apps of the developer of the calling app (the application id header)
			session.MapGet("/developer/apps", (HttpContext context) => {
				string appId = context.Request.Headers[ApplicationHeader].ToString();
				lock (sApps) {
					AppRecord caller = sApps.FirstOrDefault(a => a.Id == appId);
					return SdkServerHost.Page(context, "apps", sApps.Where(a => caller != null && a.Developer == caller.Developer).Select(a => a.ToJson()).ToList());
				}
			});
		}

		static IResult Found(string appId, Func<AppRecord, IResult> answer)
		{
			lock (sApps) {
				AppRecord app = sApps.FirstOrDefault(a => a.Id == appId);
				return app != null ? answer(app) : Results.NotFound();
			}
		}
	}
}
