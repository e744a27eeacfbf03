/*
 * Drives one round of play through a chain of states: course creation, the opening camera
 * direction, main play, an optional win animation and then the result display. Init resets the
 * shared flags, starts the area music, registers the back handler and enters the first state. Each
 * SetState call is given an entry method and a second method that checks a condition before
 * calling SetState for the next state. The static gameStartFlg and gameEndFlg link this scene to
 * other code: play ends when gameEndFlg becomes true, and StateGameMain then picks either the win
 * path or the plain result path from the game and play modes.
 */
using UnityEngine;

/// <summary>
/// メイン画面
/// </summary>
public class Scene_Main : StateBaseClass
{
	/// <summary>
	/// Each dialog field is set only in StateResult, when that mode's dialog is created; LayerEnd
	/// forwards the back action to whichever one is non-null.
	/// </summary>
	EditUploadDialog			instanceEditUploadDialog;			//!< 編集コースアップロードするときのダイアログ
	EditPlayResultDialog		instanceEditResultDialog;			//!< 編集コースプレイ画面
	ChallengeResultDialog		instanceChallengeResultDialog;		//!< チャレンジプレイ結果画面

	/// <summary>
	/// These flags are static so other code can read whether play has started and signal its end.
	/// Init clears both because static values outlive a scene instance.
	/// </summary>
	public static bool  gameStartFlg                    = false;		//!< ゲームスタートフラグ
	public static bool  gameEndFlg                    = false;			//!< ゲーム終了フラグ

    /// <summary>
    /// Guards StateResult so the result dialog or screen is created once per round, even if that
    /// state runs more than once.
    /// </summary>
    bool                isShowResult                        = false;    //!< リザルト表示の有無
    public GameObject[] debugButton;                                    //!< デバッグボタン

    public override void Init()
    {
        // Registers LayerEnd as the close handler for the current layer before music or states
        // start.
        OpenLayer();

        //BGM再生
        SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
		SingletonCustom<AudioManager>.Instance.AreaBgmPlay(GameSaveData.GetSelectAreaNo(), true, 0f, GameDataParams.BGM_VOLUME);

        //初期化
		gameStartFlg = gameEndFlg                    = false;
        isShowResult                                        = false;

		// In single play, a score comparison is recorded only when the hole being played equals
		// the starting hole.
		if(GameSaveData.IsSingleMode())
		{
			if(GameSaveData.GetStartHoleNo() == GameSaveData.GetPlayHoleNo()) 
			{
				GameSaveData.SetRecordScoreCompare(GameSaveData.GetSelectAreaNo(), GameSaveData.GetStartHoleNo(), GameSaveData.GetSelectHoleNum(false), true);
			}
		}	

		SetState(StateCreateCourse);

		AdManager.Instance.ShowBanner (AdManager.BANNER_POS.BOTTOM, true);

        //初回プレイ時(チュートリアル)のボタン操作抑制解除
        if(SingletonCustom<TutorialManager>.Instance.IsPlaying())
        {
			SingletonCustom<TutorialManager>.Instance.SetActiveCollider(true);
        }
    }

    private void OnDisable()
    {
        // Stops the two hole-end sound effects that StateResult may have started.
        SingletonCustom<AudioManager>.Instance.SeStop(AudioManager.SE_INDEX.HOLE_END);
		SingletonCustom<AudioManager>.Instance.SeStop(AudioManager.SE_INDEX.FINAL_HOLE_END);
        // Drops the StartMainTutorial call queued by Invoke if the scene is disabled before its
        // one-second wait ends.
        CancelInvoke();
    }

