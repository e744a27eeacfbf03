using UnityEngine;

/// <summary>
/// ポイントで対戦ダイアログ. Opened by OnlineMain.ClickFind when today's battles are used up:
/// spending POINT_COST points gives one more battle today and starts the rival search.
/// </summary>
public class OnlinePointDialog : MonoBehaviour
{
	private const int POINT_COST = 100;		// 追加の対戦に使うポイント

	[SerializeField] private OnlineMain onlineMain;

	public void Show()
	{
		if (GameSaveData.GetHavePoint() < POINT_COST)
		{
			SingletonCustom<DM>.Instance.OpenDialog(
				DM.PARAM_LIST.DIALOG_TEXT, "ポイントが不足しています",
				DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
				DM.PARAM_LIST.SHOW_BACK_FADE, true,
				DM.PARAM_LIST.BUTTON_TEXT, DM.List("閉じる"),
				DM.PARAM_LIST.CALL_BACK, DM.List(ClickCancel));
			return;
		}
		SingletonCustom<DM>.Instance.OpenDialog(
			DM.PARAM_LIST.DIALOG_TEXT, POINT_COST + "Pを使って対戦しますか？",
			DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
			DM.PARAM_LIST.SHOW_BACK_FADE, true,
			DM.PARAM_LIST.BUTTON_TEXT, DM.List("はい", "いいえ"),
			DM.PARAM_LIST.CALL_BACK, DM.List(ClickUse, ClickCancel));
	}

	private void ClickUse()
	{
		GameSaveData.AddHavePoint(-POINT_COST, true);
		// One battle is given back for today; FindRival then counts it again when it starts.
		onlineMain.MinusDayBattleNum();
		onlineMain.StateType = OnlineMain.STATE_TYPE.FIND_RIVAL;
		onlineMain.FindRival();
	}

	private void ClickCancel()
	{
		onlineMain.StateType = OnlineMain.STATE_TYPE.NONE;
	}
}
