// The SDK server stand-in's videos (the paths of the SDK's VideoService): list and search, the
// account's videos, upload (multipart title/thumbnail/data; the video belongs to the app of the
// application id header), delete, like, unlike and playback count.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace SdkServer
{
	static class Videos
	{
		class VideoRecord
		{
			public string Id, Title, UserId, AppId;
			public uint PlaybackCount;
			public readonly HashSet<string> LikedBy = new HashSet<string>();

			public object ToJson()
			{
				return new Dictionary<string, object> {
					{ "id", Id }, { "title", Title }, { "user_id", UserId }, { "app_id", AppId }, { "like_count", LikedBy.Count }, { "playback_count", PlaybackCount },
				};
			}
		}

		static readonly List<VideoRecord> sVideos = new List<VideoRecord>();

		// the videos (of one app, or all for a null appId) whose title contains the query (all for none)
		internal static List<object> Listed(string appId, string query)
		{
			lock (sVideos) return sVideos.Where(v => (appId == null || v.AppId == appId) && (string.IsNullOrEmpty(query) || v.Title.Contains(query, StringComparison.OrdinalIgnoreCase))).Select(v => v.ToJson()).ToList();
		}

		public static void Map(RouteGroupBuilder open, RouteGroupBuilder session)
		{
			session.MapGet("/videos", (HttpContext context) => {
				return SdkServerHost.Page(context, "videos", Listed(null, context.Request.Query["query"]));
			});
			session.MapGet("/account/videos", (HttpContext context) => {
				string userId = SdkServerHost.CurrentUser(context).Id;
				lock (sVideos) return SdkServerHost.Page(context, "videos", sVideos.Where(v => v.UserId == userId).Select(v => v.ToJson()).ToList());
			});
			session.MapPost("/videos", (HttpContext context) => {
				if (!context.Request.HasFormContentType || context.Request.Form.Files["data"] == null) return Results.StatusCode(422);
				VideoRecord video = new VideoRecord { Id = Guid.NewGuid().ToString("N").Substring(0, 12), Title = SdkServerHost.Form(context, "title"), UserId = SdkServerHost.CurrentUser(context).Id, AppId = context.Request.Headers[Apps.ApplicationHeader].ToString() };
				lock (sVideos) sVideos.Add(video);
				return Results.Json(video.ToJson(), statusCode: 201);
			});
			session.MapDelete("/videos/{id}", (HttpContext context, string id) => {
				lock (sVideos) {
					VideoRecord video = sVideos.FirstOrDefault(v => v.Id == id);
					if (video == null) return Results.NotFound();
					if (video.UserId != SdkServerHost.CurrentUser(context).Id) return Results.StatusCode(403);
					sVideos.Remove(video);
					Utility.Deleted("video", id);
					return Results.Json(new Dictionary<string, object>());
				}
			});
			session.MapPut("/videos/{id}/like", (HttpContext context, string id) => Change(id, v => v.LikedBy.Add(SdkServerHost.CurrentUser(context).Id)));
			session.MapPut("/videos/{id}/unlike", (HttpContext context, string id) => Change(id, v => v.LikedBy.Remove(SdkServerHost.CurrentUser(context).Id)));
			session.MapPut("/videos/{id}/increment_playback_count", (string id) => Change(id, v => v.PlaybackCount++));
		}

		static IResult Change(string id, Action<VideoRecord> change)
		{
			lock (sVideos) {
				VideoRecord video = sVideos.FirstOrDefault(v => v.Id == id);
				if (video == null) return Results.NotFound();
				change(video);
				return Results.Json(video.ToJson());
			}
		}
	}
}
