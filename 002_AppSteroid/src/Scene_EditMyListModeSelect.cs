/*
 * Runs the screen where players choose play mode, player number, hole count and the starting hole
 * before playing the stages in NiftyNetwork's stage list, and stores the choices in GameSaveData.
 * OnEnable resets the defaults, hides the battle-only buttons in single play and calls
 * UpdateModeData, which redraws each button group from the saved values. The mode, player, hole,
 * start-hole, return, decision and help handlers first check IsActive, then swap old and new
 * button textures, move the selection frame and save the choice. A button counts as disabled only
 * by its colour: handlers compare it with the dim colour the Update methods set.
 */
using System;
using UnityEngine;

//==================================================================================
//
//!	@brief	編集モードセレクトシーンクラス
//
//==================================================================================
public partial class Scene_EditMyListModeSelect : MonoBehaviour {

	//--------------------------------------------------
	//参照用
	//--------------------------------------------------
	[SerializeField]
	[Header("対戦のみのボタンアンカー")]
	GameObject      battleOnlyButtonAnchor;
	/// <summary>
	/// Indexed by the saved play mode number, so the order must match GameSaveData's mode values.
	/// </summary>
	[Header("モードボタン")]
	[SerializeField]
	tk2dButtonController[] modeButton;
	[Header("モード選択フレーム")]
	[SerializeField]
	Transform modeSeleFrame;
	/// <summary>
	/// Indexed by GetPlayerNum(); the loops start at 1, so entry 0 is never retextured or tinted
	/// here.
	/// </summary>
	[SerializeField]
	[Header("プレイヤー数ボタン")]
	ButtonScript[] playerNumButton;
	[SerializeField]
	[Header("プレイヤー数選択フレーム")]
	Transform playerNumSeleFrame;
	[SerializeField]
	[Header("マイリスト登録コース数")]
	TextMesh textListNum;
	[SerializeField]
	[Header("ホール数ボタン")]
	ButtonScript[] holeNumButton;
	[SerializeField]
	[Header("ホール数選択フレーム")]
	Transform holeNumSeleFrame;
	[SerializeField]
	[Header("ホール数アンカー")]
	Transform[] holeNumAnchor;
	/// <summary>
	/// Entry 0 is the live position; OnEnable copies entry 2's position onto it when the
	/// battle-only buttons show and entry 1's otherwise, the same rule as holeNumAnchor.
	/// </summary>
	[Header("開始ホールアンカー")]
	[SerializeField]
	Transform[] startHoleAnchor;
	[Header("開始ホール番号")]
	[SerializeField]
	TextMesh startHoleNo;
	[SerializeField]
	[Header("開始ホールスライダー")]
	ScrollBarManager startHoleSlider;
	[Header("ヘルプ")]
	[SerializeField]
	GameObject      helpDialog;        //ヘルプダイアログ
	[SerializeField]
	[Header("ヘルプフェード")]
	GameObject      helpDialogFade;

	//選択状態
	string SELE_BTN_NAME = "btn_base_select_s";
	/// <summary>
	/// Selection is shown only by this texture swap and the frame position; nothing else marks the
	/// chosen button.
	/// </summary>
	string BASE_BTN_NAME = "btn_base_s";
	//ダイアログ説明文より
	bool isClosehelpDialog;           //ダイアログ閉じる最中か

	//--------------------------------------------------
	//ボタン類の透明度
	//--------------------------------------------------
	float BUTTON_DIM_ALPHA = 0.5f;


	//--------------------------------------------------
	//マイリスト最大登録数
	//--------------------------------------------------
	readonly int MYLIST_MAX = 18;

