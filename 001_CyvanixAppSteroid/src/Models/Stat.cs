using System;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid.Models
{
	/// <summary>
	/// A user's play stats: the launch count and time (seconds) that SendStats reported.
	/// </summary>
	public class Stat
	{
		public string UserId { get; protected set; }
		public uint LaunchCount { get; protected set; }
		public uint LaunchTime { get; protected set; }

		public static Stat FromJson(IDictionary<string, object> json)
		{
			return new Stat { UserId = ModelJson.GetString(json, "user_id"), LaunchCount = ModelJson.GetUInt(json, "launch_count"), LaunchTime = ModelJson.GetUInt(json, "launch_time") };
		}

		public static void ParseJsonStatList(string json, out IList<Stat> stats, out ListMeta meta, out Error error)
		{
			ModelJson.ParseList(json, "stats", FromJson, out stats, out meta, out error);
		}
	}
}
