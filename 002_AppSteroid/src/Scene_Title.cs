/*
 * Runs the title screen. Each time it is enabled it registers a back/close handler, matches the
 * menu BGM and the sound button to the audio setting, shows ads, replays the logo intro and places
 * a caddie. On first launch it grants points once and may offer a tutorial. The logo intro mixes
 * iTween tweens started in TitleAnimation with a ball path that Update computes each frame from
 * ballMoveTime and ballMoveDelayTime. Most menu handlers pass the same gates (mCommunityFlg,
 * IsActive and the scene fade flag) before writing mode settings to GameSaveData and asking
 * SceneManager for the next scene. The community button logs a user in, or signs one up, and opens
 * the FAS GUI. That GUI's close callback restores the camera and banner, then clears mCommunityFlg
 * one second later.
 */
using UnityEngine;
using System.Collections;
using Cyvanix.AppSteroid;
using System.Collections.Generic;
using Cyvanix.AppSteroid.Models;
 
public partial class Scene_Title : MonoBehaviour
{
	public const string TEST_MODE_TYPE = "TEST_MODE_TYPE";

	[SerializeField, Header("サウンドボタン")]
	private tk2dButtonController soundBtn = null;
	[SerializeField, Header("キャディ座標アンカー")]
	private Transform cadyAnchor = null;

	/// <summary>
	/// PlayerPrefs key for the one-time point grant in Start; 0, the default when the key is
	/// absent, means the points have not been granted yet.
	/// </summary>
	private const string PREF_YOYAKU_POINT_PRESENT = "PREF_YOYAKU_POINT_PRESENT";
	private const int YOYAKU_POINT_ANDROID = 1000;
	private const int YOYAKU_POINT_IOS = 1000;

	[SerializeField, Header("中断ダイアログ")]
	private ResumePlayDialog resumePlayDialog = null;
	private bool init = false;
	/// <summary>
	/// True until the first OnEnable, so the first ad waits one second while later enables show it
	/// at once.
	/// </summary>
	private bool isImmediatelyStartup = true;

	/// <summary>
	/// Unity runs Start once, after the first OnEnable, so the caddie and intro are already set up
	/// here. An unplayed tutorial schedules its prompt 3 seconds out and turns the tutorial
	/// collider on until then; ShowTutorialDialog turns it off again.
	/// </summary>
	void Start()
	{
		if(!SingletonCustom<TutorialManager>.Instance.IsPlayedTutorial())
		{
			Invoke( "ShowTutorialDialog", 3f );
			SingletonCustom<TutorialManager>.Instance.SetActiveCollider( true );
		}

		// The grant runs only while the key reads 0, and the flag is set to 1 before the points
		// are added, so later launches skip it.
		if( PlayerPrefs.GetInt( PREF_YOYAKU_POINT_PRESENT, 0 ) == 0 )
		{
			PlayerPrefs.SetInt( PREF_YOYAKU_POINT_PRESENT, 1 );
			GameSaveData.AddHavePoint( YOYAKU_POINT_ANDROID, true );
		}

		mCommunityInitTime = 0f;
		// Camera.main is cached because the community login flattens its z scale and
		// CallBackCommunity restores it.
		cameraObject = Camera.main;
	}

	/// <summary>
	/// Called by name through Invoke, so renaming it breaks the string in Start. The two button
	/// labels pair by index with the two callbacks: the first starts the tutorial, the second only
	/// marks it as played.
	/// </summary>
	private void ShowTutorialDialog()
	{
		// 操作無効
		SingletonCustom<TutorialManager>.Instance.SetActiveCollider( false );

		SingletonCustom<DM>.Instance.OpenDialog
		( 
			DM.PARAM_LIST.DIALOG_TEXT , "チュートリアルを見ますか？",
			DM.PARAM_LIST.BUTTON_TEXT ,	DM.List(new string[]{"はい","いいえ"}),
			DM.PARAM_LIST.CALL_BACK , DM.List(new System.Action[]{StartTutorial, EndTutorialDialog}), 
			DM.PARAM_LIST.SHOW_BACK_FADE, true
		);
	}

	/// <summary>
	/// Also invoked by name from OnEnable when a tutorial replay is pending.
	/// </summary>
	private void StartTutorial()
	{
		SingletonCustom<TutorialManager>.Instance.StartTutorial();
		SingletonCustom<TutorialManager>.Instance.SetActiveCollider( false );
	}

