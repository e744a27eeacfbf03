/*
 * Reads play stats for a given set of users, sent as one comma-joined user_ids query, or for the
 * logged-in account. Both parse the reply with Stat.ParseJsonStatList and pass the list, paging
 * meta and error on unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Cyvanix.AppSteroid.Models;
using Cyvanix.AppSteroid.Services.Api;

namespace Cyvanix.AppSteroid.Services
{
	/// <summary>
	/// The play stats (launch count and time) that the users' devices reported with SendStats.
	/// </summary>
	public class PlayStatsService
	{
		protected FASClient client;

		public PlayStatsService(FASClient client)
		{
			this.client = client;
		}

		public void GetStatList(string[] userIds, Action<IList<Stat>, ListMeta, Error> callback)
		{
			// A null or empty id list never reaches the server. The callback gets an empty list,
			// null meta and InvalidParameters at once.
			if (userIds == null || userIds.Length == 0) {
				callback(new List<Stat>(), null, new Error(Error.ErrorCode.InvalidParameters));
				return;
			}
			ApiRequest.SendList<Stat>(client, true, ApiRequest.Url("/stats" + ApiRequest.Query("user_ids", string.Join(",", userIds))), null, Stat.ParseJsonStatList, callback);
		}

		public void GetAccountStat(Action<IList<Stat>, ListMeta, Error> callback)
		{
			ApiRequest.SendList<Stat>(client, true, ApiRequest.Url("/account/stats"), null, Stat.ParseJsonStatList, callback);
		}
	}
}
