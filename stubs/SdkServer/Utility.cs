// The SDK server stand-in's app-wide resources: the app preference, the skin, the user
// agreement, deleted resources and page views (the developer's apps are in Apps.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace SdkServer
{
	static class Utility
	{
		public const string DefaultUserName = "Player";
		public const bool EnableUserNameGeneration = true;

		static readonly List<Dictionary<string, object>> sPageViews = new List<Dictionary<string, object>>();
		static readonly List<(string type, string id, DateTime at)> sDeleted = new List<(string, string, DateTime)>();

		// records a resource that the stand-in deleted ("video", "group", "group_message")
		internal static void Deleted(string resourceType, string id)
		{
			lock (sDeleted) sDeleted.Add((resourceType, id, DateTime.UtcNow));
		}

		public static void Map(RouteGroupBuilder open, RouteGroupBuilder session)
		{
			open.MapGet("/apps/{appId}/preference", () => Results.Json(new Dictionary<string, object> {
				{ "default_user_name", DefaultUserName }, { "enable_user_name_generation", EnableUserNameGeneration },
			}));

			session.MapGet("/skin", () => Results.Json(new Dictionary<string, object> { { "primary_color", "#2d8cf0" }, { "text_color", "#333333" } }));

			session.MapGet("/user_agreement", () => Results.Json(new Dictionary<string, object> { { "text", "Terms of use of the AppSteroid community." } }));
			session.MapPut("/user_agreement/accept", (HttpContext context) => Answer(context, "accepted"));
			session.MapPut("/user_agreement/decline", (HttpContext context) => Answer(context, "declined"));

			// ?resource_type (all types for none) deleted ?since (a round-trip date; ever for none)
			session.MapGet("/deleted_resources", (HttpContext context) => {
				string type = context.Request.Query["resource_type"];
				DateTime since;
				if (!DateTime.TryParse(context.Request.Query["since"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out since)) since = DateTime.MinValue;
				lock (sDeleted) return SdkServerHost.Page(context, "deleted_resources", sDeleted.Where(d => (string.IsNullOrEmpty(type) || d.type == type) && d.at >= since)
					.Select(d => (object)new Dictionary<string, object> { { "id", d.id }, { "resource_type", d.type }, { "deleted_at", d.at.ToString("o") } }).ToList());
			});

			session.MapPost("/page_views", (HttpContext context) => {
				if (string.IsNullOrEmpty(SdkServerHost.Form(context, "path"))) return Results.StatusCode(422);
				lock (sPageViews) sPageViews.Add(new Dictionary<string, object> { { "path", SdkServerHost.Form(context, "path") }, { "object_id", SdkServerHost.Form(context, "object_id") } });
				return Results.StatusCode(201);
			});
		}

		static IResult Answer(HttpContext context, string state)
		{
			SdkServerHost.CurrentUser(context).AgreementState = state;
			return Results.Json(new Dictionary<string, object> { { "state", state } });
		}
	}
}
