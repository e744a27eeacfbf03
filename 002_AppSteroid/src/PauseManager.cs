/*
 * Drives the in-game pause layer: its layout, its buttons and how it closes. OpenPause stores the
 * score board, positions the anchors, picks which buttons show for the current game mode, sets the
 * pause flag and activates the object. Activation then fires OnEnable, which registers LayerEnd as
 * the scene layer's close callback. Each click handler returns early when IsActive() is false. The
 * ones that leave the scene confirm first through a DM dialog and then call
 * SceneManager.NextScene. Every path back to play goes through ClosePause, which uses the score
 * board stored by OpenPause, so OpenPause must run before it.
 */
using UnityEngine;

public class PauseManager : MonoBehaviourExtension {

    [Header("タイトルアンカー")]
    [SerializeField]
    private Transform                                   titleAnchor = null;                 //タイトルアンカー
    [Header("ボタンアンカー")]
    [SerializeField]
    private Transform                                   buttonAnchor = null;                //ボタンアンカー
    /// <summary>
    /// Set on the first OpenPause so the relative anchor moves are applied only once. AddPositionY
    /// and Translate add to the current position, so repeating them on each open would push the
    /// anchors further every time.
    /// </summary>
    private bool                                        isApplyOffset = false;
    [Header("エディット関連用ボタンアンカー")]
    [SerializeField]
    private Transform                                   editButtonAnchor = null;            //エディット関連用ボタンアンカー
    [Header("移動ボタンアンカー")]
    [SerializeField]
    private Transform                                   moveButtonAnchor = null;            //移動ボタンアンカー
    [Header("エリアセレクトボタン")]
    [SerializeField]
    private GameObject                                  areaSelectButton = null;            //エリアセレクトボタン
    [Header("タイトルボタン")]
    [SerializeField]
    private GameObject                                  titleButton = null;                 //タイトルボタン
    [Header("つくるボタン")]
    [SerializeField]
    private GameObject                                  editButton = null;                  //つくるボタン
    [Header("エディットタイトルボタン")]
    [SerializeField]
    private GameObject                                  editTitleButton = null;             //エディットタイトルボタン
    [Header("サウンドボタン")]
    [SerializeField]
    public tk2dButtonController                      soundButton = null;                 //サウンドボタン
    [Header("リトライレイアウト")]
    [SerializeField]
    private GameObject                                  layoutRetry = null;                 //リトライレイアウト
    /// <summary>
    /// A fixed local y for the title anchor during edit, test and challenge play. It replaces any
    /// vertical offset the title anchor was given in OpenPause.
    /// </summary>
    private readonly float                              editTilteAnchorPosY = 170f;         //エディットタイトルアンカーポジションY
    [Header("スコアボードアンカー")]
    [SerializeField]
    public Transform                                    scoreBoardAnchor = null;            //スコアボードアンカー
    /// <summary>
    /// Set by OpenPause and closed by ClosePause. It stays null until the first OpenPause.
    /// </summary>
    private ScoreBoardManager                           scoreBoardManager = null;
    [Header("キャディー選択フレーム")]
    [SerializeField]
    public Transform                                    caddieSelectFrame = null;           //キャディー選択フレーム
    [Header("キャディー選択ボタン")]
    [SerializeField]
    public Transform[]                                  caddieSelectButton = null;          //キャディー選択ボタン
    [Header("キャディー関係のオブジェクト")]
    [SerializeField]
    public GameObject                                   caddieObject = null;                //キャディー関係のオブジェクト
    [Header("中断ボタン")]
    [SerializeField]
    public tk2dButtonController                      playBreakButton = null;                 //中断ボタン

    /// <summary>
    /// Runs each time the object is activated, including at the end of OpenPause. It registers the
    /// close callback and moves the selection frame onto the button at the saved caddie index,
    /// keeping the frame's own z.
    /// </summary>
    private void OnEnable()
    {
        OpenLayer();

        //フレーム移動
        caddieSelectFrame.SetPosition(caddieSelectButton[GameSaveData.GetCaddieSelectNo()].transform.position.x, caddieSelectButton[GameSaveData.GetCaddieSelectNo()].transform.position.y, caddieSelectFrame.position.z);
    }

