using System;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid.Models
{
	/// <summary>
	/// A chat group of users; a pair is the group of two users that CreatePair makes. The group
	/// lists give each group's latest message and the logged-in user's unread count.
	/// </summary>
	public class Group
	{
		public string Id { get; protected set; }
		public string Name { get; protected set; }
		public bool IsPair { get; protected set; }
		public bool Subscribed { get; protected set; }
		public bool Hidden { get; protected set; }
		public uint MemberCount { get; protected set; }
		public uint UnreadCount { get; protected set; }
		public GroupMessage LatestMessage { get; protected set; }

		public static Group FromJson(IDictionary<string, object> json)
		{
			IDictionary<string, object> latest = json.ContainsKey("latest_message") ? json["latest_message"] as IDictionary<string, object> : null;
			return new Group {
				Id = ModelJson.GetString(json, "id"),
				Name = ModelJson.GetString(json, "name"),
				IsPair = ModelJson.GetBool(json, "is_pair"),
				Subscribed = ModelJson.GetBool(json, "subscribed"),
				Hidden = ModelJson.GetBool(json, "hidden"),
				MemberCount = ModelJson.GetUInt(json, "member_count"),
				UnreadCount = ModelJson.GetUInt(json, "unread_count"),
				LatestMessage = latest != null ? GroupMessage.FromJson(latest) : null,
			};
		}

		public static Group ParseJson(string json, out Error error)
		{
			return ModelJson.Parse(json, FromJson, out error);
		}

		public static void ParseJsonGroupList(string json, out IList<Group> groups, out ListMeta meta, out Error error)
		{
			ModelJson.ParseList(json, "groups", FromJson, out groups, out meta, out error);
		}
	}
}
