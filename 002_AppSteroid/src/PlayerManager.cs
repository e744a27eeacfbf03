/*
 * Runs one hole of the golf game frame by frame. Update checks the tutorial, pause, start and end
 * flags, lets a human drag the impact gauge, and then calls whichever state handler stateGame
 * holds. StateGamePlay takes a shot from a human drag or from the CPU step machine and waits until
 * the balls settle. It then hands off to the cup-in, shot-result or give-up presentation states,
 * which count down and return to play. ChangeNextTurn picks the next shooter from the tee order or
 * by distance to the cup, and HoleEnd saves every player's score against par and raises the
 * game-end flag.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Held as a singleton through SingletonCustom&lt;PlayerManager&gt;, and DebugCupIn reaches its own
/// instance through PlayerManager.Instance. The ballObj array and the per-player score arrays are
/// shared by every state handler and helper below.
/// </summary>
public class PlayerManager : SingletonCustom<PlayerManager>
{
    /// <summary>
    /// Slot values 0 to 3 are used as indices into ballObj and the score arrays. SetNowTurn casts a
    /// value straight into nowTurnNo, so NONE would store -1.
    /// </summary>
    public enum PlayerType
    {
        NONE = -1,
        PLAYER_1 = 0,
        PLAYER_2,
        PLAYER_3,
        PLAYER_4,
    }

    /// <summary>
    /// HoleEnd stores END_HOLE when the hole just played is the configured end hole, and NEXT_HOLE
    /// otherwise. SetResultType lets callers overwrite the value.
    /// </summary>
    public enum ResultType
    {
        NONE = -1,
        NEXT_HOLE = 0,
        END_HOLE,
    }

    /// <summary>
    /// Steps of CpuOperate, taken in declaration order once per CPU shot. CpuShotOperate puts the
    /// state back to DISABLE_TURN_EFFECT, so the next CPU turn starts from the first step.
    /// </summary>
    public enum CPU_SHOT_STATE
    {
        DISABLE_TURN_EFFECT = 0,    // ターン周りのエフェクト無効
        SEEK_SHOT_DATA,             // ショットのデータを探す
        START_STANDBY,              // 開始待機時間
        STATE_GAUGE,                // ゲージ操作
        STATE_SHOT,                 // ショット中
    }

    /// <summary>
    /// Signature of the per-frame state handlers. stateGame holds one of StateGamePlay,
    /// StateChangeTurnProduction, StateShotResult, StateGiveUp or StateCupInProduction, and Update
    /// invokes it.
    /// </summary>
    private delegate void StateGame();  // ゲーム状態

    #region コンスタント

    /// <summary>
    /// Drag length at which shot power saturates. A 200-unit pull gives half of the club's power
    /// and any pull of 400 or more gives full power. The arrow length is capped at the same value.
    /// </summary>
    const float MAX_PULL_LENGTH = 400.0f;       //引っ張れる限界の長さ

    /// <summary>
    /// Not read anywhere in the code shown.
    /// </summary>
    const float CPU_PULL_CORR = 121.27273f;     // 出力画面の差を合わせるための補正値X

    /// <summary>
    /// PlayerOperate multiplies the launch vector by this for shots struck from the green. It also
    /// zeroes the vertical part there, so the putt rolls flat.
    /// </summary>
    public const float GREEN_POWER_CORR = 0.5f;        // グリーン上で打った時の飛ぶ力の補正値
    /// <summary>
    /// Applied with a minus sign, so the ball leaves opposite to the drag direction. For example,
    /// club power 200 at full pull gives a launch speed of 200 × 0.09 = 18 before the impact and
    /// lie factors are applied.
    /// </summary>
    public static readonly float POWER_CORR = 0.09f;    // 飛距離が合わないための補正値Y

    /// <summary>
    /// Multiplier on the zoom-adjusted arrow scale. At full pull the arrow's Y scale is
    /// arrowDefScale.y × 1.8.
    /// </summary>
    const float ARROW_SIZE_MAG = 1.8f;          // 矢印倍率

    #endregion

    #region 変数

    /// <summary>
    /// One ball per player slot, replaced wholesale by SetGolfBall. Nearly every loop touches only
    /// the first memberNum entries.
    /// </summary>
    GolfBallScript[] ballObj = new GolfBallScript[GameDataParams.MAX_PLAYER_NUM];

    /// <summary>
    /// Set by TouchBall when a first finger lands while the ball is on screen. The arrow, gauge
    /// aiming and landing preview react only while this is true and the drag exceeds CANCEL_POWER.
    /// </summary>
    bool isSingleTouch;                 // 1本指で引っ張っているかどうか
    /// <summary>
    /// Set when a second finger starts a pinch or pan. While it is true, PlayerOperate moves the
    /// camera instead of aiming, and TouchBall will not start a new aim.
    /// </summary>
    bool isMultiTouch;                  // 2本指の操作をしているかどうか
    /// <summary>
    /// Finger positions captured when the second finger lands. Zoom compares the current finger
    /// spread with their distance, and panning measures from the first of them.
    /// </summary>
    Vector3[] startMultiTouchPos = new Vector3[2];  // マルチタッチ開始座標

    float CAMERA_SCALING_FACTOR = 1.0f;
    /// <summary>
    /// Field of view and camera position at the moment the gesture began. Zoom scales from this FOV
    /// and panning offsets from this position, so each gesture is measured from its own start
    /// rather than adding up frame by frame.
    /// </summary>
    float scalingPrevFieldOfView;
    Vector3 cameraMovePrevPos;

    /// <summary>
    /// Overwritten with the current club's power on every human shot before it scales the launch
    /// vector.
    /// </summary>
    float SHOT_POWER = 200.0f;          // 飛距離補正値

    /// <summary>
    /// A release after a drag of 50 or less fires no shot. Below this length the arrow, the gauge
    /// aiming and the trajectory preview stay hidden.
    /// </summary>
    float CANCEL_POWER = 50.0f;         // 引っ張るのをキャンセルする力の距離

    /// <summary>
    /// Recomputed in StateGamePlay each frame after the current ball settles. One ball still moving
    /// keeps the game waiting there.
    /// </summary>
    bool isStopAllBall;                 // 全ボールが停止しているかどうか
    bool isCupInAllBall;                // 全ボールがカップインしているかどうか

    PlayerType winPlayer;               // 勝者
    /// <summary>
    /// Written only by HoleEnd and SetResultType. It is read back through GetResultType.
    /// </summary>
    ResultType resultType;              // [NONE : 継続][END_HOLE : ゲーム終了][NEXT_HOLE : 次ホールへ]
    /// <summary>
    /// Index of the player whose turn it is, chosen by SettingsDriverBattingOrder or
    /// ChangeNextTurn. IsCPU treats any index at or beyond the human player count as a CPU.
    /// </summary>
    int nowTurnNo;                      // 現在操作しているプレイヤー情報

    /// <summary>
    /// Strokes per player, including penalty strokes. Subtracting the hole's par from it drives the
    /// score display, the cup-in sound and the saved result.
    /// </summary>
    int[] scoreCount = new int[GameDataParams.MAX_PLAYER_NUM];      // 打った回数
    /// <summary>
    /// Rises with scoreCount on every shot and penalty, plus one extra on a match-play give-up. It
    /// drives the par × 3 give-up limit, and in match play HoleEnd saves it in place of scoreCount.
    /// </summary>
    int[] shotCount = new int[GameDataParams.MAX_PLAYER_NUM];       // ショットを打った回数

    /// <summary>
    /// True from GameStart until ChangeNextTurn finds that every ball reports IsNoObDriver. While
    /// it is true, turns follow driverBattingOrder instead of distance to the cup.
    /// </summary>
    bool isDriverShot;                  // ドライバーショットかどうか
    int farthestPlayerNo;               // カップから一番遠いプレイヤーNo
    Vector3 farthestPBallpos;           // カップから一番遠いプレイヤーのボール座標
    /// <summary>
    /// Loaded from save data in Start. GameStart, SetGolfBall and every loop over balls depend on
    /// that having happened first.
    /// </summary>
    int memberNum;                      // 選択しているプレイ人数

    /// <summary>
    /// Set to true the first frame any ball reports being in view, and never reset in this class.
    /// Until then TouchBall refuses to start a pinch.
    /// </summary>
    bool isEffectiveCameraOperation;    // ボールがカメラに映った後にカメラ操作が有効化
    
    /// <summary>
    /// Player indices in tee-off order, built by SettingsDriverBattingOrder. driverBattingOrderCnt
    /// is the cyclic cursor to the entry that will play next.
    /// </summary>
    List<int> driverBattingOrder = new List<int>(); // ドライバー時の打順
    bool isCameraScaling;   // カメラズームしているかどうか
    /// <summary>
    /// Scratch insert position used while the order is built. The value -1 means no tied, already
    /// placed player has set a position yet.
    /// </summary>
    int driverBattingOrderTemp;
    int driverBattingOrderCnt;

    [SerializeField]
    [HeaderAttribute("停止場所演出")]
    PlaceEffectManager placeEffectManager;              // 停止場所演出

    [SerializeField]
    [HeaderAttribute("飛距離表示")]
    FlyingDistanceProduction flyingDistanceProduction;  // 飛距離表示

    [SerializeField]
    [HeaderAttribute("カップイン演出")]
    CupInProduction cupInProduction;                    // カップイン演出

    [SerializeField]
    [HeaderAttribute("ターン切り替え演出")]
    ChangeTurnCutIn changeTurnCutIn;                    // ターン切り替え演出

    /// <summary>
    /// Each of these timers counts down by Time.deltaTime in its own state. A tap ends the
    /// presentation early only after 0.2 s of it have passed.
    /// </summary>
    float shotResultProductionTime;                     // 結果の演出（限界時間）

    float cupInProductionTime;                          // カップインの演出（限界時間）

    float changeTurnProductionTime;                     // ターン切り替えの演出（限界時間）

    float giveUpProductionTime;                         // ギブアップの演出（限界時間）

    /// <summary>
    /// Stops the cup-in effect from restarting every frame after the ball drops. It is cleared when
    /// StateGamePlay passes the turn on from a holed ball.
    /// </summary>
    bool isCupInProduction;                             // カップイン演出中かどうか

    public tk2dSpriteController shotArrow;                  // ショットの矢印
    Vector2 arrowDefScale;                                  // デフォルトサイズ
    /// <summary>
    /// Arrow scale read once in GameStart. Settings2DImformation derives arrowDefScale from it
    /// every frame, so the zoom rescaling never builds on itself.
    /// </summary>
    Vector2 arrowDefScaleBuf;                               // デフォルトサイズバッファ（アイコンの初期化で変更されないようにするための処理）

    [HeaderAttribute("インパクトゲージ")]
    [SerializeField]
    ImpactGauge impactGauge;                // インパクトゲージ
    /// <summary>
    /// Set when a human touches the gauge and cleared on release. While it is set, TouchBall
    /// ignores new touches and Update moves and clamps the gauge.
    /// </summary>
    bool isImpactGaugeTouch;
    /// <summary>
    /// Gauge-to-finger vector taken at grab time, so the gauge keeps the same grip point instead of
    /// snapping its centre to the finger.
    /// </summary>
    Vector3 impactGaugeTouchOffset;

    [SerializeField]
    [HeaderAttribute("カップアイコン")]
    CupIcon cupIcon;                    // カップアイコン

    [SerializeField]
    [HeaderAttribute("落下予測地点エフェクト")]
    ParticleSystem fallPointEffect;     // エフェクト
    /// <summary>
    /// Predicted landing point. The effect eases toward it each frame instead of jumping there.
    /// </summary>
    Vector3 fallPointPos;               // 3D空間の落下予測地点エフェクトの座標

    /// <summary>
    /// Screen positions on the course camera, refreshed each StateGamePlay frame before the arrow,
    /// gauge and cup icon use them.
    /// </summary>
    Vector3 nowBallScreenPos;           // 現在ター中のスクリーン座標
    Vector3 cupScreenPos;               // カップのスクリーン座標

    /// <summary>
    /// Stops StateShotResult from starting the give-up twice for the same turn. It is cleared at
    /// the end of ChangeNextTurn.
    /// </summary>
    bool isGiveUp;                      // ホールギブアップしたかどうか

    [SerializeField]
    [HeaderAttribute("弾道オブジェクト用メッシュ")]
    TrajectoryObj trajectoryObjPref;
    /// <summary>
    /// Pool of marker objects, grown on demand and parented to this object. Markers beyond the
    /// current arc are deactivated, not destroyed.
    /// </summary>
    List<TrajectoryObj> trajectoryObj = new List<TrajectoryObj>();
    /// <summary>
    /// Sampled arc points of the latest preview. OnDrawGizmos also draws them as small red spheres
    /// in the editor.
    /// </summary>
    List<Vector3> trajectoryPos = new List<Vector3>();     // 弾道の座標

    int trajectoryObjNum;

    StateGame stateGame;                // ゲームの状態

    [SerializeField]
    [HeaderAttribute("パターライン")]
    LineRenderer puttingLine;   // パターライン

    // CPU関連,ユーザー側はユーザーゲージ速度を高く設定することで対応
    [HeaderAttribute("CPUのAI")]
    [SerializeField]
    CpuArtificialIntelligence cpuArtificialIntelligence;    // CPUのAI
    Vector3 cpuShotTargetPos;           // CPUが狙う座標
    /// <summary>
    /// Launch velocity returned by the AI for the current CPU turn. CpuShotOperate scales it by the
    /// impact result and assigns it straight to the ball's rigidbody.
    /// </summary>
    Vector3 cpuShotVec;                 // CPUが打つベクトル

    /// <summary>
    /// The lower-case fields are running timers. The upper-case ones are the random targets, drawn
    /// in SEEK_SHOT_DATA, that those timers are compared against.
    /// </summary>
    float cpuStandbyTime;               // CPU待機時間
    float CPU_STANDBY_TIME;             // CPU待機時間

    float cpuGaugeTime;                 // CPUゲージ時間
    float CPU_GAUGE_TIME;               // CPUゲージ時間

    /// <summary>
    /// Two-element time window from the gauge, start then end. The CPU's bar stop time is drawn
    /// inside it, or inside a window widened by CPU_GAUGE_CORR_TIME on each side.
    /// </summary>
    float[] cpuImpactTime;              // CPUゲージ停止時間幅

    CPU_SHOT_STATE cpuShotState;        // CPU状態

    /// <summary>
    /// Fraction of the remaining gap the landing effect covers each frame. At 0.5 a gap of 4 units
    /// becomes 2, then 1, then 0.5.
    /// </summary>
    readonly float COMPLIANCE_SPEED = 0.5f; // 落下予測地点エフェクト追従速度

    readonly float CPU_GAUGE_CORR_TIME = 0.2f;      // CPUゲージ補正時間

    /// <summary>
    /// Marks that the current CPU turn has run its one-time setup. CpuShotOperate clears it after
    /// firing, so the next CPU turn sets up again.
    /// </summary>
    bool isCpuOperateInit;              // CPU操作初期化処理が行われているかどうか

    #endregion

    #region StartとUpdate

    /// <summary>
    /// Loads the player count. In single play it restores the gauge's saved position while keeping
    /// the gauge's current depth; otherwise the saved positions are reset.
    /// </summary>
    private void Start()
    {
        memberNum = GameSaveData.GetMemberNum();

        // インパクトゲージの座標を前回の座標に設定
        if (GameSaveData.IsSinglePlay())
        {
            CalcManager.mCalcVector3 = GameSaveData.GetImpactGaugePos(-1);
            CalcManager.mCalcVector3.z = impactGauge.transform.localPosition.z;
            impactGauge.transform.localPosition = CalcManager.mCalcVector3;
        }
        else
        {
            GameSaveData.ResetImpactGaugePos(true);
        }
    }

    // ゲームスタート
    public void GameStart()
    {
        // Multi-player holes draw the tee order, which also sets nowTurnNo and the order cursor.
        // Solo play simply starts with player 0.
        if (memberNum != 1)
        {
            SettingsDriverBattingOrder();
        }
        else
        {
            nowTurnNo = 0;
        }

        // The last lines of this method index ballObj[nowTurnNo], so a ball must exist in that
        // slot once this call returns.
        SingletonCustom<CourseManager>.Instance.CreateGolfBall();       // ゴルフボール生成

        isSingleTouch = false;
        isMultiTouch = false;
        winPlayer = PlayerType.NONE;

        // Captured after the arrow exists. The per-frame rescale in Settings2DImformation divides
        // this stored value instead of the arrow's changing scale.
        arrowDefScaleBuf = shotArrow.Scale;

        isCupInProduction = false;

        // Clears both counters for all MAX_PLAYER_NUM slots, not just the active players, so no
        // stroke carries over from a previous hole.
        for (int i = 0; i < GameDataParams.MAX_PLAYER_NUM; ++i)
        {
            scoreCount[i] = 0;
            shotCount[i] = 0;
        }

        // インパクトゲージ幅設定
        impactGauge.SetGaugeData(GameDataParams.GetPlayerClubData(nowTurnNo).GetBarSpeed(),
            GameDataParams.GetPlayerClubData(nowTurnNo).impactGauge.niceRange, GameDataParams.GetPlayerClubData(nowTurnNo).impactGauge.badRange, GameDataParams.GetPlayerClubData(nowTurnNo).impactGauge.duffRange, 1.0f);

        // Every hole begins in tee-shot mode, so the first turn change keeps to the batting order.
        isDriverShot = true;

        // With several players the turn cut-in plays first, and StateChangeTurnProduction switches
        // to StateGamePlay when its timer runs out.
        if (memberNum != 1)
        {
            changeTurnCutIn.Start(nowTurnNo);                       // 現在のプレイヤーカットインを表示
            changeTurnProductionTime = changeTurnCutIn.GetProductionTime();     // 演出時間を受け取る
            stateGame = StateChangeTurnProduction;                  // ターン変更演出ステートにして次の動きを演出になるまで停止
        }
        else
        {
            stateGame = StateGamePlay;                              // ゲームの状態を通常プレイに設定
        }

        // Places the landing-point effect under the starting ball, at the effect's own height, so
        // the first preview eases from there.
        CalcManager.mCalcVector3 = ballObj[nowTurnNo].transform.position;
        CalcManager.mCalcVector3.y = fallPointEffect.transform.position.y;
        fallPointEffect.transform.position = fallPointPos = CalcManager.mCalcVector3;          // 落下予測地点の初期化
    }

    /// <summary>
    /// Each early return below skips the state handler for the frame. No state timer counts down
    /// during the tutorial, a pause, before the start, after the end or during the course intro.
    /// </summary>
    private void Update()
    {
        if (SingletonCustom<TutorialManager>.Instance.IsPlaying()) return;  // チュートリアル実行中はゲームを動かさない

        if (StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME)) return;

        // ゲームスタート前は動かない
        if (!Scene_Main.gameStartFlg) return;

        // ゲーム終了時は動かない
        if (Scene_Main.gameEndFlg) return;

        // コース登場演出が終了するまではプレイヤーにゲームを動かさせない
        if (SingletonCustom<CourseManager>.Instance.IsStartCameraDirection()) return;

        // 初めてカメラ操作が行えるようになるかどうかのチェック
        if (!isEffectiveCameraOperation && IsBallShowInCamera())
        {
            isEffectiveCameraOperation = true;
        }

        // インパクトゲージ移動処理
        if (impactGauge.IsTouch() && !IsCPU(nowTurnNo))
        {
            // Touching the gauge on a human turn starts a drag. The offset keeps the grab point
            // under the finger.
            isImpactGaugeTouch = true;
            impactGaugeTouchOffset.x = impactGauge.transform.position.x - SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX, 0).x;
            impactGaugeTouchOffset.y = impactGauge.transform.position.y - SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX, 0).y;
            impactGaugeTouchOffset.z = 0.0f;
        }
        SingletonCustom<GUIManager>.Instance.ShowCameraOperationMark(isMultiTouch);
        if (isImpactGaugeTouch)
        {
            if (SingletonCustom<TouchManager>.Instance.CheckTouchMove(0))
            {
                CalcManager.mCalcVector3 = impactGaugeTouchOffset + SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX, 0);
                CalcManager.mCalcVector3.z = impactGauge.transform.position.z;
                impactGauge.transform.position = CalcManager.mCalcVector3;
            }
            else if (SingletonCustom<TouchManager>.Instance.CheckTouchUp(0))
            {
                isImpactGaugeTouch = false;
            }

            // Clamps the gauge inside the native screen, with GetHeight bounding X. For width 1000
            // and a gauge height of 100, X below -450 snaps to -450 and X above 350 snaps to 350.
            CalcManager.mCalcVector3 = impactGauge.transform.localPosition;
            if (CalcManager.mCalcVector3.x - impactGauge.GetHeight() * 0.5f < -SingletonCustom<GlobalCameraManager>.Instance.GetNativeWidth() * 0.5f)
            {
                CalcManager.mCalcVector3.x = (-SingletonCustom<GlobalCameraManager>.Instance.GetNativeWidth() + impactGauge.GetHeight()) * 0.5f;
            }
            else if (CalcManager.mCalcVector3.x + impactGauge.GetHeight() * 1.5f > SingletonCustom<GlobalCameraManager>.Instance.GetNativeWidth() * 0.5f)
            {
                CalcManager.mCalcVector3.x = SingletonCustom<GlobalCameraManager>.Instance.GetNativeWidth() * 0.5f - impactGauge.GetHeight() * 1.5f;
            }

            // GetWidth bounds Y, and the lower limit is 0.4 of the screen height rather than 0.5,
            // which keeps a strip at the bottom free. For height 800 and a gauge width of 60, Y
            // below -290 snaps to -290 and Y above 370 snaps to 370.
            if (CalcManager.mCalcVector3.y - impactGauge.GetWidth() * 0.5f < -SingletonCustom<GlobalCameraManager>.Instance.GetNativeHeight() * 0.4f)
            {
                CalcManager.mCalcVector3.y = -SingletonCustom<GlobalCameraManager>.Instance.GetNativeHeight() * 0.4f + impactGauge.GetWidth() * 0.5f;
            }
            else if(CalcManager.mCalcVector3.y + impactGauge.GetWidth() * 0.5f > SingletonCustom<GlobalCameraManager>.Instance.GetNativeHeight() * 0.5f)
            {
                CalcManager.mCalcVector3.y =
                    (SingletonCustom<GlobalCameraManager>.Instance.GetNativeHeight() - impactGauge.GetWidth()) * 0.5f;
            }
            impactGauge.transform.localPosition = CalcManager.mCalcVector3;
        }

        // stateGame stays null until GameStart assigns it, so before then Update does nothing past
        // this point.
        if (stateGame != null)
        {
            stateGame();            // ゲーム状態をアップデート
        }

    }
    #endregion

    #region 状態

    /* 通常プレイ時 */
    private void StateGamePlay()
    {
        // Waits until the current player's ball has been created.
        if (ballObj[nowTurnNo] == null) return;    // まだボールが生成されていなかった場合処理を行わない

        // 2D情報表示設定（次のプレイヤーの2D情報を設定するのはおかしいので、ゲームチェンジ後に行うと2Dが切り替わるので
        // ゲームスタート後だけ行わせる）
        Settings2DImformation();

        // Gauge fade-in, touch handling and shooting run only while the current ball is in
        // standby. After a shot, only the display and the settle checks below run.
        if(ballObj[nowTurnNo].IsStandby())
        {
            // インパクトゲージフェードイン
            impactGauge.FadeIn();

            // ボールにタッチする処理
            TouchBall(nowTurnNo);

            // プレイヤー移動表示処理
            SingletonCustom<GUIManager>.Instance.ShowPlayerNo(nowTurnNo);

            // CPU操作
            if (IsCPU(nowTurnNo))
            {
                CpuOperate();
            }
            // プレイヤー操作
            else
            {
                PlayerOperate();
            }
        }

        // 2D情報表示
        Show2DImformation();

        // 着弾予測地点画面表示
        ShowFallPoint();

        // カップインした場合の終了設定
        if (ballObj[nowTurnNo].IsCupIn() && !isCupInProduction)
        {
            // The flag is set first so this branch fires once per holed ball. After
            // StateCupInProduction returns here, the holed ball falls into the settle branch below
            // instead.
            isCupInProduction = true;

            // Strokes minus par picks both the effect type and the sound: 0 plays applause, above
            // par plays discouragement, below par plays a cheer. For example, 3 strokes on a par 4
            // gives -1 and a cheer.
            cupInProduction.PlayEffect(
                GameDataParams.GetCupInType(scoreCount[nowTurnNo], SingletonCustom<CourseManager>.Instance.GetParNum(GameSaveData.GetSelectAreaNo(), GameSaveData.GetPlayHoleNo())),
                scoreCount[nowTurnNo] - SingletonCustom<CourseManager>.Instance.GetParNum(GameSaveData.GetSelectAreaNo(), GameSaveData.GetPlayHoleNo()), nowTurnNo);

            if (scoreCount[nowTurnNo] - SingletonCustom<CourseManager>.Instance.GetParNum(GameSaveData.GetSelectAreaNo(), GameSaveData.GetPlayHoleNo()) == 0)
            {
                SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.APPLAUSE);
            }
            else if (scoreCount[nowTurnNo] - SingletonCustom<CourseManager>.Instance.GetParNum(GameSaveData.GetSelectAreaNo(), GameSaveData.GetPlayHoleNo()) > 0)
            {
                SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.DISCOURAGEMENT);
            }
            else if (scoreCount[nowTurnNo] - SingletonCustom<CourseManager>.Instance.GetParNum(GameSaveData.GetSelectAreaNo(), GameSaveData.GetPlayHoleNo()) < 0)
            {
                SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.CHEER);
            }

            cupInProductionTime = cupInProduction.GetProductionTime();
            stateGame = StateCupInProduction;
        } 
        // ショットショットしていた場合止まったかどうか判定する（ミリ秒程度のズレだけど）
        else if (ballObj[nowTurnNo].IsConfirmStop() || ballObj[nowTurnNo].IsDrop() || ballObj[nowTurnNo].IsCupIn()) {

            // 全てのボールがカップインしているかどうか
            isCupInAllBall = true;
            // Checks the first memberNum balls. If every one of them is holed, the hole ends at
            // once.
            for (int i = 0; i < memberNum; i++)
            {
                if (!ballObj[i].IsCupIn())
                {
                    isCupInAllBall = false;
                    break;
                }
            }

            // 全てのボールがカップインしていたら終了
            if (isCupInAllBall)
            {
                HoleEnd();
                return;
            }
            // マッチプレーの場合、勝ちの目がなくなったら、即終了
            else if (GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.MATCH)
                && shotCount[nowTurnNo] < SingletonCustom<CourseManager>.Instance.GetParNum(GameSaveData.GetSelectAreaNo(), GameSaveData.GetPlayHoleNo()) * 3
                && !isCupInAllBall && IsMatchHoleEnd())
            {
                // In match play, while the current player is under the par × 3 cap, IsMatchHoleEnd
                // can end the hole early. When it returns true it has already added a stroke to a
                // rival, and that stroke is included in what HoleEnd saves.
                Debug.Log("マッチプレーの場合、勝ちの目がなくなったら、即終了");
                HoleEnd();
                return;
            }

            // A ball counts as settled when it is inactive, dropped, holed or confirmed stopped.
            // One ball still moving leaves the game here, and the check repeats next frame.
            isStopAllBall = true;

            // 空気になったボールと停止判定が出たボールと止まっているボールチェック
            for(int i = 0; i < memberNum; i++)
            {
                if(ballObj[i].gameObject.activeSelf && !ballObj[i].IsDrop() 
                    && !ballObj[i].IsCupIn() && !ballObj[i].IsConfirmStop())
                {
                    isStopAllBall = false;
                    break;
                }
            }

            // 全てのボールが止まっていたらゲームを続けるかどうか判定
            if (isStopAllBall)
            {
                // ギブアップ判定は停止場所判定が終わった後に行わせる
                // カップインボールがないかどうかの判定 
                if (ballObj[nowTurnNo].IsCupIn())
                {
                    // A holed current ball shows no place effect. The turn passes straight on and
                    // the cup-in flag is cleared for the next holed ball.
                    ChangeNextTurn();
                    isCupInProduction = false;
                    return;
                }

                // ウォーターハザードにはまった場合の処理
                if (ballObj[nowTurnNo].IsWaterHazardType(true))
                {
                    // Landing in water adds one penalty stroke to both counters unless the club's
                    // ability cancels it. The achievement count rises only in solo play, or for
                    // player 0 in network play.
                    if (GameDataParams.GetPlayerClubDataAtAbility(nowTurnNo) != GameDataParams.ClubAbility.WATER_PLUS_INVALID)
                    {
                        shotCount[nowTurnNo]++;         // ショットを打ったカウント回数を 1 プラスする
                        scoreCount[nowTurnNo]++;        // 打数を 1 プラスする
                    }

                    if (GameSaveData.GetSelectGameMode() == GameSaveData.GameMode.SINGLE || (GameSaveData.GetSelectGameMode() == GameSaveData.GameMode.NETWORK_PLAY && nowTurnNo == 0))
                    {
                        OnlineUserData.PlusAchieveInt(OnlineUserData.ACHIEVE_TYPE.WATER_HAZARD, 1);     // プレイヤー0の場合だけカウントを増やす
                        Debug.Log("ウォーターハザード");
                    }
                }
                else
                {
                    // Only the fairway plays applause, and only the bunker counts an achievement.
                    // OB adds the same one-stroke penalty as water unless the club cancels OB
                    // penalties; rough and green change nothing here.
                    switch (ballObj[nowTurnNo].GetStopPlaceType()) {
                        case GameDataParams.StopPlaceType.FAIRWAY: // フェアウェイ
                            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.APPLAUSE);
                            break;
                        case GameDataParams.StopPlaceType.ROUGH: // ラフ

                            break;
                        case GameDataParams.StopPlaceType.GREEN: // グリーン

                            break;
                        case GameDataParams.StopPlaceType.BUNKER: //バンカー

                            if (GameSaveData.GetSelectGameMode() == GameSaveData.GameMode.SINGLE || (GameSaveData.GetSelectGameMode() == GameSaveData.GameMode.NETWORK_PLAY && nowTurnNo == 0))
                            {
                                OnlineUserData.PlusAchieveInt(OnlineUserData.ACHIEVE_TYPE.BUNKER, 1);     // プレイヤー0の場合だけカウントを増やす
                                Debug.Log("バンカー");
                            }

                            break;
                        case GameDataParams.StopPlaceType.OB: // OB

                            if (GameDataParams.GetPlayerClubDataAtAbility(nowTurnNo) != GameDataParams.ClubAbility.OB_PLUS_INVALID)
                            {
                                shotCount[nowTurnNo]++; // ショットを打ったカウント回数を 1 プラスする
                                scoreCount[nowTurnNo]++;    // 打数を 1 プラスする
                            }

                            break;
                        default:

                            break;
                    }  
                }

                // 演出用の座標取得
                float flightDistance = Vector3.Distance(ballObj[nowTurnNo].GetShotPrevPos(), ballObj[nowTurnNo].transform.position);

                // 結果演出
                placeEffectManager.PlayEffect(
                    ballObj[nowTurnNo].IsWaterHazardType(true) ? ballObj[nowTurnNo].GetStopPlacePrevType() :
                    ballObj[nowTurnNo].GetStopPlaceType(),
                    ballObj[nowTurnNo].GetStopRidingFairwayTyp());
                // Distance from the shot's start point is shown times 10 and truncated, so 12.34
                // world units shows as 123. After water, the place effect shows the lie from
                // before the hazard.
                flyingDistanceProduction.Start((int)(flightDistance * 10.0f),
                    placeEffectManager.GetAppearTime(), placeEffectManager.GetShowTIme());

                // 演出時間を受け取る
                shotResultProductionTime = placeEffectManager.GetProductionTime();
                // StateShotResult decides between a give-up and the next turn once the
                // presentation ends.
                stateGame = StateShotResult;
            }
        }
    }

    /* ターン変更演出 */
    private void StateChangeTurnProduction()
    {
        // タッチ判定
        if (SingletonCustom<TouchManager>.Instance.CheckTouchUp(0) &&
            changeTurnProductionTime <= changeTurnCutIn.GetProductionTime() - 0.2f)
        {
            // A tap counts only once the timer is 0.2 s below its full length. Zeroing the timer
            // makes the countdown below end this same frame.
            changeTurnProductionTime = 0.0f;                  // 次状態へ移行時間
            changeTurnCutIn.ResetProduction();                //操作可能時間まで戻す
        }

        // Keeps the incoming player's number on screen while the cut-in plays.
        SingletonCustom<GUIManager>.Instance.ShowPlayerNo(nowTurnNo);

        changeTurnProductionTime -= Time.deltaTime;           // 次状態へ移行時間

        if(changeTurnProductionTime <= 0.0f)
        {
            // Play resumes with the new player's ball.
            stateGame = StateGamePlay;
        }
    }

    /* ショットした結果の演出 */
    private void StateShotResult()
    {
        // 一定時間が経過後タッチしたら演出を終了させる
        // でも即終了は困るので、ちょっと遅らせる
        if (SingletonCustom<TouchManager>.Instance.CheckTouchUp(0) &&
            shotResultProductionTime <= placeEffectManager.GetProductionTime()- 0.2f)
        {
            // An early tap hides both result displays and zeroes the timer, so the result is
            // decided this frame.
            shotResultProductionTime = 0.0f;
            flyingDistanceProduction.Hide();
            placeEffectManager.Hide();
        }

        shotResultProductionTime -= Time.deltaTime;

        if (shotResultProductionTime <= 0.0f)
        {
            // A give-up starts when the ball is not holed and the shot count has reached three
            // times par, for example 12 on a par 4. The ball is forced into its cup-in state, and
            // isGiveUp prevents a second trigger.
            if(!ballObj[nowTurnNo].IsCupIn() && shotCount[nowTurnNo] >= SingletonCustom<CourseManager>.Instance.GetParNum(GameSaveData.GetSelectAreaNo(), GameSaveData.GetPlayHoleNo()) * 3 && !isGiveUp)
            {
                // マッチプレーの場合、3打目以上打つ場合は、プラス１
                if (GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.MATCH))
                {
                    // In match play the give-up adds one more shot, so on a par 4 the count ends
                    // at 13.
                    shotCount[nowTurnNo]++;
                }
                isGiveUp = true;

                // ギブアップ演出
                giveUpProductionTime = SingletonCustom<GUIManager>.Instance.PlayGiveUpProduction(true);

                // 半強制的にボールをカップイン状態とさせてバグ対策
                ballObj[nowTurnNo].ChangeStateCupIn(0.0f);
                // StateGiveUp plays out the presentation and then returns to StateGamePlay rather
                // than changing the turn itself.
                stateGame = StateGiveUp;
            }
            else
            {
                ChangeNextTurn();
            }
        }        
    }

    /* ホールのスコア上限が到達したの演出 */
    private void StateGiveUp()
    {
        // 一定時間が経過後タッチしたら演出を終了させる
        // でも即終了は困るので、ちょっと遅らせる
        if (SingletonCustom<TouchManager>.Instance.CheckTouchUp(0) &&
            giveUpProductionTime <= SingletonCustom<GUIManager>.Instance.GetGiveUpProductionTime() - 0.2f)
        {
            // An early tap stops the give-up presentation and zeroes the timer, so play resumes
            // this frame.
            giveUpProductionTime = 0.0f;
            SingletonCustom<GUIManager>.Instance.PlayGiveUpProduction(false);
        }

        giveUpProductionTime -= Time.deltaTime;

        if (giveUpProductionTime <= 0.0f)
        {
            // The give-up ends by returning to StateGamePlay.
            stateGame = StateGamePlay;
        }
    }

    /* カップイン演出の状態 */
    private void StateCupInProduction()
    {
        // 一定時間が経過後タッチしたら演出を終了させる
        // でも即終了は困るので、ちょっと遅らせる
        if (SingletonCustom<TouchManager>.Instance.CheckTouchUp(0) &&
            cupInProductionTime <= cupInProduction.GetProductionTime() - 0.2f)
        {
            // An early tap hides the cup-in effect and zeroes the timer, so play resumes this
            // frame.
            cupInProductionTime = 0.0f;
            cupInProduction.Hide();
        }

        cupInProductionTime -= Time.deltaTime;

        // 結果演出
        if (cupInProductionTime <= 0.0f)
        {
            // Back in StateGamePlay, the holed ball takes the settle branch, which either ends the
            // hole or changes the turn.
            stateGame = StateGamePlay;
        }
    }
    #endregion

    #region メソッド
    // 次のターンプレイヤーを決める
    private void ChangeNextTurn()
    {
        // インパクトゲージの座標を次に送る用に保存
        if (GameSaveData.IsSinglePlay())
        {
            // Saves where the gauge sits: one shared slot in single play, one slot per player
            // otherwise. Each player later gets their own position back on their turn.
            GameSaveData.SetImpactGaugePos(impactGauge.transform.localPosition, true);
        }
        else
        {
            GameSaveData.SetImpactGaugePos(nowTurnNo, impactGauge.transform.localPosition, true);
        }

        // Before the next player is chosen, any other player's active ball reporting IsNoObDriver
        // is sent back with ReturnBallPos.
        for (int i = 0; i < memberNum; i++)
        {
            // 池ポチャまたはOBで止まっている場合もとの座標に戻す
            if (nowTurnNo != i && ballObj[i].IsNoObDriver() && ballObj[i].gameObject.activeSelf)
            {
                // 自分がショットとは違うプレイヤーのボールで初ドライバでOBか空気の場合もとの座標に戻す
                ballObj[i].ReturnBallPos();
                Debug.Log("ショットを打ったプレイヤー以外のボールを元に戻す : " + i);
            }
        }

        // ドライバーショットかどうか
        if (isDriverShot)
        {
            // Tee mode ends only once every ball reports IsNoObDriver. A single ball lacking it
            // keeps the turns in batting order.
            bool isAllDriverShot = true;
            for (int i = 0; i < memberNum; i++)
            {
                if (!ballObj[i].IsNoObDriver())
                {
                    Debug.Log("まだドライバーショットができていないプレイヤーがいた場合は処理を飛ばす : " + i);
                    isAllDriverShot = false;
                    break;
                }
            }
            if (isAllDriverShot)
            {
                isDriverShot = false;
            }
        }

        // ドライバーショット中の場合ゲームの状態が一巡するまで順番通りターン変更
        if (isDriverShot)
        {
            if(memberNum != 1)
            {
                // Walks the batting order cyclically, skipping holed balls and balls reporting
                // IsNoObDriver. After 50 steps it logs an error and stops on whatever slot it
                // reached, which bounds the loop when every ball would be skipped.
                int cnt = 0;
                do
                {
                    nowTurnNo = driverBattingOrder[driverBattingOrderCnt];                      // 次の順番を決める
                    driverBattingOrderCnt = (driverBattingOrderCnt + 1) % driverBattingOrder.Count;
                    cnt++;
                    if (cnt >= 50) 
                    { 
                        Debug.LogError("無限ループだよ"); 
                        break; 
                    }
                }
                while (ballObj[nowTurnNo].IsCupIn() || ballObj[nowTurnNo].IsNoObDriver());      // カップインしているか、ショットしていてかつOB以外で停止しているボールの場合は飛ばす
            }
        }
        // 通常ショットではカップから遠いほうから打つ処理
        else
        {
            // 初期化
            farthestPlayerNo = 0;
            // The search starts at the cup, distance 0, so any unholed ball wins, and player 0 is
            // kept when all are holed. OB and water balls are measured from their reset position.
            // With balls 5 and 8 units from the cup, the 8-unit one plays; on a tie the lower slot
            // keeps the turn.
            farthestPBallpos = SingletonCustom<CourseManager>.Instance.GetHoleCupPos();

            // 最大人数チェック
            for (int i = 0; i < memberNum; i++)
            {
                if (!ballObj[i].IsCupIn())
                {
                    // ボールがOB,ウォーターハザードの場合はスタート地点から比較する
                    if(ballObj[i].CheckStopPlaceType(GameDataParams.StopPlaceType.OB) || ballObj[i].IsWaterHazardType(true))
                    {
                        if (CalcManager.Length(ballObj[i].GetResetPos(), SingletonCustom<CourseManager>.Instance.GetHoleCupPos()) > CalcManager.Length(farthestPBallpos, SingletonCustom<CourseManager>.Instance.GetHoleCupPos()))
                        {
                            farthestPlayerNo = i;
                            farthestPBallpos = ballObj[i].GetResetPos();
                        }
                    }
                    // ボールとカップの距離が前に決めたボールより大きければ交代
                    // 0より後ろを評価する
                    else if (CalcManager.Length(ballObj[i].transform.position, SingletonCustom<CourseManager>.Instance.GetHoleCupPos()) > CalcManager.Length(farthestPBallpos, SingletonCustom<CourseManager>.Instance.GetHoleCupPos()))
                    {
                        farthestPlayerNo = i;
                        farthestPBallpos = ballObj[i].transform.position;
                        Debug.Log("カップから一番遠いボール : " + i);
                    }
                }
            }
            nowTurnNo = farthestPlayerNo;
        }

        // ボールがOB,水ポチャ位置にある場合は次が番のボールのみ再配置する
        for (int i = 0; i < memberNum; i++)
        {
            // Only the next shooter's OB or water ball is put back now. Another player's such ball
            // is put back too if it reports IsNoObDriver.
            if(ballObj[i].CheckStopPlaceType(GameDataParams.StopPlaceType.OB) || ballObj[i].IsWaterHazardType(true))
            {
                if (!ballObj[i].IsCupIn())
                {
                    if (nowTurnNo == i)
                    {
                        Debug.Log("次が番のボールが池ポチャまたはOBの場合ボールを戻す : " + i);
                        ballObj[i].ReturnBallPos();
                    }
                    else if (ballObj[i].IsNoObDriver())
                    {
                        Debug.Log("ドライバーショットがOB以外の机から落ちているボールは戻す : " + i);
                        ballObj[i].ReturnBallPos();
                    }
                 }
             }
        }

        // 各設定
        impactGauge.SetGaugeData(GameDataParams.GetPlayerClubData(nowTurnNo).GetBarSpeed(),
            GameDataParams.GetPlayerClubData(nowTurnNo).impactGauge.niceRange,
            GameDataParams.GetPlayerClubData(nowTurnNo).impactGauge.badRange,
            GameDataParams.GetPlayerClubData(nowTurnNo).impactGauge.duffRange,
            GameDataParams.GetPlaceImpactNarrow(GameSaveData.IsSinglePlay() ? -1 : nowTurnNo, ballObj[nowTurnNo].GetStopPlaceType() == 
            GameDataParams.StopPlaceType.OB ? ballObj[nowTurnNo].GetStopPlacePrevType() : ballObj[nowTurnNo].GetStopPlaceType()));      // インパクトゲージのデータ

        // The gauge data set above narrows by the ball's lie, using the previous lie when the ball
        // is OB. The shot counter then shows the new player's count.
        SingletonCustom<GUIManager>.Instance.SetShotCount(shotCount[nowTurnNo]);

        // これで自分が止まった位置にインパクトゲージがくる
        CalcManager.mCalcVector3 = GameSaveData.GetImpactGaugePos(nowTurnNo);
        CalcManager.mCalcVector3.z = impactGauge.transform.localPosition.z;                 // 位置Z座標は固定
        // Moves the gauge to the position saved for the player now taking the turn.
        impactGauge.transform.localPosition = GameSaveData.GetImpactGaugePos(nowTurnNo);

        // Must follow the turn choice, because it readies ballObj[nowTurnNo].
        PrepareBall();          // 次のターンプレイヤーを待機化させる

        // The flag fades out when the next shot starts from the green, and fades back in
        // otherwise.
        if (ballObj[nowTurnNo].CheckStopPlaceType(GameDataParams.StopPlaceType.GREEN))
        {
            SingletonCustom<CourseManager>.Instance.FlagFadeOut();
        }
        else
        {
            SingletonCustom<CourseManager>.Instance.FlagFadeIn();
        }

        // プレイヤー人数によって操作分けする
        if (memberNum >= 2)
        {
            // With two or more players the cut-in plays first, and StateChangeTurnProduction then
            // resumes play.
            changeTurnCutIn.Start(nowTurnNo);                           // 現在のプレイヤーカットインを表示
            changeTurnProductionTime = changeTurnCutIn.GetProductionTime();     // 演出時間を受け取る
            stateGame = StateChangeTurnProduction;                      // ターン変更演出ステートにして次の動きを演出になるまで停止
        }
        else
        {
            stateGame = StateGamePlay;                                  // プレイヤーの動作をやめてゲーム継続
        }

        // カメラを今回ターンプレイヤーにする
        SingletonCustom<CourseManager>.Instance.CameraStanby();

        // Reset last, so the new turn can trigger its own give-up.
        isGiveUp = false;
    }

    /* 次のターンプレイヤー準備 */
    private void PrepareBall()
    {
        // An active ball goes to standby. An inactive one is reactivated and put into its appear
        // state instead.
        if (ballObj[nowTurnNo].gameObject.activeSelf)
        {
            ballObj[nowTurnNo].ChangeStateStanby(0.0f);                 // 停止後ライディングにする
        }
        else
        {
            ballObj[nowTurnNo].gameObject.SetActive(true);              // アクティブ化
            ballObj[nowTurnNo].ChangeStateAppear(0.0f);                 // 登場状態にしてみる
        }
    }

    /* ホールアウト判定 */
    private void HoleEnd()
    {
        Debug.Log("プレイホールNo = " + GameSaveData.GetPlayHoleNo() + " : 最終ホール番号 = " + GameSaveData.GetEndHoleNo());

        // Compares against the configured end hole to choose between ending the game and moving
        // on.
        if (GameSaveData.GetPlayHoleNo() == GameSaveData.GetEndHoleNo())     // 最終ホール判定
        {
            resultType = ResultType.END_HOLE;
        }
        else
        {
            resultType = ResultType.NEXT_HOLE;
        }

        // In match play the raw shot counts replace scoreCount before saving. Each player's saved
        // value is strokes minus par, and the final flag argument is true only for the last
        // player.
        for(int i = 0; i < memberNum; i++)
        {
            // マッチプレーの場合パーとの差分ではないので、設定
            if (GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.MATCH))
            {
                scoreCount[i] = shotCount[i];
            }

            GameSaveData.SetPlayScore(GameSaveData.GetPlayHoleNo(),
             scoreCount[i] - SingletonCustom<CourseManager>.Instance.GetParNum(GameSaveData.GetSelectAreaNo(), GameSaveData.GetPlayHoleNo()), i, i == memberNum - 1 ? true : false);     // スコアをセーブする
        }

        // Raising this flag makes Update stop before it calls any state handler.
        Scene_Main.gameEndFlg = true;                                        // ゲーム終了
    }

    // ボールを設定する
    public void SetGolfBall(GolfBallScript[] _ball)
    {
        // Adopts the caller's array, not a copy, and tags the first memberNum balls with their
        // slot index. memberNum must already be loaded by Start.
        ballObj = _ball;

        // プレイヤー番号を設定
        for (int i = 0; i < memberNum; i++)
        {
            ballObj[i].SetPlayerNo(i);
        }
    }

    // ボールインスタンスをゲット
    public GolfBallScript GetBall(int _no)
    {
        return ballObj[_no];
    }

    // 現在の手番を設定する
    public void SetNowTurn(PlayerType _player)
    {
        // Casts the enum straight to an index, so PLAYER_1 selects slot 0.
        nowTurnNo = (int)_player;
    }

    // ドライバーショット時の打順を抽選する処理
    // やり方　１人目を決めて、自分の後ろのプレイヤーで少ない打数
    // プレイヤーを探して決める
    // ターン終了後、ターン順位決める
    private void SettingsDriverBattingOrder()
    {
        // リストクリア
        driverBattingOrder.Clear();

        // １ホール目の選択
        if(GameSaveData.GetPlayHoleNo() == GameSaveData.GetStartHoleNo())
        {
            // On the starting hole, players tee off in slot order 0, 1, 2 and so on.
            for (int i = 0; i < memberNum; i++)
            {
                driverBattingOrder.Add(i);      // IDを順番に詰める
            }
        }
        // ２ホール目以降はプレイ順位に基づいて打順を決める
        else
        {
            // The previous-hole index wraps, so hole 0 reads the scores of hole MAX_HOLE_NUM - 1.
            int prevHoleNo = GameSaveData.GetPlayHoleNo() - 1;
            if (prevHoleNo < 0) prevHoleNo = GameDataParams.MAX_HOLE_NUM - 1;         // ０になったら最終ホールの情報を取る
            // Players are placed from the last slot down, so that a lower previous-hole score goes
            // earlier. With prior scores p0=+1 and p1=-1, the list becomes [1] and then 0 is
            // appended, giving [1,0]. With p0=-1, player 0 is inserted before 1 instead, giving
            // [0,1].
            for (int i = memberNum - 1; i >= 0; i--)
            {
                driverBattingOrderTemp = -1;
                for (int j = 0; j < driverBattingOrder.Count; j++)
                {
                    // 前回のスコアが同じ場合は前回の打順を取得させる
                    if (GameSaveData.GetPlayScore(prevHoleNo, i) == GameSaveData.GetPlayScore(prevHoleNo, driverBattingOrder[j]))
                    {
                        // On a tie the saved tee positions decide. Player i goes before the tied
                        // entry if it teed earlier last hole, otherwise right after it.
                        if (GameSaveData.GetDriverBattingOrder(i) < GameSaveData.GetDriverBattingOrder(driverBattingOrder[j]))
                        {
                            if (j < driverBattingOrderTemp || driverBattingOrderTemp == -1)
                            {
                                driverBattingOrderTemp = j;
                            }
                        }
                        else
                        {
                            if (driverBattingOrderTemp > j || driverBattingOrderTemp == -1)
                            {
                                driverBattingOrderTemp = j + 1;
                            }
                        }
                    }
                    else
                    {
                        // Without a tie, player i goes in front of the first placed entry with a
                        // higher previous score, and the scan stops.
                        if (driverBattingOrderTemp == -1 && GameSaveData.GetPlayScore(prevHoleNo, i) < GameSaveData.GetPlayScore(prevHoleNo, driverBattingOrder[j]))
                        {
                            driverBattingOrder.Insert(j, i);
                            break;
                        }
                    }
                }
                if (driverBattingOrderTemp != -1)
                {
                    driverBattingOrder.Insert(driverBattingOrderTemp, i);
                }

                // If neither insertion happened, the list is still one short of the players
                // handled so far, so player i is appended at the end.
                if (driverBattingOrder.Count <= memberNum - 1 - i)      // 最後以外の場合はすべて足す
                {
                    driverBattingOrder.Add(i);
                }
            }
        }

        driverBattingOrderCnt = 0;

        for (int i = 0; i < driverBattingOrder.Count; i++)
        {
            // Saves each player's position, so the next hole can break ties with it.
            GameSaveData.SetDriverBattingOrder(driverBattingOrder[i], i, true);       // 次のホールで同じ順番になるようにセーブする
        }
        // The first entry becomes the current player, and the cursor moves to the second entry, or
        // wraps to 0 when there is only one.
        nowTurnNo = driverBattingOrder[driverBattingOrderCnt];                      // 現在プレイヤー設定
        driverBattingOrderCnt = (driverBattingOrderCnt + 1) % driverBattingOrder.Count;
    }

    // マッチプレー判定
    public bool IsMatchHoleEnd()
    {
        // Scans holed balls in slot order. For the first one with a rival whose stroke count is
        // equal or higher, it adds a stroke to both of that rival's counters and returns true.
        // With scores [3, 4] and player 0 holed, player 1 goes to 5 and the method returns true.
        for(int i = 0; i < memberNum; i++)
        {
            if (ballObj[i].IsCupIn())
            {
                for (int j = 0; j < memberNum; ++j)
                {
                    if (i == j) continue;

                    // 自分より打数が少ないプレイヤーがいる場合はアップさせる
                    if (scoreCount[j] >= scoreCount[i])
                    {
                        ++scoreCount[j];    // 打数を 1 プラスする
                        ++shotCount[j]; // ショットを打ったカウント回数を 1 プラスする

                        return true;
                    }
                }
            }
        }
        return false;
    }

    // 今回のターンプレイヤー取得
    public int GetNowTurnNo()
    {
        return nowTurnNo;
    }

    // プレイヤーを獲得する
    public PlayerType GetWinPlayer()
    {
        return winPlayer;
    }

    // 消しゴムが置けるようにする
    public void SetEraserStandBy(int _eraserNo)
    {
        // Puts the given slot's ball back into standby. IsEraserStandBy reports that state.
        ballObj[_eraserNo].ChangeStateStanby(0.0f);
    }

    public bool IsEraserStandBy(int _eraserNo)
    {
        return ballObj[_eraserNo].IsStandby();
    }
    #endregion

    #region 2D演出関係
    // 2D情報表示設定（カメラの移動分やカメラの移動などで2Dは設定）
    private void Settings2DImformation()
    {
        // Projects the ball and the cup through the course camera, then maps the ball's screen
        // point through the main camera to place the arrow over the ball.
        nowBallScreenPos = SingletonCustom<CourseManager>.Instance.GetCourseCamera().WorldToScreenPoint(ballObj[nowTurnNo].transform.position);
        cupScreenPos = SingletonCustom<CourseManager>.Instance.GetCourseCamera().WorldToScreenPoint(SingletonCustom<CourseManager>.Instance.GetHoleCupPos());

        CalcManager.mCalcVector3 = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera<Camera>().ScreenToWorldPoint(nowBallScreenPos);
        shotArrow.transform.position = CalcManager.mCalcVector3;    // 矢印位置
        // Divides by FOV relative to CAMERA_DEF_SIZE. At twice that FOV the default arrow is half
        // size, so it follows the zoom.
        arrowDefScale = arrowDefScaleBuf / (SingletonCustom<CourseManager>.Instance.GetCourseCamera().fieldOfView / Define.CAMERA_DEF_SIZE);     // 矢印デフォルト拡大
    }

    // 2D情報表示
    private void Show2DImformation()
    {
        // 矢印表示
        ShowArrow();

        // インパクトゲージ演出
        ShowImpactGauge();

        // カップアイコン表示
        ShowCupIcon();
    }

    /// <summary>
    /// 矢印表示
    /// </summary>
    private void ShowArrow()
    {
        // 矢印表示設定
        shotArrow.gameObject.SetActive(isSingleTouch && SingletonCustom<TouchManager>.Instance.MoveLength(0) > CANCEL_POWER);

        // 矢印表示処理
        if (!(shotArrow.gameObject.activeSelf)) return;

        // 矢印の大きさ・向き設定
        shotArrow.ScaleY = arrowDefScale.y * ARROW_SIZE_MAG * ((SingletonCustom<TouchManager>.Instance.MoveLength(0) > MAX_PULL_LENGTH) ? MAX_PULL_LENGTH : SingletonCustom<TouchManager>.Instance.MoveLength(0)) / MAX_PULL_LENGTH;
        // The Y scale set above grows with the drag up to 400 units, so a 200-unit pull gives 0.5
        // × 1.8 × arrowDefScale.y. Here the angle from touch-down to the current touch, in
        // radians, is stored in the scratch vector's Y.
        CalcManager.mCalcVector3.y = Mathf.Atan2(SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MOVE, 0).y - SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.DOWN, 0).y,
            SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MOVE, 0).x - SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.DOWN, 0).x);
        // Converted to degrees and turned 90° about Z, so a drag straight to the right, 0 radians,
        // gives a rotation of 90°.
        shotArrow.transform.rotation = Quaternion.Euler(0.0f, 0.0f, Mathf.Rad2Deg * CalcManager.mCalcVector3.y + 90.0f);
    }

    /// <summary>
    /// インパクトゲージ表示
    /// </summary>
    private void ShowImpactGauge()
    {
        // Uses the same test as the arrow: the gauge is aimed from the ball toward the cup only
        // during a live drag past CANCEL_POWER.
        if (isSingleTouch && SingletonCustom<TouchManager>.Instance.MoveLength(0) > CANCEL_POWER)
        {
            impactGauge.SetPosData(ballObj[nowTurnNo].transform.position, SingletonCustom<CourseManager>.Instance.GetHoleCupPos());     // 位置情報設定(ゲージアイコンの位置をゲーム内のカップの方向に設定)

            impactGauge.UpdatePos();            // インパクトゲージを更新
        }
    }

    /// <summary>
    /// カップアイコン表示
    /// </summary>
    private void ShowCupIcon()
    {
        // Uses the screen positions computed in Settings2DImformation earlier this frame.
        cupIcon.UpdataPos(nowBallScreenPos, cupScreenPos);
    }

    /// <summary>
    /// 着弾予測地点表示
    /// </summary>
    private void ShowFallPoint()
    {
        // Outside a live drag, the else branch hides the putting line and every marker, while the
        // effect keeps easing toward the last prediction.
        if (isSingleTouch && SingletonCustom<TouchManager>.Instance.MoveLength(0) > CANCEL_POWER)
        {
            // クリック位置により矢印を表示する位置を変更する
            Vector3 deltaPos = SingletonCustom<TouchManager>.Instance.GetDeltaPos(0);
            // Recomputes only when the touch moved at least 0.5 this frame. Otherwise the previous
            // prediction and markers stay as they are.
            if (deltaPos.magnitude >= 0.5f)
            {
                // Starts the effect only when it is active and not already playing.
                if (!(fallPointEffect.gameObject.activeSelf) || fallPointEffect.isPlaying)
                {
                }
                else
                {
                    fallPointEffect.Play();         // 落下予測地点エフェクト再生
                }

                // Maps the 2D drag onto the ground: screen Y becomes world Z, and Y is replaced by
                // minus the tangent of the launch angle. For 15°, Y is about -0.268, and the
                // negative POWER_CORR later flips the vector to point up and away from the drag.
                Vector3 angleCalc = SingletonCustom<TouchManager>.Instance.MoveDir(0);
                angleCalc.z = angleCalc.y;

                if (GameDataParams.CheckClubAbilityChangeTrajectory(GameDataParams.GetPlayerClubDataAtAbility(nowTurnNo)))      // 弾道を設定する場合
                {
                    Debug.Log("弾道設定");
                    angleCalc.y = -Mathf.Tan(GameDataParams.GetValueClubAbility(GameDataParams.GetPlayerClubDataAtAbility(nowTurnNo)) * Mathf.Deg2Rad);     // 基準の飛距離の角度設定（power 200.0f の場合は15°になるように調整）
                }
                else
                {
                    GameDataParams.ClubData clubData = GameDataParams.GetPlayerClubData(nowTurnNo);
                    angleCalc.y = -Mathf.Tan(clubData.GetTrajectory() * Mathf.Deg2Rad);       // 基準の飛距離の角度設定（ですが、グラフにすると基準の15°よりは高く飛んでいる。山なりの感じに打球が飛ぶので理論上は15°より高く飛んでいる） 
                }

                // Applies the same pull-to-power rule as PlayerOperate. With a 100-unit pull and
                // power 200, the unit vector is scaled to 50, and POWER_CORR then makes it 4.5.
                if (SingletonCustom<TouchManager>.Instance.MoveLength(0) >= MAX_PULL_LENGTH)
                {
                    angleCalc = angleCalc.normalized * GameDataParams.GetPlayerClubData(nowTurnNo).power;    // 限界以上は限界飛距離を参照する
                }
                else
                {
                    angleCalc = angleCalc.normalized * GameDataParams.GetPlayerClubData(nowTurnNo).power * (
                        SingletonCustom<TouchManager>.Instance.MoveLength(0) / MAX_PULL_LENGTH);   // 引張度合いを飛距離方向に参照する（比例関係なのでそのまま使う）
                }

                angleCalc *= -POWER_CORR;
                // Scales by the lie's power factor, looked up in one shared slot for single play
                // or per player otherwise.
                angleCalc *= GameDataParams.GetPlacePowerDown(
                    GameSaveData.IsSinglePlay() ? -1 : nowTurnNo, ballObj[nowTurnNo].GetStopPlaceType());

                float flightTime = 0.0f;
                trajectoryPos.Clear();

                // On the green the preview is a flat roll. The stop point lies at half the launch
                // vector reduced by the green's dynamic friction: friction 0.6 and a launch length
                // of 10 put it 2 units out.
                if (ballObj[nowTurnNo].GetStopPlaceType() == GameDataParams.StopPlaceType.GREEN)
                {
                    angleCalc.y = 0.0f;
                    fallPointPos = ballObj[nowTurnNo].transform.position + angleCalc * (1 - GameDataParams.GetCoursePhysic("Green").dynamicFriction) * 0.5f;

                    puttingLine.SetPosition(0, ballObj[nowTurnNo].transform.position);
                    // The line's end is the stop point turned about the ball on the Y axis by 2 −
                    // min(1, pull/400). A 200-unit pull gives 1.5, and the amount shrinks toward 1
                    // as the pull nears 400.
                    puttingLine.SetPosition(1, CalcManager.PosRotation2D(
                        fallPointPos, ballObj[nowTurnNo].transform.position, (2.0f - (Mathf.Min(1, SingletonCustom<TouchManager>.Instance.MoveLength(0) / MAX_PULL_LENGTH))), CalcManager.AXIS.Y));
                    puttingLine.gameObject.SetActive(true);
                }
                else
                {
                    // Off the green, the putting line is hidden and a ballistic arc is sampled
                    // with TrajectoryCalculate.Velocity from the ball's position, gravity and the
                    // rigidbody's drag.
                    puttingLine.gameObject.SetActive(false);

                    // 着弾点を求める
                    do
                    {
                        // 現在の座標を計算する
                        fallPointPos = TrajectoryCalculate.Velocity(ballObj[nowTurnNo].transform.position, angleCalc, Physics.gravity,1.0f, ballObj[nowTurnNo].GetRigidbody().drag,flightTime);

                        // 時間加算
                        flightTime += Time.deltaTime;

                        // ボール -> 落下予測地点ベクトルを求める
                        trajectoryPos.Add(fallPointPos);

                        // The first pass steps by frame time until the arc falls below the lower
                        // of the ball and cup heights. It is capped at 5 s of simulated flight, so
                        // an arc that never comes down still ends.
                        if (flightTime > 5.0f) break;

                        // 高さが球体より低くなるまで計算する
                    } while (fallPointPos.y >= Mathf.Min(ballObj[nowTurnNo].transform.position.y, SingletonCustom<CourseManager>.Instance.GetHoleCupPos().y));

                    // Only the landing point from the first pass is kept. The arc is then
                    // resampled at fixed 0.05 s steps for up to 2 s, so marker spacing does not
                    // depend on frame rate; a 1.2 s flight gives about 25 points.
                    flightTime = 0.0f;
                    trajectoryPos.Clear();

                    do
                    {
                        // 境目を作る
                        trajectoryPos.Add(TrajectoryCalculate.Velocity(ballObj[nowTurnNo].transform.position, angleCalc, Physics.gravity, 1.0f, ballObj[nowTurnNo].GetRigidbody().drag, flightTime));

                        flightTime += 0.05f;    // 1 / 20

                        // 境目の時間を測る
                        if (flightTime > 2.0f) break;

                    } while (trajectoryPos[trajectoryPos.Count - 1].y >= Mathf.Min(ballObj[nowTurnNo].transform.position.y, SingletonCustom<CourseManager>.Instance.GetHoleCupPos().y));

                    // Grows the marker pool when the arc has more points than markers. Surplus
                    // markers are only hidden below.
                    if (trajectoryObj.Count < trajectoryPos.Count)
                    {
                        for (int i = trajectoryObj.Count <= 0 ? 0 : trajectoryObj.Count - 1; i < trajectoryPos.Count; i++)
                        {
                            trajectoryObj.Add(Instantiate(trajectoryObjPref, CalcManager.mVector3Zero, Quaternion.identity));
                            trajectoryObj[trajectoryObj.Count - 1].transform.parent = transform;
                        }
                    }

                    // 計算した着弾点を表示する
                    trajectoryObjNum = 0;
                    // Shows a marker for each point still above the lower of the ball and cup
                    // heights and hides the rest. trajectoryObjNum counts the shown markers.
                    for (int i = 0; i < trajectoryObj.Count; i++)
                    {
                        if (i < trajectoryPos.Count)
                        {
                            if (trajectoryPos[i].y >
                                    Mathf.Min(ballObj[nowTurnNo].transform.position.y,
                                        SingletonCustom<CourseManager>.Instance.GetHoleCupPos().y))
                            {
                                trajectoryObj[i].transform.position = trajectoryPos[i];
                                trajectoryObj[i].gameObject.SetActive(true);

                                trajectoryObjNum++;

                                continue;
                            }
                        }
                        trajectoryObj[i].gameObject.SetActive(false);
                    }

                    if (ballObj[nowTurnNo].GetStopPlaceType() != GameDataParams.StopPlaceType.GREEN)
                    {
                        for(int i = 0; i < trajectoryObjNum; i++)
                        {
                            // SetColor gets a fixed 1 and 0 plus two varying values. The second
                            // argument falls from 1 to 0 at the middle marker and rises back
                            // toward 1. The fourth is 1 for the first half, then 1 − i/n − 0.2,
                            // floored at 0. With n = 10, marker 5 gets 0 and 0.3.
                            trajectoryObj[i].SetColor(1.0f, 1.0f - ((float)i / (float)trajectoryObjNum * 2.0f <= 1.0f ? (float)i / (float)trajectoryObjNum * 2.0f : 
                                2.0f - ((float)i / (float)trajectoryObjNum * 2.0f)),
                            0.0f, i >= trajectoryObjNum / 2 ? Mathf.Max(0.0f, 1 - ((float)i / (float)trajectoryObjNum) - 0.2f) : 1.0f);
                        }
                        
                    }
                }
            }
        }
        else
        {
            // Without a live drag, the putting line and every marker are hidden.
            puttingLine.gameObject.SetActive(false);

            for (int i = 0; i < trajectoryObj.Count; i++)
            {
                trajectoryObj[i].gameObject.SetActive(false);   // 弾道オブジェクトを消す
            }
        }
        // 落下予測地点エフェクト座標
        fallPointPos.y = fallPointEffect.transform.position.y;
        // Keeps the effect at its own height and moves it by COMPLIANCE_SPEED of the remaining gap
        // each frame.
        fallPointEffect.transform.Translate((fallPointPos - fallPointEffect.transform.position) * COMPLIANCE_SPEED);
    }
    #endregion
    
    #region ボール移動

    // ボールにタッチする処理
    private void TouchBall(int _playerNo)
    {
        // ショット操作中は動かさない
        if (isImpactGaugeTouch) return;

        // CPUゲーム中は指定類動かさない
        if (IsCPU(nowTurnNo))
        {
            // On a CPU turn, human gestures are cleared so none of them survives into the CPU's
            // shot.
            isMultiTouch = false;
            isSingleTouch = false;
            return;
        }

        // カメラズーム処理開始
        if (SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.DOWN, 1))
        {
            // A second finger starts a pinch or pan only once the camera is usable and the course
            // allows zooming past the default. It cancels any single-finger aim and stops the
            // gauge bar.
            if (isEffectiveCameraOperation && SingletonCustom<CourseManager>.Instance.GetMaxfieldOfView() > SingletonCustom<CourseManager>.Instance.GetDefFieldOfView())      // カメラがズームできる環境下にいるかどうか
            {
                puttingLine.gameObject.SetActive(false);
                isMultiTouch = true;
                isSingleTouch = false;
                impactGauge.StopMoveBar(false);
                startMultiTouchPos[0] = SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MOVE, 0);
                startMultiTouchPos[1] = SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MOVE, 1);
                cameraMovePrevPos = SingletonCustom<CourseManager>.Instance.GetCourseCamera().transform.position;
                scalingPrevFieldOfView = SingletonCustom<CourseManager>.Instance.GetCourseCamera().fieldOfView;

                Debug.Log("マルチタッチ");
            }
        }
        // ショットボール動作開始
        else if (!isMultiTouch && SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.DOWN, 0) 
            && CheckScreenIn(nowBallScreenPos))
        {
            // A first finger starts aiming only when no pinch is active and the ball's screen
            // point lies inside the viewport. It also starts the gauge bar moving.
            isSingleTouch = true;
            impactGauge.StartMoveBar();
        }
    }

    /* マルチタッチ 操作系関係 */
    private void OnApplicationPause(bool _is_pause)
    {
        // Drops any half-finished gesture when the app is paused, so a release after resuming
        // neither fires a shot nor continues a zoom.
        if (_is_pause)
        {
            if (isMultiTouch)
            {
                isMultiTouch = false;
                isCameraScaling = false;
            }
            else if (isSingleTouch)
            {
                isSingleTouch = false;
                impactGauge.StopMoveBar(false);
            }
        }
    }

    // 消しゴムアイテムを消す処理
    public System.Collections.IEnumerator DestroyEraserEffect(float _waitTime = 0)
    {
        // 次のホールに移るときにエフェクトを見れるように少し待ってから消す
        yield return new WaitForSeconds(_waitTime);

        // After the given wait, default 0, calls DestroyEffect on balls 0 and 1 regardless of
        // memberNum.
        for (int i = 0; i < 2; i++)
        {
            ballObj[i].DestroyEffect();
        }
    }

    // 終了処理
    public ResultType GetResultType()
    {
        return resultType;
    }

    // 終了処理
    public void SetResultType(ResultType _type)
    {
        resultType = _type;
    }

    public int GetScoreCount(int _playerNo)
    {
        // Returns strokes relative to this hole's par: 5 strokes on a par 4 returns +1, while
        // GetBatsNum returns the raw 5.
        return scoreCount[_playerNo] - SingletonCustom<CourseManager>.Instance.GetParNum(GameSaveData.GetSelectAreaNo(), GameSaveData.GetPlayHoleNo());
    }

    public int GetBatsNum(int _playerNo)
    {
        return scoreCount[_playerNo];
    }

    // 画面内にあるかどうかをチェックする
    private bool CheckScreenIn(Vector3 _screenPos)
    {
        // A point counts as on screen when both viewport coordinates are between 0 and 1, edges
        // included.
        CalcManager.mCalcVector3 = Camera.main.ScreenToViewportPoint(_screenPos);

        if(CalcManager.mCalcVector3.x < -0.0f || CalcManager.mCalcVector3.x > 1.0f
            || CalcManager.mCalcVector3.y < -0.0f || CalcManager.mCalcVector3.y > 1.0f)
        {
            return false;
        }

        return true;
    }

    // ボールのうちいずれかひとつがカメラに映っている時はカメラ操作を行う出来る（映っていない間はNGかも分からないし、深く深追いはしない）
    private bool IsBallShowInCamera()
    {
        for(int i = 0; i < memberNum; i++)
        {
            // Slots with no ball yet are skipped, so this can run before every ball exists.
            if (ballObj[i] != null && ballObj[i].IsShowInCamera()) return true;
        }

        return false;
    }

    // 有効なカメラ操作か？
    public bool IsEffectiveCameraOperation()
    {
        return isEffectiveCameraOperation;
    }

    // プレイヤー操作
    private void PlayerOperate()
    {
        // マルチタッチの場合はカメラズーム
        if (isMultiTouch)
        {
            // Lifting either finger ends the two-finger gesture and releases the zoom lock.
            if(SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.UP, 0) || SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.UP, 1))       // マルチタッチ終了判定
            {
                // マルチタッチ終了
                isMultiTouch = false;
                isCameraScaling = false;
            }
            // マルチタッチの移動幅が25以上ズームできるようにする
            else if(Mathf.Abs(
                CalcManager.Length(startMultiTouchPos[0], startMultiTouchPos[1]) - CalcManager.Length(SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MOVE, 0),
                SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MOVE, 1))) >= 25.0f && CalcManager.Length(cameraMovePrevPos, 
                SingletonCustom<CourseManager>.Instance.GetCourseCamera().transform.position) <= 0.5f ||
                isCameraScaling)
            {
                // Zoom engages once the finger spread has changed by 25 or more while the camera
                // has moved no more than 0.5, and isCameraScaling then keeps zoom for the rest of
                // the gesture. FOV scales by start spread over current spread, so fingers
                // spreading from 100 to 200 halve 60° to 30°. The result is then clamped between
                // the default and maximum FOV.
                SingletonCustom<CourseManager>.Instance.GetCourseCamera().fieldOfView = scalingPrevFieldOfView * (
                    CalcManager.Length(startMultiTouchPos[0], startMultiTouchPos[1]) / CalcManager.Length(
                        SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MOVE, 0),
                        SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MOVE, 1)));     // カメラズーム設定

                if (SingletonCustom<CourseManager>.Instance.GetCourseCamera().fieldOfView < SingletonCustom<CourseManager>.Instance.GetDefFieldOfView())
                {
                    SingletonCustom<CourseManager>.Instance.GetCourseCamera().fieldOfView = SingletonCustom<CourseManager>.Instance.GetDefFieldOfView();        // 遠くに行った場合（デフォルトズームの状態で戻る）
                }
                else if (SingletonCustom<CourseManager>.Instance.GetCourseCamera().fieldOfView > SingletonCustom<CourseManager>.Instance.GetMaxfieldOfView())
                {
                    SingletonCustom<CourseManager>.Instance.GetCourseCamera().fieldOfView = SingletonCustom<CourseManager>.Instance.GetMaxfieldOfView();          // 近くに行った場合（最大ズームの状態で戻る）
                }

                isCameraScaling = true;
            }
            // 通常移動
            else
            {
                // Otherwise the camera pans. The first finger's movement since the gesture began,
                // times 0.025, maps screen X to world X and screen Y to world Z and is negated. A
                // 200-pixel drag to the right moves the camera 5 units along −X.
                CalcManager.mCalcVector3 = 
                        (SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MOVE, 0) - startMultiTouchPos[0]) * 0.025f;

                CalcManager.mCalcVector3.z = CalcManager.mCalcVector3.y;
                CalcManager.mCalcVector3.y = 0f;
                CalcManager.mCalcVector3 *= -1f;

                SingletonCustom<CourseManager>.Instance.GetCourseCamera().transform.position =cameraMovePrevPos + CalcManager.mCalcVector3;
            }
        }//<-- if (isMultiTouch) {}
        // 1本指のシングルタッチ
        else
        {
            // シングルタッチ終了
            if (isSingleTouch && SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.UP, 0))
            {
                // The release ends the aim and stops the bar, which fixes the impact result read
                // below.
                isSingleTouch = false;
                impactGauge.StopMoveBar(false);

                // 一定距離以上引っ張ったらショットを打つ
                if (SingletonCustom<TouchManager>.Instance.MoveLength(0) > CANCEL_POWER)
                {
                    // 球ぶれ
                    for (int i = 0; i < memberNum; i++)
                    {
                        // Every ball's rigidbody constraints are cleared before launch.
                        ballObj[i].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                    }

                    SHOT_POWER = GameDataParams.GetPlayerClubData(nowTurnNo).power;

                    Debug.Log("ショットパワー = " + SHOT_POWER);

                    // Ground-plane direction of the drag. The club animation is given its reverse,
                    // the direction the ball will travel.
                    Vector3 angleCalc = SingletonCustom<TouchManager>.Instance.MoveDir(0);
                    angleCalc.z = angleCalc.y;
                    
                    // クラブアニメーション再生
                    SingletonCustom<ClubAnimation>.Instance.Play(nowTurnNo, ballObj[nowTurnNo].transform.position, -angleCalc.normalized);

                    if (GameDataParams.CheckClubAbilityChangeTrajectory(GameDataParams.GetPlayerClubDataAtAbility(nowTurnNo)))      // 弾道を設定する場合
                    {
                        Debug.Log("弾道設定");
                        angleCalc.y = -Mathf.Tan(GameDataParams.GetValueClubAbility(GameDataParams.GetPlayerClubDataAtAbility(nowTurnNo)) * Mathf.Deg2Rad);     // 基準の飛距離の角度設定
                    }
                    else
                    {
                        angleCalc.y = -Mathf.Tan(GameDataParams.GetPlayerClubData(nowTurnNo).GetTrajectory() * Mathf.Deg2Rad);       // 基準の飛距離の角度設定（ですが、グラフにすると基準の15°よりは高く飛んでいる。山なりの感じに打球が飛ぶので理論上は15°より高く飛んでいる）
                    }

                    // Power rises linearly with the pull up to MAX_PULL_LENGTH and is capped
                    // there.
                    if (SingletonCustom<TouchManager>.Instance.MoveLength(0) >= MAX_PULL_LENGTH)
                    {
                        angleCalc = angleCalc.normalized * SHOT_POWER;                   // 限界以上は限界飛距離を参照する
                    }
                    else
                    {
                        angleCalc = angleCalc.normalized * SHOT_POWER * (SingletonCustom<TouchManager>.Instance.MoveLength(0) / MAX_PULL_LENGTH);   // 引張度合いを飛距離方向に参照する（比例関係なのでそのまま使う）
                    }

                    angleCalc *= -POWER_CORR;

                    // Green shots are halved and flattened so the ball rolls.
                    if (ballObj[nowTurnNo].GetStopPlaceType() == GameDataParams.StopPlaceType.GREEN)
                    {
                        angleCalc *= GREEN_POWER_CORR;
                        angleCalc.y = 0.0f;
                    }

                    // The impact result scales the launch: nice keeps it, bad halves it, duff
                    // keeps a tenth, so a speed of 18 becomes 9 or 1.8. Shot banners appear only
                    // off the green.
                    switch (impactGauge.GetImpactResult())
                    {
                        // ナイスショット
                        case ImpactGauge.IMPACT_RESULT.NICE:
                            Debug.Log("ナイスショット");

                            if (ballObj[nowTurnNo].GetStopPlaceType() != GameDataParams.StopPlaceType.GREEN)
                            {
                                SingletonCustom<GUIManager>.Instance.PlayShotEffect(ShotEffectManager.ShotType.NICE_SHOT);
                            }

                            break;
                        // ミスショット  
                        case ImpactGauge.IMPACT_RESULT.BAD:

                            angleCalc *= 0.5f;

                            Debug.Log("ミスった");

                            if (ballObj[nowTurnNo].GetStopPlaceType() != GameDataParams.StopPlaceType.GREEN)
                            {
                                SingletonCustom<GUIManager>.Instance.PlayShotEffect(ShotEffectManager.ShotType.MISS_SHOT);
                            }

                            break;
                        // ダフりショット
                        case ImpactGauge.IMPACT_RESULT.DUFF:

                            angleCalc *= 0.1f;

                            if (ballObj[nowTurnNo].GetStopPlaceType() != GameDataParams.StopPlaceType.GREEN)
                            {
                                SingletonCustom<GUIManager>.Instance.PlayShotEffect(ShotEffectManager.ShotType.DUFF_SHOT);
                            }                 

                            Debug.Log("ダフった");

                            break;
                    }

                    // プレイヤーのところにもある
                    angleCalc *= GameDataParams.GetPlacePowerDown(
                    GameSaveData.IsSinglePlay() ? -1 : nowTurnNo, ballObj[nowTurnNo].GetStopPlaceType());

                    // 玉ぶれ設定があるか
                    if (GameDataParams.CheckClubAbilityBallShake(GameDataParams.GetPlayerClubDataAtAbility(nowTurnNo)))
                    {
                        // Rotates the launch about the world Y axis by a random amount within plus
                        // or minus the club's ability value.
                        Debug.Log("玉ぶれ反映");
                        angleCalc = CalcManager.PosRotation2D(
                        angleCalc, Vector3.zero, Random.Range(
                        -GameDataParams.GetValueClubAbility(GameDataParams.GetPlayerClubDataAtAbility(nowTurnNo)),
                         GameDataParams.GetValueClubAbility(GameDataParams.GetPlayerClubDataAtAbility(nowTurnNo))), CalcManager.AXIS.Y);    // 計算
                    }

                    // The ball enters its stop-check state before the velocity is set. Both
                    // counters then rise, and the display shows strokes minus par.
                    ballObj[nowTurnNo].ChangeStateStopCheck(0.0f);
                    ballObj[nowTurnNo].GetComponent<Rigidbody>().velocity = angleCalc;

                    shotCount[nowTurnNo]++; // ショットを打ったカウント回数を 1 プラスする
                    scoreCount[nowTurnNo]++;    // 打数を 1 プラスする

                    SingletonCustom<GUIManager>.Instance.SetScore(nowTurnNo, scoreCount[nowTurnNo] - SingletonCustom<CourseManager>.Instance.GetParNum(GameSaveData.GetSelectAreaNo(), GameSaveData.GetPlayHoleNo()));      // スコア表示に反映

                    SingletonCustom<GUIManager>.Instance.HidePlayerNo();

                    puttingLine.gameObject.SetActive(false);

                    SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SHOT);          // ショット音再生
                }
            }
        }//<-- else {} (1本指操作)
    }

    // 引数のプレイヤーがCPUかどうか
    public bool IsCPU(int _playerNo)
    {
        // Slots at or past the human player count are CPUs. With one human in a three-ball game,
        // slots 1 and 2 are CPUs.
        return _playerNo >= GameSaveData.GetPlayerNum();
    }

    /* CPU移動制御 */
    private void CpuOperate()
    {
        // On the first call of a CPU turn, the turn effect is hidden and a 0.25 s wait is armed.
        if(!isCpuOperateInit)
        {
            /* 初期化処理 */

            // ターン時に出すエフェクトを一旦オフ
            ballObj[nowTurnNo].StopTurnEffect();
            cpuStandbyTime = 0.25f;

            isCpuOperateInit = true;
        }

        switch(cpuShotState)
        {
            // ターン中のエフェクトオーバー待機
            case CPU_SHOT_STATE.DISABLE_TURN_EFFECT:

                // The check comes before the subtraction, so the wait lasts one frame beyond 0.25
                // s.
                if (cpuStandbyTime <= 0.0f)
                {
                    cpuShotState = CPU_SHOT_STATE.SEEK_SHOT_DATA;
                }
                cpuStandbyTime -= Time.deltaTime;
          
                // 処理を抜ける    
                break;
            // ショットデータを得る処理
            case CPU_SHOT_STATE.SEEK_SHOT_DATA:

                // 待機時間
                CPU_STANDBY_TIME = Random.Range(0.5f, 0.75f);

                // ショットの方向
                cpuShotVec = cpuArtificialIntelligence.CpuAction(ballObj[nowTurnNo], nowTurnNo, GameDataParams.GetPlayerClubData(nowTurnNo).power, CpuArtificialIntelligence.AI_TYPE.NORMAL);
                // The AI picks the launch vector for this ball using the club's power. The turn
                // effect returns once the shot is decided.
                ballObj[nowTurnNo].PlayTurnEffect();

                // ショット時間幅
                cpuImpactTime = impactGauge.GetCpuImpactTime();

                // CPUの強さによってゲージ幅を調整する
                if (GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.NETWORK_PLAY))
                {
                    // Network play draws the bar stop time from the exact window. Offline, the CPU
                    // strength decides whether a wider window is sometimes used instead.
                    CPU_GAUGE_TIME = Random.Range(cpuImpactTime[0], cpuImpactTime[1]);          // ダフりゾーンにも入る設定にする
                }
                else
                {
                    switch (GameSaveData.GetCpuStrength())
                    {
                        case 0:

                            // Random.Range on integers returns 0 to 99, so the exact window is
                            // used 91 times in 100 at strength 0 and 96 times in 100 at strength
                            // 1. Otherwise a window of 0.8–1.0 s widens to 0.6–1.2 s. Strength 2
                            // always uses the exact window, and any other value keeps the previous
                            // stop time.
                            if (Random.Range(0, 100) <= 90) // 9割でナイスショット
                            {
                                CPU_GAUGE_TIME = Random.Range(cpuImpactTime[0], cpuImpactTime[1]);          // ミスショットゾーンにも入る設定にする
                            }
                            else                            // 1割でダフる
                            {
                                CPU_GAUGE_TIME = Random.Range(cpuImpactTime[0] - CPU_GAUGE_CORR_TIME, cpuImpactTime[1] + CPU_GAUGE_CORR_TIME);   // ダフりゾーンにも入る設定にする
                            }

                            break;
                        case 1:

                            if (Random.Range(0, 100) <= 95) // 95%でナイスショット
                            {
                                CPU_GAUGE_TIME = Random.Range(cpuImpactTime[0], cpuImpactTime[1]);          // ミスショットゾーンにも入る設定にする
                            }
                            else                            // 5%でダフる
                            {
                                CPU_GAUGE_TIME = Random.Range(cpuImpactTime[0] - CPU_GAUGE_CORR_TIME, cpuImpactTime[1] + CPU_GAUGE_CORR_TIME);   // ダフりゾーンにも入る設定にする
                            }

                            break;
                        case 2:

                            CPU_GAUGE_TIME = Random.Range(cpuImpactTime[0], cpuImpactTime[1]);          // ミスショットゾーンに入る設定にする

                            break;
                    }
                }

                // Both timers restart, since START_STANDBY and STATE_GAUGE count up from zero.
                cpuStandbyTime = 0.0f;
                cpuGaugeTime = 0.0f;

                cpuShotState = CPU_SHOT_STATE.START_STANDBY;

                // 処理を抜ける    
                break;
            // 待機処理
            case CPU_SHOT_STATE.START_STANDBY:

                cpuStandbyTime += Time.deltaTime;

                // 待機完了
                if (cpuStandbyTime >= CPU_STANDBY_TIME)
                {
                    // After the random standby of 0.5 to 0.75 s, the gauge bar starts just as it
                    // does for a human touch.
                    cpuStandbyTime = 0.0f;

                    // ゲージスタート
                    impactGauge.StartMoveBar();

                    Debug.Log("ショットベクトル(補正) = " + cpuShotVec);

                    cpuShotState = CPU_SHOT_STATE.STATE_GAUGE;
                }
             
                // 処理を抜ける    
                break;
            // ゲージ移動
            case CPU_SHOT_STATE.STATE_GAUGE:
             
                CpuGaugeOperate();
          
                // 処理を抜ける    
                break;
            // ショット
            case CPU_SHOT_STATE.STATE_SHOT:

                CpuShotOperate();
             
                // 処理を抜ける    
                break;
        }
    }

    /* CPUゲージ操作 */
    private void CpuGaugeOperate()
    {
        // Lets the bar run for CPU_GAUGE_TIME seconds, then hands over to the shot step.
        cpuGaugeTime += Time.deltaTime;

        // ゲージストップ
        if (cpuGaugeTime >= CPU_GAUGE_TIME)
        {
            cpuGaugeTime = 0.0f;
            cpuShotState = CPU_SHOT_STATE.STATE_SHOT;
        }
    }

    /* CPUショット操作 */
    private void CpuShotOperate()
    {
        // Stopping the bar first fixes the impact result read below.
        impactGauge.StopMoveBar(false);

        // 球ぶれ
        for (int i = 0; i < memberNum; i++)
        {
            ballObj[i].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        }

        // Unlike PlayerOperate, the AI's vector is passed directly, and no power or lie factors
        // are applied in this method.
        SingletonCustom<ClubAnimation>.Instance.Play(nowTurnNo, ballObj[nowTurnNo].transform.position, cpuShotVec.normalized);

        switch (impactGauge.GetImpactResult())
        {
            // ナイスショット
            case ImpactGauge.IMPACT_RESULT.NICE:
                Debug.Log("ナイスショット");

                if (ballObj[nowTurnNo].GetStopPlaceType() != GameDataParams.StopPlaceType.GREEN)
                {
                    SingletonCustom<GUIManager>.Instance.PlayShotEffect(ShotEffectManager.ShotType.NICE_SHOT);
                }

                break;
            // ミスショット  
            case ImpactGauge.IMPACT_RESULT.BAD:

                cpuShotVec *= 0.5f;

                Debug.Log("ミスった");

                if (ballObj[nowTurnNo].GetStopPlaceType() != GameDataParams.StopPlaceType.GREEN)
                {
                    SingletonCustom<GUIManager>.Instance.PlayShotEffect(ShotEffectManager.ShotType.MISS_SHOT);
                }

                break;
            // ダフりショット
            case ImpactGauge.IMPACT_RESULT.DUFF:

                cpuShotVec *= 0.1f;

                if (ballObj[nowTurnNo].GetStopPlaceType() != GameDataParams.StopPlaceType.GREEN)
                {
                    SingletonCustom<GUIManager>.Instance.PlayShotEffect(ShotEffectManager.ShotType.DUFF_SHOT);
                }

                Debug.Log("ダフった");

                break;
        }

        // 玉ぶれ設定があるか
        if (GameDataParams.CheckClubAbilityBallShake(GameDataParams.GetPlayerClubDataAtAbility(nowTurnNo)))
        {
            Debug.Log("玉ぶれ反映");
            // Rotates the launch about Y by a random amount within plus or minus the club's
            // ability value, as for a human shot.
            cpuShotVec = CalcManager.PosRotation2D(
            cpuShotVec, Vector3.zero, Random.Range(
            -GameDataParams.GetValueClubAbility(GameDataParams.GetPlayerClubDataAtAbility(nowTurnNo)),
            GameDataParams.GetValueClubAbility(GameDataParams.GetPlayerClubDataAtAbility(nowTurnNo))), CalcManager.AXIS.Y);    // 計算
        }

        // Sets the ball's stop-check state before the velocity, as in PlayerOperate.
        ballObj[nowTurnNo].ChangeStateStopCheck(0.0f);
        ballObj[nowTurnNo].GetComponent<Rigidbody>().velocity = cpuShotVec;
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SHOT);          // ショット音再生

        shotCount[nowTurnNo]++; // ショットを打ったカウント回数を 1 プラスする
        scoreCount[nowTurnNo]++;    // 打数を 1 プラスする

        SingletonCustom<GUIManager>.Instance.SetScore(nowTurnNo, scoreCount[nowTurnNo] - SingletonCustom<CourseManager>.Instance.GetParNum(GameSaveData.GetSelectAreaNo(), GameSaveData.GetPlayHoleNo()));      // スコア表示に反映

        SingletonCustom<GUIManager>.Instance.HidePlayerNo();

        puttingLine.gameObject.SetActive(false);

        // Clears the setup flag and the step, so the next CPU turn starts from
        // DISABLE_TURN_EFFECT.
        isCpuOperateInit = false;
        cpuShotState = CPU_SHOT_STATE.DISABLE_TURN_EFFECT;
    }

    private void OnDrawGizmos()
    {
        // Draws each sampled arc point in the editor view.
        if (trajectoryPos != null)
        {
            Gizmos.color = new Color(1.0f, 0.0f, 0.0f, 1.0f);
            for (int i = 0; i < trajectoryPos.Count; i++)
            {
                Gizmos.DrawSphere(trajectoryPos[i], 0.025f);
            }
        }
    }
    #endregion

    #region デバック用
    
    public void DebugCupIn(int _playerNo)
    {
        // Forces the ball into its cup-in state. If no stroke has been taken yet, it records one
        // in both counters.
        PlayerManager.Instance.GetBall(_playerNo).ChangeStateCupIn(0.0f);

        // スコアが 0 以下の場合は調整する
        if (scoreCount[_playerNo] == 0)
        {
            scoreCount[_playerNo] = 1;
            shotCount[_playerNo] = 1;
        }
    }
    #endregion
}
