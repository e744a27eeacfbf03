/*
 * Per-course dialog opened from the my-list screen for one entry of the network singleton's stage
 * list. Open caches the index, the stage data and the owning EditMyList, then pops the dialog in
 * with a scale tween. Each exit path (back, single, multi or confirmed delete) shrinks the dialog
 * and waits the tween time. It then destroys this object and hands the stored index or stage data
 * back to EditMyList.
 */
using UnityEngine;

public class EditMyListDialog : MonoBehaviourExtension {

	// ダイアログルート
	[SerializeField, Header("ダイアログルート")]
	GameObject objRoot;

	// コース名テキスト
	[SerializeField, Header("コース名テキスト")]
	TextMesh textName;

	[SerializeField, Header("通信中ダイアログ")]
	OnlineAccessDialog accessDialog;

	// マルチ選択で遊べる最低コース数
	readonly int MULTI_NEED_COURSE_NUM = 3;

	// ダイアログのトゥイーン時間
	readonly float DIALOG_TWEEN_TIME = 0.5f;

	// 所有しているステージの情報
	NiftyNetwork.StageData stageData;

	// マイリスト画面
	EditMyList editMyList;

	// マイリストの番号
	int idx;

	// 起動時に呼ばれる
	public void Open (EditMyList _edit_list, int _idx) {

		//マイリストの番号を保存
		idx = _idx;	

		//ステージデータを読み込む
		stageData = SingletonCustom<NiftyNetwork>.Instance.findStageDataList [idx];

		//ステージ名の設定
		textName.text = stageData.stageName;

		//編集モードクラスを保存しておく
		editMyList = _edit_list;

		//オブジェクトをアクティブにして
		objRoot.SetActive (true);

		// 縮小して
		objRoot.transform.SetLocalScale(0, 0, 0);

		// 拡大
		iTween.ScaleTo( objRoot, iTween.Hash(
			iTween.PARAM_LIST.X, 1f, 
			iTween.PARAM_LIST.Y, 1f, 
			iTween.PARAM_LIST.Z, 1f, 
			iTween.PARAM_LIST.TIME, DIALOG_TWEEN_TIME, 
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack,
			iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true
		));


	}
	
	// ダイアログを閉じてマイコースリスト画面を開く
	public void ClickBack (bool _is_se = true) {

		// EditMyList.Hide passes false here because it has already played the button sound itself.
		if(_is_se) {
		//音の再生
			SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
		}
		// 画面を縮小して
		iTween.ScaleTo( objRoot, iTween.Hash(
			iTween.PARAM_LIST.X, 0f, 
			iTween.PARAM_LIST.Y, 0f, 
			iTween.PARAM_LIST.Z, 0f, 
			iTween.PARAM_LIST.TIME, DIALOG_TWEEN_TIME, 
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack,
			iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true
		));

		WaitAfterExec(DIALOG_TWEEN_TIME, () => {
			// Unity delays destruction to the end of the frame, so the call below still runs;
			// CloseDialog re-enables list scrolling.
			Destroy(this.gameObject);
			editMyList.CloseDialog();
		});

	}

	//シングルボタンを押したら
	public void ClickSingle () {

		//音の再生
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );

		// 画面を縮小して
		iTween.ScaleTo( objRoot, iTween.Hash(
			iTween.PARAM_LIST.X, 0f, 
			iTween.PARAM_LIST.Y, 0f, 
			iTween.PARAM_LIST.Z, 0f, 
			iTween.PARAM_LIST.TIME, DIALOG_TWEEN_TIME, 
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack,
			iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true
		));

		WaitAfterExec(DIALOG_TWEEN_TIME, () => {
			
			Destroy(this.gameObject);
			// Play starts only after the shrink tween has finished, and the index passed is the
			// position in the shared stage list.
			editMyList.PlaySingle(idx);

		});

	}

	//マルチボタンを押したら
	public void ClickMulti () {

		//音の再生
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );

		// 遊べる最低数を満たしていなければ
		if(SingletonCustom<NiftyNetwork>.Instance.findStageDataList.Count < MULTI_NEED_COURSE_NUM) {
			
			// With fewer than three courses, only a message dialog is shown, whose close button
			// does nothing, and this dialog stays open.
			SingletonCustom<DM>.Instance.OpenDialog(new object[] {
				DM.PARAM_LIST.DIALOG_TEXT, "対戦で遊ぶには3コース以上" + System.Environment.NewLine + "マイリストに追加してください",
				DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
				DM.PARAM_LIST.SHOW_BACK_FADE, true,
				DM.PARAM_LIST.BUTTON_TEXT, DM.List("閉じる"),
				DM.PARAM_LIST.CALL_BACK, DM.List(new System.Action(() => {
				}))
			});

		} else {

			// 画面を縮小して
			iTween.ScaleTo( objRoot, iTween.Hash(
				iTween.PARAM_LIST.X, 0f, 
				iTween.PARAM_LIST.Y, 0f, 
				iTween.PARAM_LIST.Z, 0f, 
				iTween.PARAM_LIST.TIME, DIALOG_TWEEN_TIME, 
				iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack,
				iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true
			));

			WaitAfterExec(DIALOG_TWEEN_TIME, () => {
				
				Destroy(this.gameObject);
				// The same stored index selects the course for multi play.
				editMyList.PlayMulti(idx);
				
			});

		}

	}

	//削除ボタンを押したら
	public void ClickDelete () {

		//音の再生
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );

		// Asks for confirmation with two buttons. Only the first button's callback shrinks the
		// dialog and deletes; the second does nothing and leaves this dialog open.
		SingletonCustom<DM>.Instance.OpenDialog(new object[] {
			DM.PARAM_LIST.DIALOG_TEXT, "選択したコースを" + System.Environment.NewLine +  "マイリストから削除します" + System.Environment.NewLine + "よろしいですか？",
			DM.PARAM_LIST.SHOW_BACK_FADE, true,
			DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
			DM.PARAM_LIST.BUTTON_TEXT, DM.List("はい", "いいえ"),
			DM.PARAM_LIST.CALL_BACK, DM.List(new System.Action(() => {

				// 画面を縮小して
				iTween.ScaleTo( objRoot, iTween.Hash(
					iTween.PARAM_LIST.X, 0f, 
					iTween.PARAM_LIST.Y, 0f, 
					iTween.PARAM_LIST.Z, 0f, 
					iTween.PARAM_LIST.TIME, DIALOG_TWEEN_TIME, 
					iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack,
					iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true
				));

				WaitAfterExec(DIALOG_TWEEN_TIME, () => {

					Destroy(this.gameObject);
					// The stored stageData is passed rather than the index, so the deletion goes
					// by its stage id.
					editMyList.DeleteList(stageData);
					
				});

			}), new System.Action(() => {}))
		});
	}
}
