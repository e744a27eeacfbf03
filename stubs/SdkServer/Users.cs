// The SDK server stand-in's users: sign-up, sessions, the logged-in user's account, stats and
// SNS links, and user lookups and search.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace SdkServer
{
	public class UserRecord
	{
		public string Id, Name, Description = "", Token;
		public uint LaunchCount, LaunchTime;
		public string AgreementState = "not_answered";
		public readonly List<Dictionary<string, object>> SnsAccounts = new List<Dictionary<string, object>>();

		// The token (the user's credential) is shown only to the user who signs up.
		public Dictionary<string, object> ToJson(bool withToken = false)
		{
			Dictionary<string, object> json = new Dictionary<string, object> {
				{ "id", Id }, { "name", Name }, { "description", Description },
				{ "launch_count", LaunchCount }, { "launch_time", LaunchTime },
			};
			if (withToken) json["token"] = Token;
			return json;
		}
	}

	static class Users
	{
		static readonly object sLock = new object();
		static readonly List<UserRecord> sUsers = new List<UserRecord> {
			new UserRecord { Id = "official", Name = "AppSteroid Official", Token = NewToken() },
		};
		static readonly Dictionary<string, (string userId, DateTime expiresAt)> sSessions = new Dictionary<string, (string, DateTime)>();

		static string NewToken() { return Guid.NewGuid().ToString("N"); }

		// the user of a live session, null for none
		public static UserRecord BySession(string token)
		{
			lock (sLock) {
				(string userId, DateTime expiresAt) session;
				if (string.IsNullOrEmpty(token) || !sSessions.TryGetValue(token, out session) || session.expiresAt < DateTime.UtcNow) return null;
				return sUsers.FirstOrDefault(u => u.Id == session.userId);
			}
		}

		// the user with the id, null for none
		public static UserRecord ById(string id)
		{
			lock (sLock) return sUsers.FirstOrDefault(u => u.Id == id);
		}

		public static void Map(RouteGroupBuilder open, RouteGroupBuilder session)
		{
			// sign-up: an empty name gets the app's generated one
			open.MapPost("/apps/{appId}/users", (HttpContext context) => {
				string name = SdkServerHost.Form(context, "name");
				if (string.IsNullOrEmpty(name)) {
					if (!Utility.EnableUserNameGeneration) return Results.StatusCode(422);
					name = Utility.DefaultUserName + Random.Shared.Next(1000, 10000);
				}
				UserRecord user = new UserRecord { Id = Guid.NewGuid().ToString("N").Substring(0, 12), Name = name, Description = SdkServerHost.Form(context, "description"), Token = NewToken() };
				lock (sLock) sUsers.Add(user);
				return Results.Json(user.ToJson(true), statusCode: 201);
			});

			// log-in: a session token for the user's id and token, lasting life_time seconds
			open.MapPost("/sessions", (HttpContext context) => {
				UserRecord user;
				lock (sLock) user = sUsers.FirstOrDefault(u => u.Id == SdkServerHost.Form(context, "user_id") && u.Token == SdkServerHost.Form(context, "token"));
				if (user == null) return Results.StatusCode(401);
				int lifeTime;
				if (!int.TryParse(SdkServerHost.Form(context, "life_time"), out lifeTime) || lifeTime <= 0) lifeTime = 86400;
				string token = NewToken();
				lock (sLock) sSessions[token] = (user.Id, DateTime.UtcNow.AddSeconds(lifeTime));
				return Results.Json(new Dictionary<string, object> {
					{ "access_token", token }, { "expires_in", lifeTime }, { "user", user.ToJson() },
					{ "user_agreement_status", new Dictionary<string, object> { { "state", user.AgreementState } } },
				}, statusCode: 201);
			});

			session.MapGet("/account", (HttpContext context) => Results.Json(SdkServerHost.CurrentUser(context).ToJson()));
			session.MapPatch("/account", (HttpContext context) => {
				UserRecord user = SdkServerHost.CurrentUser(context);
				if (string.IsNullOrEmpty(SdkServerHost.Form(context, "name"))) return Results.StatusCode(422);
				lock (sLock) {
					user.Name = SdkServerHost.Form(context, "name");
					user.Description = SdkServerHost.Form(context, "description");
				}
				return Results.Json(user.ToJson());
			});
			session.MapPut("/account/stats", (HttpContext context) => {
				UserRecord user = SdkServerHost.CurrentUser(context);
				uint count, time;
				if (!uint.TryParse(SdkServerHost.Form(context, "launch_count"), out count) || !uint.TryParse(SdkServerHost.Form(context, "launch_time"), out time)) return Results.StatusCode(422);
				lock (sLock) {
					user.LaunchCount = count;
					user.LaunchTime = time;
				}
				return Results.Json(user.ToJson());
			});

			session.MapGet("/account/sns_accounts", (HttpContext context) => {
				lock (sLock) return SdkServerHost.Page(context, "sns_accounts", SdkServerHost.CurrentUser(context).SnsAccounts.ToList());
			});
			session.MapPost("/account/sns_accounts", (HttpContext context) => {
				Dictionary<string, object> account = new Dictionary<string, object> {
					{ "id", NewToken().Substring(0, 12) }, { "uid", SdkServerHost.Form(context, "uid") }, { "provider", SdkServerHost.Form(context, "provider") },
				};
				lock (sLock) SdkServerHost.CurrentUser(context).SnsAccounts.Add(account);
				return Results.Json(account, statusCode: 201);
			});
			session.MapDelete("/account/sns_accounts/{id}", (HttpContext context, string id) => {
				int removed;
				lock (sLock) removed = SdkServerHost.CurrentUser(context).SnsAccounts.RemoveAll(a => (string)a["id"] == id);
				return removed > 0 ? Results.NoContent() : Results.NotFound();
			});

			// ?uid&provider: users linked to that SNS account; ?query: users whose name contains it
			session.MapGet("/users", (HttpContext context) => {
				string uid = context.Request.Query["uid"], provider = context.Request.Query["provider"], query = context.Request.Query["query"];
				lock (sLock) {
					IEnumerable<UserRecord> found = sUsers;
					if (!string.IsNullOrEmpty(uid)) found = found.Where(u => u.SnsAccounts.Any(a => (string)a["uid"] == uid && (string)a["provider"] == provider));
					if (!string.IsNullOrEmpty(query)) found = found.Where(u => u.Name.Contains(query, StringComparison.OrdinalIgnoreCase));
					return SdkServerHost.Page(context, "users", found.Select(u => (object)u.ToJson()).ToList());
				}
			});
			session.MapGet("/users/{id}", (string id) => {
				UserRecord user;
				lock (sLock) user = sUsers.FirstOrDefault(u => u.Id == id);
				return user != null ? Results.Json(user.ToJson()) : Results.NotFound();
			});
		}
	}
}
