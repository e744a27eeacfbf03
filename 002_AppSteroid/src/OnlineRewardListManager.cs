/*
 * Opens and closes the list of win-count rewards. Before opening, it marks each reward already
 * claimed, using the static PlayerPrefs check on OnlineRewardManager. Opening and closing use 0.2
 * second scale tweens. The dialog is deactivated only after the close tween has finished, and on
 * destroy the dialog is reset to 0.01 scale and hidden.
 */
using UnityEngine;
using System.Collections;

public class OnlineRewardListManager : MonoBehaviour {

	[SerializeField] Scene_Online sceneOnline;	// シーン
	[SerializeField] GameObject mRewardDialog;
	[SerializeField] GameObject mBackBlock;
	[SerializeField] GameObject[] mSettledMark; // 精算マーク
    float DIALOG_SCALE_TIME = 0.2f;

	public void ClickRewardList() {
		// Ignored while the help dialog is showing.
		if(sceneOnline.helpDialog.showFlg) {
			return;
		}

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0, 1f, 1f);

        // mSettledMark needs at least as many entries as there are reward thresholds, one per
        // reward.
        for (var i = 0; i < OnlineRewardManager.GetRewardNum(); i++)
        {
            mSettledMark[i].SetActive(OnlineRewardManager.IsAlreadyGetReward(i));
        }

		mRewardDialog.SetActive (true);
		// CalcManager.mCalcVector3 is a shared static vector, so x, y and z are all set before it
		// is assigned as the scale.
		CalcManager.mCalcVector3.x = CalcManager.mCalcVector3.y = 0.01f;
		CalcManager.mCalcVector3.z = 1f;
		mRewardDialog.transform.localScale = CalcManager.mCalcVector3;
		iTween.ScaleTo (mRewardDialog, iTween.Hash (
			iTween.PARAM_LIST.X, 0f,
			iTween.PARAM_LIST.Y, 0f,
			iTween.PARAM_LIST.TIME, 0f
		));
		iTween.ScaleTo (mRewardDialog, iTween.Hash (
			iTween.PARAM_LIST.X, 1.0f,
			iTween.PARAM_LIST.Y, 1.0f,
			iTween.PARAM_LIST.TIME, DIALOG_SCALE_TIME,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutQuad
		));

		mBackBlock.SetActive (true);
	}


	// ダイアログを閉じる
	public void CloseDialog() {
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0, 1f, 1f);
		iTween.ScaleTo (mRewardDialog, iTween.Hash (
			iTween.PARAM_LIST.X, 0f,
			iTween.PARAM_LIST.Y, 0f,
			iTween.PARAM_LIST.TIME, DIALOG_SCALE_TIME,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutQuad
		));
		mBackBlock.SetActive (false);

		StartCoroutine (_CloseDialog ());
	}

	public IEnumerator _CloseDialog()
	{
		// Waits as long as the shrink tween, then deactivates the dialog.
		yield return new WaitForSeconds (DIALOG_SCALE_TIME);
		mRewardDialog.SetActive (false);

	}

	void OnDestroy() {
		CalcManager.mCalcVector3.x = CalcManager.mCalcVector3.y = 0.01f;
		CalcManager.mCalcVector3.z = 1f;
		mRewardDialog.transform.localScale = CalcManager.mCalcVector3;
		mRewardDialog.SetActive (false);
	}
}
