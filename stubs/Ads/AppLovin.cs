// Stand-in for the AppLovin SDK: never has an ad; its method-name callbacks (onAppLovinEventReceived) are not delivered.
public class AppLovin
{
	public static void InitializeSdk() { }
	public static void SetUnityAdListener(string _gameObjectName) { }
	public static void LoadRewardedInterstitial() { }
	public static bool IsIncentInterstitialReady() { return false; }
	public static bool IsPreloadedInterstitialVideo() { return false; }
	public static void ShowRewardedInterstitial() { }
}
