// The SDK server stand-in's app-wide resources: the app preference, the skin, the user
// agreement, deleted resources and page views (the developer's apps are in Apps.cs).
using System;
using System.Collections.Generic;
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

		public static void Map(RouteGroupBuilder open, RouteGroupBuilder session)
		{
			open.MapGet("/apps/{appId}/preference", () => Results.Json(new Dictionary<string, object> {
				{ "default_user_name", DefaultUserName }, { "enable_user_name_generation", EnableUserNameGeneration },
			}));

			session.MapGet("/skin", () => Results.Json(new Dictionary<string, object> { { "primary_color", "#2d8cf0" }, { "text_color", "#333333" } }));

			session.MapGet("/user_agreement", () => Results.Json(new Dictionary<string, object> { { "text", "Terms of use of the AppSteroid community." } }));
			session.MapPut("/user_agreement/accept", (HttpContext context) => Answer(context, "accepted"));
			session.MapPut("/user_agreement/decline", (HttpContext context) => Answer(context, "declined"));

			session.MapGet("/deleted_resources", (HttpContext context) => SdkServerHost.Page(context, "deleted_resources", new object[0]));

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
