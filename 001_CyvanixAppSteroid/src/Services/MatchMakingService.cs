using System;

namespace Cyvanix.AppSteroid.Services
{
	/// <summary>
	/// What is left of matchmaking (the feature was deleted, FASMatchMaking's calls only log so):
	/// the timeout that FASMatchMaking.GetMatchMakingTimeOutSeconds still reports. Its setter
	/// stores nothing, so it is always the default.
	/// </summary>
	public class MatchMakingService
	{
		public static readonly float DefaultTimeoutSeconds = 60f;

		public static float GetTimeoutSeconds()
		{
			return DefaultTimeoutSeconds;
		}
	}
}