	//--------------------------------------------------
	//! @brief	EnableになるたびOnEnableがよばれます
	//--------------------------------------------------
	void OnEnable() {
		// レイヤーを開いた時の処理
		OpenLayer();

		//デフォルトの値に戻す
		//プレイ人数
		GameSaveData.SetMemberNum(2, true);
		//1人
		GameSaveData.SetPlayerNum(2, true);
		//9H
		GameSaveData.SetSelectHoleNum(0, true);


		//マッチ選択をしていたらストローク固定にする
		battleOnlyButtonAnchor.SetActive(!GameSaveData.IsSinglePlay());
		// Single play forces stroke mode while the battle-only anchor is hidden.
		if ( GameSaveData.IsSinglePlay() ) {
			GameSaveData.SetSelectPlayMode(GameSaveData.PlayMode.STROKE, true);
		}

		// activeSelf reflects the SetActive call just above, so the anchors follow the single-play
		// check.
		if ( battleOnlyButtonAnchor.activeSelf ) {
			startHoleAnchor[ 0 ].transform.position = startHoleAnchor[ 2 ].transform.position;
		}
		else {
			startHoleAnchor[ 0 ].transform.position = startHoleAnchor[ 1 ].transform.position;
		}
		if ( battleOnlyButtonAnchor.activeSelf ) {
			holeNumAnchor[0].transform.position = holeNumAnchor[2].transform.position;
		}
		else {
			holeNumAnchor[ 0 ].transform.position = holeNumAnchor[ 1 ].transform.position;
		}

		//---------------------------------------
		//選択しているモードに応じた内容に切り替え
		//---------------------------------------
		UpdateModeData();
		//---------------------------------------
		//マイリスト用のデータを初期化する
		//---------------------------------------
		GameSaveData.SetMyListIdx( 0 );		//基本ステージのIdxを初期化
		//ニフティのマイリストデータを取得
		textListNum.text = "マイリスト登録コース数  " + SingletonCustom<NiftyNetwork>.Instance.findStageDataList.Count + "/" + MYLIST_MAX;

		//背面に表示する広告
		AdManager.Instance.ShowFullScreen( 0 );
		//広告開始
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, true );
	}

	//--------------------------------------------------
	//! @brief	Start
	//--------------------------------------------------
	void Start() {
		//チュートリアル開始
		SingletonCustom<TutorialManager>.Instance.PlayTutorial();
	}

	// --------------------------------------------------------
	/// <summary>
	/// レイヤーを閉じた後の処理
	/// </summary>
	// --------------------------------------------------------
	void LayerEnd( SceneManager.LayerCloseType _closeType){
		// Every close type leads back to the edit mode select scene.
		ReturnScene();
	}

	// --------------------------------------------------------
	/// <summary>
	/// レイヤーを開いた時の処理
	/// </summary>
	// --------------------------------------------------------
	void OpenLayer(){
		// Registers LayerEnd on the current layer so closing it runs ReturnScene.
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack( LayerEnd );
	}

	//--------------------------------------------------
	/*! @brief メニューシーンに戻る*/
	//--------------------------------------------------
	void ReturnScene() {
		// Fades out into EDIT_MODE_SELECT; both layer close and the return button come here.
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.EDIT_MODE_SELECT, LoadingManager.FADE_TYPE.OUT);
	}

	//選択しているモードに応じた内容に切り替え
	//--------------------------------------------------------
	//! @brief	選択しているモードに応じた内容に切り替え
	//--------------------------------------------------------
	void UpdateModeData() {
		//ホール番号に関するデータを作り直す
		GameSaveData.SetStartHoleNo(0, true);
		// The knob goes back to 0 to match start hole 0 saved just above.
		startHoleSlider.SetKnobValue(0.0f);
		//キャディを切り替える
		SingletonCustom<CaddieManager>.Instance.SetRandomChara();

		//以下モードに応じた表示を担当

		//モード選択ボタンの切り替え
		for ( var i = 0; i < modeButton.Length; i++ ) {
			// Only the button whose index equals the saved mode gets the selected texture.
			modeButton[i].TextureName = (GameSaveData.GetSelectPlayMode() != i ) ? 
				BASE_BTN_NAME: SELE_BTN_NAME ;
		}
		// The saved mode must be within modeButton's range or this indexing throws.
		modeSeleFrame.localPosition = modeButton[GameSaveData.GetSelectPlayMode()].transform.localPosition;
		//プレイヤーボタン数はマッチプレイでない場合のみ変更できる
		for ( var i = 1; i < playerNumButton.Length; i++ ) {
			//プレイヤーボタン数
			playerNumButton[i].TextureName = (GameSaveData.GetPlayerNum() != i ) ? 
				BASE_BTN_NAME : SELE_BTN_NAME;
		}
		playerNumSeleFrame.localPosition = playerNumButton[GameSaveData.GetPlayerNum()].transform.localPosition;
		// Dimming runs before the member count is recomputed, since UpdatePlayerNumButton can drop
		// the player number to 2.
		UpdatePlayerNumButton();
		UpdateHoleNumButton();


		//プレイ人数
		GameSaveData.SetMemberNum( GameSaveData.GetPlayerNum(false) + GameSaveData.GetCpuNum(), true );
		//ホール数ボタン
		for ( var i = 0; i < holeNumButton.Length; i++ ) {
			// The hole buttons are indexed by GetSelectHoleNum(true), which OnEnable set to 0.
			holeNumButton[i].TextureName = (i != GameSaveData.GetSelectHoleNum(true)) ? 
				BASE_BTN_NAME : SELE_BTN_NAME;
		}
		holeNumSeleFrame.localPosition = holeNumButton[GameSaveData.GetSelectHoleNum(true)].transform.localPosition;
		//開始ホール番号
		startHoleNo.text = (GameSaveData.GetStartHoleNo() + 1).ToString();

	}

	//モードボタンを押した時の処理
	//--------------------------------------------------------
	/*! @brief	モードボタンをおしたときの処理*/
	//--------------------------------------------------------
	public void ClickModeButton(int _no) {

		// Clicks do nothing while IsActive returns false.
		if ( !IsActive() ) {
			return;
		}

		//モードに応じて、毎回ボタンの切り替え
		modeButton[GameSaveData.GetSelectPlayMode()].TextureName =  BASE_BTN_NAME;

		//変更
		GameSaveData.SetSelectPlayMode(_no, true);

		// The previous button was reset before saving, so the old and new buttons swap textures
		// and the frame follows.
		modeButton[GameSaveData.GetSelectPlayMode()].TextureName = SELE_BTN_NAME;
		modeSeleFrame.localPosition = modeButton[GameSaveData.GetSelectPlayMode()].transform.localPosition;

		//ホール数のボタンのみ有効/無効を調べ、切り替える
		UpdateHoleNumButton();
		//プレイヤー選択も切り替える
		UpdatePlayerNumButton();
		//プレイ人数
		GameSaveData.SetMemberNum( GameSaveData.GetPlayerNum(false) + GameSaveData.GetCpuNum(), true );

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	/// <summary>
	/// プレイヤー数を変更した時
	/// </summary>
	public void ClickPlayerNumButton(int _no){

		if ( !IsActive() ) {
			return;
		}

		//タッチエリアがアクティブで、透明度が1の時
		var dimColor = Color.white * BUTTON_DIM_ALPHA;
		// White times 0.5 gives (0.5, 0.5, 0.5, 0.5); restoring alpha to 1 matches what the Update
		// methods leave after setting Alpha to 1.
		dimColor.a = 1.0f;
		// A click on a dimmed button is refused with no sound and no change.
		if ( playerNumButton[_no - 1 ].Color == dimColor ) {
			//選択不可
			return;
		}

		//今までのmodeボタンのtextureを変える
		playerNumButton[GameSaveData.GetPlayerNum()].TextureName =  BASE_BTN_NAME;

		//変更
		GameSaveData.SetPlayerNum(_no, true);

		// Same texture swap and frame move as the mode buttons.
		playerNumButton[GameSaveData.GetPlayerNum()].TextureName = SELE_BTN_NAME;
		playerNumSeleFrame.localPosition 
            = playerNumButton[GameSaveData.GetPlayerNum()].transform.localPosition;

		//プレイ人数
		GameSaveData.SetMemberNum(
			GameSaveData.GetPlayerNum(false) + GameSaveData.GetCpuNum(), true );

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	/// <summary>
	/// プレイヤーナンバーボタンの更新
	/// </summary>
	void UpdatePlayerNumButton(){

		//------------------------------------------
		//マッチプレイ以外は3以上も選択可
		//------------------------------------------
		for ( var i = 1; i < playerNumButton.Length; i++ ) {
			//ボタンの有効性により色を変更
			playerNumButton[i].Color = Color.white * 
					( (GameSaveData.CheckSelectPlayMode( GameSaveData.PlayMode.MATCH )) && 
					  (i >= 2 ) ? BUTTON_DIM_ALPHA : 1.0f );
			// Alpha is set back to 1 after the multiply so the click handlers' colour check
			// matches; e.g. in match mode, i = 2 becomes (0.5, 0.5, 0.5, 1), and outside match
			// mode every button is full white.
			playerNumButton[i].Alpha = 1.0f;
		}


		//------------------------------------------
		//選択しているヤツが選択できなくなっていたら
		//1人プレイに戻す
		//------------------------------------------
		if ( (GameSaveData.CheckSelectPlayMode( GameSaveData.PlayMode.MATCH )) &&
		      (GameSaveData.GetPlayerNum(false) > 2 ) ) {
			// In match mode a saved player number above 2 is forced back to 2, with the same
			// texture swap and frame move as a click.
			playerNumButton[GameSaveData.GetPlayerNum()].TextureName =  BASE_BTN_NAME;
			//変更
			GameSaveData.SetPlayerNum(2, true);
			playerNumButton[GameSaveData.GetPlayerNum()].TextureName = SELE_BTN_NAME;
			playerNumSeleFrame.localPosition 
            = playerNumButton[GameSaveData.GetPlayerNum()].transform.localPosition;
		}
	}

	/// <summary>
	/// 開始ホール数を変更した時
	/// </summary>
	public void ClickHoleNumButton(int _no){

		if ( !IsActive() ) {
			return;
		}

		//タッチエリアがアクティブで、透明度が1の時
		var dimColor = Color.white * BUTTON_DIM_ALPHA;
		dimColor.a = 1.0f;
		// Buttons dimmed by UpdateHoleNumButton refuse clicks here.
		if ( holeNumButton[_no].Color == dimColor ) {
			//選択不可
			return;
		}

		//今までのmodeボタンのtextureを変える
		holeNumButton[GameSaveData.GetSelectHoleNum(true)].TextureName =  BASE_BTN_NAME;

		//変更
		GameSaveData.SetSelectHoleNum(_no, true);
		Debug.Log("GameSaveData.GetSelectHoleNum(true) = " 
                  + GameSaveData.GetSelectHoleNum(true));
		// Reads the value back after saving so the texture and frame follow what GameSaveData
		// stored.
		holeNumButton[GameSaveData.GetSelectHoleNum(true)].TextureName = SELE_BTN_NAME;
		holeNumSeleFrame.localPosition 
            = holeNumButton[GameSaveData.GetSelectHoleNum(true)].transform.localPosition;
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	/// <summary>
	/// ホールナンバーボタンの更新
	/// </summary>
	void UpdateHoleNumButton(){
		
			//9洞未満だったら選択不可
			if (SingletonCustom<NiftyNetwork>.Instance.findStageDataList.Count < 9 ) {
				// This method only dims and never restores full colour; fewer than 9 stages dims
				// button 1.
				holeNumButton[1].Color = Color.white * BUTTON_DIM_ALPHA;
				holeNumButton[1].Alpha = 1.0f;
			}
		
			//18洞未満だったら選択不可
			if (SingletonCustom<NiftyNetwork>.Instance.findStageDataList.Count < GameDataParams.MAX_HOLE_NUM ) {
				// E.g. with 12 stages, button 1 is left as it was and button 2 dims whenever
				// MAX_HOLE_NUM is above 12.
				holeNumButton[2].Color = Color.white * BUTTON_DIM_ALPHA;
				holeNumButton[2].Alpha = 1.0f;
			}
	}




	/// <summary>
	/// 開始ホール番号を変更した時に呼ばれる
	/// </summary>
	/// <param name="_num">変更する数</param>
	public void ClickStartHoleNoButton(int _num) {

		if ( !IsActive() ) {
			return;
		}

		// The label is 1-based, so after starts as a 0-based stage index.
		int after = int.Parse( startHoleNo.text ) - 1;
		int StageNum = SingletonCustom<NiftyNetwork>.Instance.findStageDataList.Count;
		//ホール番号を正しく計算
		if ( _num >= 0 ) {
			// Forward steps wrap with modulo; e.g. with 10 stages, label 10 (after 9) and _num 1
			// give 0, shown as 1. With no stages, integer % 0 throws DivideByZeroException.
			after = (after + _num) % StageNum;
		}
		else {
			if ( (after + _num) < 0 ) {
				// Backward steps wrap by adding StageNum once; e.g. with 10 stages, after 0 and
				// _num -1 give 9.
				after = StageNum + (after + _num); 
			}
			else {
				after += _num;
			}
		}

		// The knob goes to after / (StageNum - 1), e.g. 9 of 10 stages gives 1.0; with one stage
		// or none it goes to 0 instead of dividing by zero.
		startHoleSlider.SetKnobValue(StageNum > 1 ? after / (float)(StageNum - 1) : 0.0f);
		// Only the label and knob change here; ClickDecisionButton reads the start hole back from
		// the slider.
		startHoleNo.text = (after + 1).ToString();

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	/// <summary>
	/// 戻るボタンを押したときの処理
	/// </summary>
	public void ClickReturnButton() {

		if ( !IsActive() ) {
			return;
		}
		// The sound call comes after the scene change request in the same call.
		ReturnScene();

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	/// <summary>
	/// 決定ボタンを押したときの処理
	/// </summary>
	public void ClickDecisionButton() {

		if ( !IsActive() ) {
			return;
		}
		//決定したスタートホール番号を保持しておく
		GameSaveData.SetPlayHoleNo(GameSaveData.GetStartHoleNo(), true);

		//開始ホールを計算しておく
		int StageNum = SingletonCustom<NiftyNetwork>.Instance.findStageDataList.Count;
		// Turns the slider value back into a 0-based stage index by truncating; e.g. 10 stages and
		// value 0.5 give (int)4.5 = 4, the same formula FixedUpdate uses for the label.
		GameSaveData.SetMyListIdx((int)(startHoleSlider.GetScrollValue() * (StageNum - 1)));
		//StageIdx 0 起点

		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.CLUB_SELECT
                                                         , LoadingManager.FADE_TYPE.OUT);

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	/// <summary>
	/// ヘルプボタンを押したときの処理
	/// </summary>
	public void ClickHelpButton() {

		if ( !IsActive() ) {
			return;
		}

		helpDialogFade.SetActive( true );
		// Stops any running scale, including a close still shrinking, before resetting to 0 and
		// popping open over 0.5 s with easeOutBack.
		iTween.Stop(helpDialog);
		helpDialog.transform.SetLocalScaleX(0.0f);
		helpDialog.transform.SetLocalScaleY(0.0f);
		helpDialog.SetActive(true);
		iTween.ScaleTo(helpDialog , iTween.Hash(   iTween.PARAM_LIST.TIME , 0.5f , 
													iTween.PARAM_LIST.IS_LOCAL , true ,
													iTween.PARAM_LIST.X,1.0f , 
													iTween.PARAM_LIST.Y,1.0f , 
													iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.easeOutBack));

		// Clears the closing flag because the stopped close tween will not reach its HelpClose
		// callback.
		isClosehelpDialog = false;
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	/// <summary>
	/// ヘルプを閉じる
	/// </summary>
	public void ClickHelpClose() {

		// A second close while one is running is ignored; unlike the other handlers, there is no
		// IsActive check here.
		if (isClosehelpDialog) {
			Debug.Log("ヘルプを閉じている最中");
			return;
		}
		iTween.Stop(helpDialog);
		// When the 0.5 s shrink ends, iTween calls HelpClose on this object by name, so renaming
		// that method stops the dialog from hiding.
		iTween.ScaleTo(helpDialog , iTween.Hash(   iTween.PARAM_LIST.TIME , 0.5f , 
													iTween.PARAM_LIST.IS_LOCAL , true ,
													iTween.PARAM_LIST.X,0.0f , 
													iTween.PARAM_LIST.Y,0.0f , 
													iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.easeInBack,
													iTween.PARAM_LIST.CALL_END_METHOD , "HelpClose" , 
													iTween.PARAM_LIST.CALL_END_METHOD_TARGET , base.gameObject));
		isClosehelpDialog = true;
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	/// <summary>
	/// End of the close: hides the dialog and its fade and allows the next close.
	/// </summary>
	public void HelpClose( ) {
		helpDialog.SetActive( false );
		helpDialogFade.SetActive(false);
		isClosehelpDialog = false;
	}

	void FixedUpdate() {

		//スライドバーが触られていたら
		if ( startHoleSlider.GetIsKnobSlide() ) {
			//ホール番報の文字盤を変更
			var StageNum = SingletonCustom<NiftyNetwork>.Instance.findStageDataList.Count;
			// While the knob is dragged, the label is the truncated value times (StageNum - 1),
			// plus 1, and the scroll sound plays only when that number changes; e.g. 10 stages and
			// value 0.34 give 3.06, then 3, so the label shows 4.
			if ( int.Parse( startHoleNo.text ) != (int)(startHoleSlider.GetScrollValue() * (StageNum - 1)) + 1 ) {
				startHoleNo.text = ((int)(startHoleSlider.GetScrollValue() * (StageNum - 1)) + 1).ToString();
				//SE
				SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SCROLL_CURSOR);
			}
		}
	}

}
