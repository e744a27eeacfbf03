using System;
using System.Collections.Generic;
using UnityEngine;
using Cyvanix.AppSteroid.Models;
using Cyvanix.AppSteroid.Services.Api;

namespace Cyvanix.AppSteroid.Services
{
	/// <summary>
	/// Groups (and pairs, the group of two users), their members and their messages. The first
	/// page of a group's messages and of the message group list is kept in the text cache, so the
	/// "FromCache" calls answer from the device without a request.
	/// </summary>
	public class GroupService
	{
		public static readonly uint DefaultPageNumber = 1;

		private static readonly string MessageGroupListCacheKey = "group_message_groups";
		private static readonly string MessageListCacheKey = "group_messages_";

		protected FASClient client;

		public GroupService(FASClient client)
		{
			this.client = client;
		}

		public void CreateGroup(Action<Group, Error> callback)
		{
			CreateGroup(string.Empty, new string[0], callback);
		}

		public void CreateGroup(string name, Action<Group, Error> callback)
		{
			CreateGroup(name, new string[0], callback);
		}

		public void CreateGroup(string[] userIds, Action<Group, Error> callback)
		{
			CreateGroup(string.Empty, userIds, callback);
		}

		// The logged-in user is a member of the new group besides userIds.
		public void CreateGroup(string name, string[] userIds, Action<Group, Error> callback)
		{
			WWWForm form = new WWWForm();
			form.AddField("name", name ?? string.Empty);
			form.AddField("user_ids", userIds != null ? string.Join(",", userIds) : string.Empty);
			ApiRequest.Send<Group>(client, true, ApiRequest.Url("/groups"), form, Group.ParseJson, callback);
		}

		// The pair of the logged-in user and userId; the server gives the existing pair if there is one.
		public void CreatePair(string userId, Action<Group, Error> callback)
		{
			if (string.IsNullOrEmpty(userId)) {
				callback(null, new Error(Error.ErrorCode.InvalidParameters));
				return;
			}
			WWWForm form = new WWWForm();
			form.AddField("user_id", userId);
			ApiRequest.Send<Group>(client, true, ApiRequest.Url("/pairs"), form, Group.ParseJson, callback);
		}

		public void GetGroupList(uint page, Action<IList<Group>, ListMeta, Error> callback)
		{
			ApiRequest.SendList<Group>(client, true, ApiRequest.Url("/groups" + PageQuery(page)), null, Group.ParseJsonGroupList, callback);
		}

		// The groups that have messages, the latest first, each with its latest message.
		public void GetGroupMessageGroupList(uint page, string query, Action<IList<Group>, ListMeta, Error> callback)
		{
			string url = ApiRequest.Url("/group_message_groups" + ApiRequest.Query("page", page == DefaultPageNumber ? null : (object)page, "query", query));
			ApiRequest.Send(client, true, url, null, (string text, Error error) => {
				if (error == null && page == DefaultPageNumber && string.IsNullOrEmpty(query)) {
					TextCache.Save(CacheKey(MessageGroupListCacheKey), text);
				}
				ParseList<Group>(text, error, Group.ParseJsonGroupList, callback);
			});
		}

		public void GetGroupMessageGroupListFromCache(Action<IList<Group>, ListMeta, Error> callback)
		{
			FromCache<Group>(CacheKey(MessageGroupListCacheKey), Group.ParseJsonGroupList, callback);
		}

		public void GetGroup(string groupId, Action<Group, Error> callback)
		{
			if (Invalid(groupId)) {
				callback(null, new Error(Error.ErrorCode.InvalidParameters));
				return;
			}
			ApiRequest.Send<Group>(client, true, GroupUrl(groupId, string.Empty), null, Group.ParseJson, callback);
		}

		public void EditGroup(string groupId, string name, Action<Group, Error> callback)
		{
			if (Invalid(groupId)) {
				callback(null, new Error(Error.ErrorCode.InvalidParameters));
				return;
			}
			WWWForm form = ApiRequest.MethodForm("patch");
			form.AddField("name", name ?? string.Empty);
			ApiRequest.Send<Group>(client, true, GroupUrl(groupId, string.Empty), form, Group.ParseJson, callback);
		}

