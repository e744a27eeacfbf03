/*
 * Maps the server's JSON for linked SNS accounts onto SnsAccount, either one object or a page
 * under "sns_accounts", through ModelJson.
 */
using System;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid.Models
{
	/// <summary>
	/// An SNS account (provider and its uid) linked to the logged-in user.
	/// </summary>
	public class SnsAccount
	{
		public string Id { get; protected set; }
		public string Uid { get; protected set; }
		public string Provider { get; protected set; }

		public static SnsAccount FromJson(IDictionary<string, object> json)
		{
			// Each field missing from the JSON is left as an empty string.
			return new SnsAccount { Id = ModelJson.GetString(json, "id"), Uid = ModelJson.GetString(json, "uid"), Provider = ModelJson.GetString(json, "provider") };
		}

		public static SnsAccount ParseJson(string json, out Error error)
		{
			return ModelJson.Parse(json, FromJson, out error);
		}

		public static void ParseJsonSnsAccountList(string json, out IList<SnsAccount> accounts, out ListMeta meta, out Error error)
		{
			// On text of the wrong shape, accounts is an empty list, meta is null and error is
			// InvalidJson.
			ModelJson.ParseList(json, "sns_accounts", FromJson, out accounts, out meta, out error);
		}
	}
}