	/// <summary>
	/// Declining still sets the played flag, so neither Start nor OnEnable offers the tutorial
	/// again.
	/// </summary>
	private void EndTutorialDialog()
	{
		SingletonCustom<TutorialManager>.Instance.SetPlayedTutorial( true );
	}

	/// <summary>
	/// Runs on every activation, not just the first. The close handler, BGM, ad, logo intro, button
	/// pop-in and caddie are therefore all redone each time the title is shown again.
	/// </summary>
	void OnEnable()
	{
		// Registers LayerEnd as the current layer's close callback; the quit dialog's second
		// button calls this again after a declined quit.
		OpenLayer();
		if (SingletonCustom<AudioManager>.Instance != null) {
			soundBtn.TextureName = SingletonCustom<AudioManager>.Instance.IsSound () ? GameDataParams.SOUND_ON_TEX_NAME : GameDataParams.SOUND_OFF_TEX_NAME;
			if (SingletonCustom<AudioManager>.Instance.IsSound ()) {
				// BGM is stopped with index MAX_NUM in both branches, so the sound setting only
				// decides whether the looping menu track starts again.
				SingletonCustom<AudioManager>.Instance.BgmStop( AudioManager.BGM_INDEX.MAX_NUM, false );
				SingletonCustom<AudioManager>.Instance.BgmPlay (AudioManager.BGM_INDEX.MENU, true, 0, GameDataParams.BGM_VOLUME, 1.0f);
			} else {
				SingletonCustom<AudioManager>.Instance.BgmStop( AudioManager.BGM_INDEX.MAX_NUM, false );
			}
		}

		if( isImmediatelyStartup )
		{
			isImmediatelyStartup = false;
			// Invoke calls ShowAd by name one second later; if the title is disabled first,
			// CancelInvoke in OnDisable drops the call.
			Invoke( "ShowAd", 1f );
		}
		else
		{
			ShowAd();
		}
		TitleAnimation();

		//キャディ生成
		SingletonCustom<CaddieManager>.Instance.SetRandomChara();
		int selectNo = GameSaveData.GetCaddieSelectNo();

		// A pending tutorial replay swaps saved caddie 2 for caddie 0. For example, saved 2 with a
		// replay pending shows 0, while saved 1 still shows 1.
		if( !SingletonCustom<TutorialManager>.Instance.IsPlayedTutorial() && SingletonCustom<TutorialManager>.Instance.IsReplayTutorial() && selectNo == 2)
		{
			selectNo = 0;
		}
		SingletonCustom<CaddieManager>.Instance.Show( selectNo, cadyAnchor.position, CaddieManager.FaceType.NORMAL );

		init = true;
		// These PlayerPrefs flags are cleared every time the title is shown.
		PlayerPrefs.SetInt( "DEFINE_BATTLE", 0 );
		PlayButtonAnim();
		PlayerPrefs.SetInt( "PLAYING_TUTORIAL", 0 );
		// A pending replay starts the tutorial 0.1 s later through Invoke rather than at once,
		// with the tutorial collider on in the meantime.
		if( !SingletonCustom<TutorialManager>.Instance.IsPlayedTutorial() && SingletonCustom<TutorialManager>.Instance.IsReplayTutorial() )
		{
			SingletonCustom<TutorialManager>.Instance.SetActiveCollider( true );
			Invoke( "StartTutorial", 0.1f );
		}
	}

	/// <summary>
	/// CancelInvoke drops every pending Invoke on this component: the tutorial prompt, the ad and
	/// the intro sound cues. The button tweens are stopped too, so the next PlayButtonAnim restarts
	/// them from scale 0.
	/// </summary>
	void OnDisable()
	{
		CancelInvoke();

		for( int i = 0; i < animButton.Length; i++ )
		{
			iTween.Stop( animButton[i] );
		}

		if( SingletonCustom<CaddieManager>.Instance != null )
		{
			SingletonCustom<CaddieManager>.Instance.Hide( 0.0f );
		}
	}

