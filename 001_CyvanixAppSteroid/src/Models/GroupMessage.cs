using System;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid.Models
{
	/// <summary>
	/// A message in a group. Type is "text", "image", "video", "sticker" or "in_game"; the id of
	/// the video or sticker it carries is in VideoId or StickerId.
	/// </summary>
	public class GroupMessage
	{
		public string Id { get; protected set; }
		public string GroupId { get; protected set; }
		public string UserId { get; protected set; }
		public string Type { get; protected set; }
		public string Text { get; protected set; }
		public string VideoId { get; protected set; }
		public string StickerId { get; protected set; }

		public static GroupMessage FromJson(IDictionary<string, object> json)
		{
			return new GroupMessage {
				Id = ModelJson.GetString(json, "id"),
				GroupId = ModelJson.GetString(json, "group_id"),
				UserId = ModelJson.GetString(json, "user_id"),
				Type = ModelJson.GetString(json, "type"),
				Text = ModelJson.GetString(json, "text"),
				VideoId = ModelJson.GetString(json, "video_id"),
				StickerId = ModelJson.GetString(json, "sticker_id"),
			};
		}

		public static GroupMessage ParseJson(string json, out Error error)
		{
			return ModelJson.Parse(json, FromJson, out error);
		}

		public static void ParseJsonGroupMessageList(string json, out IList<GroupMessage> messages, out ListMeta meta, out Error error)
		{
			ModelJson.ParseList(json, "group_messages", FromJson, out messages, out meta, out error);
		}
	}
}
