/*
 * Binds one my-list row to a stage entry and forwards clicks on it to the owning EditMyList.
 * SetData shows a one-based position, so index 0 displays as 1. ClickList does nothing while a
 * course dialog is already open.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditMyListRowBase : UnityEngine.MonoBehaviour  {
	//ランキングナンバー
	[SerializeField]
	UnityEngine.UI.Text numText;
	//名前
	[SerializeField]
	UnityEngine.UI.Text nameText;
	
	//編集モードクラス
	[SerializeField]
	EditMyList editMyList;

	//どのランキングなのか
	int index;

	//ランキングデータを保存
	public void SetData(int _idx, NiftyNetwork.StageData _data) {
		//ナンバーの設定
		index = _idx;
		numText.text = (index + 1).ToString();

		//ユーザーの設定
		nameText.text = _data.stageName;

	}

	//クリックしたらダイアログを出す
	public void ClickList () {

		//開いている状態なら処理しないで返す
		if(editMyList.IsEditDialogShow) {
			return;
		}

		//音の再生
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );

		//クリックしたら再生用のダイアログを出す
		editMyList.CLickList(index);
		
	}
}
