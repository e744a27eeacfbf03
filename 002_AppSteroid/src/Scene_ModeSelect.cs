/*
 * Runs the mode-select screen. OnEnable first brings the saved player and CPU counts into line
 * with the game mode. It then shows either the multiplayer settings (play mode, player count, CPU
 * count, CPU difficulty) or a single-play hole preview, and redraws them through UpdateModeData.
 * Each click handler returns early unless IsActive(). It then stores the choice in GameSaveData,
 * swaps textures so that only the chosen button has the selected name, and moves a frame onto it.
 * UpdatePlayerNumButton and UpdateCpuNumButton keep players plus CPUs within GetMaxMemberNum. The
 * start hole lives in the startHoleNo text, which the arrow buttons, the slider polling in
 * FixedUpdate and the decision button all read back.
 */
using UnityEngine;

/// <summary>
/// Scene_ModeSelect.
/// </summary>
public partial class Scene_ModeSelect : MonoBehaviour {

	/// <summary>
	/// Later layout code reads this object's active state as "not single play" (anchor choice and
	/// singleHoleSettings).
	/// </summary>
	[SerializeField][Header("対戦のみのボタンアンカー")]
	private GameObject battleOnlyButtonAnchor;

	[Header("エリアイメージ")][SerializeField]
	private AreaPreview areaPreview;

	[Header("モードボタン")][SerializeField]
	private tk2dButtonController[] modeButton;


	/// <summary>
	/// Selection is shown by switching a button's texture between these two names.
	/// </summary>
	private string SELE_BTN_NAME = "btn_base_select_s";
	private string BASE_BTN_NAME = "btn_base_s";

	[SerializeField][Header("モード選択フレーム")]
	private Transform modeSeleFrame;

	[Header("プレイヤー数ボタン")][SerializeField]
	private ButtonScript[] playerNumButton;

	[SerializeField][Header("プレイヤー数選択フレーム")]
	private Transform playerNumSeleFrame;

	[SerializeField][Header("CPU数ボタン")]
	private ButtonScript[] cpuNumButton;

	[Header("CPU数選択フレーム")][SerializeField]
	private Transform cpuNumSeleFrame;

	[Header("CPU難易度ボタン")][SerializeField]
	private ButtonScript[] difficultyButton;

	[SerializeField][Header("難易度選択フレーム")]
	private Transform difficultySeleFrame;

	/// <summary>
	/// Unavailable buttons are tinted white times this factor. The player-count and CPU-count click
	/// handlers compare against this grey with alpha forced to 1 to ignore clicks on dimmed
	/// buttons.
	/// </summary>
	private float BUTTON_DIM_ALPHA = 0.5f;

	[Header("ホールデータ")][SerializeField]
	private HoleDataPreview holeDataPreview;

	[SerializeField][Header("ホール数ボタン")]
	private tk2dButtonController[] holeNumButton;

	[SerializeField][Header("ホール数選択フレーム")]
	private Transform holeNumSeleFrame;

	[Header("一人用ホール設定")][SerializeField]
	private GameObject singleHoleSettings;

	/// <summary>
	/// OnEnable moves element 0 onto element 1 or 2, so these arrays need at least three entries.
	/// </summary>
	[Header("ホール数アンカー")][SerializeField]
	private Transform[] holeNumAnchor;

	[SerializeField][Header("開始ホールアンカー")]
	private Transform[] startHoleAnchor;

	[Header("開始ホール番号")][SerializeField]
	private TextMesh startHoleNo;

	[SerializeField][Header("開始ホールスライダー")]
	private ScrollBarManager startHoleSlider;

	[SerializeField][Header("ヘルプボタン")]
	private GameObject helpButton;

	[SerializeField][Header("ヘルプ")]
	private GameObject helpDialog;
	[Header("ヘルプフェード")][SerializeField]
	private GameObject helpDialogFade;
	/// <summary>
	/// True while the close tween runs, so a second close request is ignored until HelpClose resets
	/// it.
	/// </summary>
	bool isClosehelpDialog = false;

