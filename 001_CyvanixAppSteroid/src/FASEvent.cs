using System;
using Cyvanix.AppSteroid.Models;

namespace Cyvanix.AppSteroid
{
	/// <summary>
	/// The SDK's events. Push notifications raise the message and friendship events;
	/// ValidateUserAgreement raises OnUserAgreementRequired after a log-in whose user has not
	/// accepted the current user agreement.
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
	}
}
