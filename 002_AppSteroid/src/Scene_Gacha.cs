/*
 * Runs the pen gacha screen as a small state machine. OnEnable registers the back-close handler,
 * scatters the pen cases, slides the caddie and menu in, and Fase0 ends in TITLE. A pen-case
 * button in TITLE charges PLAY_POINT and starts Fase1, which picks the pen, zooms the camera and
 * opens the case, then shows the result dialog and waits in RETRY_WAIT. Retry runs Fase2, which
 * resets the camera and returns to TITLE. StateType is the gate every click handler checks, and
 * Update refreshes the point display and ad button once a second.
 */
using System.Collections;
using UnityEngine;

public class Scene_Gacha : StateBaseClass {
    public bool debugFlg = false;
    public int debugIndex = 0;
    /// <summary>
    /// Written only by the coroutines and Init; the click handlers read it to decide whether input
    /// is accepted.
    /// </summary>
    private STATE_TYPE StateType;
    /// <summary>
    /// Flow used here: WAIT after Init, TITLE once the menu is in (pen cases clickable), OPEN while
    /// Fase1 runs, RETRY_WAIT once the result is shown.
    /// </summary>
    public enum STATE_TYPE {
        WAIT, TITLE, ZOOM, OPEN, RETRY_WAIT
    }

    /// <summary>
    /// Points deducted per draw; ClickPenCase refuses the draw when the saved total is below this.
    /// </summary>
    public int PLAY_POINT = 500;

    public Camera        camera3D;
    public GameObject    zoomCameraPos;

    /// <summary>
    /// Index of the chosen pen case, 0 to 3 from the ClickButton handlers; Fase1, Fase2, ChangePath
    /// and Init all act on gachaPenCaseList[Path].
    /// </summary>
    private int    Path;

    public GameObject   titleFrame;
	public GameObject   menuFrame;

    public GachaLight   gachaLight;

    public GachaPenCase[]       gachaPenCaseList;
    public Rigidbody[]          gachaPenCaseRigidbodyList;

    public GachaDialog  gachaDialog;

    public GachaScreenShot  gachaScreenShot;

    /// <summary>
    /// Set together with getPenColor by SelectGetPen; placed in the case by ChangePath and handed
    /// to the result dialog in Fase1.
    /// </summary>
    private GameObject             getPen;
    private GameSaveData.CLUB_COLOR_TYPE    getPenColor;

    public GachaGraffiti    gachaGraffiti;
    public tk2dSprite adButton;

    /// <summary>
    /// Accumulates frame time so the point display and ad-button tint are refreshed about once per
    /// second, not every frame.
    /// </summary>
    private float   intervalTime     = 0.0f;
    private bool    changeColorFlg   = false;

    private Texture2D   mScreenShotTex;
    /// <summary>
    /// True while the screenshot preview is open; it stops ClickScreenShot from starting another
    /// capture.
    /// </summary>
    private bool        screenFlg    = false;

    public ClubListManager    clubListManager;

    private int penIndex = 0;

    public GameObject caddie;
    public GameObject caddieHide;

    /// <summary>
    /// Caddie target and hidden positions are read from scene marker objects in OnEnable and reused
    /// by Fase1 and Fase2 to slide the caddie out and back.
    /// </summary>
    private Vector3 caddiePos;
    private Vector3 caddieHidePos;

    private float caddieScale;

    
    [SerializeField, Header("所持ポイント表示")]
    private HavePointDisplay havePointDisplay;

    void Start() {
    }

    void Update() {
        base.Update();

        intervalTime += Time.deltaTime;

        // Reset to zero rather than subtracting one, so a long frame never produces several
        // refreshes in a row.
        if (intervalTime >= 1.0f) {
            havePointDisplay.UpdateDisplay();

            CheckCanPlayVideoAds();

            intervalTime = 0.0f;
        }

        if (screenFlg && StateType == STATE_TYPE.RETRY_WAIT) {
        }
    }

