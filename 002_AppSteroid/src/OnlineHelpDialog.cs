using UnityEngine;

/// <summary>
/// 遊び方ダイアログ. One page per DIALOG_TYPE; the dialog array order must match the enum.
/// showFlg is true while a page is up, so other buttons can ignore taps behind it.
/// </summary>
public class OnlineHelpDialog : MonoBehaviour
{
	public enum DIALOG_TYPE
	{
		HELP_MAIN,		// メイン画面のヘルプ
		HELP_RANKING,	// ランキング画面のヘルプ
	}

	public DIALOG_TYPE dialogType;
	public bool showFlg;
	[SerializeField] private GameObject[] dialog;
	[SerializeField] private GameObject Frame;

	public void Show(DIALOG_TYPE type)
	{
		dialogType = type;
		showFlg = true;
		Frame.SetActive(true);
		dialog[(int)dialogType].transform.localScale = new Vector3(0, 0, dialog[(int)dialogType].transform.localScale.z);
		iTween.ScaleTo(dialog[(int)dialogType], iTween.Hash("x", 1, "y", 1, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		dialog[(int)dialogType].SetActive(true);
	}

	public void ClickHide()
	{
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		Hide();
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
		showFlg = false;
	}
}
