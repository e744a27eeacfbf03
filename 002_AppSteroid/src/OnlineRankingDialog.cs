/*
 * Pops one of several dialog objects in and out with iTween scale animations, picking it by
 * casting the dialogType field to an index into the dialog array. ShowInvoke grows the chosen
 * dialog from zero width and height to full size, and Hide shrinks it back, hides the frame, and
 * schedules HideInvoke to switch the dialogs off afterwards.
 */
using UnityEngine;

public class OnlineRankingDialog : MonoBehaviour {
    public enum DIALOG_TYPE
    {
        RANKING_OPEN = 0,
    }
	public DIALOG_TYPE dialogType;	// ダイアログタイプ
	[SerializeField] GameObject[] dialog;	// タイプ別ダイアログ
	[SerializeField] UnityEngine.UI.Text message;	// テキスト
	[SerializeField] GameObject Frame;	// 枠

	void Start() {

	}
	public void Show(DIALOG_TYPE type)
	{
    }
	// 表示
	public void ShowInvoke() {
		// Only x and y are zeroed and z is kept, so the 0.2 second tween grows the dialog from
		// nothing.
		dialog [(int)dialogType].transform.localScale = new Vector3 (0, 0, dialog [(int)dialogType].transform.localScale.z);
		iTween.ScaleTo (dialog [(int)dialogType], iTween.Hash (
			"x", 1,
			"y", 1,
			"time", 0.2f,
			"islocal", true,
			"easetype", iTween.EaseType.easeOutQuad
		));

		dialog[(int)dialogType].SetActive (true);
    }
	// 閉じるボタン
	public void ClickHide() {
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0, 1f, 1f);
		Hide ();
	}
	// 非表示
	public void Hide() {
		iTween.ScaleTo (dialog [(int)dialogType], iTween.Hash (
			"x", 0,
			"y", 0,
			"time", 0.2f,
			"islocal", true,
			"easetype", iTween.EaseType.easeOutQuad
		));
		Frame.SetActive (false);
		// The 0.3 second delay is longer than the 0.2 second shrink, so the dialogs stay active
		// until they have visibly closed.
		Invoke ("HideInvoke", 0.3f);
	}
	// 閉じる
	public void HideInvoke() {
		// Every dialog in the array is deactivated, not only the one selected by dialogType.
		for (var i = 0; i < dialog.Length; i++) {
			dialog [i].SetActive (false);
		}
	}
}
