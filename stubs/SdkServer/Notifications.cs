// The SDK server stand-in's push notification registries (the paths of the SDK's
// NotificationService): the logged-in user registers a device (platform and model) and removes
// that registration again. RegistriesOf reads a user's registrations for the operator.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace SdkServer
{
	public static class Notifications
	{
		static readonly List<Dictionary<string, object>> sRegistries = new List<Dictionary<string, object>>();

		// the ids of a user's registrations
		public static List<string> RegistriesOf(string userId)
		{
			lock (sRegistries) return sRegistries.Where(r => (string)r["user_id"] == userId).Select(r => (string)r["id"]).ToList();
		}

		public static void Map(RouteGroupBuilder open, RouteGroupBuilder session)
		{
			session.MapPost("/account/notification_registries", (HttpContext context) => {
				string platform = SdkServerHost.Form(context, "platform");
				if (platform != "ios" && platform != "android") return Results.StatusCode(422);
				Dictionary<string, object> registry = new Dictionary<string, object> {
					{ "id", Guid.NewGuid().ToString("N").Substring(0, 12) }, { "platform", platform },
					{ "device_model", SdkServerHost.Form(context, "device_model") }, { "user_id", SdkServerHost.CurrentUser(context).Id },
				};
				lock (sRegistries) sRegistries.Add(registry);
				return Results.Json(registry, statusCode: 201);
			});
			session.MapDelete("/account/notification_registries/{id}", (HttpContext context, string id) => {
				int removed;
				lock (sRegistries) removed = sRegistries.RemoveAll(r => (string)r["id"] == id && (string)r["user_id"] == SdkServerHost.CurrentUser(context).Id);
				return removed > 0 ? Results.NoContent() : Results.NotFound();
			});
		}
	}
}