		public void DeleteGroup(string groupId, Action<Error> callback)
		{
			if (Invalid(groupId)) {
				callback(new Error(Error.ErrorCode.InvalidParameters));
				return;
			}
			ApiRequest.Send(client, true, GroupUrl(groupId, string.Empty), ApiRequest.MethodForm("delete"), callback);
		}

		// Subscribed groups send the user a push notification for each new message.
		public void Subscribe(string groupId, Action<Group, Error> callback)
		{
			if (Invalid(groupId)) {
				callback(null, new Error(Error.ErrorCode.InvalidParameters));
				return;
			}
			ApiRequest.Send<Group>(client, true, GroupUrl(groupId, "/subscribe"), ApiRequest.MethodForm("put"), Group.ParseJson, callback);
		}

		public void Unsubscribe(string groupId, Action<Group, Error> callback)
		{
			if (Invalid(groupId)) {
				callback(null, new Error(Error.ErrorCode.InvalidParameters));
				return;
			}
			ApiRequest.Send<Group>(client, true, GroupUrl(groupId, "/unsubscribe"), ApiRequest.MethodForm("put"), Group.ParseJson, callback);
		}

		public void GetGroupMemberList(string groupId, uint page, Action<IList<Member>, ListMeta, Error> callback)
		{
			if (Invalid(groupId)) {
				callback(new List<Member>(), null, new Error(Error.ErrorCode.InvalidParameters));
				return;
			}
			ApiRequest.SendList<Member>(client, true, GroupUrl(groupId, "/members" + PageQuery(page)), null, Member.ParseJsonMemberList, callback);
		}

		public void AddMember(string groupId, string userId, Action<Member, Error> callback)
		{
			if (Invalid(groupId, userId)) {
				callback(null, new Error(Error.ErrorCode.InvalidParameters));
				return;
			}
			WWWForm form = new WWWForm();
			form.AddField("user_id", userId);
			ApiRequest.Send<Member>(client, true, GroupUrl(groupId, "/members"), form, Member.ParseJson, callback);
		}

		public void DeleteMember(string groupId, string userId, Action<Error> callback)
		{
			if (Invalid(groupId, userId)) {
				callback(new Error(Error.ErrorCode.InvalidParameters));
				return;
			}
			ApiRequest.Send(client, true, GroupUrl(groupId, "/members/" + WWW.EscapeURL(userId ?? string.Empty)), ApiRequest.MethodForm("delete"), callback);
		}

		public void SendGroupMessage(string groupId, string text, Action<GroupMessage, Error> callback)
		{
			SendMessage(groupId, "text", "text", text, callback);
		}

		public void SendGroupMessage(string groupId, Texture2D image, Action<GroupMessage, Error> callback)
		{
			if (image == null || Invalid(groupId)) {
				callback(null, new Error(Error.ErrorCode.InvalidParameters));
				return;
			}
			WWWForm form = new WWWForm();
			form.AddField("type", "image");
			form.AddBinaryData("image", image.EncodeToPNG(), "image.png", "image/png");
			ApiRequest.Send<GroupMessage>(client, true, GroupUrl(groupId, "/messages"), form, GroupMessage.ParseJson, callback);
		}

		public void SendGroupMessageVideo(string groupId, string videoId, Action<GroupMessage, Error> callback)
		{
			SendMessage(groupId, "video", "video_id", videoId, callback);
		}

		public void SendGroupMessageSticker(string groupId, string stickerId, Action<GroupMessage, Error> callback)
		{
			SendMessage(groupId, "sticker", "sticker_id", stickerId, callback);
		}

		// A message that the game itself sends in the group (e.g. a result), shown apart from the chat text.
		public void SendGroupMessageInGames(string groupId, string text, Action<GroupMessage, Error> callback)
		{
			SendMessage(groupId, "in_game", "text", text, callback);
		}

		// The latest messages first. The first page is cached for GetGroupMessageListFromCache.
		public void GetGroupMessageList(string groupId, uint page, Action<IList<GroupMessage>, ListMeta, Error> callback)
		{
			if (Invalid(groupId)) {
				callback(new List<GroupMessage>(), null, new Error(Error.ErrorCode.InvalidParameters));
				return;
			}
			ApiRequest.Send(client, true, GroupUrl(groupId, "/messages" + PageQuery(page)), null, (string text, Error error) => {
				if (error == null && page == DefaultPageNumber) {
					TextCache.Save(CacheKey(MessageListCacheKey + groupId), text);
				}
				ParseList<GroupMessage>(text, error, GroupMessage.ParseJsonGroupMessageList, callback);
			});
		}

