using System;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid.Models
{
	/// <summary>
	/// The user's answer to the current user agreement: {"state": "not_answered" | "accepted" | "declined"}.
	/// Log-in returns it, and so do accept and decline.
	/// </summary>
	public class UserAgreementStatus
	{
		public enum AgreementState
		{
			NotAnswered,
			Accepted,
			Declined
		}

		public AgreementState State { get; protected set; }

		public static UserAgreementStatus FromJson(IDictionary<string, object> json)
		{
			switch (ModelJson.GetString(json, "state")) {
			case "accepted":
				return new UserAgreementStatus { State = AgreementState.Accepted };
			case "declined":
				return new UserAgreementStatus { State = AgreementState.Declined };
			default:
				return new UserAgreementStatus { State = AgreementState.NotAnswered };
			}
		}

		public static UserAgreementStatus ParseJson(string json, out Error error)
		{
			return ModelJson.Parse(json, FromJson, out error);
		}
	}
}
