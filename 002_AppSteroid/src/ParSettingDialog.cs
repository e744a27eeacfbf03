/*
 * A popup for editing a par count. Open stores the starting value and a change callback, then
 * grows the dialog from zero scale. The plus and minus handlers step the value within
 * Scene_EditCourse's min and max and report each change through the callback. RefreshButton greys
 * out and disables the collider of any button at its limit. ClickBackButton shrinks the dialog,
 * then destroys this object and runs the close callback set through ActClose. Open must run before
 * the click handlers, which invoke the callback it stores.
 */
using UnityEngine;

public class ParSettingDialog : MonoBehaviourExtension
{
	[SerializeField]
	[Header("ダイアログルート")]
	private GameObject objRootDialog;
	[SerializeField]
	[Header("パー打数テキスト")]
	private TextMesh textParNum;
	[SerializeField]
	[Header("ボタンフレーム配列")]
	private tk2dSlicedSprite[] arraySpButtonFrame;
	[SerializeField]
	[Header("ボタンテキスト配列")]
	private TextMesh[] arrayButtonText;

	/// <summary>
	/// These values index both button arrays, so each array must hold the plus button first and the
	/// minus button second.
	/// </summary>
	private enum ButtonType
	{
		PLUS,
		MINUS
	}
	private int parNum;
	private System.Action<int> actChange;
	public System.Action ActClose
	{
		set {actClose = value;}
	}
	private System.Action actClose;

	private readonly float DIALOG_TWEEN_TIME = 0.5f;

	public void Open(int _par_num, System.Action<int> _change_act)
	{
		parNum = _par_num;
		textParNum.text = parNum.ToString();
		actChange = _change_act;

		objRootDialog.SetActive(true);
		objRootDialog.transform.SetLocalScale(0, 0, 0);
		RefreshButton();

		// The tween ignores time scale, so it plays at full speed even if the game's time scale is
		// changed.
		iTween.ScaleTo(
			objRootDialog,
			iTween.Hash
			(
				iTween.PARAM_LIST.X, 1.0f,
				iTween.PARAM_LIST.Y, 1.0f,
				iTween.PARAM_LIST.Z, 1.0f,
				iTween.PARAM_LIST.TIME, DIALOG_TWEEN_TIME,
				iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack,
				iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true
				)
			);
	}

	public void ClickPlusButton()
	{
		if(parNum < Scene_EditCourse.PAR_SETTING_MAX) {
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
			parNum ++;
			textParNum.text = parNum.ToString();
			actChange(parNum);
			RefreshButton();
		}
	}
	public void ClickMinusButton()
	{
		if(parNum > Scene_EditCourse.PAR_SETTING_MIN) {
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
			parNum --;
			textParNum.text = parNum.ToString();
			actChange(parNum);
			RefreshButton();
		}
	}

	/// <summary>
	/// Passing false closes the dialog without the button sound.
	/// </summary>
	public void ClickBackButton(bool _is_se = true)
	{
		if(_is_se) {
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		}
		iTween.ScaleTo(
			objRootDialog,
			iTween.Hash
			(
				iTween.PARAM_LIST.X, 0.0f,
				iTween.PARAM_LIST.Y, 0.0f,
				iTween.PARAM_LIST.Z, 0.0f,
				iTween.PARAM_LIST.TIME, DIALOG_TWEEN_TIME,
				iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack,
				iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true
				)
			);

		// Waiting the tween time lets the shrink animation finish before the object is destroyed.
		WaitAfterExec(DIALOG_TWEEN_TIME, ()=>
		{
			GameObject.Destroy( gameObject );

			if(actClose != null) {
				actClose();
			}
		});
	}

	private void RefreshButton()
	{
		// Every button is reset to enabled first, so a button that just left its limit becomes
		// usable again.
		for(int i = 0; i < arraySpButtonFrame.Length; i ++) {
			arraySpButtonFrame[i].color = Color.white;
			arraySpButtonFrame[i].GetComponent<BoxCollider>().enabled = true;
			arrayButtonText[i].color = Color.white;
		}

		if(parNum >= Scene_EditCourse.PAR_SETTING_MAX) {
			arraySpButtonFrame[(int)ButtonType.PLUS].color = Color.gray;
			arraySpButtonFrame[(int)ButtonType.PLUS].GetComponent<BoxCollider>().enabled = false;
			arrayButtonText[(int)ButtonType.PLUS].color = Color.gray;
		}

		if(parNum <= Scene_EditCourse.PAR_SETTING_MIN) {
			arraySpButtonFrame[(int)ButtonType.MINUS].color = Color.gray;
			arraySpButtonFrame[(int)ButtonType.MINUS].GetComponent<BoxCollider>().enabled = false;
			arrayButtonText[(int)ButtonType.MINUS].color = Color.gray;
		}
	}
}
