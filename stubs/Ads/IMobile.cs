// Stand-in for the i-mobile SDK (IMobileSdkAdsUnityPlugin, IMobileNativeAdObject): shows nothing; its method-name callbacks (imobileSdkAds...) and native ad data are not delivered.
using System;
using UnityEngine;

public class IMobileSdkAdsUnityPlugin
{
	public enum AdType { BANNER }
	public enum AdAlignPosition { APP_LEFT, APP_CENTER, APP_RIGHT }
	public enum AdValignPosition { TOP, BOTTOM }

	static int sNextViewId;

	public static void register(string _publisherId, string _mediaId, string _spotId) { }
	public static void registerInline(string _publisherId, string _mediaId, string _spotId) { }
	public static void registerFullScreen(string _publisherId, string _mediaId, string _spotId) { }
	public static void addObserver(string _gameObjectName) { }
	public static void start(string _spotId) { }
	public static void show(string _spotId) { }

	// returns the id of the (never drawn) ad view
	public static int show(string _spotId, AdType _type, AdAlignPosition _align, AdValignPosition _valign, bool _sizeAdjust) { return ++sNextViewId; }

	public static void setVisibility(int _viewId, bool _visible) { }

	public static void getNativeAdData(string _spotId, Action<IMobileNativeAdObject[]> _callback, bool _imageOnly) { }
}

public class IMobileNativeAdObject
{
	public string AdTitle { get; private set; }
	public string AdDescription { get; private set; }
	public Texture2D AdImage { get; private set; }

	public void setClickListener(GameObject _target) { }
}