	/// <summary>
	/// Moves the ball by hand. ballMoveDelayTime counts down first, then ballMoveTime counts up,
	/// and BallAnimation runs while it stays below BALL_MOVE_TIME. With both set to 1, the ball
	/// waits 1 s, moves during the next second, then keeps the last pose computed.
	/// </summary>
	void Update()
	{
		ballMoveDelayTime -= Time.deltaTime;
		if( ballMoveDelayTime <= 0 )
		{
			ballMoveTime += Time.deltaTime;
			if( ballMoveTime < BALL_MOVE_TIME )
			{
				if( ballMoveTime > BALL_MOVE_TIME ) ballMoveTime = BALL_MOVE_TIME;
				BallAnimation();
			}
		}
	}
	/// <summary>
	/// Buttons that pop in; PlayButtonAnim assigns delays for indices 0 to 5.
	/// </summary>
	[SerializeField, Header("アニメーションさせるボタン")]
	private GameObject[] animButton = null;
	/// <summary>
	/// Sets each button's scale to 0, then tweens x and y to 1 over 0.5 s with easeOutBack. The
	/// delays make buttons 0, then 1–2, then 3–4, then 5 appear in four waves from 0.4 s to 0.7 s.
	/// </summary>
	private void PlayButtonAnim()
	{
		float[] delayTimes = new float[animButton.Length];
		
		delayTimes[0] = 0.4f;
		delayTimes[1] = 0.5f;
		delayTimes[2] = 0.5f;
		delayTimes[3] = 0.6f;
		delayTimes[4] = 0.6f;
		delayTimes[5] = 0.7f;

		for ( int i = 0; i < animButton.Length; ++i) {
			animButton[i].transform.SetLocalScale (0.0f, 0.0f, 1f);

			iTween.ScaleTo (animButton[i], iTween.Hash ("x", 1f, "y", 1f, "delay",
                delayTimes[i],
				"time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
		}
	}


	/// <summary>
	/// Set once TitleAnimationInit has captured the rest positions, so later enables reuse the
	/// first values instead of reading positions left mid-tween by a previous run.
	/// </summary>
	private bool isAnimationDataInit = false;
	/// <summary>
	/// BALL_MOVE_TIME also sets how long the shadow takes to grow and shifts the GOLF letters'
	/// start in TitleAnimation.
	/// </summary>
	[SerializeField, Header("ボール移動時間")]
	private float BALL_MOVE_TIME = 1f;
	[SerializeField, Header("ボール移動遅延時間")]
	private float BALL_MOVE_DELAY_TIME = 1f;
	private float ballMoveTime = 0f;
	private float ballMoveDelayTime = 0f;

	[Header("ゴルフボール")]
	[SerializeField]
	private GameObject logoGolfBall = null;
	/// <summary>
	/// Rest local position of the ball, which is the end point of its path.
	/// </summary>
	private Vector3 logoGolfBallLocalPosDef;
	[SerializeField, Header("ゴルフボールの影")]
	private GameObject logoGolfBallShadow = null;
	/// <summary>
	/// Ball position minus shadow position at rest; BallAnimation keeps the shadow's x this far
	/// behind the ball while it rolls.
	/// </summary>
	private Vector3 logoGolfBallPosOffset;

	[Header("カート")]
	[SerializeField]
	private GameObject logoCart = null;
	private Vector3 logoCartLocalPosDef;

	[Header("机でGOLF文字")]
	[SerializeField]
	private GameObject[] logoText = null;
	private Vector3[] logoTextLocalPosDef;

	private float delayTime = 0f;

	/// <summary>
	/// With t = ballMoveTime / BALL_MOVE_TIME, x eases out cubically from 500 left of rest to rest,
	/// and the spin eases from 3600 degrees down to 0. Height uses 2t, so the bounce from 250 above
	/// rest ends at half time, and Mathf.Max keeps y from dropping below rest once 2t passes 1. At
	/// t = 0.5, for example, y is at rest while x has covered 87.5% of its way.
	/// </summary>
	private void BallAnimation()
	{
		logoGolfBall.transform.SetLocalPositionX( iTween.easeOutCubic( logoGolfBallLocalPosDef.x - 500f, logoGolfBallLocalPosDef.x, ballMoveTime / BALL_MOVE_TIME ) );
		logoGolfBall.transform.SetLocalPositionY( Mathf.Max( logoGolfBallLocalPosDef.y,  iTween.easeOutBounce( logoGolfBallLocalPosDef.y + 250f, logoGolfBallLocalPosDef.y, ballMoveTime*2 / BALL_MOVE_TIME ) ) );
		logoGolfBallShadow.transform.SetLocalPositionX( logoGolfBall.transform.localPosition.x - logoGolfBallPosOffset.x );
		logoGolfBall.transform.SetEulerAnglesZ( iTween.easeOutCubic( 3600f, 0, ballMoveTime / BALL_MOVE_TIME ) );
	}

	/// <summary>
	/// Captures the rest positions of the ball, letters and cart, plus the ball-to-shadow offset;
	/// this must run before any animation moves them.
	/// </summary>
	private void TitleAnimationInit()
	{
		logoGolfBallLocalPosDef = logoGolfBall.transform.localPosition;
		logoGolfBallPosOffset = logoGolfBall.transform.localPosition - logoGolfBallShadow.transform.localPosition;
		logoTextLocalPosDef = new Vector3[ logoText.Length ];
		for( int i = 0; i < logoText.Length ; i++ )
		{
			logoTextLocalPosDef[i] = logoText[i].transform.localPosition;
		}
		logoCartLocalPosDef = logoCart.transform.localPosition;
	}
	/// <summary>
	/// Resets every logo part to its start pose and schedules the intro on one timeline kept in
	/// delayTime. With both BALL_MOVE fields at 1, the shadow grows from 1 s to 2 s, letter i
	/// starts at 1.2 + 0.2i s, and the cart flies in from 2.2 s over 2 s.
	/// </summary>
	private void TitleAnimation()
	{
		if( !isAnimationDataInit )
		{
			TitleAnimationInit();
			isAnimationDataInit = true;
		}

		ballMoveTime = 0f;
		ballMoveDelayTime = BALL_MOVE_DELAY_TIME;
		// Keeps the ball 800 left of rest during the delay; once Update starts BallAnimation, the
		// ball is placed on the path that begins 500 left.
		logoGolfBall.transform.SetLocalPositionX( logoGolfBallLocalPosDef.x - 800f );
		logoGolfBall.transform.SetLocalPositionY( logoGolfBallLocalPosDef.y );

		delayTime = BALL_MOVE_DELAY_TIME;

		// Each target's tweens are stopped before its scale or position is reset, so a tween from
		// a previous enable cannot keep moving it alongside the new one.
		iTween.Stop( logoGolfBallShadow );
		logoGolfBallShadow.transform.localScale = Vector3.zero;
		iTween.ScaleTo
		(
			logoGolfBallShadow,
			iTween.Hash
			(
				iTween.PARAM_LIST.IS_LOCAL, true,
				iTween.PARAM_LIST.X, 1f,
				iTween.PARAM_LIST.Y, 1f,
				iTween.PARAM_LIST.TIME, BALL_MOVE_TIME,
				iTween.PARAM_LIST.DELAY, BALL_MOVE_DELAY_TIME,
				iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutExpo
			)
		);

		delayTime += BALL_MOVE_TIME * 0.2f;
		for( int i = 0; i < logoText.Length; i++ )
		{
			iTween.Stop( logoText[i] );
			logoText[i].transform.localPosition = logoTextLocalPosDef[i];
			logoText[i].transform.localScale = Vector3.zero;

			iTween.ScaleTo
			(
				logoText[i],
				iTween.Hash
				(
					iTween.PARAM_LIST.IS_LOCAL,	true,
					iTween.PARAM_LIST.X, 1f, 
					iTween.PARAM_LIST.Y, 1f, 
					iTween.PARAM_LIST.TIME, 1f,
					iTween.PARAM_LIST.DELAY, delayTime + (float)i * 0.2f,
					iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack
				)
			);
		}
		// Adds a full second, so the cart's entrance comes after the letters start.
		delayTime ++;

		iTween.Stop( logoCart );
		// The cart starts 500 left of and 500 above its rest position and moves back to rest in
		// local space.
		logoCart.transform.SetLocalPositionX( logoCartLocalPosDef.x - 500f );
		logoCart.transform.SetLocalPositionY( logoCartLocalPosDef.y + 500f );
		iTween.MoveTo
		(
			logoCart,
			iTween.Hash
			(
				iTween.PARAM_LIST.IS_LOCAL, true,
				iTween.PARAM_LIST.X, logoCartLocalPosDef.x,
				iTween.PARAM_LIST.Y, logoCartLocalPosDef.y,
				iTween.PARAM_LIST.TIME, 2f,
				iTween.PARAM_LIST.DELAY, delayTime
			)
		);


		// Sound cues use fixed times and do not follow the BALL_MOVE fields: two ball hits at 1.2
		// s and 1.45 s, the title call at 1.4 s and the car at 2.1 s.
		Invoke( "DelaySePlayBall", 1.2f );
		Invoke( "DelaySePlayBall", 1.45f );
		Invoke( "DelaySePlayTitleCall", 1.4f );
		Invoke( "DelaySePlayTitleCar", 2.1f );
	}

	/// <summary>
	/// Invoked by name from TitleAnimation, as are the two methods below; the null check lets the
	/// intro run without an AudioManager.
	/// </summary>
	private void DelaySePlayBall()
	{
		if (SingletonCustom<AudioManager>.Instance != null) {
			SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.CLASH);
		}
	}

	private void DelaySePlayTitleCall()
	{
		if (SingletonCustom<AudioManager>.Instance != null) {
			SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.TITLE_CALL);
		}
	}