	void OnEnable() {
		OpenLayer ();
		if (GameSaveData.CheckSelectGameMode (GameSaveData.GameMode.MULTI)) {
			if (GameSaveData.CheckSelectPlayMode (GameSaveData.PlayMode.MATCH)) {
				// Over the match limit with CPUs present, the counts become 1 player and 1 CPU;
				// with no CPUs they become 2 players. For example, 2 players with 1 CPU becomes 1
				// and 1.
				if (GameSaveData.GetMemberNum () > GetMaxMemberNum ()) {	//プレイヤー+CPUの数がマッチプレイの最大数を超えていた場合
					if( GameSaveData.GetCpuNum() > 0 ) {
						GameSaveData.SetPlayerNum(1, false);
						GameSaveData.SetCpuNum (1, false);
					} else {
						GameSaveData.SetPlayerNum(2, false);
						GameSaveData.SetCpuNum (0, false);
					}
					GameSaveData.SetMemberNum( GameSaveData.GetPlayerNum () + GameSaveData.GetCpuNum (), true);
				}
			}
			else {
				// In any other multiplayer play mode, CPUs are removed and a lone player is raised
				// to 2.
				GameSaveData.SetCpuNum (0, false);
				if( GameSaveData.GetPlayerNum () == 1) {
					GameSaveData.SetPlayerNum(2, false);
				}
				GameSaveData.SetMemberNum(GameSaveData.GetPlayerNum () + GameSaveData.GetCpuNum (), true);
			}
		}


		// Single play hides the battle-only buttons and forces stroke play.
		battleOnlyButtonAnchor.SetActive ( !GameSaveData.IsSinglePlay() );
		if (GameSaveData.IsSinglePlay ()) {
			GameSaveData.SetSelectPlayMode (GameSaveData.PlayMode.STROKE, true );
		}

		// Start-hole and hole-count controls take one of two preset positions depending on whether
		// the battle-only buttons are shown.
		if (battleOnlyButtonAnchor.activeSelf) {
			startHoleAnchor [0].transform.position = startHoleAnchor [2].transform.position;
		} else {
			startHoleAnchor [0].transform.position = startHoleAnchor [1].transform.position;
		}

		if (battleOnlyButtonAnchor.activeSelf) {
			holeNumAnchor [0].transform.position = holeNumAnchor [2].transform.position;
		} else {
			holeNumAnchor [0].transform.position = holeNumAnchor [1].transform.position;
		}

		singleHoleSettings.SetActive (! battleOnlyButtonAnchor.activeSelf);

		// During the tutorial, the hole-count choice and the play hole are both reset to 0.
		if (	SingletonCustom<TutorialManager>.Instance.IsPlaying ()	) {
			GameSaveData.SetSelectHoleNum (0, true);
			GameSaveData.SetPlayHoleNo (0, true);
		}

		UpdateModeData ();

		if (	!	SingletonCustom<TutorialManager>.Instance.IsPlaying ()) {
			AdManager.Instance.ShowFullScreen(0);
		}
		AdManager.Instance.ShowBanner (AdManager.BANNER_POS.BOTTOM);


		// Invoke finds PlayTutorial by name after 0.1 seconds, so renaming that method silently
		// stops the tutorial.
		Invoke ("PlayTutorial",0.1f);
	}

	void PlayTutorial() {
		SingletonCustom<TutorialManager>.Instance.PlayTutorial ();
	}



	/// <summary>
	/// レイヤー終了処理.
	/// </summary>
	void LayerEnd(SceneManager.LayerCloseType _closeType) {

		// Back handling: an open help dialog is closed first, and only otherwise does the screen
		// return to area select.
		if (helpDialog.activeSelf) {
			ClickHelpClose ();
		} else {
			ReturnScene ();
		}
	}	
	
	/// <summary>
	/// レイヤーを開く処理.
	/// </summary>
	void OpenLayer() {
		// Registers LayerEnd as the close callback; OnEnable calls this on every enable.
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(new SceneManager.LayerClose(this.LayerEnd));
	}

