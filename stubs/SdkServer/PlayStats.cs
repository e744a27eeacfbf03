// The SDK server stand-in's play stats (the paths of the SDK's PlayStatsService): the launch
// count and time that users' devices reported (PUT /account/stats in Users.cs), for a list of
// user ids (unknown ids are left out) or for the logged-in user.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace SdkServer
{
	static class PlayStats
	{
		static object StatJson(UserRecord user)
		{
			return new Dictionary<string, object> { { "user_id", user.Id }, { "launch_count", user.LaunchCount }, { "launch_time", user.LaunchTime } };
		}

		public static void Map(RouteGroupBuilder open, RouteGroupBuilder session)
		{
			session.MapGet("/stats", (HttpContext context) => {
				string[] ids = context.Request.Query["user_ids"].ToString().Split(',', StringSplitOptions.RemoveEmptyEntries);
				if (ids.Length == 0) return Results.StatusCode(422);
				return SdkServerHost.Page(context, "stats", ids.Select(Users.ById).Where(u => u != null).Select(StatJson).ToList());
			});
			session.MapGet("/account/stats", (HttpContext context) => SdkServerHost.Page(context, "stats", new[] { StatJson(SdkServerHost.CurrentUser(context)) }));
		}
	}
}
