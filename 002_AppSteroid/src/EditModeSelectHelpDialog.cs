/*
 * Shows a paged help dialog that pops open with a scale tween, steps through the help images one
 * page at a time, and shrinks away when closed. pageIdx is shared by ClickNext and RefreshImg, and
 * RefreshImg shows only the image at that index and marks the matching page icon. Advancing past
 * the last image closes the dialog, which runs the callback set by SetCloseAct and then destroys
 * the dialog object.
 */
using UnityEngine;

public class EditModeSelectHelpDialog: MonoBehaviourExtension {

	// ヘルプ画像
	[SerializeField, Header("ヘルプ画像")]
	GameObject[] arrayObjHelpImg;

	// ダイアログルート
	[SerializeField, Header("ダイアログルート")]
	GameObject objRootDialog;

	// ページアイコン
	[SerializeField, Header("ページアイコン")]
	tk2dSprite[] arraySpPageIcon;

	// ダイアログのトゥイーン時間
	readonly float DIALOG_TWEEN_TIME = 0.5f;

	// 現在のページ位置
	int pageIdx;

	// 閉じた後に呼び出される
	System.Action closeAct;

	// 起動時に呼ばれる
	public void Open () {

		//画像表示を更新
		RefreshImg();
		
		// 縮小して
		objRootDialog.transform.SetLocalScale(0, 0, 0);

		// 拡大
		iTween.ScaleTo( objRootDialog, iTween.Hash(
			iTween.PARAM_LIST.X, 1f, 
			iTween.PARAM_LIST.Y, 1f, 
			iTween.PARAM_LIST.Z, 1f, 
			iTween.PARAM_LIST.TIME, DIALOG_TWEEN_TIME, 
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack,
			iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true
		));

	}
	
	// ダイアログを閉じてマイコースリスト画面を開く
	public void ClickClose () {
		
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );

		// 画面を縮小して
		iTween.ScaleTo( objRootDialog, iTween.Hash(
			iTween.PARAM_LIST.X, 0f, 
			iTween.PARAM_LIST.Y, 0f, 
			iTween.PARAM_LIST.Z, 0f, 
			iTween.PARAM_LIST.TIME, DIALOG_TWEEN_TIME, 
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack,
			iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true
		));

		// Waiting the same time as the shrink tween means the callback and destruction happen only
		// after the dialog has visually closed.
		WaitAfterExec(DIALOG_TWEEN_TIME, () => {

			if(closeAct != null) {
				closeAct();
			}

			Destroy(this.gameObject);
		});
	}

	//閉じた後に呼び出される関数をセットする
	public void SetCloseAct(System.Action _act){
		closeAct = _act;
	}

	public void ClickNext () {
		pageIdx++;

		if(pageIdx >= arrayObjHelpImg.Length) {
			// ClickClose plays the button sound itself, so this branch skips the sound below. With
			// three images, pageIdx goes 0 to 1, then 2, and the third ClickNext reaches 3 and
			// closes.
			ClickClose();
		} else {
			
			//音の再生
			SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );

			RefreshImg();
		}
	}

	void RefreshImg() {

		// 現在のページ番号だけをアクティブにして
		for(int i = 0; i < arrayObjHelpImg.Length; i++) {
			arrayObjHelpImg[i].SetActive(pageIdx == i);
		}

		for(int i = 0; i < arraySpPageIcon.Length; i++) {
			arraySpPageIcon[i].SetSprite( pageIdx == i ? "page01" : "page02" );
		}

	}

}