	/// <summary>
	/// エリア選択画面に遷移する処理.
	/// </summary>
	void ReturnScene() {
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.AREA_SELECT, LoadingManager.FADE_TYPE.OUT, false );
	}

	void UpdateModeData() {

		// Each refresh resets the start hole to the first hole and the slider knob to 0.
		GameSaveData.SetStartHoleNo (0, true );
		startHoleSlider.SetKnobValue (0.0f);


		SingletonCustom<CaddieManager>.Instance.SetRandomChara();


		areaPreview.gameObject.SetActive (false);
		if (!GameSaveData.IsSinglePlay()) {

			for (int i = 0; i < this.modeButton.Length; i++) {
				// The play mode value is compared with i and used as an index, so modeButton must
				// follow the play mode numbering.
				this.modeButton[i].TextureName = GameSaveData.GetSelectPlayMode() != i ? BASE_BTN_NAME : SELE_BTN_NAME;
			}
			modeSeleFrame.localPosition = modeButton [GameSaveData.GetSelectPlayMode ()].transform.localPosition;

			for (int i = 0; i < this.playerNumButton.Length; i++) {
				this.playerNumButton[i].TextureName = GameSaveData.GetPlayerNum(true) != i ? BASE_BTN_NAME : SELE_BTN_NAME;
			}
			playerNumSeleFrame.localPosition = playerNumButton [GameSaveData.GetPlayerNum (true)].transform.localPosition;

			// This call can change both the player and CPU counts, which is why the member count
			// is recomputed afterwards.
			UpdatePlayerNumButton ();

			for (int i = 0; i < this.cpuNumButton.Length; i++) {
				this.cpuNumButton[i].Button.TextureName = GameSaveData.GetCpuNum() != i ? BASE_BTN_NAME : SELE_BTN_NAME;
			}
			cpuNumSeleFrame.localPosition = cpuNumButton [GameSaveData.GetCpuNum ()].transform.localPosition;
			UpdateCpuNumButton (GameSaveData.GetCpuNum ());

			GameSaveData.SetMemberNum (GameSaveData.GetPlayerNum (false) + GameSaveData.GetCpuNum (), true);

			for (int i = 0; i < this.difficultyButton.Length; i++) {
				// Difficulty buttons are greyed whenever there are no CPUs; the difficulty frame
				// is hidden in that case.
				this.difficultyButton[i].Color  = (GameSaveData.GetCpuNum() == 0 		  ?  Color.white * BUTTON_DIM_ALPHA : Color.white);
				this.difficultyButton[i].Alpha  = 1.0f;
			}

			difficultySeleFrame.gameObject.SetActive( ! ( GameSaveData.GetCpuNum () == 0 )  );
			if (GameSaveData.GetCpuNum () != 0) {
				for (int i = 0; i < this.difficultyButton.Length; i++) {
					this.difficultyButton [i].Button.TextureName = GameSaveData.GetCpuStrength () != i ? BASE_BTN_NAME : SELE_BTN_NAME;
				}
				difficultySeleFrame.localPosition = difficultyButton [GameSaveData.GetCpuStrength ()].transform.localPosition;

			}

		} else {
			// _init forces a redraw even when hole 0 was the last hole previewed.
			holeDataPreview.Show( 0, true);
			areaPreview.gameObject.SetActive (true);
			areaPreview.ShowAreaPreview (GameSaveData.GetSelectAreaNo (), 0.5f);
		}

		helpButton.SetActive (! GameSaveData.IsSinglePlay ());
		isClosehelpDialog = false;
		helpDialog.SetActive (false);
		helpDialogFade.SetActive (false);

		// The hole-count buttons are refreshed in both single and multiplayer play.
		for (int i = 0; i < this.holeNumButton.Length; i++) {
			this.holeNumButton[i].TextureName = GameSaveData.GetSelectHoleNum(true) != i ? BASE_BTN_NAME : SELE_BTN_NAME;
		}
		holeNumSeleFrame.localPosition = holeNumButton [GameSaveData.GetSelectHoleNum (true)].transform.localPosition;

		// The text is 1-based; everything that reads it subtracts 1.
		startHoleNo.text = (GameSaveData.GetStartHoleNo () + 1).ToString ();

	}


	public void ClickModeButton(int _no) {
		if (!IsActive ()) {
			return;
		}

		// Old button unhighlighted, choice stored, new button highlighted and framed; the same
		// order is used by the other handlers.
		modeButton [GameSaveData.GetSelectPlayMode ()].TextureName = BASE_BTN_NAME;
		GameSaveData.SetSelectPlayMode(_no, true);
		modeButton [GameSaveData.GetSelectPlayMode ()].TextureName = SELE_BTN_NAME;
		modeSeleFrame.localPosition = modeButton [GameSaveData.GetSelectPlayMode ()].transform.localPosition;

		// A new play mode changes which player counts are allowed, so those buttons and the CPU
		// count are rechecked.
		UpdatePlayerNumButton ();

		GameSaveData.SetMemberNum (GameSaveData.GetPlayerNum () + GameSaveData.GetCpuNum (), true);

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);

	}

	public void ClickPlayerNumButton(int _no) {
		if (!IsActive ()) {
			return;
		}

		Color dimColor = Color.white * BUTTON_DIM_ALPHA;
		dimColor.a = 1.0f;
		// _no is a count starting at 1, so its button sits at _no - 1.
		if (playerNumButton [_no - 1].Color == dimColor) {
			return;
		}
		this.playerNumButton[GameSaveData.GetPlayerNum(true)].TextureName = BASE_BTN_NAME;	//前回選択していたボタンを通常の色にもどす

		GameSaveData.SetPlayerNum(_no, true );
				
		this.playerNumButton[GameSaveData.GetPlayerNum(true)].TextureName= SELE_BTN_NAME;	//対象のボタンをハイライトさせる
		playerNumSeleFrame.localPosition = playerNumButton [GameSaveData.GetPlayerNum(true)].transform.localPosition;

		// The CPU count is clamped to the limit. For example, in match play (limit 2) with 2
		// players and 1 CPU, the sum of 3 is at least 2, so CPUs become 0. A single player with no
		// CPU gets 1 CPU.
		if (GameSaveData.GetPlayerNum (false) + GameSaveData.GetCpuNum () >= this.GetMaxMemberNum() ) {	//プレイヤーとCPUの合計数がプレイ可能な人数を超えてしまった場合にCPUの人数を直す処理
			UpdateCpuNumButton ( this.GetMaxMemberNum () - GameSaveData.GetPlayerNum (false) );
		} else if (GameSaveData.GetPlayerNum (false) == 1 && GameSaveData.GetCpuNum () == 0) {
			UpdateCpuNumButton ( 1 );
		} else {
			UpdateCpuNumButton ( GameSaveData.GetCpuNum () );
		}
		GameSaveData.SetMemberNum (GameSaveData.GetPlayerNum () + GameSaveData.GetCpuNum (), true);

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	public void ClickCpuNumButton(int _no) {
		if (!IsActive ()) {
			return;
		}

		Color dimColor = Color.white * BUTTON_DIM_ALPHA;
		dimColor.a = 1.0f;
		// CPU buttons are indexed by the CPU count itself, starting at 0.
		if (cpuNumButton [_no].Button.Color == dimColor) {
			return;
		}

		UpdateCpuNumButton (_no);

		GameSaveData.SetMemberNum (GameSaveData.GetPlayerNum () + GameSaveData.GetCpuNum (), true);

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);

	}
		



	void UpdatePlayerNumButton() {

		for (int i = 0; i < playerNumButton.Length; i++) {

			// In match play only indices 0 and 1 stay bright; in stroke play index 0 is greyed.
			// Any other mode leaves all buttons bright.
			playerNumButton [i].Color = Color.white * (    ( !GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.MATCH) || i < 2) && ( !GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.STROKE) || i != 0) ? 1.0f : BUTTON_DIM_ALPHA );
			playerNumButton [i].Alpha = 1.0f;
		}
		// Match play with more than two members drops to 1 player when CPUs exist, or else to 2
		// players.
		if ( GameSaveData.CheckSelectPlayMode (GameSaveData.PlayMode.MATCH) && GameSaveData.GetMemberNum () > 2) {	//マッチプレイを選択していた場合
			playerNumButton[GameSaveData.GetPlayerNum(true)].TextureName = BASE_BTN_NAME;
			if (GameSaveData.GetCpuNum () > 0) {
				GameSaveData.SetPlayerNum ( 1,  true);
			} else {
				GameSaveData.SetPlayerNum ( 2,  true);
			}
			playerNumButton[GameSaveData.GetPlayerNum(true)].TextureName = SELE_BTN_NAME;
			playerNumSeleFrame.localPosition = playerNumButton [GameSaveData.GetPlayerNum(true)].transform.localPosition;
		}else if ( GameSaveData.CheckSelectPlayMode (GameSaveData.PlayMode.STROKE) && GameSaveData.GetPlayerNum (false) == 1) { 		//ストロークプレイを選択していた場合
			playerNumButton[GameSaveData.GetPlayerNum(true)].TextureName = BASE_BTN_NAME;
			GameSaveData.SetPlayerNum (2,  true);
			playerNumButton[GameSaveData.GetPlayerNum(true)].TextureName = SELE_BTN_NAME;
			playerNumSeleFrame.localPosition = playerNumButton [GameSaveData.GetPlayerNum(true)].transform.localPosition;
		}


		// Stroke play always clears CPUs. Otherwise the clamp matches ClickPlayerNumButton, but
		// the 1-player, 0-CPU fix applies only in match play.
		if ( GameSaveData.CheckSelectPlayMode (GameSaveData.PlayMode.STROKE)) {
			UpdateCpuNumButton ( 0 );
		}else if (GameSaveData.GetPlayerNum (false) + GameSaveData.GetCpuNum () >= this.GetMaxMemberNum()) {	//プレイヤーとCPUの合計数がプレイ可能な人数を超えてしまった場合にCPUの人数を直す処理
			UpdateCpuNumButton ( this.GetMaxMemberNum () - GameSaveData.GetPlayerNum (false) );
		} else if (GameSaveData.GetPlayerNum () == 1 && GameSaveData.GetCpuNum () == 0 && GameSaveData.CheckSelectPlayMode (GameSaveData.PlayMode.MATCH)) {
			UpdateCpuNumButton ( 1 );
		}else{
			UpdateCpuNumButton ( GameSaveData.GetCpuNum () );
		}
	}

	void UpdateCpuNumButton(int _no) {
		// The previous selection is unhighlighted before SetCpuNum, because the index comes from
		// the stored count.
		cpuNumButton[GameSaveData.GetCpuNum()].Button.TextureName = BASE_BTN_NAME;
		GameSaveData.SetCpuNum (_no, true);
		cpuNumButton[GameSaveData.GetCpuNum()].Button.TextureName = SELE_BTN_NAME;

		// The CPU selection frame is only shown in match play.
		cpuNumSeleFrame.gameObject.SetActive (GameSaveData.CheckSelectPlayMode (GameSaveData.PlayMode.MATCH));

		if (cpuNumSeleFrame.gameObject.activeSelf) {
			cpuNumSeleFrame.localPosition = cpuNumButton [GameSaveData.GetCpuNum ()].transform.localPosition;
		}
		for (int i = 0; i < cpuNumButton.Length; i++) {
			// Dimming rules: every CPU button is greyed in stroke play, and 0 CPUs is greyed for a
			// single player. Any count that pushes the total past the limit is also greyed. For
			// example, in match play with 1 player, index 0 is greyed, 1 is allowed (total 2), and
			// 2 is greyed (3 > 2).
			if ((i == 0 && GameSaveData.GetPlayerNum (false) == 1) || GameSaveData.CheckSelectPlayMode (GameSaveData.PlayMode.STROKE)) {
				cpuNumButton [i].Color = Color.white * BUTTON_DIM_ALPHA;
			} else if (GameSaveData.GetPlayerNum (false) + i > this.GetMaxMemberNum () ) {
				cpuNumButton [i].Color = Color.white * BUTTON_DIM_ALPHA;
			} else {
				cpuNumButton [i].Color = Color.white;
			}
			cpuNumButton [i].Alpha = 1.0f;
		}

		for (int i = 0; i < difficultyButton.Length; i++) {
			difficultyButton [i].Color = (GameSaveData.GetCpuNum () == 0 ? Color.white * BUTTON_DIM_ALPHA : Color.white);
			difficultyButton [i].Alpha = 1.0f;
			// With no CPUs, no difficulty button keeps the selected texture.
			difficultyButton [i].Button.TextureName = GameSaveData.GetCpuStrength () != i || GameSaveData.GetCpuNum () == 0 ? BASE_BTN_NAME : SELE_BTN_NAME;
		}

		difficultySeleFrame.gameObject.SetActive ( ! ( GameSaveData.GetCpuNum () == 0 ) );
		if (difficultySeleFrame.gameObject.activeSelf) {
			difficultySeleFrame.localPosition = difficultyButton [GameSaveData.GetCpuStrength ()].transform.localPosition;
		}
	}

	public void ClickDifficultyButton(int _no) {
		if (!IsActive ()) {
			return;
		}
		// The sound below still plays when the click is ignored.
		if (GameSaveData.GetCpuNum () != 0) {	//難易度をクリックして良いのはCPU数が0ではない場合のみ

			difficultyButton [GameSaveData.GetCpuStrength ()].Button.TextureName = BASE_BTN_NAME;
			GameSaveData.SetCpuStrength(_no, true );
			difficultyButton [GameSaveData.GetCpuStrength ()].Button.TextureName = SELE_BTN_NAME;
			difficultySeleFrame.localPosition = difficultyButton [GameSaveData.GetCpuStrength ()].transform.localPosition; 

		}

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}
		
	public void ClickHoleNumButton(int _no) {
		if (!IsActive ()) {
			return;
		}
		// The hole-count choice is stored through the true overload and used as a button index.
		holeNumButton[ GameSaveData.GetSelectHoleNum(true)].TextureName = BASE_BTN_NAME;
		GameSaveData.SetSelectHoleNum(_no, true );
		Debug.Log( "GameSaveData.GetSelectHoleNum(true) = " + GameSaveData.GetSelectHoleNum(true) );
		holeNumButton[ GameSaveData.GetSelectHoleNum(true)].TextureName = SELE_BTN_NAME;
		holeNumSeleFrame.localPosition = holeNumButton[GameSaveData.GetSelectHoleNum(true)].transform.localPosition;

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}


	public void ClickStartHoleNoButton(int _num) {
		if (!IsActive ()) {
			return;
		}
		// The start hole wraps in both directions. If MAX_HOLE_NUM were 9, index 8 plus 1 gives 0,
		// and index 0 minus 1 gives 9 + (-1) = 8.
		int num = int.Parse (startHoleNo.text) - 1;
		if (_num >= 0) {
			num = (num + _num) % GameDataParams.MAX_HOLE_NUM;
		} else if (num + _num < 0) {
			num = GameDataParams.MAX_HOLE_NUM + (num + _num);
		} else {
			num += _num;
		} 

		// The knob value is normalized to 0..1, so the last hole maps to 1.
		startHoleSlider.SetKnobValue( num / (float)( GameDataParams.MAX_HOLE_NUM - 1 ));
		// Without _init the preview redraws only if the hole changed.
		holeDataPreview.Show (num);
		GameSaveData.SetStartHoleNo ( num ,  true);

		SingletonCustom<CaddieManager>.Instance.SetRandomChara();

		startHoleNo.text = (num + 1).ToString();

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}


	public void ClickReturnButton() {
		if (!IsActive ()) {
			return;
		}
		ReturnScene ();

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}


	/// <summary>
	/// 決定ボタンを押したときに実行
	/// </summary>
	public void ClickDecisionButton() {
		if (!IsActive ()) {
			return;
		}
		// The start hole is taken from the text so that slider changes are included, and play
		// begins at that hole.
		GameSaveData.SetStartHoleNo ( int.Parse(startHoleNo.text) - 1 ,  true);
		GameSaveData.SetPlayHoleNo (GameSaveData.GetStartHoleNo(), true);

		SingletonCustom<SceneManager>.Instance.NextScene ( SceneManager.SceneType.CLUB_SELECT,  LoadingManager.FADE_TYPE.OUT ,false );

		if (SingletonCustom<AudioManager>.Instance != null) {
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		}
	}

	public void ClickHelpButton() {
		if (!IsActive ()) {
			return;
		}
		// Opening stops any running tween, starts the dialog at zero scale, and grows it to 1 over
		// 0.5 seconds.
		helpDialogFade.SetActive (true);

		iTween.Stop (helpDialog);
		helpDialog.transform.SetLocalScaleX(0.0f);
		helpDialog.transform.SetLocalScaleY(0.0f);

		helpDialog.SetActive (true);
		iTween.ScaleTo (helpDialog, iTween.Hash (
			iTween.PARAM_LIST.TIME, 0.5f,
			iTween.PARAM_LIST.IS_LOCAL, true,

			iTween.PARAM_LIST.X, 1.0f,			
			iTween.PARAM_LIST.Y, 1.0f,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack

		));
		// Resetting the flag matters: iTween.Stop cancels a close in progress, so its HelpClose
		// callback never runs.
		isClosehelpDialog = false;


		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	public void ClickHelpClose() {

		if (isClosehelpDialog) {
			Debug.Log ("ヘルプを閉じている最中");
			return;
		}

		iTween.Stop (helpDialog);

		// iTween calls HelpClose by name on this object when the shrink ends, so renaming that
		// method leaves the dialog active.
		iTween.ScaleTo (helpDialog, iTween.Hash (
			iTween.PARAM_LIST.TIME, 0.5f,
			iTween.PARAM_LIST.IS_LOCAL, true,

			iTween.PARAM_LIST.X, 0.0f,			
			iTween.PARAM_LIST.Y, 0.0f,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack,

			iTween.PARAM_LIST.CALL_END_METHOD, "HelpClose",
			iTween.PARAM_LIST.CALL_END_METHOD_TARGET, gameObject
		));

		isClosehelpDialog = true;

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	/// <summary>
	/// Runs at the end of the close tween to hide the dialog and fade and allow the next close.
	/// </summary>
	public void HelpClose() {
		helpDialog.SetActive (false);
		helpDialogFade.SetActive (false);
		isClosehelpDialog = false;
	}

	private int GetMaxMemberNum() {
		// Match play allows 2 members; other modes allow MAX_PLAYER_NUM.
		return ( ! GameSaveData.CheckSelectPlayMode (GameSaveData.PlayMode.MATCH) ?  GameDataParams.MAX_PLAYER_NUM : 2 );
	}

	private void FixedUpdate() {
		if (startHoleSlider.GetIsKnobSlide() == true) {
			// While the knob is dragged, the scroll value is turned into a 1-based hole by
			// truncation. If MAX_HOLE_NUM were 9, a value of 0.5 gives 4 + 1 = 5. Work is done
			// only when the number changes, so the sound and caddie change fire once per step.
			if (int.Parse (startHoleNo.text) != ((int)(startHoleSlider.GetScrollValue () * (GameDataParams.MAX_HOLE_NUM - 1)) + 1)) {
				SingletonCustom<CaddieManager>.Instance.SetRandomChara();

				startHoleNo.text = ((int)(startHoleSlider.GetScrollValue () * (GameDataParams.MAX_HOLE_NUM - 1)) + 1).ToString();
				// The preview updates only when the single-play settings are visible.
				if (singleHoleSettings.activeSelf) {
					holeDataPreview.Show (int.Parse (startHoleNo.text) - 1);
				}

				SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SCROLL_CURSOR);
			}
		}
	}

}
