using System;
using System.Collections.Generic;
using Cyvanix.AppSteroid.Models;

namespace Cyvanix.AppSteroid
{
	/// <summary>
	/// The SDK's events. Push notifications raise the message and friendship events through
	/// ReceiveRemoteNotification; ValidateUserAgreement raises OnUserAgreementRequired after a
	/// log-in whose user has not accepted the current user agreement.
	/// </summary>
	public static class FASEvent
	{
		public static event Action<DirectMessage> OnTapDirectMessageCreated;
		public static event Action<DirectMessage> OnDirectMessageCreated;
		public static event Action<GroupMessage> OnGroupMessageCreated;
		public static event Action<User> OnFriendshipRequestCreated;
		public static event Action<UserAgreementStatus> OnUserAgreementRequired;

		// A null status (log-in failed, or the session was still valid) raises nothing.
		public static void ValidateUserAgreement(UserAgreementStatus status)
		{
			if (status == null || status.State == UserAgreementStatus.AgreementState.Accepted) {
				return;
			}
			if (OnUserAgreementRequired != null) {
				OnUserAgreementRequired(status);
			}
		}

		/// <summary>
		/// The device's push bridge hands each notification's payload here, on the main thread;
		/// tapped is true when the user opened the app from it. The payload is
		/// {"type": "group_message", "group_message": {...}}, {"type": "direct_message",
		/// "direct_message": {...}} or {"type": "friendship_request", "user": {...}}, each object
		/// as the server gives it. Anything else raises nothing.
		/// </summary>
		public static void ReceiveRemoteNotification(string payload, bool tapped)
		{
			IDictionary<string, object> json = Json.Deserialize(payload) as IDictionary<string, object>;
			if (json == null) {
				return;
			}
			string type = ModelJson.GetString(json, "type");
			IDictionary<string, object> data = json.ContainsKey(type) ? json[type] as IDictionary<string, object> : null;
			if (type == "group_message" && data != null) {
				if (OnGroupMessageCreated != null) {
					OnGroupMessageCreated(GroupMessage.FromJson(data));
				}
			} else if (type == "direct_message" && data != null) {
				Action<DirectMessage> handler = tapped ? OnTapDirectMessageCreated : OnDirectMessageCreated;
				if (handler != null) {
					handler(DirectMessage.FromJson(data));
				}
			} else if (type == "friendship_request" && json.ContainsKey("user") && json["user"] is IDictionary<string, object>) {
				if (OnFriendshipRequestCreated != null) {
					OnFriendshipRequestCreated(User.FromJson((IDictionary<string, object>)json["user"]));
				}
			}
		}
	}
}
