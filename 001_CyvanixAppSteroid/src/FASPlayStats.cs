/*
 * Forwards play-stat queries, either for a given set of user ids or through GetAccountStat with no
 * ids, to the play-stats service on the shared FAS client, passing each callback through
 * unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cyvanix.AppSteroid.Models;
using UnityEngine;

namespace Cyvanix.AppSteroid
{
	public class FASPlayStats : MonoBehaviour
	{
		public static void GetStatList (string[] userIds, Action<IList<Stat>, ListMeta, Error> callback)
		{
			FAS.Instance.Client.PlayStatsService.GetStatList (userIds, callback);
		}

		public static void GetAccountStat (Action<IList<Stat>, ListMeta, Error> callback)
		{
			FAS.Instance.Client.PlayStatsService.GetAccountStat (callback);
		}
	}
}
