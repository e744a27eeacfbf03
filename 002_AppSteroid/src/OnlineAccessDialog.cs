using UnityEngine;

/// <summary>
/// 通信中ダイアログ. Shown while a NiftyNetwork access runs; while it is up the back key is
/// ignored (SceneManager reads NiftyNetwork.showAcceccDialogFlg).
/// </summary>
public class OnlineAccessDialog : MonoBehaviour
{
	[SerializeField] private GameObject Frame;			// 枠
	[SerializeField] private GameObject findText;		// 対戦相手を探している時の文章
	[SerializeField] private GameObject accessText;		// 通信中の文章

	/// <summary>
	/// 表示. _findFlg is true while searching for a rival (OnlineMain.FindRival), which shows the
	/// search text instead of the plain access text.
	/// </summary>
	public void Show(bool _findFlg = false)
	{
		Frame.SetActive(true);
		findText.SetActive(_findFlg);
		accessText.SetActive(!_findFlg);
		SingletonCustom<NiftyNetwork>.Instance.showAcceccDialogFlg = true;
	}

	// 非表示
	public void Hide()
	{
		Frame.SetActive(false);
		SingletonCustom<NiftyNetwork>.Instance.showAcceccDialogFlg = false;
	}
}