    public void OnEnable() {
		OpenLayer ();
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, false);
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);

        CheckCanPlayVideoAds();

        // Starting at 1.0 makes the first Update refresh the display at once instead of after a
        // second.
        intervalTime   = 1.0f;
        // Buffer sized to the current screen; ScreenShot passes it by ref to gachaScreenShot.Shot.
        mScreenShotTex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        SingletonCustom<GlobalCameraManager>.Instance.SetCameraGlobalRect(camera3D);

        titleFrame.SetActive(true);

        menuFrame.SetActive(true);
        gachaDialog.gameObject.SetActive(true);

        gachaScreenShot.gameObject.SetActive(true);

        RandomPlace();

        gachaLight.SetLight();

        gachaGraffiti.SetGrafifiti();

        // Positions are read before the CaddieManager calls below; the caddie is shown at its
        // target, snapped to the hidden marker, then eased back over 0.3 s so it slides in.
        caddiePos = caddie.transform.position;
        caddieHidePos = caddieHide.transform.position;
        caddieScale = caddie.transform.localScale.x;
        SingletonCustom<CaddieManager>.Instance.Hide(0, false, 0.5f);
        SingletonCustom<CaddieManager>.Instance.Show(GameSaveData.GetCaddieSelectNo(), caddiePos, CaddieManager.FaceType.NORMAL, caddieScale, false, 0.5f);
        SingletonCustom<CaddieManager>.Instance.SetPosition(caddieHidePos);
        SingletonCustom<CaddieManager>.Instance.MoveTo(caddiePos, 0.3f, 0, iTween.EaseType.easeOutQuad, false, 0, 1, 0.5f);

        // Started by name, so the string must match the coroutine method exactly.
        StartCoroutine("Fase0");
    }
    
    /// <summary>
    /// Puts the scene back to its idle layout: WAIT state, the used case reset to Default, and the
    /// camera snapped to the zoom marker looking straight down (x rotation 90), the same pose Fase2
    /// eases to.
    /// </summary>
    void Init() {
        StateType = STATE_TYPE.WAIT;

        gachaDialog.Init ();

        gachaPenCaseList [Path].Default ();

        camera3D.transform.localPosition    = zoomCameraPos.transform.localPosition;
        camera3D.transform.eulerAngles      = new Vector3(90, camera3D.transform.eulerAngles.y, camera3D.transform.eulerAngles.z);

        StateType   = STATE_TYPE.WAIT;

        gachaDialog.DeleteEraser();

        titleFrame.SetActive(true);
        titleFrame.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Zeroing velocities first keeps leftover physics motion from carrying over; each case then
    /// gets a small random offset (x within 0.1, z within 0.02) and a random yaw. The rigidbody
    /// list is indexed with the same i, so it needs an entry for every pen case.
    /// </summary>
    private void RandomPlace() {
        for(int i = 0; i < gachaPenCaseList.Length; i++ ) {
            gachaPenCaseRigidbodyList[i].velocity           = Vector3.zero;
            gachaPenCaseRigidbodyList[i].angularVelocity    = Vector3.zero;

            gachaPenCaseList[i].transform.localPosition     = new Vector3(Random.Range(-0.1f, 0.1f), 0, Random.Range(-0.02f, 0.02f));
            gachaPenCaseList[i].transform.eulerAngles       = new Vector3(0, Random.Range(0f, 360f), 0);
            gachaPenCaseList[i].Pop();
        }
    }
    
    /// <summary>
    /// Menu starts 550 units below, waits 0.3 s, slides up over 0.2 s; TITLE is set only after a
    /// further 0.8 s so pen cases cannot be clicked mid-animation.
    /// </summary>
    IEnumerator Fase0() {
        menuFrame.transform.localPosition = new Vector3(0, -550, 0);

        yield return new WaitForSeconds(0.3f);
        
        iTween.MoveTo (menuFrame, iTween.Hash ("y", 0, "time", 0.2f, "islocal",true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.8f);

        StateType   = STATE_TYPE.TITLE;
    }

    /// <summary>
    /// OPEN is set first so no other pen case, title or retry click is accepted while the sequence
    /// runs. With both branches taking 1.5 s, the whole sequence lasts 0.3+1.0+1.5+1.5+1.7+1.0+0.3
    /// = 7.3 s before RETRY_WAIT.
    /// </summary>
    IEnumerator Fase1() {
        StateType   = STATE_TYPE.OPEN;
        yield return new WaitForSeconds(0.3f);

        iTween.ScaleTo (titleFrame, iTween.Hash ("x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));

        SingletonCustom<CaddieManager>.Instance.MoveTo(caddieHidePos, 0.3f, 0, iTween.EaseType.easeOutQuad, false, 0, 1, 0.5f);

        // Chooses the pen and starts the 2 s camera move toward the chosen case while the title
        // frame shrinks.
        ChangePath();

        yield return new WaitForSeconds(1.0f);

        titleFrame.SetActive(false);

        yield return new WaitForSeconds(1.5f);

        gachaPenCaseList[Path].Open();

        // Cases 0 and 1 play GACHA_OPEN_1 on opening and show the effect 0.75 s later; cases 2 and
        // 3 wait 0.45 s and play GACHA_OPEN_0 with the effect. Both branches total 1.5 s.
        if( Path < 2) {
            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.GACHA_OPEN_1);

            yield return new WaitForSeconds(0.75f);

            gachaPenCaseList[Path].Effect();

            yield return new WaitForSeconds(0.75f);

        } else {
            yield return new WaitForSeconds(0.45f);

            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.GACHA_OPEN_0);

            gachaPenCaseList[Path].Effect();

            yield return new WaitForSeconds(1.05f);
        }

        gachaPenCaseList[Path].MovePen();

        yield return new WaitForSeconds(1.7f);

        // Uses the pen and colour chosen in SelectGetPen, so ChangePath must have run earlier in
        // this sequence.
        gachaDialog.PopPen (getPen, penIndex, getPenColor);
        gachaDialog.Open ();
        gachaDialog.ShowEffect ();

        yield return new WaitForSeconds(1.0f);

        gachaPenCaseList [Path].DeletePen ();

        menuFrame.SetActive (true);

        iTween.MoveTo (menuFrame, iTween.Hash ("y", 0, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.3f);

        // Only now does ClickRetry respond.
        StateType   = STATE_TYPE.RETRY_WAIT;
    }

    /// <summary>
    /// Undoes Fase1: closes dialog and case, and eases the camera back to the zoom marker at x
    /// rotation 90 over 2 s. TITLE is set after that wait so the pen cases stay unclickable while
    /// the camera moves.
    /// </summary>
    IEnumerator Fase2() {
        gachaDialog.Close ();
        gachaDialog.HideEffect ();

		gachaPenCaseList [Path].Close ();
        iTween.MoveTo (camera3D.gameObject, iTween.Hash ("x", zoomCameraPos.transform.localPosition.x, "y", zoomCameraPos.transform.localPosition.y, "z", zoomCameraPos.transform.localPosition.z, "time", 2, "islocal", true, "easetype", iTween.EaseType.easeOutSine));
        iTween.RotateTo (camera3D.gameObject, iTween.Hash ("x", 90, "time", 2, "islocal", true, "easetype", iTween.EaseType.easeOutSine));
        yield return new WaitForSeconds(2.0f);

        StateType   = STATE_TYPE.TITLE;

        gachaDialog.DeleteEraser();
        titleFrame.SetActive(true);

        iTween.ScaleTo (titleFrame, iTween.Hash ("x", 1, "y", 1, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));

        // Same hide-then-slide-in as in OnEnable, undoing the slide-out from Fase1.
        SingletonCustom<CaddieManager>.Instance.SetPosition(caddieHidePos);
        SingletonCustom<CaddieManager>.Instance.MoveTo(caddiePos, 0.3f, 0, iTween.EaseType.easeOutQuad, false, 0, 1, 0.5f);

        CheckCanPlayVideoAds();
    }

    /// <summary>
    /// With debugFlg the pen is debugIndex. Otherwise a 0-99 roll picks a tier: below 10 Rare_3
    /// (10%), 10-19 Rare_2 (10%), 20-39 Rare_1 (20%), 40 and up Rare_0 (60%); for example 15
    /// selects Rare_2. A pen is then drawn uniformly from that tier, so every tier array must be
    /// non-empty.
    /// </summary>
    public void SelectGetPen() {
        if(debugFlg){
            penIndex = debugIndex;
        } else {
            int[] itmeList = new int[0];

            int percent = Random.Range(0, 100);

            if (percent < 10) {
                itmeList = new int[GachaSetting.Rare_3.Length];
                GachaSetting.Rare_3.CopyTo(itmeList, 0);
            } else if (percent < 20) {
                itmeList = new int[GachaSetting.Rare_2.Length];
                GachaSetting.Rare_2.CopyTo(itmeList, 0);
            } else if (percent < 40) {
                itmeList = new int[GachaSetting.Rare_1.Length];
                GachaSetting.Rare_1.CopyTo(itmeList, 0);
            } else {
                itmeList = new int[GachaSetting.Rare_0.Length];
                GachaSetting.Rare_0.CopyTo(itmeList, 0);
            }

            penIndex = itmeList[Random.Range(0, itmeList.Length)];
        }

        // Colour rule: COLOR_0 is given while it is still locked, then COLOR_1 while that is
        // locked, and once both are unlocked each is chosen with 50% chance.
        bool changeFlg = false;

        if (GameSaveData.IsClubUnlock(penIndex, GameSaveData.CLUB_COLOR_TYPE.COLOR_0)) {
            if (GameSaveData.IsClubUnlock(penIndex, GameSaveData.CLUB_COLOR_TYPE.COLOR_1)) {
                if (UnityEngine.Random.Range(0, 2) == 0) {
                    changeFlg = true;
                } else {
                    changeFlg = false;
                }
            } else {
                changeFlg = true;
            }
        } else {
            changeFlg = false;
        }

        if (changeFlg) {
            getPen = clubListManager.objList_Color[penIndex];
            getPenColor = GameSaveData.CLUB_COLOR_TYPE.COLOR_1;
        } else {
            getPen = clubListManager.objList[penIndex];
            getPenColor = GameSaveData.CLUB_COLOR_TYPE.COLOR_0;
        }

        // Records the drawn colour as unlocked, which the checks above read on the next draw of
        // the same pen.
        GameSaveData.SetIsClubUnlock(penIndex, true, true, getPenColor);
    }

    /// <summary>
    /// SelectGetPen must run first so getPen is set before PopPen. The camera target is the case
    /// animator's world position raised 3.1 and moved 0.9 toward -z, reached over 2 s while the
    /// camera pitches to 80.
    /// </summary>
    public void ChangePath() {
		SelectGetPen();

		Vector3 movePos = gachaPenCaseList[Path].animator.transform.position;
		movePos.y += 3.1f;
		movePos.z -= 0.9f;

		iTween.MoveTo (camera3D.gameObject, iTween.Hash ("x", movePos.x, "y", movePos.y, "z", movePos.z, "time", 2.0f, "islocal", false, "easetype", iTween.EaseType.easeOutSine));
		gachaPenCaseList [Path].PopPen (getPen);
		iTween.RotateTo (camera3D.gameObject, iTween.Hash ("x", 80, "time", 2.0f, "islocal", true, "easetype", iTween.EaseType.easeOutSine));
	}

    /// <summary>
    /// The four buttons differ only in case index; each is ignored outside TITLE.
    /// </summary>
    public void ClickButton_0() {
        if(StateType == STATE_TYPE.TITLE) {
            ClickPenCase(0);
        }
    }

    public void ClickButton_1() {
        if (StateType == STATE_TYPE.TITLE) {
            ClickPenCase(1);
        }
    }

    public void ClickButton_2() {
        if (StateType == STATE_TYPE.TITLE) {
            ClickPenCase(2);
        }
    }

    public void ClickButton_3() {
        if (StateType == STATE_TYPE.TITLE) {
            ClickPenCase(3);
        }
    }

    /// <summary>
    /// The button sound plays even when the draw is refused. With PLAY_POINT 500, 499 points shows
    /// the shortage dialog and returns; 500 points is charged down to 0 before Path is set and
    /// Fase1 starts.
    /// </summary>
    private void ClickPenCase(int path) {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);

        if (GameSaveData.GetHavePoint() < PLAY_POINT) {
            SingletonCustom<DM>.Instance.OpenDialog(DM.PARAM_LIST.DIALOG_TEXT, "ポイントが足りません");
            return;
        }

        GameSaveData.ReduceHavePoint(PLAY_POINT);

        Path = path;

        StartCoroutine("Fase1");
    }

    /// <summary>
    /// Ignored during a fade and while Fase1 or Fase2 is running. The title scene change is
    /// requested first, then Init resets this scene's layout.
    /// </summary>
    public void ClickTitle() {
        if(SingletonCustom<SceneManager>.Instance.GetFadeFlg()) {
            return;
        }

        if(StateType != STATE_TYPE.WAIT && StateType != STATE_TYPE.TITLE && StateType != STATE_TYPE.RETRY_WAIT) {
            return;
        }

        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT);

        Init ();
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

    public void ClickRetry() {
        if (StateType != STATE_TYPE.RETRY_WAIT) {
            return;
        }

        StartCoroutine("Fase2");
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

    /// <summary>
    /// Accepted only in TITLE or RETRY_WAIT. If a video ad is ready a confirmation dialog is opened
    /// whose first button runs PlayVideoAd and second does nothing; the button sound plays either
    /// way.
    /// </summary>
    public void ClickMovieAdButton() {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) {
            return;
        }

        if (StateType != STATE_TYPE.TITLE && StateType != STATE_TYPE.RETRY_WAIT) {
            return;
        }

        if (AdManager.Instance.IsCanPlayVideoAds(false)) {
            SingletonCustom<DM>.Instance.OpenDialog(DM.PARAM_LIST.DIALOG_TEXT, "動画を見て" + 100 + "Pを" + System.Environment.NewLine + "獲得しますか？", DM.PARAM_LIST.BUTTON_TEXT, DM.List("はい", "いいえ"), DM.PARAM_LIST.CALL_BACK, DM.List(new System.Action[] { PlayVideoAd, null }));
        }

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

    /// <summary>
    /// Background music is stopped before the ad plays; CompleteVideoAd restarts it.
    /// </summary>
    private void PlayVideoAd() {
        SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM, false);
        AdManager.Instance.PlayVideoAds(CompleteVideoAd);
    }

    /// <summary>
    /// The 100-point reward is given only on success, but the menu music restarts (when sound is
    /// on) and the ad button is retinted in both cases.
    /// </summary>
    private void CompleteVideoAd(bool _success) {
        if (_success) {
            GameSaveData.AddHavePoint(100);
            havePointDisplay.UpdateDisplay();
            SingletonCustom<PointGetProduction>.Instance.Start(100);
        }

        if (SingletonCustom<AudioManager>.Instance.IsSound()) {
            SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MENU, true, 0, GameDataParams.BGM_VOLUME);
        }
        CheckCanPlayVideoAds();
    }

    /// <summary>
    /// Full white when an ad can be played, otherwise a dimmed half-transparent grey.
    /// </summary>
    private void CheckCanPlayVideoAds() {
        if (AdManager.Instance.IsCanPlayVideoAds(false)) {
            adButton.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        } else {
            adButton.color = new Color(0.39f, 0.39f, 0.47f, 0.5f);
        }
    }

    public void ClickTwitter() {
        string message = "新たなクラブペンをゲットしよう！";

        PostShare.ToTwitter(message, string.Empty);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

    public void ClickLINE() {
        string message = "新たなクラブペンをゲットしよう！";

        PostShare.ToLINE(message);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

    /// <summary>
    /// The menu is hidden before the capture so it does not appear in the image.
    /// </summary>
    public void ClickScreenShot() {
        if (screenFlg) {
            return;
        }

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);

        menuFrame.SetActive (false);

        StartCoroutine(ScreenShot());
    }

    /// <summary>
    /// WaitForEndOfFrame lets the frame without the menu finish rendering before the screen is
    /// read; screenFlg is set only once the preview is open.
    /// </summary>
    private IEnumerator ScreenShot() {
        yield return new WaitForEndOfFrame();

        string path = gachaScreenShot.Shot (ref mScreenShotTex, "JPG");

        yield return new WaitForEndOfFrame();

        gachaScreenShot.SetTexturePath(path);
        gachaScreenShot.Open();

        screenFlg = true;
    }

    /// <summary>
    /// Restores the menu hidden by ClickScreenShot and allows another capture.
    /// </summary>
    public void ClickCloseScreenShot() {
        gachaScreenShot.Close();
        menuFrame.SetActive(true);
        screenFlg = false;
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
    }

	/// <summary>
	/// Back-close handler registered by OpenLayer. An open screenshot preview is closed first and
	/// nothing else happens; otherwise it goes to title only in WAIT, TITLE or RETRY_WAIT, so a
	/// close during Fase1 or Fase2 does nothing.
	/// </summary>
	private void LayerEnd( SceneManager.LayerCloseType _closeType ){
        if (gachaScreenShot.isOpen())
        {
            ClickCloseScreenShot();
            return;
        }
		if( StateType == STATE_TYPE.WAIT || StateType == STATE_TYPE.TITLE || StateType == STATE_TYPE.RETRY_WAIT ){
			ClickTitle();
		}
	}

	private void OpenLayer(){
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack( LayerEnd );	
	}
}
