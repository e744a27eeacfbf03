/*
 * Runs the area select screen. Start creates MAX_AREA_NUM buttons in a two-row grid under an
 * anchor, sets where scrolling ends and puts the selection frame on button 0. OnEnable, which runs
 * every time the object is enabled, restarts the menu BGM after returning from the main scene,
 * resets the selection for the tutorial, forces areas 0 to 3 open and refreshes the lock and New
 * badges. It also shows ads. Clicks pass through IsActive and, for area buttons, a 0.4 s touch
 * lockout and the scroll check. A locked area leads to a dialog that offers to spend 300 points or
 * watch a video for 100 points.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Scene_AreaSelect : MonoBehaviour {

    /// <summary>
    /// Points needed to open one area; the dialog compares the balance with this value and OpenArea
    /// subtracts it.
    /// </summary>
    public const int POINT_OPEN_AREA = 300; //エリアを開放するのに必要なポイント

    /// <summary>
    /// 今選択してるエリアの情報
    /// </summary>
    [SerializeField, Header("エリアのプレビュー表示")]
    AreaPreview areaPreview;

    /// <summary>
    /// エリア選択ボタンがつくアンカー
    /// </summary>
    [SerializeField, Header("エリアボタンアンカー")]
    Transform areaButtonAnchor;

    /// <summary>
    /// エリアの情報
    /// </summary>
    AreaSelectButton[] selectButton;

    /// <summary>
    /// エリア選択ボタンのプレハブ
    /// </summary>
    [Header("選択ボタンプレハブ")]
    [SerializeField] AreaSelectButton selectButtonPre;

    // ボタンを置く数（最大数以下も可能）
    int MAX_AREA_NUM = 12;

    /// <summary>
    /// ボタンの設置場所（横）
    /// </summary>
    [SerializeField, Header("エリアボタン横幅")]
    float BUTTON_HORIZONTAL_GAP = 48;

    /// <summary>
    /// ボタンの設置場所（縦）
    /// </summary>
    [Header("エリアボタン縦幅")]
    [SerializeField] float BUTTON_VERTICAL_GAP = 48;
    /// <summary>
    /// スクロールの終点（ボタンそのものを移動する）
    /// </summary>
    [Header("ボタンスクロール終点")]
    [SerializeField]
    Transform endScrollAnchor;

    /// <summary>
    /// スクロール
    /// </summary>
    [SerializeField, Header("スクロール")]
    ScrollManager scrollManager;

    /// <summary>
    /// Index into selectButton of the highlighted area; OpenArea and ClickStartButton both act on
    /// this index.
    /// </summary>
    int selectAreaNum;  //選択しているエリア番号

    /// <summary>
    /// 決定ボタンー
    /// </summary>
    [SerializeField, Header("決定ボタン")]
    tk2dButtonController decisionButton;

    /// <summary>
    /// 決定ボタン拡縮
    /// </summary>
    [SerializeField, Header("決定ボタン拡縮")]
    ObjectStress decisionButtonStress;

    // スタートボタン
    [SerializeField, Header("スタートボタン")]
    GameObject startButton;

    /// <summary>
    /// エリア選択時のフレーム
    /// </summary>
    [SerializeField, Header("エリア選択フレーム")]
    Transform selectAreaFrame;

    /// <summary>
    /// エリアボタンは作られているか
    /// </summary>
    bool areaCreateFlg;

    //ポイント表示更新間隔
    float intervalTime;

    /// <summary>
    /// Starts at WAIT_TIME, so area clicks are ignored for the first 0.4 s after the component is
    /// created; ClickAreaSelectButton sets it back to WAIT_TIME on every accepted click.
    /// </summary>
    float waitTime = WAIT_TIME;
    static float WAIT_TIME = 0.4f;

    [Header ("開放エフェクト")]
    [SerializeField] ParticleSystem unlockEffect;

    [SerializeField,Header("チュートリアルボタン")]
    GameObject tutorialButton;

    [Header("所持ポイント表示")]
    [SerializeField]
    private HavePointDisplay havePointDisplay;

    /// <summary>
    /// On the first enable this runs before Start, so the buttons do not exist yet; areaCreateFlg
    /// keeps the button code below from running until Start has built them. Setting intervalTime to
    /// 1.0 makes the next Update refresh the point display at once.
    /// </summary>
    void OnEnable()
    {
        // メインから戻った時はメニューBGMを再生
        if (SingletonCustom<SceneManager>.Instance.CheckPrevScene(SceneManager.SceneType.MAIN))
        {
            if (SingletonCustom<AudioManager>.Instance == null) { }
            else {
                SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
                SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MENU, true, 0.0f, GameDataParams.BGM_VOLUME);
            }
        }

        // 最初から表示
        intervalTime = 1.0f;

        // While the tutorial plays, the selection goes back to area 0, area 0 is saved at once,
        // and the scroll is placed at x = -200.
        if (SingletonCustom<TutorialManager>.Instance.IsPlaying())
        {
            selectAreaNum = 0;

            // チュートリアルのため初期化
            if (endScrollAnchor == null) { Debug.Log("endScrollAnchor == null"); }
            if (areaButtonAnchor == null) { Debug.Log("areaButtonAnchor == null"); }
            if (selectButton == null)  Debug.Log("selectButton == null");

            if (areaCreateFlg)
            {
                // Same formula as in Start. With 12 buttons, a gap of 48 and an anchor x of 0, the
                // end is -(6 × 48) = -288.
                endScrollAnchor.SetLocalPositionX(-((selectButton.Length / 2) * BUTTON_HORIZONTAL_GAP) - (areaButtonAnchor.localPosition.x * 2.59f));
                CalcManager.mCalcVector3.z = 0;
                selectAreaFrame.parent = selectButton[0].Button().transform;
                selectAreaFrame.SetLocalPosition(x: 0, y: 0, z: -1);
                selectAreaFrame.transform.localScale = Vector3.one;
            }
            GameSaveData.SetSelectAreaNo(0, _save: true);
            scrollManager.SetPosX(-200f);
        }

        // 情報の表示
        areaPreview.ShowAreaPreview(selectAreaNum);

        // 解放
        GameSaveData.SetOpenAreaData(0, true);
        // Together with the call above, areas 0 to 3 are saved as open on every enable, so they
        // can never stay locked.
        GameSaveData.SetOpenAreaData(1, true);
        GameSaveData.SetOpenAreaData(2, true);
        GameSaveData.SetOpenAreaData(3, true);

        // ボタン情報を生成している時だけ初期化
        if (areaCreateFlg)
        {
            // The saved open flags and AREA_PLAYED keys may have changed since the last visit, so
            // each button's lock and New badge is refreshed here.
            for (int i = 0; i < selectButton.Length; ++i)
            {
                bool tmp = GameSaveData.GetOpenAreaData(i);
                selectButton[i].SetNew(i, tmp);
            }
        }

        // Brings the decision button back to full opacity and restarts its pulse.
        decisionButton.ColorA = 1.0f;
        decisionButtonStress.enabled = true;

        // The tutorial button is shown only in SINGLE mode.
        tutorialButton.SetActive(GameSaveData.GetSelectGameMode() == GameSaveData.GameMode.SINGLE);


        // Registers LayerEnd, so closing this layer through the scene manager returns to the
        // title.
        OpenLayer();

        // The full-screen ad is skipped during the tutorial; the bottom banner is shown either
        // way.
        if (!SingletonCustom<TutorialManager>.Instance.IsPlaying())
        {
            AdManager.Instance.ShowFullScreen(0);
        }

        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);

        // パネルの前に回らないため少し後に回収
        Invoke("PlayTutorial", 0.1f);
    }

    void PlayTutorial()
    {
        // チュートリアル再生
        SingletonCustom<TutorialManager>.Instance.PlayTutorial();
    }

    void LayerEnd(SceneManager.LayerCloseType _closeType)
    {
        ReturnScene();
    }

    void OpenLayer()
    {
        // シーン管理に戻ると呼ばれるように
        SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(LayerEnd);
    }

    /// <summary>
    /// Runs once and builds the buttons from the saved open flags. areaCreateFlg is set only at the
    /// very end, so OnEnable touches the buttons only after they all exist.
    /// </summary>
    void Start()
    {
        selectAreaNum = 0;

        // 解放
        GameSaveData.SetOpenAreaData(0, true);
        GameSaveData.SetOpenAreaData(1, true);
        GameSaveData.SetOpenAreaData(2, true);
        GameSaveData.SetOpenAreaData(3, true);

        // ボタンの数ぶんボタン情報を初期化
        selectButton = new AreaSelectButton[MAX_AREA_NUM];

        for (int i = 0; i < selectButton.Length; ++i)
        {
            // 場所決め
            CalcManager.mCalcVector3.x = (i / 2) * BUTTON_HORIZONTAL_GAP;
            
            CalcManager.mCalcVector3.y = (i % 2) * -BUTTON_VERTICAL_GAP;

            // インスタンス生成
            selectButton[i] = Instantiate(selectButtonPre, areaButtonAnchor.position + CalcManager.mCalcVector3, Quaternion.identity) as AreaSelectButton;

            // シーン配下にいれる
            selectButton[i].transform.parent = areaButtonAnchor;
            bool tmp = GameSaveData.GetOpenAreaData(i);
            selectButton[i].SetData(i, ClickAreaSelectButton, tmp);
        }

        // ボタンの数も撮るようにしている（固定値でない）
        endScrollAnchor.SetLocalPositionX(-((selectButton.Length / 2) * BUTTON_HORIZONTAL_GAP) - (areaButtonAnchor.localPosition.x * 2.59f));
        CalcManager.mCalcVector3.z = 0;
        selectAreaFrame.parent = selectButton[0].Button().transform;
        selectAreaFrame.SetLocalPosition(x: 0, y: 0, z: -1);
        selectAreaFrame.transform.localScale = Vector3.one;

        // From here on, OnEnable may refresh the buttons.
        areaCreateFlg = true;
    }

    void Update()
    {
        // The countdown may go a little below zero, which still counts as unlocked because the
        // click check is > 0.
        if (waitTime > 0.0f)
        {
            waitTime -= Time.deltaTime; //タッチ無効の時間カウント
        }

        if (IsActive())
        {
            // Scrolling is turned off while the tutorial plays.
            scrollManager.SetDisableFlg(SingletonCustom<TutorialManager>.Instance.IsPlaying());
        }

        // The point display refreshes about once a second rather than every frame.
        intervalTime += Time.deltaTime;
        if (intervalTime >= 1.0f)
        {
            // ポイント表示
            havePointDisplay.UpdateDisplay();
            intervalTime = 0.0f;
        }
    }

    /// <summary>
    /// Picks one of three dialogs. With at least 300 points it asks to open the area and calls
    /// OpenArea on yes. Otherwise, if a video ad can play, it offers 100 points for watching and
    /// calls PlayVideoAd on yes. If not, it shows an information dialog with no buttons.
    /// </summary>
    public void ClickPointGetButton()
    {

        if (GameSaveData.GetHavePoint() >= POINT_OPEN_AREA)
        {
            SingletonCustom<DM>.Instance.OpenDialog(DM.PARAM_LIST.DIALOG_TEXT, "エリアの開放には" + System.Environment.NewLine +  POINT_OPEN_AREA + "P必要です" + System.Environment.NewLine + "開放しますか？", DM.PARAM_LIST.BUTTON_TEXT, DM.List("はい", "いいえ"), DM.PARAM_LIST.CALL_BACK, DM.List((System.Action)OpenArea, null));
        }
        else
        {
            if (AdManager.Instance.IsCanPlayVideoAds(false))
            {
                SingletonCustom<DM>.Instance.OpenDialog(DM.PARAM_LIST.DIALOG_TEXT, "エリアの開放には" + System.Environment.NewLine + POINT_OPEN_AREA + "P必要です" + System.Environment.NewLine + "動画を見て" + 100 + "Pを" + System.Environment.NewLine + "獲得しますか？", DM.PARAM_LIST.BUTTON_TEXT, DM.List("はい", "いいえ"), DM.PARAM_LIST.CALL_BACK, DM.List((System.Action)PlayVideoAd, null));
            }
            else {
                SingletonCustom<DM>.Instance.OpenDialog(DM.PARAM_LIST.DIALOG_TEXT, "エリアの開放には" + System.Environment.NewLine + POINT_OPEN_AREA + "P必要です", DM.PARAM_LIST.NON_BUTTON, DM.List(""));
            }
        }
    }

    /// <summary>
    /// Acts on selectAreaNum as it is when the dialog is answered. It saves the area as open,
    /// refreshes the button, plays its unlock effect and then subtracts 300. The balance was
    /// checked only when the dialog opened.
    /// </summary>
    void OpenArea()
    {
        GameSaveData.SetOpenAreaData(selectAreaNum, true);
        selectButton[selectAreaNum].SetData(selectAreaNum, ClickAreaSelectButton, true);
        selectButton[selectAreaNum].SetNew(selectAreaNum, true);
        selectButton[selectAreaNum].Unlock();
        GameSaveData.ReduceHavePoint(POINT_OPEN_AREA);
    }

    /// <summary>
    /// The BGM is stopped before the video plays; CompleteVideoAd starts the menu BGM again.
    /// </summary>
    void PlayVideoAd()
    {
        if (SingletonCustom<AudioManager>.Instance != null)
        {
            SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
        }

        AdManager.Instance.PlayVideoAds(CompleteVideoAd, false);
        
    }

    /// <summary>
    /// A successful view adds 100 points, updates the display and plays the point-gain effect. The
    /// menu BGM restarts whether or not the view succeeded, but only if sound is on.
    /// </summary>
    void CompleteVideoAd(bool _success)
    {
        if (_success)
        {
            GameSaveData.AddHavePoint(100);
            havePointDisplay.UpdateDisplay();
            SingletonCustom<PointGetProduction>.Instance.Start(100, false, null, 0.0f, true);
        }

        if (SingletonCustom<AudioManager>.Instance != null && SingletonCustom<AudioManager>.Instance.IsSound())
        {
            SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MENU, true, 0.0f, GameDataParams.BGM_VOLUME);
        }
    }

    // エリア選択
    public void ClickAreaSelectButton(int _no) {

        // Clicks are rejected during the touch lockout, when the screen is not active, or while
        // the scroll manager reports buttons as invalid.
        if (waitTime > 0.0f)
        {
            return;	//タッチ無効中はなにもしない
        }

        if (!IsActive())
        {
            return;
        }

        if (scrollManager.IsButtonInvalid())
        {
            // ボタンが無効
            return;
        }

        // The selection changes even for a locked area, so the preview shows that area and
        // OpenArea knows which area to open.
        selectAreaNum = _no;

        // フレームの親をボタンにして位置調整
        selectAreaFrame.parent = selectButton[selectAreaNum].Button().transform;
        selectAreaFrame.SetLocalPosition(x: 0, y: 0, z: -1);
        selectAreaFrame.transform.localScale = Vector3.one;
        selectAreaFrame.gameObject.SetActive(true);

        // プレビューの表示
        areaPreview.ShowAreaPreview(selectAreaNum);

        // Restarts the lockout, so another tap within 0.4 s is ignored.
        waitTime = WAIT_TIME;

        // 音を鳴らす
        if (SingletonCustom<AudioManager>.Instance != null)
        {
            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        }
        // Tapping a locked area opens the point dialog straight away, after the preview and the
        // sound.
        if (!selectButton[selectAreaNum].IsUnlock())
        {
            Debug.Log("aaaaaaaaa");
            ClickPointGetButton();
        }
    }

    void ReturnScene() {
        // タイトルに戻る
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT);
    }

    // ロックされているとき
    public void ClickLockButton(int _no)
    {
        // A click on a locked area only plays the button sound.
        if (!IsActive())
        {
            return;
        }

        // 音を鳴らす
        if (SingletonCustom<AudioManager>.Instance != null)
        {
            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        }
    }

    // 決定
    public void ClickStartButton()
    {
        if (!IsActive())
        {
            return;
        }

        // An unlocked area is saved as the choice, its preview tweens are stopped, and the game
        // moves to mode select. A locked area opens the point dialog instead. The sound plays in
        // both cases.
        if (selectButton[selectAreaNum].IsUnlock())
        {
            GameSaveData.SetSelectAreaNo(selectAreaNum, _save: true);

            areaPreview.StopAreaPreview();

            SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.MODE_SELECT, LoadingManager.FADE_TYPE.OUT);

            // Marking the area as played clears its New badge the next time OnEnable refreshes the
            // buttons.
            PlayerPrefs.SetInt("AREA_PLAYED" + selectAreaNum, 1);
        }
        else {
            ClickPointGetButton();
        }

        // 音を鳴らす
        if (SingletonCustom<AudioManager>.Instance != null)
        {
            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        }
    }

    public void ClickReturnButton() {

        if (!IsActive())
        {
            return;
        }

        ReturnScene();

        // 音を鳴らす
        if (SingletonCustom<AudioManager>.Instance != null)
        {
            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        }
    }

    public void ClickTutorialButton() {

        if (!IsActive())
        {
            return;
        }

        // While IsPlayBreak reports true, only an information dialog appears. Otherwise, yes
        // starts the tutorial and no calls EndTutorialDialog.
        if (!GameSaveData.IsPlayBreak())
        {
            SingletonCustom<DM>.Instance.OpenDialog(DM.PARAM_LIST.DIALOG_TEXT, "チュートリアルを見ますか？", DM.PARAM_LIST.BUTTON_TEXT, DM.List("はい", "いいえ"), DM.PARAM_LIST.CALL_BACK, DM.List((System.Action)StartTutorial, EndTutorialDialog), DM.PARAM_LIST.SHOW_BACK_FADE, true);
        }
        else {
            SingletonCustom<DM>.Instance.OpenDialog(DM.PARAM_LIST.DIALOG_TEXT, "中断データがある時は" + System.Environment.NewLine + "チュートリアルを" + System.Environment.NewLine + "見ることができません", DM.PARAM_LIST.SHOW_BACK_FADE, true);
            
        }

        // 音を鳴らす
        if (SingletonCustom<AudioManager>.Instance != null) {
            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        }
    }

    /// <summary>
    /// Clears the played flag, sets the replay flag and returns to the title.
    /// </summary>
    void StartTutorial()
    {
        SingletonCustom<TutorialManager>.Instance.SetPlayedTutorial(false);
        SingletonCustom<TutorialManager>.Instance.SetReplayTutorial(true);
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT);

    }

    /// <summary>
    /// Declining the dialog marks the tutorial as played.
    /// </summary>
    void EndTutorialDialog()
    {
        SingletonCustom<TutorialManager>.Instance.SetPlayedTutorial(true);
    }

    /// <summary>
    /// Shows the selected area as unlocked without saving it or spending points, so the next
    /// OnEnable restores the lock from the save data.
    /// </summary>
    public void ClickDebugOpen() {
       
        selectButton[selectAreaNum].SetData(selectAreaNum, ClickAreaSelectButton, true);
        selectButton[selectAreaNum].SetNew(selectAreaNum, true);
    }
}
