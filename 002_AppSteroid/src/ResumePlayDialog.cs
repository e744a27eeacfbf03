/*
 * Shows a dialog asking whether to resume an interrupted play, and turns the answer into a scene
 * change once its closing animation ends. Open pushes LayerEnd onto the SceneManager
 * close-callback stack, so the back key routes to ResumeCancel. Each button handler stores its
 * choice in buttonNo before calling Close, and CloseComplete pops that callback and acts on the
 * stored choice.
 */
using UnityEngine;

public partial class ResumePlayDialog : MonoBehaviour {


	/// <summary>
	/// ダイアログのオブジェクト
	/// </summary>
	[SerializeField][Header("ダイアログ")]GameObject dialog;

	/// <summary>
	/// Choice read by CloseComplete: 0 resumes the saved play in MAIN, 1 clears the break flag and
	/// goes to AREA_SELECT, 2 closes without a scene change.
	/// </summary>
	int buttonNo;

	public ResumePlayDialog() {
		// 何もしません
	}

	private void LayerEnd (SceneManager.LayerCloseType _closeType)
	{
		ResumeCancel ();
	}

	private void OpenLayer ()
	{
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack (LayerEnd);
	}

	public void Open() {
		OpenLayer ();
		iTween.Stop(dialog);
		dialog.transform.SetLocalScaleX(0.0f);
		dialog.transform.SetLocalScaleY(0.0f);
		dialog.SetActive(true);
		iTween.ScaleTo(dialog, iTween.Hash("x", 1f,"y", 1f,"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
	}
	public void Close() {
		iTween.Stop(dialog);
		// The scene change waits for this shrink, since CloseComplete is called on this object
		// only when the tween ends.
		iTween.ScaleTo(dialog, iTween.Hash("x", 0f,"y", 0f,"time",0.5f,"easetype",iTween.EaseType.easeInBack, iTween.PARAM_LIST.CALL_END_METHOD, "CloseComplete", iTween.PARAM_LIST.CALL_END_METHOD_TARGET, gameObject));
	}
	public void CloseComplete() {
		dialog.SetActive(false);
		dialog.transform.SetLocalScaleX(0.0f);
		dialog.transform.SetLocalScaleY(0.0f);

		SingletonCustom<SceneManager>.Instance.CloseComplete ();

		switch (buttonNo) {
		case 0:
			GameSaveData.LoadPlayBreakData ();
			SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SceneType.MAIN);
			break;
		case 1:
			GameSaveData.ResetPlayBreakFlg ();
			SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SceneType.AREA_SELECT);
			break;
		case 2:
		default:
			break;
		}
	}
	public void ResumePlayOk() {
		if (!IsActive ()) {
			return;
		}
		buttonNo = 0;
		Close();
		if(SingletonCustom<AudioManager>.Instance != null)
		{
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		}
	}
	public void ResumePlayNo() {
		if (!IsActive ()) {
			return;
		}
		buttonNo = 1;
		Close();
		if(SingletonCustom<AudioManager>.Instance != null)
		{
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		}
	}

	public void ResumeCancel() {
		if (!IsActive ()) {
			return;
		}
		buttonNo = 2;
		Close();
		if(SingletonCustom<AudioManager>.Instance != null)
		{
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		}
	}
}
