// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad is ready and a show fails. Only tests call SetShowResultForTest.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static ShowResult? sTestResult;

		// test only: an ad is ready and a show ends with this result (null: back to no ad)
		public static void SetShowResultForTest(ShowResult? _result) { sTestResult = _result; }

		public static bool IsReady(string _placementId) { return sTestResult.HasValue; }

		public static void Show(string _placementId, ShowOptions _options)
		{
			if (_options != null && _options.resultCallback != null)
				_options.resultCallback(sTestResult ?? ShowResult.Failed);
		}
	}
}
