/*
 * Drives the my-list screen. It feeds the course list held by the network singleton into a
 * scrolling list, opens a per-course dialog when a row is clicked, and starts single or multi play
 * of the chosen course. Show and Hide are gated by flags: showOkFlg blocks a second Show until
 * HideInvoke runs, and deleteOkFlg blocks Hide until the open tween has had time to finish.
 * Delayed steps run through Invoke by method name, so renaming ShowInvoke, DeleteOk or HideInvoke
 * breaks them.
 */
using UnityEngine;


public class EditMyList : MonoBehaviour {
	//ランキングのカラー
	public Color[] RankingColor;
	public Color[] DialogColor;

	//各ダイアログのプレハブ
	public GameObject prefabEditDialog;

	//シーン
	public Scene_EditModeSelect sceneEditmode;

	//マイリストクラス
	[SerializeField]
	private EditMyListSetData editMyListSetData;

	//スクロールレクト
	[SerializeField]
	public UnityEngine.UI.ScrollRect scrollRect;

	//ダイアログ
	[SerializeField]
	private GameObject dialog;

	[SerializeField]
	private GameObject Frame;

	//タイトルのテキストオブジェクト
	[SerializeField]
	private tk2dSprite titleText;

	//リスト数表示テキスト
	[SerializeField]
	private UnityEngine.UI.Text listNumtext;

	//自分の位置
	private int myNum = -1;

	//削除ダイアログが出る前の削除ボタンＯＫフラグ
	private bool deleteOkFlg;

	//ＯＫボタン
	private bool showOkFlg = true;

	//追加表示する数
	private int add;

	//１つ前と押してから1秒ボタンを押せなくする
	private float updateInterval = 1f;

	[SerializeField]
	UnityEngine.UI.Image imageDialog;

	//マイリスト最大数
	readonly int MYLIST_MAX = 18;

	//インスタンスしたダイアログ
	EditMyListDialog instanceEditDialog;

	//編集用ダイアログの表示中かどうか
	public bool IsEditDialogShow {
		get {
			// Unity reports a destroyed object as null, so this turns false once the edit dialog
			// destroys itself.
			return instanceEditDialog != null;
		}
	}

	//最初の処理
	void Start() {
		dialog.SetActive(false);
	}

	//アップデート
	void Update() {
		//更新制限時間が0でなかったら更新制限時間を減らす
		if (updateInterval > 0f) {
			// Counts down by frame time and clamps at zero; Show resets it to 0.8 seconds.
			updateInterval -= Time.deltaTime;
		} else {
			updateInterval = 0f;
		}
	}

	//リスト表示
	public void Show() {
		myNum = -1;
	
		editMyListSetData.SetData (SingletonCustom<NiftyNetwork>.Instance.findStageDataList);

		// Calls the overload with a 0.3-second delay before the list scales in. It does nothing if
		// an earlier Show has not yet been followed by HideInvoke.
		Show (add, 0.3f);
		
		// max is set to the list count so the scroller shows one row per stored course. It must be
		// set before OnPostSetupItems sizes the content.
		editMyListSetData.max = SingletonCustom<NiftyNetwork>.Instance.findStageDataList.Count;
		editMyListSetData.OnPostSetupItems();

		listNumtext.text = "登録コース数  " + SingletonCustom<NiftyNetwork>.Instance.findStageDataList.Count + "/" + MYLIST_MAX;
			
		// myNum was reset to -1 above, so the content sits at y = -1 × 80 = -80; each unit of
		// myNum moves it 80.
		editMyListSetData.transform.localPosition = new Vector3(editMyListSetData.transform.localPosition.x, (float)myNum * 80, editMyListSetData.transform.localPosition.z);


		scrollRect.decelerationRate = 0.135f;
		scrollRect.enabled = true;

	}
	
	//戻るボタンを押したら戻る
	public void ClickReturn() {
		if(IsEditDialogShow) {
			return;
		}
		Hide();
	}



	//リストを選択したら
	public void CLickList (int _idx) {
		
		//スクロールバーを非表示
		scrollRect.enabled = false;
		
		//ダイアログを出す
		instanceEditDialog = Instantiate(prefabEditDialog).GetComponent<EditMyListDialog>();
		instanceEditDialog.transform.parent = transform;
		instanceEditDialog.transform.SetLocalPosition(0, 0, 0);
		instanceEditDialog.Open(this, _idx);

	}

