// Stand-in for the Tapjoy SDK (TapjoyUnity: Tapjoy, TJPlacement, TJActionRequest): never connects, placements have no content, no currency. Only tests call SetVideoAvailableForTest and EarnCurrencyForTest.
using System;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		internal static bool sVideoAvailable;

		public static event Action OnConnectSuccess;
		public static event Action OnConnectFailure;
		public static event Action<string, int> OnAwardCurrencyResponse;
		public static event Action<string> OnAwardCurrencyResponseFailure;
		public static event Action<string, int> OnSpendCurrencyResponse;
		public static event Action<string> OnSpendCurrencyResponseFailure;
		public static event Action<string, int> OnGetCurrencyBalanceResponse;
		public static event Action<string> OnGetCurrencyBalanceResponseFailure;
		public static event Action<string, int> OnEarnedCurrency;
		public static event Action OnVideoStart;
		public static event Action<string> OnVideoError;
		public static event Action OnVideoComplete;

		// there is no network here: no connection is made and no event follows
		public static void Connect() { }

		// test only: connects, and placements then have content once per request; the video plays to its end
		public static void SetVideoAvailableForTest(bool _available)
		{
			sVideoAvailable = _available;
			if (_available && OnConnectSuccess != null)
				OnConnectSuccess();
		}

		// test only: the user earned currency (as after an offer wall), reported at once
		public static void EarnCurrencyForTest(string _currencyName, int _amount)
		{
			if (OnEarnedCurrency != null)
				OnEarnedCurrency(_currencyName, _amount);
		}

		internal static void PlayVideo()
		{
			if (OnVideoStart != null) OnVideoStart();
			if (OnVideoComplete != null) OnVideoComplete();
		}
	}

	public class TJPlacement
	{
		public static event Action<TJPlacement> OnRequestSuccess;
		public static event Action<TJPlacement, string> OnRequestFailure;
		public static event Action<TJPlacement> OnContentReady;
		public static event Action<TJPlacement> OnContentShow;
		public static event Action<TJPlacement> OnContentDismiss;
		public static event Action<TJPlacement, TJActionRequest, string> OnPurchaseRequest;
		public static event Action<TJPlacement, TJActionRequest, string, int> OnRewardRequest;

		// the placement set up as Tapjoy's video (Direct Play); any other, such as the offer wall, shows no video
		const string VIDEO_PLACEMENT = "DirectPlay";

		readonly string mName;
		bool mContentAvailable;

		TJPlacement(string _name) { mName = _name; }

		public static TJPlacement CreatePlacement(string _name) { return new TJPlacement(_name); }

		public string GetName() { return mName; }

		public bool IsContentAvailable() { return mContentAvailable; }

		// answers at once: no content (failure event), unless a test made a video available
		public void RequestContent()
		{
			mContentAvailable = Tapjoy.sVideoAvailable;
			if (!mContentAvailable)
			{
				if (OnRequestFailure != null) OnRequestFailure(this, "No content available");
				return;
			}
			if (OnRequestSuccess != null) OnRequestSuccess(this);
			if (OnContentReady != null) OnContentReady(this);
		}

		public void ShowContent()
		{
			if (!mContentAvailable)
				return;
			mContentAvailable = false;
			if (OnContentShow != null) OnContentShow(this);
			if (mName == VIDEO_PLACEMENT)
				Tapjoy.PlayVideo();
			if (OnContentDismiss != null) OnContentDismiss(this);
		}
	}

	public class TJActionRequest
	{
		public void Completed() { }
	}
}
