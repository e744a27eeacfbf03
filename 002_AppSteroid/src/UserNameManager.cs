/*
 * Shows the player's and rival's names and titles from the network singleton's data at start.
 * GetAchieveText joins two achievement entries with a link word, falling back to a default chosen
 * from the win count when an index is out of range or both are zero.
 */
using UnityEngine;

public class UserNameManager : MonoBehaviour {

    [SerializeField][Header("称号")]
    private TextMesh[] achieve;

	[Header("ユーザー名")][SerializeField]
	private TextMesh[] userName;

	// Use this for initialization
	void Start () {
		// Element 0 shows the player's own data and element 1 shows the rival's.
		userName[0].text = SingletonCustom<NiftyNetwork>.Instance.myData.userName;
		userName[1].text = SingletonCustom<NiftyNetwork>.Instance.rivalData.userName;

		achieve[0].text = GetAchieveText(SingletonCustom<NiftyNetwork>.Instance.myData.achieve1,SingletonCustom<NiftyNetwork>.Instance.myData.achieve2, SingletonCustom<NiftyNetwork>.Instance.myData.achieveLink , SingletonCustom<NiftyNetwork>.Instance.myData.battleWin);
		achieve[1].text = GetAchieveText(SingletonCustom<NiftyNetwork>.Instance.rivalData.achieve1,SingletonCustom<NiftyNetwork>.Instance.rivalData.achieve2, SingletonCustom<NiftyNetwork>.Instance.rivalData.achieveLink , SingletonCustom<NiftyNetwork>.Instance.rivalData.battleWin);
	}



	public string GetAchieveText(int _achieve1, int _achieve2, int _achieveLink, int _winNum) {

		// Each bad index resets all three values. With this check, achieve1 equal to the row count
		// of AchiveList falls back to the default.
		if ( OnlineUserData.AchiveList.GetLength(0) <= _achieve1) { //変な値が入っていた場合
			_achieve1 = OnlineUserData.CheckDefaultAchieveWinNum (_winNum);
			_achieve2 = 0;
			_achieveLink = 0;
		} 
		if ( OnlineUserData.AchiveList.GetLength(0) <= _achieve2) { //変な値が入っていた場合
			_achieve1 = OnlineUserData.CheckDefaultAchieveWinNum (_winNum);
			_achieve2 = 0;
			_achieveLink = 0;
		} 
		if ( OnlineUserData.AchiveLinkList.Length <= _achieveLink) { //変な値が入っていた場合
			_achieve1 = OnlineUserData.CheckDefaultAchieveWinNum (_winNum);
			_achieve2 = 0;
			_achieveLink = 0;
		} 
		// After any fallback, achieve2 and the link are 0, so the title becomes the default entry,
		// link 0 and entry 0.
		if ( _achieve1 == 0 && _achieve2 == 0 ) { //初期値だった場合
			_achieve1 = OnlineUserData.CheckDefaultAchieveWinNum (_winNum);
			_achieve2 = 0;
			_achieveLink = 0;

		}

		// Only column 0 of each AchiveList row is used.
		return OnlineUserData.AchiveList[_achieve1,0] + OnlineUserData.AchiveLinkList[_achieveLink] +  OnlineUserData.AchiveList[_achieve2,0];
	}


}