	private void DelaySePlayTitleCar()
	{
		if (SingletonCustom<AudioManager>.Instance != null) {
			SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.TITLE_CAR);
		}
	}

	/// <summary>
	/// The full-screen ad is skipped while a tutorial is playing; the bottom banner is shown either
	/// way.
	/// </summary>
	private void ShowAd()
	{
		if( !SingletonCustom<TutorialManager>.Instance.IsPlaying() )
		{
			AdManager.Instance.ShowFullScreen();
		}
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
	}

	private float COMMUNITY_INIT_TIME = 5f;

	#region LayerClose
	/// <summary>
	/// mCommunityFlg is true from the community tap until one second after the FAS GUI closes, or
	/// until login fails. While it is set, LayerEnd and most buttons return at once.
	/// </summary>
	private bool mCommunityLoadFlg = false;
	private bool mCommunityFlg = false;
	/// <summary>
	/// Close callback registered by OpenLayer and ignored during community use. When
	/// AdManager.ShowBead returns false, a quit confirmation opens; its second button calls
	/// OpenLayer so LayerEnd is registered once more.
	/// </summary>
	private void LayerEnd( SceneManager.LayerCloseType _closeType )
	{
		if( mCommunityFlg )
		{
			return;
		}

		if( !AdManager.Instance.ShowBead() )
		{
			SingletonCustom<DM>.Instance.OpenDialog
			(
				DM.PARAM_LIST.DIALOG_TEXT, "ゲームを終了しますか？",
				DM.PARAM_LIST.CALL_BACK , DM.List(new System.Action[]{QuitGame, OpenLayer})
			);
		}
	}
	private void OpenLayer()
	{
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack( LayerEnd );
	}
	#endregion

	private void QuitGame()
	{
		// Application.Quit does nothing in the editor, so the log line is the only sign there.
		Application.Quit();
		Debug.Log( "ゲーム終了" );
	}

	/// <summary>
	/// After the gates pass, stores a one-player stroke game on theme courses with no CPU. A saved
	/// interrupted game opens the resume dialog instead of moving to area select. The click sound
	/// plays in both cases.
	/// </summary>
	public void ClickSingleButton()
	{
		if( mCommunityFlg )
		{
			return;
		}

		if( !IsActive() ) 
		{
			Debug.Log("IsActive() : " + SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() );
			return;
		}
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) return;

		GameSaveData.SetPlayCourseKind( GameSaveData.CourseKind.Theme );
		GameSaveData.SetSelectGameMode( GameSaveData.GameMode.SINGLE );
		GameSaveData.SetSelectPlayMode( GameSaveData.PlayMode.STROKE );
		GameSaveData.SetMemberNum( 1 );
		GameSaveData.SetPlayerNum( 1 );
		GameSaveData.SetCpuNum( 0 );

		if( GameSaveData.IsPlayBreak() )
		{
			resumePlayDialog.Open();
		}
		else
		{
			SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.AREA_SELECT, LoadingManager.FADE_TYPE.OUT );
		}

		if (SingletonCustom<AudioManager>.Instance != null) {
			SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
		}
	}

	/// <summary>
	/// Sets only the course kind and mode; member, player and CPU counts keep whatever values were
	/// saved before.
	/// </summary>
	public void ClickMultiButton()
	{
		if( mCommunityFlg )
		{
			return;
		}

		if( !IsActive() ) 
		{
			Debug.Log("IsActive() : " + SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() );
			return;
		}
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) return;

		GameSaveData.SetPlayCourseKind( GameSaveData.CourseKind.Theme );
		GameSaveData.SetSelectGameMode( GameSaveData.GameMode.MULTI );
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.AREA_SELECT, LoadingManager.FADE_TYPE.OUT );

		if (SingletonCustom<AudioManager>.Instance != null) {
			SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
		}
	}

	/// <summary>
	/// Moves to the PLEASURE scene without changing any saved mode settings.
	/// </summary>
	public void ClickPleasureButton()
	{
		if( mCommunityFlg )
		{
			return;
		}

		if( !IsActive() ) 
		{
			Debug.Log("IsActive() : " + SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() );
			return;
		}
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) return;

		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.PLEASURE, LoadingManager.FADE_TYPE.OUT );

		if (SingletonCustom<AudioManager>.Instance != null) {
			SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
		}
	}

	/// <summary>
	/// Marks network play, then moves to the online battle scene.
	/// </summary>
	public void ClickNetworkBattleButton()
	{
		if( mCommunityFlg )
		{
			return;
		}

		if( !IsActive() ) 
		{
			Debug.Log("IsActive() : " + SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() );
			return;
		}
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) return;

		GameSaveData.SetPlayCourseKind( GameSaveData.CourseKind.Theme );
		GameSaveData.SetSelectGameMode( GameSaveData.GameMode.NETWORK_PLAY );
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.ONLINE_BATTLE, LoadingManager.FADE_TYPE.OUT );

		if (SingletonCustom<AudioManager>.Instance != null) {
			SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_COMMON);
		}
	}

	public void ClickGachaButton()
	{
		if( mCommunityFlg )
		{
			return;
		}

		if( !IsActive() ) 
		{
			Debug.Log("IsActive() : " + SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() );
			return;
		}
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) return;

		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.GACHA, LoadingManager.FADE_TYPE.OUT );

		if (SingletonCustom<AudioManager>.Instance != null) {
			SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
		}
	}

	/// <summary>
	/// Sets the course kind to Edit, unlike the theme-course modes above.
	/// </summary>
	public void ClickEditButton()
	{
		if( mCommunityFlg )
		{
			return;
		}

		if( !IsActive() ) 
		{
			Debug.Log("IsActive() : " + SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() );
			return;
		}
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) return;

		GameSaveData.SetPlayCourseKind( GameSaveData.CourseKind.Edit );
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.EDIT_MODE_SELECT, LoadingManager.FADE_TYPE.OUT );

		if (SingletonCustom<AudioManager>.Instance != null) {
			SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
		}
	}

	/// <summary>
	/// Opens help through the Scene_Help singleton instead of changing scene.
	/// </summary>
	public void ClickHelpButton()
	{
		if( mCommunityFlg )
		{
			return;
		}

		if( !IsActive() ) return;
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) return;

		SingletonCustom<Scene_Help>.Instance.ShowHelp();

		if (SingletonCustom<AudioManager>.Instance != null) {
			SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_COMMON);
		}
	}

	/// <summary>
	/// Opens a store page outside the app.
	/// </summary>
	public void ClickAppButton()
	{
		if( !IsActive() ) return;
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) return;

		Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");

		if (SingletonCustom<AudioManager>.Instance != null) {
			SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_COMMON);
		}
	}

	/// <summary>
	/// Flips the saved sound flag, then sets the icon and the BGM from the new value; the click
	/// sound plays only when sound has just been turned on.
	/// </summary>
	public void ClickSoundButton()
	{
		if( mCommunityFlg )
		{
			return;
		}

		if( !IsActive() ) return;
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) return;

		if (SingletonCustom<AudioManager>.Instance != null) {
			SingletonCustom<AudioManager>.Instance.SetSoundFlg( !( SingletonCustom<AudioManager>.Instance.IsSound() ) );
			soundBtn.TextureName = SingletonCustom<AudioManager>.Instance.IsSound() ? GameDataParams.SOUND_ON_TEX_NAME : GameDataParams.SOUND_OFF_TEX_NAME;
			if (SingletonCustom<AudioManager>.Instance.IsSound ()) {
				SingletonCustom<AudioManager>.Instance.BgmPlay (AudioManager.BGM_INDEX.MENU, true, 0, GameDataParams.BGM_VOLUME, 1.0f);
				SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_COMMON);
			} else {
				SingletonCustom<AudioManager>.Instance.BgmStop( AudioManager.BGM_INDEX.MAX_NUM, false );
			}
		}
	}

	/// <summary>
	/// Connectivity is checked first; with no network only the failure dialog opens. Both flags are
	/// set before the coroutine starts, so repeated taps return early.
	/// </summary>
	public void ClickCommunityButton()
	{
		if( mCommunityFlg )
		{
			return;
		}

		if( !IsActive() ) return;
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) return;

		if (SingletonCustom<AudioManager>.Instance != null) {
			SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_COMMON);
		}

		if( Application.internetReachability != NetworkReachability.NotReachable )
		{
			mCommunityLoadFlg = true;
			mCommunityFlg = true;
			Debug.Log( "コミュニティ起動開始" );

			StartCoroutine( _CommunityStart() );
		}
		else
		{
			ShowConnectionTimeOut();
		}
	}

	private float mCommunityInitTime = 0f;
	/// <summary>
	/// Users loaded from FASUser storage; the last entry is the one that gets logged in.
	/// </summary>
	private List<User> mCommunityUsers = new List<User>();
	private Camera cameraObject = null;

	/// <summary>
	/// Logs in the most recently stored user, or signs up a new user and then logs that user in.
	/// The coroutine yields once after sending the requests, and the results arrive in the
	/// delegates. On success the banner hides and the FAS GUI opens with CallBackCommunity as its
	/// close callback: RANKING for a stored user, RANKING_SIGNUP for a new one. The camera's z
	/// scale is then set to 0. On any error both flags clear and the failure dialog opens.
	/// </summary>
	private IEnumerator _CommunityStart()
	{
		mCommunityInitTime = 0f;

		Debug.Log( "コミュニティ初期化完了" );

		mCommunityUsers = FASUser.LoadSignedUpUsers ();
		if ( mCommunityUsers.Count > 0 ) {
			User user = mCommunityUsers [mCommunityUsers.Count - 1];
			FASUser.LogIn (user.Id, user.Token, delegate(Error error) {
				if (error == null) {
					AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);
					FASGui.ShowGUI (FASGui.Mode.GAME, "Scene_EraserGolf", FASGui.Mode.RANKING, true, CallBackCommunity);
					mCommunityFlg = true;
					cameraObject.transform.localScale = new Vector3(1f, 1f, 0f);
					
				} else {
					Debug.LogError (error.ToString ());
					mCommunityLoadFlg = false;
					mCommunityFlg = false;
					ShowConnectionTimeOut();
				}
			});
		} else {
			FASUser.SignUp (delegate (User user, Error error) {
				if (error == null) {
					FASUser.LogIn (user.Id, user.Token, delegate(Error error2) {
						if (error2 == null) {
							AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);
							FASGui.ShowGUI (FASGui.Mode.GAME, "Scene_EraserGolf", FASGui.Mode.RANKING_SIGNUP, true, CallBackCommunity);
							mCommunityFlg = true;
							cameraObject.transform.localScale = new Vector3(1f, 1f, 0f);
						} else {
							Debug.LogError (error2.ToString ());
							mCommunityLoadFlg = false;
							mCommunityFlg = false;
							ShowConnectionTimeOut();
						}
					});
				} else {
					Debug.LogError (error.ToString ());
					mCommunityLoadFlg = false;
					mCommunityFlg = false;
					ShowConnectionTimeOut();
				}
			});
		}
		yield return null;
	}

	/// <summary>
	/// Restores the camera scale that login set to z 0, then re-shows the banner; title buttons
	/// stay blocked for one more second.
	/// </summary>
	public void CallBackCommunity()
	{
		cameraObject.transform.localScale = new Vector3(1f, 1f, 1f);
		StartCoroutine( _CallBackCommunity() );
	}

	private IEnumerator _CallBackCommunity()
	{
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
		yield return new WaitForSeconds(1f);
		mCommunityFlg = false;
	}

	private void ShowConnectionTimeOut()
	{
		SingletonCustom<DM>.Instance.OpenDialog
		(
			DM.PARAM_LIST.DIALOG_TEXT, "通信に失敗しました。"
		);
	}
	#region dialog_test
	/// <summary>
	/// A chain of dialogs that tries DM options: button labels and character size, placement by
	/// X/Y, multi-line text, resizing and relative placement. The callbacks lead from one dialog to
	/// the next and end at NoDialogTest.
	/// </summary>
	private void YesDialogTest()
	{
		SingletonCustom<DM>.Instance.OpenDialog( 
													DM.PARAM_LIST.BUTTON_TEXT , DM.List(new string[]{"上に出す","下に出す"}),
													DM.PARAM_LIST.CALL_BACK , DM.List(new System.Action[]{TopShow,BottomShow}), 
													DM.PARAM_LIST.BUTTON_CHAR_SIZE, 7.0f
												);

	}

	private void NoDialogTest()
	{
		SingletonCustom<DM>.Instance.OpenDialog( DM.PARAM_LIST.DIALOG_TEXT, "ダイアログテストを" + System.Environment.NewLine + "終了します" );
	}

	private void TopShow()
	{
		SingletonCustom<DM>.Instance.OpenDialog( DM.PARAM_LIST.DIALOG_TEXT , "画面上に表示",DM.PARAM_LIST.CALL_BACK , DM.List(new System.Action[]{LongTextTest}), DM.PARAM_LIST.POS_X , 187.5f ,DM.PARAM_LIST.POS_Y , 1000.5f );
	}

	private void BottomShow()
	{
		SingletonCustom<DM>.Instance.OpenDialog( DM.PARAM_LIST.DIALOG_TEXT, "画面下に表示",DM.PARAM_LIST.CALL_BACK , DM.List(new System.Action[]{LongTextTest}), DM.PARAM_LIST.POS_X , 187.5f ,DM.PARAM_LIST.POS_Y , 333.5f);
	}

	private void LongTextTest()
	{
		SingletonCustom<DM>.Instance.OpenDialog( DM.PARAM_LIST.DIALOG_TEXT, "長文テストを開始します" + System.Environment.NewLine +"文章が複数行の場合にどこ" + System.Environment.NewLine +
																												"まで表示できるかのテスト" + System.Environment.NewLine +
																												"ここまで表示することは稀" + System.Environment.NewLine +
																												"だがこれに対応できるのな" + System.Environment.NewLine +
																												"らば問題はおそらくなくな" + System.Environment.NewLine +
																												"ると思われる" +  System.Environment.NewLine +
																												"テストをまだ続けますか？" , DM.PARAM_LIST.CALL_BACK, DM.List(new System.Action[]{ContinueTest,NoDialogTest}));
	}

	private void ContinueTest()
	{
		SingletonCustom<DM>.Instance.OpenDialog( DM.PARAM_LIST.DIALOG_TEXT, "長文テスト(ボタン無し)を" + System.Environment.NewLine + "開始します。文章が複数行" + System.Environment.NewLine +
																												"の場合にどこまで表示でき" + System.Environment.NewLine +
																												"るかのテスト、ここまで表" + System.Environment.NewLine +
																												"示することは稀だがこれに" + System.Environment.NewLine +
																												"対応できるのならば問題は" + System.Environment.NewLine +
																												"おそらくなくなると思わ" + System.Environment.NewLine +
																												"れる" , DM.PARAM_LIST.CALL_BACK, DM.List(new System.Action[]{ReSizeTest}));
	}

	private void ReSizeTest()
	{
		SingletonCustom<DM>.Instance.OpenDialog( DM.PARAM_LIST.DIALOG_TEXT, "ダイアログリサイズテスト",DM.PARAM_LIST.CALL_BACK , DM.List(new System.Action[]{ShowPosHW}), DM.PARAM_LIST.DIALOG_SIZE_H , 600f, DM.PARAM_LIST.DIALOG_SIZE_W, 800f);
	}

	private void ShowPosHW()
	{
		SingletonCustom<DM>.Instance.OpenDialog( DM.PARAM_LIST.DIALOG_TEXT, "HW(0.5f,0.3f)" ,DM.PARAM_LIST.CALL_BACK , DM.List(new System.Action[]{NoDialogTest}) , DM.PARAM_LIST.POS_W , 0.5f , DM.PARAM_LIST.POS_H , 0.3f);
	}

	/// <summary>
	/// Adds 100000 points and confirms with a dialog; it is public, so a UI event can call it.
	/// </summary>
	public void AddPoint()
	{
		GameSaveData.AddHavePoint( 100000, true );
		SingletonCustom<DM>.Instance.OpenDialog( DM.PARAM_LIST.DIALOG_TEXT, "100000Pを" + System.Environment.NewLine + "獲得しました");
	}
	#endregion
}
