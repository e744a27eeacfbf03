// Stand-in for the UnityEngine.SocialPlatforms namespace: Scene_EditModeSelect.cs imports it and uses nothing from it; one of its enums keeps the namespace in being.
namespace UnityEngine.SocialPlatforms
{
	public enum UserState { Online, OnlineAndAway, OnlineAndBusy, Offline, Playing }
}
