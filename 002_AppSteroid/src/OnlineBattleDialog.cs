using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 対戦結果ダイアログ. BATTLE_WIN/LOSE/DRAW report the player's own battle, BATTLE_LEFT the battles
/// other players fought against this player while away. Both show the change of the win, lose
/// and draw counts since the last report (the DEFINE_BEFORE_* prefs that OnlineMain saves after
/// each Show). Closing it checks the win-count rewards.
/// </summary>
public class OnlineBattleDialog : MonoBehaviour
{
	public enum DIALOG_TYPE
	{
		BATTLE_WIN,		// 勝利
		BATTLE_LOSE,	// 敗北
		BATTLE_DRAW,	// 引き分け
		BATTLE_LEFT,	// 留守中の対戦結果
	}

	public DIALOG_TYPE dialogType;
	[SerializeField] private Scene_Online sceneOnline;
	[SerializeField] private OnlineRewardManager rewardManager;
	[SerializeField] private GameObject[] dialog;	// DIALOG_TYPE順
	[SerializeField] private Text resultText;		// 成績の増えた数
	[SerializeField] private GameObject Frame;

	/// <summary>
	/// Shows only the backdrop, while the result of a battle is still being sent.
	/// </summary>
	public void ShowFrame()
	{
		Frame.SetActive(true);
	}

	public void Show(DIALOG_TYPE type)
	{
		dialogType = type;
		int win = sceneOnline.myData.win - PlayerPrefs.GetInt(OnlineMain.DEFINE_BEFORE_WIN, sceneOnline.myData.win);
		int lose = sceneOnline.myData.lose - PlayerPrefs.GetInt(OnlineMain.DEFINE_BEFORE_LOSE, sceneOnline.myData.lose);
		int draw = sceneOnline.myData.draw - PlayerPrefs.GetInt(OnlineMain.DEFINE_BEFORE_DRAW, sceneOnline.myData.draw);
		// Nobody challenged the player while away: there is nothing to report.
		if (dialogType == DIALOG_TYPE.BATTLE_LEFT && win == 0 && lose == 0 && draw == 0)
		{
			Frame.SetActive(false);
			return;
		}
		resultText.text = win + "勝 " + lose + "敗 " + draw + "引き分け";
		Frame.SetActive(true);
		dialog[(int)dialogType].transform.localScale = new Vector3(0, 0, dialog[(int)dialogType].transform.localScale.z);
		iTween.ScaleTo(dialog[(int)dialogType], iTween.Hash("x", 1, "y", 1, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		dialog[(int)dialogType].SetActive(true);
	}

	public void ClickHide()
	{
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		Hide();
		if (rewardManager.CheckReward())
		{
			rewardManager.ShowRewardDialog();
		}
	}

	public void Hide()
	{
		iTween.ScaleTo(dialog[(int)dialogType], iTween.Hash("x", 0, "y", 0, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		Frame.SetActive(false);
		Invoke("HideInvoke", 0.3f);
	}

	public void HideInvoke()
	{
		for (int i = 0; i < dialog.Length; i++)
		{
			dialog[i].SetActive(false);
		}
	}
}