		public void GetGroupMessageListFromCache(string groupId, Action<IList<GroupMessage>, ListMeta, Error> callback)
		{
			FromCache<GroupMessage>(CacheKey(MessageListCacheKey + groupId), GroupMessage.ParseJsonGroupMessageList, callback);
		}

		// Deletes all the group's messages, and their cached copy.
		public void DeleteMessges(string groupId, Action<Error> callback)
		{
			if (Invalid(groupId)) {
				callback(new Error(Error.ErrorCode.InvalidParameters));
				return;
			}
			ApiRequest.Send(client, true, GroupUrl(groupId, "/messages"), ApiRequest.MethodForm("delete"), (Error error) => {
				if (error == null) {
					TextCache.Save(CacheKey(MessageListCacheKey + groupId), Json.Serialize(new Dictionary<string, object> { { "group_messages", new List<object>() } }));
				}
				callback(error);
			});
		}

		// The message and the ones before it count as read by the logged-in user.
		public void MarkAsReadGroupMessage(string groupId, string groupMessageId, Action<Error> callback)
		{
			if (Invalid(groupId, groupMessageId)) {
				callback(new Error(Error.ErrorCode.InvalidParameters));
				return;
			}
			ApiRequest.Send(client, true, GroupUrl(groupId, "/messages/" + WWW.EscapeURL(groupMessageId ?? string.Empty) + "/read"), ApiRequest.MethodForm("put"), callback);
		}

		// A hidden group is left out of the logged-in user's group lists until it is shown again.
		public void HideGroup(string groupId, Action<Group, Error> callback)
		{
			if (Invalid(groupId)) {
				callback(null, new Error(Error.ErrorCode.InvalidParameters));
				return;
			}
			ApiRequest.Send<Group>(client, true, GroupUrl(groupId, "/hide"), ApiRequest.MethodForm("put"), Group.ParseJson, callback);
		}

		public void ShowGroup(string groupId, Action<Group, Error> callback)
		{
			if (Invalid(groupId)) {
				callback(null, new Error(Error.ErrorCode.InvalidParameters));
				return;
			}
			ApiRequest.Send<Group>(client, true, GroupUrl(groupId, "/show"), ApiRequest.MethodForm("put"), Group.ParseJson, callback);
		}

		private void SendMessage(string groupId, string type, string field, string value, Action<GroupMessage, Error> callback)
		{
			if (Invalid(groupId, value)) {
				callback(null, new Error(Error.ErrorCode.InvalidParameters));
				return;
			}
			WWWForm form = new WWWForm();
			form.AddField("type", type);
			form.AddField(field, value);
			ApiRequest.Send<GroupMessage>(client, true, GroupUrl(groupId, "/messages"), form, GroupMessage.ParseJson, callback);
		}

		// an id that the call needs is missing
		private static bool Invalid(params string[] ids)
		{
			foreach (string id in ids) {
				if (string.IsNullOrEmpty(id)) {
					return true;
				}
			}
			return false;
		}

		// Cached lists are the logged-in user's (their unread counts and hidden groups), so each
		// user of the device has their own.
		private string CacheKey(string key)
		{
			return key + "_" + (client.User != null ? client.User.Id : string.Empty);
		}

		private static string GroupUrl(string groupId, string path)
		{
			return ApiRequest.Url("/groups/" + WWW.EscapeURL(groupId ?? string.Empty) + path);
		}

		// Page 1 is the server default and is left out of the URL.
		private static string PageQuery(uint page)
		{
			return page == DefaultPageNumber ? string.Empty : ApiRequest.Query("page", page);
		}

		private static void ParseList<T>(string text, Error error, ListParser<T> parse, Action<IList<T>, ListMeta, Error> callback)
		{
			IList<T> list = new List<T>();
			ListMeta meta = null;
			if (error == null) {
				parse(text, out list, out meta, out error);
			}
			callback(list, meta, error);
		}

		// Nothing cached yet gives an empty list and no error.
		private static void FromCache<T>(string key, ListParser<T> parse, Action<IList<T>, ListMeta, Error> callback)
		{
			string text = TextCache.Load(key);
			if (text == null) {
				callback(new List<T>(), null, null);
				return;
			}
			ParseList<T>(text, null, parse, callback);
		}
	}
}
