/*
 * Drives a physics golf ball through appear, standby, stop-check, stop, drop and cup-in states,
 * each entered through SetState with an init method and a per-frame method. Init must run first,
 * because it records the reset position, moves the effects under the NearPinManager object and
 * caches the Rigidbody that every state uses. A shot runs from standby into stop-check, where
 * OnCollisionStay applies surface friction and a speed at or below STOP_SPEED moves the ball to
 * stop; a faster speed in stop sends it back to stop-check. Trigger and collision callbacks divert
 * the ball into drop or cup-in, and IsConfirmStop, IsCupIn and the other queries report the
 * outcome to callers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Pleasure_GolfBall : StateBaseClass
{

    //! プライベート
    private float APPEAR_DELAY = 0.3f;                  //!< 登場してからどれだけ表示を遅らせるか
    /// <summary>
    /// Speed limit compared with CalcManager.Length of the velocity. At or below it, stop-check
    /// switches to stop; above it, stop switches back to stop-check.
    /// </summary>
    private float STOP_SPEED = 0.15f;                   //!< 物理的に止まっていると判定する速度
    /// <summary>
    /// An absolute vertical speed at or above this value makes IsMidstDrop true.
    /// </summary>
    private float MIDST_DROP_NUM = 1.0f;
    /// <summary>
    /// Used twice: as the length of the downward ray in the friction check, and as the distance
    /// from resetPos beyond which ReturnBallPos snaps the ball back.
    /// </summary>
    private readonly float DOWN_CHECK = 0.2f;
    private readonly float CHECK_PRECISION = 0.1f;

    //! エディタ設定用
    [SerializeField] private ParticleSystem hitEffect;                  //!< ヒットエフェクト
    [SerializeField] private ParticleSystem        dropEffect;          //!< 落下エフェクト
    [SerializeField] private ParticleSystem   appearEffect;         //!< 登場エフェクト
    [SerializeField] private ParticleSystem turnEffect;              //!< ターンエフェクト
    [SerializeField] private ParticleSystem waterEffect;       //!< 水地エフェクト
    [SerializeField] private ParticleSystem sandEffect;     //!< 砂地エフェクト
    [SerializeField] private ParticleSystem cupInEffect;    //!< カップインエフェクト
    [SerializeField] private TrailRenderer afterEffect;
    [SerializeField] private Material ballMaterialSingle;             //!< ボールマテリアル
    [SerializeField] private Material[] ballMaterialMulti;             //!< ボールマテリアル
    private Vector3 resetPos;                                          //!< ボールの初期状態設定にする座標
    private Vector3 shotPrevPos;                                       //!< 打つ前のボールの座標
    /// <summary>
    /// Upper bound used by IsConfirmStop; the required stop wait shrinks as moveTime approaches it.
    /// </summary>
    private float CONFIRM_STOP_TIME = 2.0f;                            //!< 停止確認するまでの時間
    /// <summary>
    /// Seconds between friction applications in OnCollisionStay, and the starting value of
    /// decelerationInterval each time stop-check begins.
    /// </summary>
    private float DECELERATION_INTERVAL = 0.1f;
    /// <summary>
    /// False until the first AppearBall call, which only sets it; from then on AppearBall resets
    /// the ball and enters standby.
    /// </summary>
    private bool isBallReset;                                       //!< ボールをリセットしたかどうか
    [SerializeField]
    [Header("軌跡エフェクト特殊色")]
    private Material[] afterEffectOtherColor;            //!<軌跡エフェクト色

    /// <summary>
    /// Reused hit result of the downward ray in OnCollisionStay; the tag of the hit transform
    /// selects the course physic.
    /// </summary>
    private RaycastHit stopPlaceCheck;
    /// <summary>
    /// Counts seconds spent in stop. It is cleared on entering standby, on entering stop, and
    /// whenever the ball starts moving again.
    /// </summary>
    private float stopTIme;                                         //!< 打ってから止まるまでの時間を計測
    /// <summary>
    /// Stop-check time accumulated since the last standby, read by IsConfirmStop.
    /// </summary>
    private float moveTime;
    private Rigidbody rigidbodyClass;                               //!< ボールのリジッドボディ
    private float BOUNCINESS = 1.0f;
    /// <summary>
    /// Countdown decremented in StateStopCheck; friction is applied only once it reaches zero or
    /// below.
    /// </summary>
    private float decelerationInterval;

    // ギズモ用の構造体と型
    private struct GIZMO_DATA
    {
        public Vector3 pos;         //!< 表示する座標
        public Vector3 pos2;            //!< 表示する座標
        public Color color;         //!< 表示する色
        public GIZMO_TYPE type;     //!< 表示するタイプ

        /// <summary>
        /// Single-point form: pos2 copies pos, so the entry works for the sphere and cube types.
        /// </summary>
        public GIZMO_DATA(Vector3 _pos, Color _color, GIZMO_TYPE _type)
        {
            pos = _pos;
            pos2 = _pos;
            color = _color;
            type = _type;
        }

        /// <summary>
        /// The two-point form always produces a white line.
        /// </summary>
        public GIZMO_DATA(Vector3 _pos, Vector3 _pos2)
        {
            pos = _pos;
            pos2 = _pos2;
            color = Color.white;
            type = GIZMO_TYPE.LINE;
        }
    };
    private List<GIZMO_DATA> mGizmoPos = new List<GIZMO_DATA>(); //!< 表示する座標のリスト

    public enum GIZMO_TYPE : int
    {
        WIRE_SPHERE = 0,
        WIRE_CUBE = 1,
        /// <summary>
        /// Implicitly 2.
        /// </summary>
        LINE,
    }

    //!<-----<プロトタイプ宣言>----->//
    public override void Init()
    {
        // ボールの状態
        SetResetPos(transform.position);

        // エフェクト
        hitEffect.transform.parent = SingletonCustom<NearPinManager>.Instance.transform;
        // Once moved off the ball, the effects stay where they were placed instead of following
        // the ball. They also stay active when HideBall deactivates the ball, which lets
        // cupInEffect finish so IsCupIn can see it end.
        waterEffect.transform.parent = SingletonCustom<NearPinManager>.Instance.transform;
        sandEffect.transform.parent = SingletonCustom<NearPinManager>.Instance.transform;
        dropEffect.transform.parent = SingletonCustom<NearPinManager>.Instance.transform;
        // turnEffect goes one level higher, under the manager's parent.
        turnEffect.transform.parent = SingletonCustom<NearPinManager>.Instance.transform.parent;
        cupInEffect.transform.parent = SingletonCustom<NearPinManager>.Instance.transform;

        // リジッドボディの取得と速度の初期化
        rigidbodyClass = GetComponent<Rigidbody>();
        // rigidbodyClass must be assigned here before any state init runs, since every state uses
        // it.
        rigidbodyClass.velocity = Vector3.zero;
    }

    //! 登場状態へ変更
    public void ChangeStateAppear(float _delay = 0)
    {
        SetState(StateAppearInit, StateAppear, _delay);
    }

    void StateAppearInit()
    {
        // Locks horizontal position so the ball can move only vertically while appearing.
        rigidbodyClass.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;

        //!< ボールの色を決める
        turnEffect.startColor = GameDataParams.PLAYER_COLOR[0];
        // The colour comes from the first colorNo of club 0. THREE and RAINBOW swap in
        // afterEffectOtherColor materials 0 and 1; any other value tints the trail material's
        // _EmissionColor with CLUB_PEN_EFFECT_COLOR indexed by that enum value.
        GameDataParams.ClubData dataCD = GameDataParams.GetClubData(0);
        switch (dataCD.colorNo[0])
        {
            case GameDataParams.ClubPenEffectColor.THREE:
                afterEffect.material = afterEffectOtherColor[0];
                break;

            case GameDataParams.ClubPenEffectColor.RAINBOW:
                afterEffect.material = afterEffectOtherColor[1];
                break;

            default:
                afterEffect.material.SetColor("_EmissionColor", GameDataParams.CLUB_PEN_EFFECT_COLOR[(int)GameDataParams.GetClubData(0).colorNo[0]]);
                break;
        }
        GetComponent<MeshRenderer>().material = ballMaterialSingle;
    }

    void StateAppear()
    {
        // Once mStateTime passes APPEAR_DELAY (0.3), the first AppearBall call only sets
        // isBallReset. The following call moves the ball to resetPos and switches to standby.
        if (mStateTime > APPEAR_DELAY)
        {
            AppearBall();
        }
    }

    //! 登場状態判定
    public bool IsAppear()
    {
        return IsState(StateAppear);
    }

    //! スタンバイ状態へ変更
    public void ChangeStateStanby(float _delay = 0)
    {
        SetState(StateStandbyInit, StateStandby, _delay);
    }

    void StateStandbyInit()
    {
        // The turn effect is laid flat at the ball's spot (X rotated 90 degrees) and plays through
        // standby; stop-check init stops it.
        turnEffect.transform.rotation = Quaternion.Euler(90, 0, 0);
        turnEffect.transform.position = transform.position;
        turnEffect.Play();

        // Both timers are cleared so IsConfirmStop measures only the next shot, and X/Z are frozen
        // again so the ball cannot roll before the shot.
        stopTIme = 0.0f;
        rigidbodyClass.velocity = Vector3.zero;
        rigidbodyClass.angularVelocity = Vector3.zero;
        rigidbodyClass.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
        moveTime = 0.0f;

    }

    void StateStandby()
    {
       
    }

    //! スタンバイ状態判定
    public bool IsStandby()
    {
        return IsState(StateStandby);
    }

    //! ストップ確認状態へ変更
    public void ChangeStateStopCheck(float _delay = 0)
    {
        SetState(StateStopCheckInit, StateStopCheck, _delay);

        // Captured at the moment of this call and exposed by GetShotPrevPos as the pre-shot spot.
        shotPrevPos = this.transform.position;
    }

    void StateStopCheckInit()
    {
        // Releases every constraint so the shot can move the ball freely, and restarts the
        // friction countdown at DECELERATION_INTERVAL.
        rigidbodyClass.freezeRotation = false;

        turnEffect.Stop();
        Debug.Log("ストップチェック状態の初期化");

        rigidbodyClass.constraints = RigidbodyConstraints.None;
        decelerationInterval = DECELERATION_INTERVAL;
    }

    void StateStopCheck()
    {
        moveTime += Time.deltaTime;
        decelerationInterval -= Time.deltaTime;

        //判定関数を通したものを判定として使用
        //※判定関数はLengthと書かれている所がそれを使うという意味です。
        if (CalcManager.Length(Vector3.zero, rigidbodyClass.velocity) <= STOP_SPEED)
        {
            Debug.Log("停止した場合");
            // The first frame with speed at or below STOP_SPEED (0.15) ends stop-check; the stop
            // state then watches for renewed motion.
            SetState(StateStopInit, StateStop, 0);
        }
    }

    //! ストップ確認状態判定
    public bool IsStopCheck()
    {
        return IsState(StateStopCheck);
    }

    //! ストップ状態へ変更
    public void ChangeStateStop(float _delay = 0)
    {
        SetState(StateStopInit, StateStop, _delay);
    }

    // ストップ状態初期化
    void StateStopInit()
    {
        // Zeroes motion and freezes position so the stopped ball stays in place while stopTIme
        // counts.
        rigidbodyClass.velocity = Vector3.zero;
        rigidbodyClass.angularVelocity = Vector3.zero;
        rigidbodyClass.constraints = RigidbodyConstraints.FreezePosition;
        stopTIme = 0.0f;
        Debug.Log("ドライバーショットがOBではない");
    }

    // ストップ状態
    void StateStop()
    {
        stopTIme += Time.deltaTime;
        //判定関数を通したものを判定として使用
        //※判定関数はLengthと書かれている所がそれを使うという意味です。
        if (CalcManager.Length(CalcManager.mVector3Zero, rigidbodyClass.velocity) > STOP_SPEED)
        {
            // Motion above STOP_SPEED cancels the stop: the timer restarts and stop-check init
            // unfreezes the ball.
            stopTIme = 0;
            Debug.Log("再度ストップ確認状態へ移行");
            SetState(StateStopCheckInit, StateStopCheck, 0);
        }

    }

    //! ストップ状態判定
    public bool IsStop()
    {
        return IsState(StateStop);
    }

    public bool IsConfirmStop()
    {
        // The required wait in stop is the smaller of CONFIRM_STOP_TIME minus moveTime and 0.5 s.
        // With moveTime 1.0 the wait is 0.5; with 1.8 it is 0.2; with 3.0 it is -1, so the first
        // check in stop already passes.
        return IsState(StateStop) && stopTIme >= (CONFIRM_STOP_TIME - moveTime <= 0.5f ? CONFIRM_STOP_TIME - moveTime : 0.5f);
    }

    //! 落下状態へ変更
    public void ChangeStateDrop()
    {
        SetState(StateDropInit, StateDrop);
    }

    // 落下状態初期化
    void StateDropInit()
    {
        //!< エフェクトの設置
        dropEffect.transform.position = transform.position;
        // The drop effect starts 3 units below the ball, pointing up (X at -90), and the OB sound
        // plays once on entry.
        dropEffect.transform.SetPositionY(dropEffect.transform.position.y - 3);
        dropEffect.transform.rotation = Quaternion.Euler(new Vector3(-90, 0, 0));
        dropEffect.Play();
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.OB);
        Debug.Log("落ちた状態の初期化");
    }

    // 落下状態
    void StateDrop()
    {

    }

    //! 落下状態判定
    public bool IsDrop()
    {
        return IsState(StateDrop);
    }

    //! カップイン状態へ変更
    public void ChangeStateCupIn(float _delay = 0)
    {
        SetState(StateCupInInit, StateCupIn, _delay);
    }

    // カップイン状態初期化
    void StateCupInInit()
    {
        // Deactivates the ball object 1 s after cup-in; the reparented cupInEffect keeps playing.
        Invoke("HideBall", 1.0f);
        Debug.Log("落ちた状態の初期化");
    }

    // カップイン状態
    void StateCupIn()
    {

    }

    //! カップイン状態判定
    public bool IsCupIn()
    {
        // Reports cup-in only after the cup-in effect has stopped playing.
        return IsState(StateCupIn) && cupInEffect.isPlaying == false;
    }

    //! ボールを出現させる
    public void AppearBall()
    {
        if (isBallReset == true)
        {
            transform.position = resetPos;
            rigidbodyClass.velocity = Vector3.zero;
            rigidbodyClass.angularVelocity = Vector3.zero;

            StartCoroutine(PlayAppearEffect(0.35f));
            SetState(StateStandbyInit, StateStandby, 0);
        }
        else
        {
            isBallReset = true;
            StartCoroutine(PlayAppearEffect(0.02f));
        }
    }

    //! ボールの座標設定を戻す
    public void ReturnBallPos()
    {
        // Snaps back only when the ball is at least DOWN_CHECK (0.2) from resetPos; nearer
        // positions are left alone. Rotation is frozen here, and stop-check init unfreezes it.
        if (CalcManager.Length(transform.position, resetPos) >= DOWN_CHECK)
        {
            transform.position = resetPos;
            rigidbodyClass.velocity = Vector3.zero;
            rigidbodyClass.angularVelocity = Vector3.zero;
            rigidbodyClass.freezeRotation = true;
            StartCoroutine(PlayAppearEffect(0.35f));
        }
    }

    IEnumerator PlayAppearEffect(float _waitTime = 0)
    {
        //待ち時間を引数で調整可能に
        yield return new WaitForSeconds(_waitTime);
    }

    //! ボールを非アクティブ化する
    private void HideBall()
    {
        gameObject.SetActive(false);
    }

    //! 当たり判定
    //! @param col 当たり判定に使うモデル
    void OnTriggerEnter(Collider col)
    {
        // A DropCheck trigger starts drop only from stop-check, stop or standby; during appear,
        // cup-in or an existing drop it is ignored.
        if (col.gameObject.tag == "DropCheck" &&
            (IsStopCheck() || IsStop() || IsStandby()))
        {
            SetState(StateDropInit, StateDrop);
        }
    }

    //! 当たり判定
    //! @param col 当たり判定に使うモデル
    void OnCollisionEnter(Collision col)
    {
        // The hit effect and CLASH sound play at the first contact point only when the previous
        // hit effect has finished, so rapid contacts do not restart it.
        if (hitEffect.isPlaying == false)
        {
            //ヒットエフェクトの再生
            Vector3 hitEffectPos = col.contacts[0].point;
            hitEffect.transform.position = hitEffectPos;
            hitEffect.Play();
            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.CLASH);
        }

        // On the HoleCup, the cup-in effect is placed at the hole position from CourseManager, not
        // at the contact point.
        if (col.gameObject.tag == "HoleCup" && IsCupIn() == false)
        {
            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.CUP_IN);
            cupInEffect.transform.position = SingletonCustom<CourseManager>.Instance.GetHoleCupPos();
            cupInEffect.Play();
            SetState(StateCupInInit, StateCupIn, 0);
        }
    }

    void OnCollisionStay(Collision col)
    {
        // Friction runs at most once per DECELERATION_INTERVAL while in stop-check, and only at
        // speeds of at least 0.2. Below that speed the countdown is not restarted.
        if (IsStopCheck() == true && decelerationInterval <= 0.0f)
        {
            if (rigidbodyClass.velocity.magnitude >= 0.2f)
            {
                if (Physics.Raycast(transform.position, Vector3.down, out stopPlaceCheck, DOWN_CHECK))
                {
                    // Scales velocity by one minus the dynamicFriction of the surface hit within
                    // DOWN_CHECK below. With friction 0.3, speed 10 becomes 7 and then 4.9 after
                    // the next interval. If the ray hits nothing, the interval still restarts.
                    rigidbodyClass.velocity *= 1.0f - GameDataParams.GetCoursePhysic(stopPlaceCheck.transform.tag).dynamicFriction;
                }
                decelerationInterval = DECELERATION_INTERVAL;
            }
        }
    }

    public StateBaseClass.StateMethod GetStateMethod()
    {
        // Returns the current state delegate, for callers that compare states.
        return GetState();
    }

    //! ボールのエフェクトを削除(カップイン時に使用
    public void DestroyEffect()
    {
        // Destroys only the hit, water and drop effects; the others remain under their new parent.
        Destroy(hitEffect.gameObject);
        Destroy(waterEffect.gameObject);
        Destroy(dropEffect.gameObject);
    }

    public bool IsMidstDrop()
    {
        return Mathf.Abs(rigidbodyClass.velocity.y) >= MIDST_DROP_NUM;
    }

    //#############################//
    //!      Getter
    //#############################//

    //お試し
    public int GetPlayerNo()
    {
        return 0;
    }

    //! ボールのリセット座標を設定
    //! @param _pos リセットする座標
    void SetResetPos(Vector3 _pos)
    {
        resetPos = _pos;
    }

    //! ボールのリセット座標を取得する
    //! @return ボールのリセット座標
    public Vector3 GetResetPos()
    {
        return resetPos;
    }

    //! ボールの打つ前の座標を取得する
    //! @return ボールの打つ前の座標
    public Vector3 GetShotPrevPos()
    {
        return shotPrevPos;
    }

    //! ボールのリジットボディを取得
    //! @return ボールのリジットボディを返す
    public Rigidbody GetRigidbody()
    {
        return rigidbodyClass;
    }

    void AddGizmoPos(Vector3 _pos, Color _color, GIZMO_TYPE _type)
    {
    }

    void AddGizmoPos(Vector3 _pos, Vector3 _pos2)
    {
    }

    void OnDrawGizmos()
    {
       


    }
}
