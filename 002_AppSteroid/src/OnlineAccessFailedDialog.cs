using UnityEngine;

/// <summary>
/// 通信失敗ダイアログ. NONE only closes; TITLE (login failed) and DISCONNECT (the app was paused
/// while a rival was shown) return to the title when closed.
/// </summary>
public class OnlineAccessFailedDialog : MonoBehaviour
{
	public enum FAILED_TYPE
	{
		NONE,			// 閉じるだけ
		DISCONNECT,		// 通信が切れた
		TITLE,			// タイトルに戻る
	}

	[SerializeField] private Scene_Online sceneOnline;
	[SerializeField] private GameObject dialog;
	[SerializeField] private GameObject Frame;
	private FAILED_TYPE failedType;

	public void Show(FAILED_TYPE type)
	{
		failedType = type;
		Frame.SetActive(true);
		dialog.transform.localScale = new Vector3(0, 0, dialog.transform.localScale.z);
		iTween.ScaleTo(dialog, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		dialog.SetActive(true);
	}

	public void ClickHide()
	{
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		Hide();
		if (failedType != FAILED_TYPE.NONE)
		{
			sceneOnline.ToTitle();
		}
	}

	public void Hide()
	{
		iTween.ScaleTo(dialog, iTween.Hash("x", 0, "y", 0, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		Frame.SetActive(false);
		Invoke("HideInvoke", 0.3f);
	}

	public void HideInvoke()
	{
		dialog.SetActive(false);
	}
}