	//! レイヤー終了時の処理
	void LayerEnd(SceneManager.LayerCloseType _closeType)
	{
        // During the tutorial the back action does nothing. Otherwise an open dialog takes it
        // first, checked in the order upload, edit result, challenge result. Network play ignores
        // it, and in all other cases the pause screen opens.
        if(SingletonCustom<TutorialManager>.Instance.IsPlaying()) return;

		if(instanceEditUploadDialog != null)
		{
			instanceEditUploadDialog.BackKey();
			return;
		}
		if(instanceEditResultDialog != null)
		{
			instanceEditResultDialog.ClickBack();
			return;
		}
		if(instanceChallengeResultDialog != null)
		{
			instanceChallengeResultDialog.ClickReturn();
			return;
		}
		if(GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.NETWORK_PLAY)) return;
		
		SingletonCustom<GUIManager>.Instance.ShowPause ();
	}

	//! メニュー系のレイヤーを作成
    void OpenLayer()
    {
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(LayerEnd);
    }

	/// <summary>
    /// コース生成ステート
    /// </summary>
	void StateCreateCourse()
    {
		//レイアウト作成
		SingletonCustom<CourseManager>.Instance.CreateCourse();
		

		SingletonCustom<GUIManager>.Instance.SetUIData ();
		
        // Moves on once the course and its UI data exist; the next state begins by playing the
        // opening camera direction.
        SetState(StateStartProductionInit, StateStartProduction);
    }

    void StateStartProductionInit()
    {
		SingletonCustom<CourseManager>.Instance.PlayStartCameraDirection ();
    }

    void StateStartProduction()
	{
		// Waits until the opening camera direction reports finished, then starts main play.
		if(!SingletonCustom<CourseManager>.Instance.IsStartCameraDirection()) 
		{
			SetState(StateGameMainInit, StateGameMain);
		}
	}

    void StateGameMainInit()
    {
        SingletonCustom<PlayerManager>.Instance.GameStart ();
		
		// gameEndFlg is cleared again here so a leftover true value cannot end the round the
		// moment StateGameMain first runs.
		gameStartFlg = true;

		gameEndFlg = false;

		//チュートリアル設定
		Invoke("StartMainTutorial", 1.0f);
    }

    void StateGameMain()
    {
        // Nothing happens until some other code sets gameEndFlg.
        if(gameEndFlg)
        {
            //対戦モード ・ライバル対戦からの集計
            if(GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.MULTI) || GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.NETWORK_PLAY))
            {
                // In multi and network play the hole's win is recorded first, so IsMatchGameEnd
                // reads counts that include this hole.
                GameSaveData.SetMatchPlayWin(GameSaveData.GetPlayHoleNo(), GameSaveData.GetMemberNum(), true);

                //決着がついていれば終了
				if(GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.MATCH) && IsMatchGameEnd())
                {
                    Debug.Log("勝ち目なし");
                    // In match play, a decided match is turned into END_HOLE so the branch below
                    // treats it like the final hole.
                    SingletonCustom<PlayerManager>.Instance.SetResultType(PlayerManager.ResultType.END_HOLE);
                }
            }

            // The win path is taken for multi play at END_HOLE, multi match play at NEXT_HOLE, or
            // any network play. Every other case goes to the result state, passing 0.5 as the
            // third argument.
            if((SingletonCustom<PlayerManager>.Instance.GetResultType() == PlayerManager.ResultType.END_HOLE  && GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.MULTI))
			|| (SingletonCustom<PlayerManager>.Instance.GetResultType() == PlayerManager.ResultType.NEXT_HOLE && GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.MULTI) && GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.MATCH))
			|| (GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.NETWORK_PLAY)))
			{
				//マルチプレイ最終ホール終了 or CPUマッチいずれかが終了している場合
				SetState(StateWinProductionInit, StateWinProduction);
			}
            else
            {
                SetState(StateResultInit, StateResult, 0.5f);
            }
        }
	}

    //! 対戦ゲームで勝敗が決していたらtrue
	public bool IsMatchGameEnd()
    {
        //マッチ勝敗決着判定 １勝上げていてかつ残りホールが１以下なら終了
		int[] matchWinCount = GameSaveData.GetMatchPlayWinNum(GameSaveData.GetPlayHoleNo ());
		// Counts the holes played so far, the current one included, wrapping past the last hole
		// number. With MAX_HOLE_NUM 18 and start hole 16, play hole 16 gives 1 and play hole 0
		// gives (0 + 2) % 18 + 1 = 3.
		int playHoleNum = (GameSaveData.GetPlayHoleNo () + (GameDataParams.MAX_HOLE_NUM-GameSaveData.GetStartHoleNo())) % GameDataParams.MAX_HOLE_NUM + 1;
		int remainCnt = GameSaveData.GetSelectHoleNum (false) - playHoleNum;
		// The match is decided when the win gap between the first two entries is larger than the
		// holes left. With 3 selected holes, 2 played and wins of 2 to 0, the check is 2 > 1, so
		// it returns true.
		return ( (Mathf.Abs (matchWinCount [0] - matchWinCount [1])) > remainCnt );
    }

    //! チュートリアルスタート
    void StartMainTutorial()
    {
        //基礎操作チュートリアル
		SingletonCustom<TutorialManager>.Instance.PlayTutorial();

        //初回プレイ時(チュートリアル)のボタン操作抑制
		SingletonCustom<TutorialManager>.Instance.SetActiveCollider(false);
    }
	
    void StateResultInit()
    {
        Debug.Log ("StateResultInit");
    }

    void StateResult()
    {
        if(!isShowResult)
        {
            isShowResult = true;
			// Each mode loads its own dialog from Resources and parents it under the GUI manager
			// at local z -50. The stored field lets LayerEnd route the back action to that dialog.
			if(GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.TEST_PLAY))
            {
				instanceEditUploadDialog = ((GameObject)Instantiate(Resources.Load("EditUploadDialog"))).GetComponent<EditUploadDialog>();
				instanceEditUploadDialog.transform.parent = SingletonCustom<GUIManager>.Instance.transform;
				instanceEditUploadDialog.transform.SetLocalPositionZ(-50);
				instanceEditUploadDialog.Open();

            }
			else if(GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.EDIT_PLAY))
			{
				instanceEditResultDialog = ((GameObject)Instantiate(Resources.Load("EditPlayResultDialog"))).GetComponent<EditPlayResultDialog>();
				instanceEditResultDialog.transform.parent = SingletonCustom<GUIManager>.Instance.transform;
				instanceEditResultDialog.transform.SetLocalPosition(0, 0, -50);
				instanceEditResultDialog.Open(SingletonCustom<PlayerManager>.Instance.GetBatsNum(0), true);
			}
			else if(GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.CHALLENGE_PLAY))
			{
				instanceChallengeResultDialog = ((GameObject)Instantiate(Resources.Load("ChallengeResultDialog"))).GetComponent<ChallengeResultDialog>();
				instanceChallengeResultDialog.transform.parent = SingletonCustom<GUIManager>.Instance.transform;
				instanceChallengeResultDialog.transform.SetLocalPosition(0, 0, -50);
				instanceChallengeResultDialog.Open(SingletonCustom<PlayerManager>.Instance.GetBatsNum(0));
			}
			//ホール終了
			else
			{
				// For other modes, both result types replace the area BGM and environmental sound
				// with result music, and only END_HOLE passes true to ShowResult. Any other result
				// type shows nothing here.
				switch(SingletonCustom<PlayerManager>.Instance.GetResultType())
				{
				case PlayerManager.ResultType.NEXT_HOLE:
					SingletonCustom<GUIManager>.Instance.ShowResult (false);
					SingletonCustom<AudioManager>.Instance.AreaBgmStop(GameSaveData.GetSelectAreaNo());
					SingletonCustom<EnvironmentalSound>.Instance.StopSound ();
					SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.RESULT, true, 0f, GameDataParams.BGM_VOLUME);
					SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.HOLE_END, false);
					break;
				case PlayerManager.ResultType.END_HOLE:
					SingletonCustom<GUIManager>.Instance.ShowResult (true);
					SingletonCustom<AudioManager>.Instance.AreaBgmStop(GameSaveData.GetSelectAreaNo());
					SingletonCustom<EnvironmentalSound>.Instance.StopSound ();
					SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.RESULT, true, 0f, GameDataParams.BGM_VOLUME);
				
					//オンライン対戦ではSEを流さない
					if(!SingletonCustom<SceneManager>.Instance.CheckNowScene(SceneManager.SceneType.ONLINE_BATTLE))
					{
							SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.FINAL_HOLE_END, false);
					}
	
					break;
				}
			}
        }
    }

    void StateWinProductionInit()
    {
        Debug.Log("StateWinProductionInit");
		// Rankings are decided here, before the win animation is shown or network play goes
		// straight to the result state.
		GameSaveData.DecideBattleRanking ((GameSaveData.PlayMode)GameSaveData.GetSelectPlayMode ());
		
		//アルティメットバトルではWIN演出なし
		if(GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.NETWORK_PLAY))
		{
			// Network play skips the win animation. The other branch passes true to
			// ShowWinProduction only for multi match play.
			SetState(StateResultInit, StateResult, 0.0f);
		}
		else SingletonCustom<GUIManager>.Instance.ShowWinProduction(GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.MULTI) && GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.MATCH));
    }

    void StateWinProduction()
    {
        // Moves to the result state once mStateTime reaches 3, which keeps the win animation on
        // screen until then.
        if(mStateTime >= 3)
        {
            SetState(StateResultInit, StateResult, 0);
        }
    }

    public void ClickPauseButton()
    {
		// This handler and most of the other button handlers return early unless IsActive reports
		// true; ClickHelpButton and ClickCupIn do not check it.
		if(!IsActive ()) return;
		SingletonCustom<GUIManager>.Instance.ShowPause ();
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false);
    }

    public void ClickRetryButton()
    {
        if(!IsActive ()) return;

		// Retry reloads the MAIN scene itself.
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.MAIN, LoadingManager.FADE_TYPE.OUT, false);
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false);
    }

    public void ClickAreaSelectButton()
    {
        if(!IsActive()) return;

		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.AREA_SELECT, LoadingManager.FADE_TYPE.OUT, false);
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false);
    }

	/// <summary>
	/// デバッグ用メニューオープン
	/// </summary>
    public void ClickDebugButton()
    {
		if(!IsActive ()) return;

		// Each click flips the debug panel between shown and hidden.
		SingletonCustom<GUIManager>.Instance.placeDebug.SetActive(!SingletonCustom<GUIManager>.Instance.placeDebug.activeSelf);
    }

	/// <summary>
	/// タイトルに戻るボタン
	/// </summary>
    public void ClickTitleButton()
    {
		if(!IsActive()) return;

        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT, false);
    }

	/// <summary>
	/// ヘルプボタンを押した時の処理
	/// </summary>
	public void ClickHelpButton()
	{
		//優先順位の問題でこの画面のメソッドではない
        SingletonCustom<Scene_Help>.Instance.ShowHelp();
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false);
	}

	/// <summary>
	/// メニューを押した時の処理
	/// </summary>
    public void ClickMenuButton()
    {
        if(!IsActive()) return;

        // Flips each debug button separately, so the buttons show and hide together only if they
        // start in the same state.
        for(int i=0; i<debugButton.Length; i++)
        {
            debugButton[i].SetActive(!debugButton[i].activeSelf);
        }
    }

    public void ClickCupIn()
    {
		// Debug shortcut: calls DebugCupIn for the current turn's player only when that player has
		// a ball.
		if(SingletonCustom<PlayerManager>.Instance.GetBall(SingletonCustom<PlayerManager>.Instance.GetNowTurnNo()) != null)
		{
			SingletonCustom<PlayerManager>.Instance.DebugCupIn(SingletonCustom<PlayerManager>.Instance.GetNowTurnNo());
		}
    }
}
