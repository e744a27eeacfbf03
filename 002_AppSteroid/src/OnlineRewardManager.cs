/*
 * Grants one-off rewards at win milestones. CheckReward finds the first unclaimed milestone that
 * the player's win count has reached, records it as claimed in PlayerPrefs, sets the heading and
 * remembers the eraser number. Callers can then read the outcome through IsGetRewardFlg and show
 * the dialog with ShowRewardDialog.
 */
using UnityEngine;
using System.Collections;

public class OnlineRewardManager : MonoBehaviour {
	static string PREF_REWARD_GET = "PREF_REWARD_GET";
	/// <summary>
	/// Matched to REWARD_ERASER_NO by position, so 10 wins gives 111 and 5000 wins gives 122. Both
	/// arrays must keep the same length.
	/// </summary>
	static int[] REWARD_WIN_NUM = new int[]{10,50,100,200,500,1000,2000,5000};
	static int[] REWARD_ERASER_NO = new int[]{111,112,113,114,115,116,121,122};
	[SerializeField] Scene_Online mSceneOnline;
	bool mGetRewardFlg = false;
	int mGetRewardEraserNo = 0;
	[SerializeField] GameObject mRewardDialog;
	[SerializeField] Transform mEraserCreateAnchor;
	[SerializeField] TextMesh mHeadingText;
	GameObject mRewardEraserObj;
	GameObject mEraserEffect;
	[SerializeField] GameObject mBackBlock;
	float DIALOG_SCALE_TIME = 0.2f;

	// 報酬獲得の確認
	public bool CheckReward()
	{
		mGetRewardFlg = false;
		for (var i = 0; i < REWARD_WIN_NUM.Length; i++)
		{
			// At most one reward is granted per call, the lowest unclaimed one. For example, with
			// 120 wins and nothing claimed, the first call grants the 10-win reward and the next
			// call grants the 50-win reward.
			if (!IsAlreadyGetReward (i) && mSceneOnline.myData.win >= REWARD_WIN_NUM [i]) {
				mGetRewardFlg = true;
				mGetRewardEraserNo = REWARD_ERASER_NO [i];
				mHeadingText.text = REWARD_WIN_NUM [i].ToString () + "勝報酬!!";
				GetRewardFlg (i);
				Debug.Log ("報酬獲得");
				return true;
			}
		}
		return false;
	}

	// 報酬獲得の確認の結果
	public bool IsGetRewardFlg()
	{
		return mGetRewardFlg;
	}

	// 報酬ダイアログ表示
	public void ShowRewardDialog()
	{
		mRewardDialog.SetActive (true);
		// The open grows from 0.01, the scale that CloseDialog shrinks to.
		CalcManager.mCalcVector3.x = CalcManager.mCalcVector3.y = 0.01f;
		CalcManager.mCalcVector3.z = 1f;
		mRewardDialog.transform.localScale = CalcManager.mCalcVector3;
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
		iTween.ScaleTo (mRewardDialog, iTween.Hash (
			iTween.PARAM_LIST.X, 0.01f,
			iTween.PARAM_LIST.Y, 0.01f,
			iTween.PARAM_LIST.TIME, DIALOG_SCALE_TIME,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutQuad
		));
		mBackBlock.SetActive (false);
		if (mEraserEffect != null) {
			mEraserEffect.SetActive (false);
		}

		StartCoroutine (_CloseDialog ());
	}

	public IEnumerator _CloseDialog()
	{
		yield return new WaitForSeconds (DIALOG_SCALE_TIME);
		mRewardDialog.SetActive (false);

	}

	void OnDestroy() {
		CalcManager.mCalcVector3.x = CalcManager.mCalcVector3.y = 0.01f;
		CalcManager.mCalcVector3.z = 1f;
		mRewardDialog.transform.localScale = CalcManager.mCalcVector3;
		mRewardDialog.SetActive (false);
	}

	public static bool IsAlreadyGetReward(int _no)
	{
		// The key is the prefix plus the number, for example "PREF_REWARD_GET3". A key that was
		// never set reads as 0, which means not claimed.
		return (PlayerPrefs.GetInt (PREF_REWARD_GET + (_no))) == 1;
	}

	private void GetRewardFlg(int _no)
	{
		PlayerPrefs.SetInt (PREF_REWARD_GET + (_no), 1);
		// The claim is saved to disk at once, so it survives a crash right after the reward is
		// granted.
		PlayerPrefs.Save ();
	}

	public static int GetRewardNum()
	{
		return REWARD_WIN_NUM.Length;
	}
	public static void DataReset()
	{

	}
}