	//ダイアログを閉じる
	public void CloseDialog() {
		//スクロールバーを再表示
		scrollRect.enabled = true;
	}



	//ダイアログから削除ボタンを押したら
	public void DeleteList(NiftyNetwork.StageData _stage_data) {
		sceneEditmode.DeleteMyListItem(_stage_data.stageId);
	}

	//選択した編集モード
	public void PlaySingle(int _idx) {

		//プレイしたコースの種類を設定
		GameSaveData.SetPlayCourseKind(GameSaveData.CourseKind.MyList);

		//プレイしたゲームモードをマイリストに設定
		GameSaveData.SetSelectGameMode(GameSaveData.GameMode.EDIT_PLAY);
		//マイリストのインデックス
		GameSaveData.SetMyListIdx(_idx);
		//プレイ開始するコース設定
		GameSaveData.SetSelectMyListStartCourseId(_idx);
		//BGMを設定
		GameSaveData.SetSelectAreaNo(GameDataParams.editCourseUseBgm[Random.Range(0, GameDataParams.editCourseUseBgm.Length)]);
		
		//メイン画面
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.MAIN, LoadingManager.FADE_TYPE.OUT);



	}

	//選択した編集モード
	public void PlayMulti(int _idx) {


		//プレイしたコースの種類を設定
		GameSaveData.SetPlayCourseKind(GameSaveData.CourseKind.MyList);

		//プレイしたゲームモードをマルチに設定
		GameSaveData.SetSelectGameMode(GameSaveData.GameMode.MULTI);
		//マイリストのインデックス
		GameSaveData.SetMyListIdx(_idx);
		//プレイ開始するコース設定
		GameSaveData.SetSelectMyListStartCourseId(_idx);
		//BGMを設定
		GameSaveData.SetSelectAreaNo(GameDataParams.editCourseUseBgm[Random.Range(0, GameDataParams.editCourseUseBgm.Length)]);

		
		//マイリストのモード選択画面
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.MYLIST_MODE_SELECT, LoadingManager.FADE_TYPE.OUT);



	}



	//showボタンを押したら
	public void Show(int _add, float time = 0f) {

		if (!showOkFlg) {
			return;
		}
		Frame.SetActive(true);
		add = _add;
		
		deleteOkFlg = false;
		showOkFlg = false;
		
		updateInterval = 0.8f;

		Invoke("ShowInvoke", time);
	}

	//Showボタンを押してから指定時間後に実行
	public void ShowInvoke() {

		dialog.transform.localScale = new Vector3(0f, dialog.transform.localScale.y, dialog.transform.localScale.z);
		// The dialog starts with zero width and grows to full width over 0.2 seconds. DeleteOk is
		// scheduled for the same 0.2 seconds, so Hide works only once the dialog is fully open.
		iTween.ScaleTo(dialog, iTween.Hash("x", 1, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		dialog.SetActive(true);

		Invoke("DeleteOk", 0.2f);

	}

	//削除ダイアログが呼び出せるようにする
	void DeleteOk() {
		deleteOkFlg = true;
	}



	//閉じるボタンを押したら
	public void Hide(bool _is_se = true) {

		// This is ignored until DeleteOk has run, that is, until the Show delay plus 0.2 seconds
		// has passed.
		if (!deleteOkFlg) {
			return;
		}

		if(_is_se) {
			//音の再生
			SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
		}

		// While a course dialog is open, Hide only closes that dialog without a second sound and
		// leaves the list showing.
		if(instanceEditDialog != null) {
			//戻るボタン処理
			instanceEditDialog.ClickBack(false);
			return;
		}

		//リスト表示を隠す
		iTween.ScaleTo(dialog, iTween.Hash("x", 0, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		Frame.SetActive(false);

		// HideInvoke runs after 0.3 seconds, slightly longer than the 0.2-second shrink, before
		// deactivating and destroying this object.
		Invoke("HideInvoke", 0.3f);

		//マイリストのスクロールを止める
		scrollRect.StopMovement();
	}

	//閉じるボタンを押してから0.3秒後に実行
	public void HideInvoke() {
		dialog.SetActive(false);
		showOkFlg = true;

		Destroy(this.gameObject);
	}
}