    /// <summary>
    /// Handed to SceneManager as the close callback for the current layer. It plays the button
    /// sound and then closes the pause as if the return button had been pressed.
    /// </summary>
    void LayerEnd(SceneManager.LayerCloseType _closeType)
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        ClosePause();
    }

    private void OpenLayer()
    {
        // ウインドウが閉じられる時に処理を教えます
        SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(LayerEnd);
    }

    /// <summary>
    /// The score board is kept so ClosePause can close it later.
    /// </summary>
    public void OpenPause(ScoreBoardManager _scoreBoardManager)
    {
        scoreBoardManager = _scoreBoardManager;
        //マルチモード時はオフセットを適用
        if (isApplyOffset == false)
        {
            isApplyOffset = true;
            //プレイ中断対応
            playBreakButton.gameObject.SetActive(GameSaveData.IsSingleMode());
            //シングルプレイ以外
            if (GameSaveData.IsSingleMode() == false)
            {
                // Outside single mode, the title, the move buttons and the score board anchor all
                // drop by 150. The score board anchor moves before the board is placed on it, so
                // the board drops too.
                titleAnchor.transform.AddPositionY(-150.0f);
                moveButtonAnchor.transform.AddPositionY(-150.0f);
                scoreBoardAnchor.transform.AddPositionY(-150.0f);
            }
            //オフセットを適用
            Debug.Log("スコアボードサイズ = " + scoreBoardManager.GetAddLengthVertical());
            // The title moves up and the move buttons move down by half the board's extra vertical
            // length, so the gap between them grows by the full amount. An extra 200 moves each by
            // 100.
            titleAnchor.transform.Translate(0, _scoreBoardManager.GetAddLengthVertical() * 0.5f, 0);
            moveButtonAnchor.transform.Translate(0, -_scoreBoardManager.GetAddLengthVertical() * 0.5f, 0);
            _scoreBoardManager.transform.SetPosition(scoreBoardAnchor.position.x, scoreBoardAnchor.position.y, scoreBoardAnchor.position.z);
        }

        // In any mode other than SINGLE or MULTI, the move buttons shift to local x -120 and the
        // area select button is hidden.
        if (GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.SINGLE) == false
            && GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.MULTI) == false)
        {
            //ボタンを操作
            moveButtonAnchor.SetLocalPositionX(-120.0f);
            areaSelectButton.SetActive(false);
        }

        //エディットコースプレイ中
        if (GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.TEST_PLAY) || GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.EDIT_PLAY) || GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.CHALLENGE_PLAY))
        {
            // During test, edit or challenge play, the normal move buttons give way to the edit
            // button set, and the title is pinned to editTilteAnchorPosY.
            moveButtonAnchor.gameObject.SetActive(false);
            editButtonAnchor.gameObject.SetActive(true);
            titleAnchor.transform.SetLocalPositionY(editTilteAnchorPosY);

            //テストプレイまたはチャレンジモード
            if (GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.TEST_PLAY) || GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.CHALLENGE_PLAY))
            {
                //リトライレイアウト
                layoutRetry.SetActive(true);
                // Test and challenge play show the retry layout instead of the edit title button.
                editTitleButton.SetActive(false);
            }
        }

        // For a MyList course outside single play, the edit button takes the area select button's
        // place and local position.
        if (GameSaveData.CheckPlayCourseKind(GameSaveData.CourseKind.MyList) && GameSaveData.IsSinglePlay() == false)
        {
            areaSelectButton.SetActive(false);
            editButton.SetActive(true);
            editButton.transform.localPosition = areaSelectButton.transform.localPosition;
        }

        // Marks the game as paused at GAME level. ClosePause resets this to NONE.
        StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME);

        // Makes the sound icon match the current sound state before the layer becomes visible.
        if (SingletonCustom<AudioManager>.Instance.IsSound() == false) soundButton.TextureName = "btn_sound_off";
        else soundButton.TextureName = "btn_sound_on";

        // The caddie selection is shown only in SINGLE mode.
        if (GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.SINGLE))
        {
            caddieObject.SetActive(true);
        }
        else
        {
            caddieObject.SetActive(false);
        }
        // Activating the object here is what triggers OnEnable.
        base.gameObject.SetActive(true);
    }

    public void ClickSoundButton()
    {
        // When IsActive() is false, the click is ignored and the name of the current close
        // callback's method is logged.
        if (!IsActive()) { Debug.Log("IsActive() : " + SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack().Method.Name); return; }

        // Both the BGM and SE flags are flipped, and IsSound() decides the icon and whether music
        // stops or restarts.
        SingletonCustom<AudioManager>.Instance.ReverseBgmFlg();
        SingletonCustom<AudioManager>.Instance.ReverseSeFlg();

        //サウンドオフ
        if (SingletonCustom<AudioManager>.Instance.IsSound() == false)
        {
            soundButton.TextureName = "btn_sound_off";
            SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM, false);
        }
        //サウンドオン
        else
        {
            soundButton.TextureName = "btn_sound_on";
            // On turning sound back on, the BGM for the selected area restarts at the standard BGM
            // volume.
            SingletonCustom<AudioManager>.Instance.AreaBgmPlay(GameSaveData.GetSelectAreaNo(), true, 0f, GameDataParams.BGM_VOLUME);
        }

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

    public void ClickHelpButton()
    {
        if (!IsActive()) { Debug.Log("IsActive() : " + SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack().Method.Name); return; }

        SingletonCustom<Scene_Help>.Instance.ShowHelp();

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

    public void ClickAreaSelect()
    {
        if (!IsActive()) { Debug.Log("IsActive() : " + SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack().Method.Name); return; }

        // ダイアログが閉じられた時に呼ばれます
        SingletonCustom<DM>.Instance.OpenDialog(DM.PARAM_LIST.DIALOG_TEXT, "エリアセレクトに戻りますか？",
            DM.PARAM_LIST.CALL_BACK, DM.List(ReturnAreaSelect, null));

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }
    //エリアセレクトに戻る
    public void ReturnAreaSelect()
    {
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.AREA_SELECT, LoadingManager.FADE_TYPE.OUT);
    }

    public void ClickTitleButton()
    {
        if (!IsActive()) { Debug.Log("IsActive() : " + SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack().Method.Name); return; }

        // ダイアログが閉じられた時に呼ばれます
        SingletonCustom<DM>.Instance.OpenDialog(DM.PARAM_LIST.DIALOG_TEXT, "タイトルに戻りますか？", 
            DM.PARAM_LIST.CALL_BACK, DM.List(ReturnTitle, null));

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }
    //タイトルに戻る
    private void ReturnTitle()
    {
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT);
    }

    public void ClickEditButton()
    {
        if (!IsActive()) { Debug.Log("IsActive() : " + SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack().Method.Name); return; }

        // The prompt names the screen the player would return to: the edit screen in test play,
        // otherwise the create-and-play top menu.
        string dialogText = string.Empty;
        if (GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.TEST_PLAY))
        {
            dialogText = "つくる画面に戻りますか？";
        }
        else
        {
            dialogText = "つくる＆あそぶ画面の" + System.Environment.NewLine + "トップメニューに戻りますか？";
        }

        // ダイアログが閉じられた時に呼ばれます
        SingletonCustom<DM>.Instance.OpenDialog(DM.PARAM_LIST.DIALOG_TEXT, dialogText,
            DM.PARAM_LIST.CALL_BACK, DM.List(() =>
            {

                //テストプレイ(つくる)
                if (GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.TEST_PLAY))
                {
                    SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.EDIT_COURSE, LoadingManager.FADE_TYPE.OUT);
                }

                //つくる＆あそぶ
                if (GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.EDIT_PLAY) ||
                    GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.CHALLENGE_PLAY) ||
                    GameSaveData.CheckPlayCourseKind(GameSaveData.CourseKind.MyList))
                {
                    SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.EDIT_MODE_SELECT, LoadingManager.FADE_TYPE.OUT);
                }

            }, null));

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);

    }

    //戻るボタン
    public void ClickReturnButton()
    {
        if (!IsActive()) { Debug.Log("IsActive() : " + SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack().Method.Name); return; }

        // Closes without a dialog, the same as the layer's close callback.
        ClosePause();

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

    //リトライ
    public void ClickRetry()
    {
        if (!IsActive()) { Debug.Log("IsActive() : " + SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack().Method.Name); return; }

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        
        //テストプレイ(つくる)
        if (GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.TEST_PLAY))
        {
            // In test play, the first choice closes the pause and reloads the MAIN scene, and the
            // second just closes the pause.
            SingletonCustom<DM>.Instance.OpenDialog(DM.PARAM_LIST.DIALOG_TEXT, "リトライしますか？", 
                DM.PARAM_LIST.CALL_BACK, DM.List(
                //はい
                () =>{
                    ClosePause();
                    SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.MAIN, LoadingManager.FADE_TYPE.OUT);

                },


                //いいえ
                () =>{ ClosePause(); })); 
        }
        else
        {

            // In other modes, the pause closes at once. A ChallengeResultDialog is then loaded
            // from Resources, parented under the GUI manager and placed at local z -50, and its
            // retry view is opened.
            ClosePause();
            //チャレンジアンドマイリスト
            ChallengeResultDialog param = Instantiate(Resources.Load("ChallengeResultDialog") as GameObject).GetComponent<ChallengeResultDialog>();
            param.transform.parent = SingletonCustom<GUIManager>.Instance.transform;
            param.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f - 50.0f);
            param.OpenRetry();
        }
    }
    public void CLickPlayBreakButton()
    {
        if (!IsActive()) { Debug.Log("IsActive() : " + SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack().Method.Name); return; }

        // OpenPause shows this button only in single mode. The dialog's first callback is
        // PlayBreak.
        SingletonCustom<DM>.Instance.OpenDialog(DM.PARAM_LIST.DIALOG_TEXT,
            "中断しますか？" +System.Environment.NewLine + "(再開時は１打目から" +System.Environment.NewLine + "始まります)",
              DM.PARAM_LIST.CALL_BACK, DM.List(PlayBreak, null));

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

    public void PlayBreak()
    {
        // Saves the play-break flag before going to the title, so play can later resume from that
        // saved state.
        GameSaveData.SavePlayBreakData(true);
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT);

    }

    //ポーズを閉じる
    public void ClosePause()
    {
        // Hides the layer, clears the pause flag and then tells SceneManager the close is
        // complete. scoreBoardManager must already have been set by OpenPause.
        scoreBoardManager.Close();
        base.gameObject.SetActive(false);
        StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.NONE);
        SingletonCustom<SceneManager>.Instance.CloseComplete();
    }

    //キャディー選択ボタン
    //0:精霊ニコル
    //1:ヴォイ
    //2:トゥッピー
    public void ClickCaddieSelectButton(int _no)
    {
        // _no indexes caddieSelectButton, so it must be within that array's bounds.
        if (!IsActive()) { Debug.Log("IsActive() : " + SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack().Method.Name); return; }

        //フレーム移動
        caddieSelectFrame.SetPosition(caddieSelectButton[_no].transform.position.x, caddieSelectButton[_no].transform.position.y, caddieSelectFrame.position.z);
        //キャディー変更      
        SingletonCustom<CaddieManager>.Instance.SetRandomChara();
        //選択キャディー変更
        GameSaveData.SetCaddieSelectNo(_no, true);

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

}
