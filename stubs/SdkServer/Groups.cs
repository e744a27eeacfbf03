// The SDK server stand-in's groups (the paths of the SDK's GroupService): groups and pairs (the
// one group of two users), members, subscribing, hiding, the messages (text, image, video,
// sticker, in-game) with each member's read mark, and the groups that have messages, latest
// first. Only a group's members reach it (403 for others); each member has their own subscribed,
// hidden and read state.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace SdkServer
{
	static class Groups
	{
		class MessageRecord
		{
			public string Id, GroupId, UserId, Type, Text = "", VideoId = "", StickerId = "";
			public long Seq;

			public object ToJson()
			{
				return new Dictionary<string, object> {
					{ "id", Id }, { "group_id", GroupId }, { "user_id", UserId }, { "type", Type }, { "text", Text }, { "video_id", VideoId }, { "sticker_id", StickerId },
				};
			}
		}

		class GroupRecord
		{
			public string Id, Name;
			public bool IsPair;
			public readonly List<string> MemberIds = new List<string>();
			public readonly HashSet<string> SubscribedBy = new HashSet<string>(), HiddenBy = new HashSet<string>();
			public readonly List<MessageRecord> Messages = new List<MessageRecord>();
			public readonly Dictionary<string, long> ReadSeq = new Dictionary<string, long>();

			public long LatestSeq { get { return Messages.Count > 0 ? Messages[Messages.Count - 1].Seq : 0; } }

			// as the user sees it: their own subscribed/hidden state and unread count (others' messages after their read mark)
			public object ToJson(string userId)
			{
				long read;
				ReadSeq.TryGetValue(userId, out read);
				return new Dictionary<string, object> {
					{ "id", Id }, { "name", Name }, { "is_pair", IsPair }, { "subscribed", SubscribedBy.Contains(userId) }, { "hidden", HiddenBy.Contains(userId) },
					{ "member_count", MemberIds.Count }, { "unread_count", Messages.Count(m => m.Seq > read && m.UserId != userId) },
					{ "latest_message", Messages.Count > 0 ? Messages[Messages.Count - 1].ToJson() : null },
				};
			}
		}

		static readonly object sLock = new object();
		static readonly List<GroupRecord> sGroups = new List<GroupRecord>();
		static long sSeq;

		static string NewId() { return Guid.NewGuid().ToString("N").Substring(0, 12); }

		static object MemberJson(string userId)
		{
			UserRecord user = Users.ById(userId);
			return new Dictionary<string, object> { { "user_id", userId }, { "name", user != null ? user.Name : "" } };
		}

		// the user's groups, leaving out the ones they hid
		static IEnumerable<GroupRecord> Visible(UserRecord user)
		{
			return sGroups.Where(g => g.MemberIds.Contains(user.Id) && !g.HiddenBy.Contains(user.Id));
		}

		// runs action on the group when the session user is a member
		static IResult WithGroup(HttpContext context, string id, Func<GroupRecord, UserRecord, IResult> action)
		{
			UserRecord user = SdkServerHost.CurrentUser(context);
			lock (sLock) {
				GroupRecord group = sGroups.FirstOrDefault(g => g.Id == id);
				if (group == null) return Results.NotFound();
				if (!group.MemberIds.Contains(user.Id)) return Results.StatusCode(403);
				return action(group, user);
			}
		}

		static IResult Change(HttpContext context, string id, Action<GroupRecord, UserRecord> change)
		{
			return WithGroup(context, id, (g, u) => { change(g, u); return Results.Json(g.ToJson(u.Id)); });
		}

		public static void Map(RouteGroupBuilder open, RouteGroupBuilder session)
		{
			session.MapPost("/groups", (HttpContext context) => {
				UserRecord user = SdkServerHost.CurrentUser(context);
				string[] userIds = SdkServerHost.Form(context, "user_ids").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
				if (userIds.Any(id => Users.ById(id) == null)) return Results.StatusCode(422);
				GroupRecord group = new GroupRecord { Id = NewId(), Name = SdkServerHost.Form(context, "name") };
				group.MemberIds.AddRange(new[] { user.Id }.Concat(userIds).Distinct());
				lock (sLock) sGroups.Add(group);
				return Results.Json(group.ToJson(user.Id), statusCode: 201);
			});
			session.MapPost("/pairs", (HttpContext context) => {
				UserRecord user = SdkServerHost.CurrentUser(context);
				string other = SdkServerHost.Form(context, "user_id");
				if (other == user.Id || Users.ById(other) == null) return Results.StatusCode(422);
				lock (sLock) {
					GroupRecord pair = sGroups.FirstOrDefault(g => g.IsPair && g.MemberIds.Contains(user.Id) && g.MemberIds.Contains(other));
					if (pair != null) return Results.Json(pair.ToJson(user.Id));
					pair = new GroupRecord { Id = NewId(), Name = "", IsPair = true };
					pair.MemberIds.Add(user.Id);
					pair.MemberIds.Add(other);
					sGroups.Add(pair);
					return Results.Json(pair.ToJson(user.Id), statusCode: 201);
				}
			});
			session.MapGet("/groups", (HttpContext context) => {
				UserRecord user = SdkServerHost.CurrentUser(context);
				lock (sLock) return SdkServerHost.Page(context, "groups", Visible(user).Select(g => g.ToJson(user.Id)).ToList());
			});
			// ?query: only groups whose name or a member's name contains it
			session.MapGet("/group_message_groups", (HttpContext context) => {
				UserRecord user = SdkServerHost.CurrentUser(context);
				string query = context.Request.Query["query"];
				lock (sLock) {
					IEnumerable<GroupRecord> found = Visible(user).Where(g => g.Messages.Count > 0);
					if (!string.IsNullOrEmpty(query)) {
						found = found.Where(g => g.Name.Contains(query, StringComparison.OrdinalIgnoreCase)
							|| g.MemberIds.Any(id => Users.ById(id)?.Name.Contains(query, StringComparison.OrdinalIgnoreCase) == true));
					}
					return SdkServerHost.Page(context, "groups", found.OrderByDescending(g => g.LatestSeq).Select(g => g.ToJson(user.Id)).ToList());
				}
			});
			session.MapGet("/groups/{id}", (HttpContext context, string id) => WithGroup(context, id, (g, u) => Results.Json(g.ToJson(u.Id))));
			session.MapPatch("/groups/{id}", (HttpContext context, string id) => Change(context, id, (g, u) => g.Name = SdkServerHost.Form(context, "name")));
			session.MapDelete("/groups/{id}", (HttpContext context, string id) => WithGroup(context, id, (g, u) => { sGroups.Remove(g); Utility.Deleted("group", id); return Results.NoContent(); }));
			session.MapPut("/groups/{id}/subscribe", (HttpContext context, string id) => Change(context, id, (g, u) => g.SubscribedBy.Add(u.Id)));
			session.MapPut("/groups/{id}/unsubscribe", (HttpContext context, string id) => Change(context, id, (g, u) => g.SubscribedBy.Remove(u.Id)));
			session.MapPut("/groups/{id}/hide", (HttpContext context, string id) => Change(context, id, (g, u) => g.HiddenBy.Add(u.Id)));
			session.MapPut("/groups/{id}/show", (HttpContext context, string id) => Change(context, id, (g, u) => g.HiddenBy.Remove(u.Id)));

			session.MapGet("/groups/{id}/members", (HttpContext context, string id) => WithGroup(context, id, (g, u) => SdkServerHost.Page(context, "members", g.MemberIds.Select(MemberJson).ToList())));
			// a pair keeps its two members
			session.MapPost("/groups/{id}/members", (HttpContext context, string id) => WithGroup(context, id, (g, u) => {
				string userId = SdkServerHost.Form(context, "user_id");
				if (g.IsPair || Users.ById(userId) == null) return Results.StatusCode(422);
				if (!g.MemberIds.Contains(userId)) g.MemberIds.Add(userId);
				return Results.Json(MemberJson(userId), statusCode: 201);
			}));
			session.MapDelete("/groups/{id}/members/{userId}", (HttpContext context, string id, string userId) => WithGroup(context, id, (g, u) => {
				if (g.IsPair) return Results.StatusCode(422);
				return g.MemberIds.Remove(userId) ? Results.NoContent() : Results.NotFound();
			}));

			// latest first
			session.MapGet("/groups/{id}/messages", (HttpContext context, string id) => WithGroup(context, id, (g, u) =>
				SdkServerHost.Page(context, "group_messages", Enumerable.Reverse(g.Messages).Select(m => m.ToJson()).ToList())));
			// form "type" and its content: text and in_game "text", video "video_id", sticker "sticker_id", image the file "image"
			session.MapPost("/groups/{id}/messages", (HttpContext context, string id) => WithGroup(context, id, (g, u) => {
				MessageRecord message = new MessageRecord { Id = NewId(), GroupId = g.Id, UserId = u.Id, Type = SdkServerHost.Form(context, "type") };
				bool valid;
				switch (message.Type) {
				case "text":
				case "in_game":
					message.Text = SdkServerHost.Form(context, "text");
					valid = message.Text.Length > 0;
					break;
				case "video":
					message.VideoId = SdkServerHost.Form(context, "video_id");
					valid = message.VideoId.Length > 0;
					break;
				case "sticker":
					message.StickerId = SdkServerHost.Form(context, "sticker_id");
					valid = Stickers.Exists(message.StickerId);
					break;
				case "image":
					IFormFile image = context.Request.Form.Files["image"];
					valid = image != null && image.Length > 0;
					break;
				default:
					valid = false;
					break;
				}
				if (!valid) return Results.StatusCode(422);
				message.Seq = ++sSeq;
				g.Messages.Add(message);
				return Results.Json(message.ToJson(), statusCode: 201);
			}));
			session.MapDelete("/groups/{id}/messages", (HttpContext context, string id) => WithGroup(context, id, (g, u) => { g.Messages.ForEach(m => Utility.Deleted("group_message", m.Id)); g.Messages.Clear(); return Results.NoContent(); }));
			// the message and those before it count as read by the session user
			session.MapPut("/groups/{id}/messages/{messageId}/read", (HttpContext context, string id, string messageId) => WithGroup(context, id, (g, u) => {
				MessageRecord message = g.Messages.FirstOrDefault(m => m.Id == messageId);
				if (message == null) return Results.NotFound();
				long read;
				g.ReadSeq.TryGetValue(u.Id, out read);
				g.ReadSeq[u.Id] = Math.Max(read, message.Seq);
				return Results.NoContent();
			}));
		}
	}
}
