/*
 * Drags a target object along up to three chosen axes from touch input and lets it glide,
 * decelerate and snap to a position when the finger lifts. Init records the object's local
 * position as the start bound and puts StateScrollCheck in place as the current state. While the
 * base class runs that state, it reads TouchManager flags and pointer deltas into mAccele, moves
 * the object, and clamps it between the start position and mEndAnchor, plus an overshoot
 * allowance. On release it either picks an anchor through CheckClosestObj or takes the hard-bound
 * position, then switches to StateAutoScroll, which eases there and switches back. TouchManager's
 * shared mCalcVector3 serves as scratch space for the clamp, bound and sort code.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スクロールを管理するクラス
/// カクカクするかヌルヌルするかが一番のポイントになるので、ロジックが汚かったら
/// すみません・・
/// </summary>
public class ScrollManager : StateBaseClass
{
    //--------------------列挙定義--------------------
    public enum SCROLL_TYPE
    {
        /// <summary>
        /// NONE is 0 and every other member is a separate bit from 1 &lt;&lt; 1 upward, so several
        /// members can be OR'd together into the mOverFlg mask; bit 1 &lt;&lt; 0 is never used.
        /// </summary>
        NONE = 0,
        UP = 1 << 1,
        DOWN = 1 << 2,
        LEFT = 1 << 3,
        RIGHT = 1 << 4,
        NEAR = 1 << 5,
        FAR = 1 << 6,
    }
    //-------------------インスペクタ用-------------------
    [SerializeField, Header("滑る時間")] float AUTO_SLIDE_TIME = 3.0f;              //実際に止まるまでの時間(0以下の場合ピタッと止まる)
    [SerializeField] bool SHOW_TOUCH_AREA = true;                                   //タッチエリア表示
    //--------------------変数定義-------------------
    public SCROLL_TYPE mScrollTypeVertical;                //上下決め
    public SCROLL_TYPE mScrollTypeHorizon;                 //横決め
    public SCROLL_TYPE mScrollTypeDepth;                   //奥行決め
    public GameObject mScrollObj;                    //スクロールするほうのオブジェクト
    /// <summary>
    /// Local position captured when a drag first passes EFFECTIVE_NEED_LENGTH; CheckClosestObj
    /// measures how far the object has moved since then.
    /// </summary>
    Vector3 mScrollObjPosBuf;                                                               //スクロールオブジェクトのポジションバッファ
    /// <summary>
    /// Its local position is read directly as the far bound on every enabled axis by
    /// IsOutScrollArea and CheckScrollArea, so it is needed whenever any axis is enabled.
    /// </summary>
    public GameObject mEndAnchor;                         //縦スクロールのてっぺん
    /// <summary>
    /// Near bound on every axis, taken from the object's local position in Init, so Init has to run
    /// while the object sits at its start.
    /// </summary>
    Vector3 mStartPos;                                                              //開始地点のポジション
    Vector3 mEndPos;                                                                //終点地点のポジション
    //--------------------スクロール-------------------
    public Vector2 EFFECTIVE_NEED_LENGTH;             //スクロール開始に必要な移動量
    Vector3[] CalcPos;                              //計算用
    //--------------------オートスクロール-------------------
    public bool AUTO_SCROLL_FLG;                      //指話したらオートスクロール
    public float AUTO_SCROLL_SPEED;                          //オートスクロールする速度
    /// <summary>
    /// In CheckClosestObj the swipe length on an enabled axis must reach this before the anchor is
    /// chosen by swipe direction rather than by distance alone.
    /// </summary>
    public float AUTO_SCROLL_NEED_LENGTH;                  //オートスクロールが切り替わる距離
    bool mAutoScrollFlg;                            //オートスクロールする?
    /// <summary>
    /// Local positions of the snap targets; Init sizes mAutoScrollAnchorBuf from its Length, and
    /// CheckClosestObj reads element 0, so it needs at least one entry when snapping is used.
    /// </summary>
    public Vector3[] mAutoScrollAnchor;            //オートスクロールアンカー
    Vector3[] mAutoScrollAnchorBuf;                 //オートスクロールアンカーバッファ
    Vector3 mAutoScrollPos;                         //最終的に到達するポジション
    //--------------------クランプ回避-------------------
    public Vector3 SCROLL_OVER_LENGTH;                //スクロールがはみだせる距離
    Vector3 mScrollOverLength;                      //減算分格納用
    /// <summary>
    /// Compared by IsButtonInvalid with the world distance moved since the last touch-down.
    /// </summary>
    [Header("ボタン無効スクロール距離")] public readonly float BUTTON_INVALID_LENGTH = 50.0f;     //ボタン無効エリアに入るのに必要な距離
    //--------------------コンポーネント-------------------
    protected bool mTouchFlg;                       //タッチしてる?
    Vector3 mAccele;                                //加速度
    /// <summary>
    /// Static, so SetAllDisableFlg freezes the check state of every ScrollManager at once.
    /// </summary>
    static bool mAllDisableFlg;                     //すべて無効フラグ
    bool mDisableFlg;                               //動けないフラグ
    bool mScrollFlg;                                //スクロール開始したか判定用
    /// <summary>
    /// Offset from this component's own world position, not from mScrollObj, so the touch area does
    /// not move with the scrolled content.
    /// </summary>
    public Vector2 mEffectAreaCenter;               //タッチ感知するエリアの中心位置:画面上の座標
    Vector3 mEffectAreaCenterBuf;                   //バッファ格納用
    public Vector2 mEffectAreaSize;                 //当たったかの判定を行うエリアのサイズ
    Vector3 mEffectAreaSizeBuf;                     //バッファ格納用
    /// <summary>
    /// Bit mask rebuilt on each IsOutScrollArea call; it reflects only the most recent check.
    /// </summary>
    int mOverFlg;                                   //溢れフラグ
    [SerializeField] private int mNowAnchorNo;      //現在のアンカーNo
    /// <summary>
    /// World position of the scroll object, refreshed on every check call where the touch DOWN flag
    /// is set; the three distance queries near the end measure from here.
    /// </summary>
    Vector3 mTouchDownObjPos;

    //--------------------オートスクロール用-------------------
    float AUTO_SCROLL_CHECK_SPEED = 30.0f;          //オートスクロールを実行する最大速度
    /// <summary>
    /// Once StateAutoScroll is within this distance of its target it places the object exactly on
    /// it and ends.
    /// </summary>
    float STOP_SCROLL_CHECK_LENGTH = 1.0f;          //オートスクロールを停止する距離

    //--------------------Gizmos用-------------------
    Color mGizmosColor = new Color(0.45f, 0.75f, 0.45f, 0.25f);             //Gizmoの色
    Color mGizmosWireColor = new Color(0.55f, 0.95f, 0.55f, 1.0f);         //Gizmoのラインカラー

    /// <summary>
    /// Current per-call velocity, the same vector that is applied through Translate in
    /// StateScrollCheck.
    /// </summary>
    public Vector3 Mag { get { return mAccele; } } //外部取得用

    //慣性処理で残像を残す処理を実装したため停止時の処理
    bool firstInertia = false;
    //慣性をonにして最終ポジションに移動する
    public bool Inertia = false;

    //滑る残り時間
    float mSlideTime;

    /// <summary>
    /// Chooses between unscaled and scaled time for the glide countdown and the ease, via
    /// gsIsUnTimeScale.
    /// </summary>
    bool isUnTimeScale = false;

    //--------------------初期化関数-------------------
    public override void Init()
    {
        // Resets all touch and scroll flags and installs the check state, so calling it again
        // mid-scroll drops any snap in progress.
        base.Init();

        // Without an assigned object the component scrolls its own GameObject.
        if (mScrollObj == null) mScrollObj = gameObject;
        mStartPos = mScrollObj.transform.localPosition;
        if (mEndAnchor != null) mEndPos = mEndAnchor.transform.localPosition;
        mTouchFlg = false;
        mAutoScrollFlg = false;
        mDisableFlg = false;
        mScrollFlg = false;
        SetState(StateScrollCheck, 0.0f, false);
        // Reallocated from the inspector array; the SetAutoScrollAnchor overloads resize both
        // arrays together so their indexes stay matched.
        mAutoScrollAnchorBuf = new Vector3[mAutoScrollAnchor.Length];
        mOverFlg = 0;
        mNowAnchorNo = 0;
        // Seeding the touch-down position makes GetScrollLength read zero before the first touch.
        mTouchDownObjPos = mScrollObj.transform.position;
    }

    public void Start()
    {
    }

    //----------------------------------------------------------------
    /// <summary>
    /// "スクロールタッチ判定"状態
    /// 唯一の処理であったほうが好ましい
    /// 固定はこれで値を更新してMOVEにはしない、絶えずSETする
    /// </summary>
    public void StateScrollCheck()
    {
        // A disabled scroller skips everything below, including inertia and clamping, and keeps
        // its current velocity until it is enabled again.
        if (mDisableFlg || mAllDisableFlg)
        {
            return;
        }

        //--------------------リセット-------------------
        Inertia = false;

        //--------------------ここからタッチ判定-------------------
        //タッチフラグが判定範囲内かどうか
        if (SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.DOWN))
        {
            // Refreshed even when the touch lands outside this scroller's area.
            mTouchDownObjPos = mScrollObj.transform.position;

            // The area test runs only when no touch is already held, so a drag that leaves the
            // area keeps control.
            if (!mTouchFlg)
            {
                //X座標条件で,Y座標条件で加速度を0にして、スクロール用フラグonで、
                mEffectAreaCenterBuf.x = transform.position.x + mEffectAreaCenter.x;
                // Box centre in world space: this transform's x and y plus the offset, at its own
                // z.
                mEffectAreaCenterBuf.y = transform.position.y + mEffectAreaCenter.y;
                mEffectAreaCenterBuf.z = transform.position.z;
                mEffectAreaSizeBuf.x = mEffectAreaSize.x;
                mEffectAreaSizeBuf.y = mEffectAreaSize.y;
                // Zero depth makes the test box flat.
                mEffectAreaSizeBuf.z = 0f;

                if (SingletonCustom<TouchManager>.Instance.CheckTouchInArea(mEffectAreaCenterBuf, mEffectAreaSizeBuf))
                {
                    mTouchFlg = true;
                }
            }

        }
        //しっかり移動している場合
        if (SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.MOVE) && mTouchFlg && !mScrollFlg)
        {
            // The checks are nested, so both thresholds must be reached in the same call before
            // scrolling starts.
            if (SingletonCustom<TouchManager>.Instance.MoveVec2Length(0).x >= EFFECTIVE_NEED_LENGTH.x)
            {
                if (SingletonCustom<TouchManager>.Instance.MoveVec2Length(0).y >= EFFECTIVE_NEED_LENGTH.y)
                {
                    mScrollFlg = true;
                    firstInertia = false;
                    // Start point later used by CheckClosestObj to judge how far this drag went.
                    mScrollObjPosBuf = mScrollObj.transform.localPosition;
                }
            }
        }

        //--------------------ここから指話したときの判定-------------------
        if (SingletonCustom<TouchManager>.Instance.CheckTouchUp())
        {
            // Any touch release handled here arms the snap, even for a scroller that was not
            // touched, though the snap itself also needs mScrollFlg.
            if (AUTO_SCROLL_FLG)
            {
                mAutoScrollFlg = true;
                // A zero or negative slide time clears velocity at once, so the object stops where
                // the finger left it.
                if (AUTO_SLIDE_TIME <= 0)
                {
                    mAccele *= 0;
                }
                else
                {
                    mSlideTime = AUTO_SLIDE_TIME;//滑る時間を利用する
                }
            }
            // From here on the glide and the release branches below run, because they require
            // mTouchFlg to be false.
            mTouchFlg = false;
        }

        //state が SetされてからのTimeをみたいが DTimeが常に変わってしまうので　mAutoScrollFlg==trueの時だけTimeを差し引いてみる
        if (isUnTimeScale == true)
        {
            // The countdown runs on every call and is refilled only on release, so between drags
            // it simply keeps falling.
            mSlideTime -= Time.unscaledDeltaTime;
        }
        else
        {
            mSlideTime -= Time.deltaTime;
        }

        // After the glide time runs out the velocity is zeroed, which drops speed below
        // AUTO_SCROLL_CHECK_SPEED and starts the snap later in this same call.
        if(mAutoScrollFlg &&  mSlideTime <= 0)
        {
            mAccele *= 0;
        }

        //--------------------ここから移動処理-------------------
        //もし動かしているなら新しい提案距離を計算
        if (mTouchFlg && mScrollFlg)
        {
            //どっち方向に動くか
            if (mScrollTypeVertical == SCROLL_TYPE.UP || mScrollTypeVertical == SCROLL_TYPE.DOWN)
            {
                // While dragging, velocity is replaced, not added to: it becomes the pointer's
                // latest delta, then is scaled by 0.9 below before Translate, which moves along
                // the object's own axes.
                mAccele.y = SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().y;
            }
            if (mScrollTypeHorizon == SCROLL_TYPE.LEFT || mScrollTypeHorizon == SCROLL_TYPE.RIGHT)
            {
                mAccele.x = SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().x;
            }
            if (mScrollTypeDepth == SCROLL_TYPE.FAR || mScrollTypeDepth == SCROLL_TYPE.NEAR)
            {
                // Depth scrolling follows the pointer's vertical delta.
                mAccele.z = SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().y;
            }
        }

        //スクロールが残る(いわゆる慣性)
        mAccele *= 0.9f;

        //スクロールオブジェクトを移動させる
        mScrollObj.transform.Translate(mAccele);


        //新しく加算した場所をチェックして、並びにオーバーしているのかもチェック
        mScrollObj.transform.localPosition = CheckScrollArea(true);
        // By now velocity has decayed by 0.9, the object has moved, and CheckScrollArea(true) has
        // clamped it to the bounds widened by SCROLL_OVER_LENGTH; being at or past a hard bound
        // clears velocity so the object stops there.
        if (IsOutScrollArea())
        {
            mAccele *= 0;
        }

        //--------------------ここからオートスクロール判定-------------------
        //もし動かしていなくて、前にスクロールしていて、オートスクロールするフラグがたっているなら
        if (!mTouchFlg && mScrollFlg)
        {
            //もしオートスクロールするなら
            if (mAutoScrollFlg)
            {
                //もしlengthが一定以下なら
                if (SingletonCustom<TouchManager>.Instance.Length(Vector3.zero, mAccele) <= AUTO_SCROLL_CHECK_SPEED)
                {
                    // Example: released at speed 40, the 0.9 decay gives 36, 32.4, then 29.16,
                    // which is at or below 30, so on that call the chosen anchor becomes the
                    // target.
                    mAutoScrollPos = CheckClosestObj();
                    SetState(StateAutoScroll, 0.0f, false);
                }
            }
            //オートスクロールしない場合
            else
            {
                //もしオーバー移動量があるなら
                if (SCROLL_OVER_LENGTH.magnitude > 0)
                {
                    //もしlengthが一定以下なら
                    if (SingletonCustom<TouchManager>.Instance.Length(Vector3.zero, mAccele) <= AUTO_SCROLL_CHECK_SPEED * 0.1f)
                    {
                        // The target is the position clamped to the hard bounds with no overshoot;
                        // if the object is already inside, that is its current position and
                        // StateAutoScroll ends on its first call.
                        mAutoScrollPos = CheckScrollArea(false);
                        SetState(StateAutoScroll, 0.0f, false);
                    }
                }

                //こっち側で強制的に止める
                if (!firstInertia && mAccele.magnitude < 1f && !mTouchFlg)
                {
                    // Once speed drops below 1 without a snap, Inertia is raised for one call (it
                    // is cleared at the top of the next call), scrolling ends and velocity is
                    // cleared.
                    Inertia = firstInertia = true;
                    mScrollFlg = false;
                    mAccele *= 0;
                }

            }
        }
    }
    //--------------------------------------------
    /// <summary>
    /// "オートスクロール"状態
    /// 一定以下になったら 現在位置から最も近いアンカー位置に自動スクロールする
    /// </summary>
    public void StateAutoScroll()
    {
        //スクロール方向に応じて目標位置の軸を現在位置に合わせる
        if (mScrollTypeVertical == SCROLL_TYPE.UP || mScrollTypeVertical == SCROLL_TYPE.DOWN)
        {
            // Each enabled axis pins other coordinates of the target to the object's current ones;
            // a vertical scroll pins only z, leaving x from the target.
            mAutoScrollPos.z = mScrollObj.transform.localPosition.z;
        }
        if (mScrollTypeHorizon == SCROLL_TYPE.LEFT || mScrollTypeHorizon == SCROLL_TYPE.RIGHT)
        {
            // A horizontal scroll pins y and z.
            mAutoScrollPos.y = mScrollObj.transform.localPosition.y;
            mAutoScrollPos.z = mScrollObj.transform.localPosition.z;
        }
        if (mScrollTypeDepth == SCROLL_TYPE.FAR || mScrollTypeDepth == SCROLL_TYPE.NEAR)
        {
            // A depth scroll pins x and y.
            mAutoScrollPos.x = mScrollObj.transform.localPosition.x;
            mAutoScrollPos.y = mScrollObj.transform.localPosition.y;
        }

        //目標位置に向かって滑らかに移動させる
        if (isUnTimeScale == true)
        {
            // Each call covers a fixed fraction of the remaining gap: with AUTO_SCROLL_SPEED 10
            // and a 1/60 step it moves 1/6, so a gap of 120 shrinks to 100, then about 83.3.
            mScrollObj.transform.localPosition += (mAutoScrollPos - mScrollObj.transform.localPosition) * AUTO_SCROLL_SPEED * Time.unscaledDeltaTime;
        }
        else
        {
            // DELTA_TIME is taken from the base class.
            mScrollObj.transform.localPosition += (mAutoScrollPos - mScrollObj.transform.localPosition) * AUTO_SCROLL_SPEED * DELTA_TIME;
        }

        //もしアンカーとの距離が一定以内なら
        if (SingletonCustom<TouchManager>.Instance.Length(mScrollObj.transform.localPosition, mAutoScrollPos) <= STOP_SCROLL_CHECK_LENGTH)
        {
            //ターゲットのポジションに移動させる
            mScrollObj.transform.localPosition = mAutoScrollPos;
            //オートスクロール終了を報告
            mAutoScrollFlg = false;
            // Arrival snaps exactly onto the target, clears the snap, scroll and velocity state,
            // and hands control back to StateScrollCheck.
            Debug.Log("AutoScrollStop");
            //もとの状態に対し
            SetState(StateScrollCheck, 0.0f, false);
            //動いていない属性に対し
            mScrollFlg = false;
            //変な移動量も軽減
            mAccele *= 0;
        }
    }
    //----------------------------------------------------------------
    /// <summary>
    /// 溢れてるかどうか
    /// フラグはメンバに持つ
    /// </summary>
    /// <returns></returns>
    private bool IsOutScrollArea()
    {
        //フラグ初期化
        mOverFlg = 0;
        //計算用につかう
        SingletonCustom<TouchManager>.Instance.mCalcVector3 = mScrollObj.transform.localPosition;
        //上下スクロールの場合
        if (mScrollTypeVertical == SCROLL_TYPE.UP)
        {
            //終点地点よりYの値が上なら
            if (mScrollObj.transform.localPosition.y >= mEndAnchor.transform.localPosition.y)
            {
                // Compares with >=, so lying exactly on a bound also counts as out; for an UP
                // scroll the end anchor is expected above the start, and reaching it sets the DOWN
                // bit.
                mOverFlg |= (int)(SCROLL_TYPE.DOWN);//フラグ設定
            }
            //始点地点よりYの値が下なら
            else if (mScrollObj.transform.localPosition.y <= mStartPos.y)
            {
                // An UP scroll at or below its start sets the UP bit.
                mOverFlg |= (int)(SCROLL_TYPE.UP);//フラグ設定
            }
        }
        else if (mScrollTypeVertical == SCROLL_TYPE.DOWN)
        {
            //終点地点よりYの値が下なら
            if (mScrollObj.transform.localPosition.y <= mEndAnchor.transform.localPosition.y)
            {
                // A DOWN scroll expects its end anchor below the start; at or below the end sets
                // the UP bit.
                mOverFlg |= (int)(SCROLL_TYPE.UP);//フラグ設定
            }
            //始点地点よりYの値が上なら
            else if (mScrollObj.transform.localPosition.y >= mStartPos.y)
            {
                mOverFlg |= (int)(SCROLL_TYPE.DOWN);//フラグ設定
            }
        }

        //横スクロールの場合
        if (mScrollTypeHorizon == SCROLL_TYPE.LEFT)
        {
            //終点地点よりXの値が左なら
            if (mScrollObj.transform.localPosition.x <= mEndAnchor.transform.localPosition.x)
            {
                // A LEFT scroll expects the end anchor to the left of the start.
                mOverFlg |= (int)(SCROLL_TYPE.RIGHT);//フラグ設定
            }
            //始点地点よりXの値が右なら
            else if (mScrollObj.transform.localPosition.x >= mStartPos.x)
            {
                mOverFlg |= (int)(SCROLL_TYPE.LEFT);//フラグ設定
            }
        }
        else if (mScrollTypeHorizon == SCROLL_TYPE.RIGHT)
        {
            //終点地点よりXの値が右なら
            if (mScrollObj.transform.localPosition.x >= mEndAnchor.transform.localPosition.x)
            {
                // A RIGHT scroll expects the end anchor to the right of the start.
                mOverFlg |= (int)(SCROLL_TYPE.LEFT);//フラグ設定
            }
            //始点地点よりXの値が左なら
            else if (mScrollObj.transform.localPosition.x <= mStartPos.x)
            {
                mOverFlg |= (int)(SCROLL_TYPE.RIGHT);//フラグ設定
            }
        }
        //奥行スクロールの場合
        if (mScrollTypeDepth == SCROLL_TYPE.FAR)
        {
            //終点地点よりZの値が奥行きなら
            if (mScrollObj.transform.localPosition.z >= mEndAnchor.transform.localPosition.z)
            {
                // A FAR scroll expects the end anchor at a larger z than the start.
                mOverFlg |= (int)(SCROLL_TYPE.NEAR);//フラグ設定
            }
            //始点地点よりZの値が手前なら
            else if (mScrollObj.transform.localPosition.z <= mStartPos.z)
            {
                mOverFlg |= (int)(SCROLL_TYPE.FAR);//フラグ設定
            }
        }
        else if (mScrollTypeDepth == SCROLL_TYPE.NEAR)
        {
            //終点地点よりZの値が手前なら
            if (mScrollObj.transform.localPosition.z <= mEndAnchor.transform.localPosition.z)
            {
                // A NEAR scroll expects the end anchor at a smaller z than the start.
                mOverFlg |= (int)(SCROLL_TYPE.FAR);//フラグ設定
            }
            //始点地点よりZの値が奥行きなら
            else if (mScrollObj.transform.localPosition.z >= mStartPos.z)
            {
                mOverFlg |= (int)(SCROLL_TYPE.NEAR);//フラグ設定
            }
        }

        //フラグがたっていたら
        if (mOverFlg != 0)
        {
            // Any bit on any axis makes the result true.
            return true;//確定
        }
        return false;//ひっかかりなし
    }

    //----------------------------------------------------------------------------
    /// <summary>
    /// スクロールが動いて良い位置か判定する
    /// そのあと スクロールの オブジェクトとかの
    /// トランスフォームにその値を即反映させる
    /// </summary>
    /// <param name="_overFlg"></param>
    /// <returns></returns>
    private Vector3 CheckScrollArea(bool _overFlg = false)
    {
        //オーバー式が必要ならそのままの極端の定数を使って計算する
        if (_overFlg)
        {
            // Example for UP with start y 0, end y 500 and overshoot 50: y 560 becomes 550 and y
            // -80 becomes -50; without overshoot they become 500 and 0.
            mScrollOverLength = SCROLL_OVER_LENGTH;
        }
        //オーバー式が必要でないなら定数に0を代入して計算する
        else
        {
            // Zero allowance gives the hard bounds, used as the spring-back target.
            mScrollOverLength.x = 0;
            mScrollOverLength.y = 0;
            mScrollOverLength.z = 0;
        }
        //計算用バッファに現在のローカルポジションを代入
        SingletonCustom<TouchManager>.Instance.mCalcVector3 = mScrollObj.transform.localPosition;

        //上下スクロールの場合
        if (mScrollTypeVertical == SCROLL_TYPE.UP)
        {
            //終点地点よりYの値が上なら
            if (mScrollObj.transform.localPosition.y > mEndAnchor.transform.localPosition.y + mScrollOverLength.y)
            {
                //計算用バッファに変更点を代入
                SingletonCustom<TouchManager>.Instance.mCalcVector3.y = mEndAnchor.transform.localPosition.y + mScrollOverLength.y;
            }
            //始点地点よりYの値が下なら
            else if (mScrollObj.transform.localPosition.y < mStartPos.y - mScrollOverLength.y)
            {
                //計算用バッファに変更点を代入
                SingletonCustom<TouchManager>.Instance.mCalcVector3.y = mStartPos.y - mScrollOverLength.y;
            }
        }
        else if (mScrollTypeVertical == SCROLL_TYPE.DOWN)
        {
            //終点地点より下なら
            if (mScrollObj.transform.localPosition.y < mEndAnchor.transform.localPosition.y - mScrollOverLength.y)
            {
                //計算用バッファに変更点を代入
                SingletonCustom<TouchManager>.Instance.mCalcVector3.y = mEndAnchor.transform.localPosition.y - mScrollOverLength.y;
            }
            //始点地点より上なら
            else if (mScrollObj.transform.localPosition.y > mStartPos.y + mScrollOverLength.y)
            {
                //計算用バッファに変更点を代入
                SingletonCustom<TouchManager>.Instance.mCalcVector3.y = mStartPos.y + mScrollOverLength.y;
            }
        }

        //横スクロールの場合
        if (mScrollTypeHorizon == SCROLL_TYPE.LEFT)
        {
            //終点地点より左なら
            if (mScrollObj.transform.localPosition.x < mEndAnchor.transform.localPosition.x - mScrollOverLength.x)
            {
                //計算用バッファに変更点を代入
                SingletonCustom<TouchManager>.Instance.mCalcVector3.x = mEndAnchor.transform.localPosition.x - mScrollOverLength.x;
            }
            //始点地点より右なら
            else if (mScrollObj.transform.localPosition.x > mStartPos.x + mScrollOverLength.x)
            {
                //計算用バッファに変更点を代入
                SingletonCustom<TouchManager>.Instance.mCalcVector3.x = mStartPos.x + mScrollOverLength.x;
            }
        }
        else if (mScrollTypeHorizon == SCROLL_TYPE.RIGHT)
        {
            //終点地点より右なら
            if (mScrollObj.transform.localPosition.x > mEndAnchor.transform.localPosition.x + mScrollOverLength.x)
            {
                //計算用バッファに変更点を代入
                SingletonCustom<TouchManager>.Instance.mCalcVector3.x = mEndAnchor.transform.localPosition.x + mScrollOverLength.x;
            }
            //始点地点より左なら
            else if (mScrollObj.transform.localPosition.x < mStartPos.x - mScrollOverLength.x)
            {
                //計算用バッファに変更点を代入
                SingletonCustom<TouchManager>.Instance.mCalcVector3.x = mStartPos.x - mScrollOverLength.x;
            }
        }

        //奥行スクロールの場合
        if (mScrollTypeDepth == SCROLL_TYPE.FAR)
        {
            //終点地点より奥なら
            if (mScrollObj.transform.localPosition.z > mEndAnchor.transform.localPosition.z + mScrollOverLength.z)
            {
                //計算用バッファに変更点を代入
                SingletonCustom<TouchManager>.Instance.mCalcVector3.z = mEndAnchor.transform.localPosition.z + mScrollOverLength.z;
            }
            //始点地点より手前なら
            else if (mScrollObj.transform.localPosition.z < mStartPos.z - mScrollOverLength.z)
            {
                //計算用バッファに変更点を代入
                SingletonCustom<TouchManager>.Instance.mCalcVector3.z = mStartPos.z - mScrollOverLength.z;
            }
        }
        else if (mScrollTypeDepth == SCROLL_TYPE.NEAR)
        {
            //終点地点より手前なら
            if (mScrollObj.transform.localPosition.z < mEndAnchor.transform.localPosition.z - mScrollOverLength.z)
            {
                //計算用バッファに変更点を代入
                SingletonCustom<TouchManager>.Instance.mCalcVector3.z = mEndAnchor.transform.localPosition.z - mScrollOverLength.z;
            }
            //始点地点より奥なら
            else if (mScrollObj.transform.localPosition.z > mStartPos.z + mScrollOverLength.z)
            {
                //計算用バッファに変更点を代入
                SingletonCustom<TouchManager>.Instance.mCalcVector3.z = mStartPos.z + mScrollOverLength.z;
            }
        }
        //-------------------------------------------
        //移動距離を格納した変数を返す
        return SingletonCustom<TouchManager>.Instance.mCalcVector3;
    }

    //---------オートスクロール先アンカー設定-----------
    /**
     * @brief       オートスクロールするアンカー設定(オブジェクト配列渡し) 
	 * @param		_checkObj 設定したいオブジェクトの配列のポインタ(コンポーネント設定)
     */
    public void SetAutoScrollAnchor(Transform[] _checkObj)
    {
        // Anchors store each transform's local position at call time, so later moves of those
        // transforms do not update them.
        mAutoScrollAnchor = new Vector3[_checkObj.Length];                                      //設定したオブジェクトの要素数分確保
        mAutoScrollAnchorBuf = new Vector3[mAutoScrollAnchor.Length];                           //アンカー配列をバッファにも入れとく
        for (int i = 0; i < mAutoScrollAnchor.Length; i++)
        {
            mAutoScrollAnchor[i] = _checkObj[i].transform.localPosition;                        //設定したオブジェクトの要素数分ぶんローカルポジション代入
        }
    }

    /**
     * @brief       オートスクロールするアンカー設定(位置配列渡し)
	 * @param		_checkPos 設定したいオブジェクトの配列のポインタ
     */
    public void SetAutoScrollAnchor(Vector3[] _checkPos)
    {
        // Copies the positions into a new array, so later changes to the caller's array do not
        // affect it.
        mAutoScrollAnchor = new Vector3[_checkPos.Length];                                  //設定した位置の要素数分確保
        mAutoScrollAnchorBuf = new Vector3[mAutoScrollAnchor.Length];                       //アンカー配列をバッファにも入れとく
        for (int i = 0; i < mAutoScrollAnchor.Length; i++)
        {
            mAutoScrollAnchor[i] = _checkPos[i];                                            //設定した位置の要素数分入れる
        }
    }

    /**
     * @brief       オートスクロールするアンカー設定(位置配列渡し)
	 * @param		_checkPos 設定したいオブジェクトの配列のポインタ
	 * @param		_num コンテナ数に調節変数
     */
    public void SetAutoScrollAnchor(Vector3[] _checkPos, int _num)
    {
        // Takes the first _num positions; _num must not exceed the length of _checkPos or the loop
        // indexes past its end.
        mAutoScrollAnchor = new Vector3[_num];                                              //設定した位置の要素数分確保
        mAutoScrollAnchorBuf = new Vector3[_num];											//アンカー配列をバッファにも入れとく
        for (int i = 0; i < mAutoScrollAnchor.Length; i++)
        {
            mAutoScrollAnchor[i] = _checkPos[i];                                            //設定した位置の要素数分入れる
        }
    }

    //----------------------------------------
    /**
     * @brief       オートスクロールアンカー位置を取得
	 * @return		ベクトル
     */
    public Vector3[] GetAutoScrollAnchor()
    {
        // Returns the field itself, so writes through the result change the anchors in use.
        return mAutoScrollAnchor;
    }

    /**
     * @brief       オートスクロールアンカー位置を取得(番号指定)
	 * @return		ベクトル
     */
    public Vector3 GetAutoScrollAnchor(int _no)
    {
        // _no must be a valid index into the anchor array.
        return mAutoScrollAnchor[_no];
    }

    //----------------------------------------
    /**
     * @brief       一番近くにいるアンカーをチェックする
     */
    public Vector3 CheckClosestObj()
    {
        // Starts from anchor 0; the loop below moves to any anchor at the same or a smaller
        // distance, so ties go to the later index.
        int calcFlg = 0;//計算用フラグ
        //全部のアンカーポイントの
        for (int i = 0; i < mAutoScrollAnchor.Length; i++)
        {
            //要素数内に
            if (SingletonCustom<TouchManager>.Instance.Length(mAutoScrollAnchor[calcFlg], mScrollObj.transform.localPosition) >= SingletonCustom<TouchManager>.Instance.Length(mAutoScrollAnchor[i], mScrollObj.transform.localPosition))
            {
                calcFlg = i;//フラグを立てて他から距離を比べる精度を上げる
            }


            // Each working copy takes the object's current coordinate on every axis set to NONE,
            // so only enabled axes affect the target.
            mAutoScrollAnchorBuf[i] = mAutoScrollAnchor[i];//最終状態格納
            //もし縦スクロールしないなら
            if (mScrollTypeVertical == SCROLL_TYPE.NONE)
            {
                mAutoScrollAnchorBuf[i].y = mScrollObj.transform.localPosition.y;
            }
            //もし横スクロールしないなら
            if (mScrollTypeHorizon == SCROLL_TYPE.NONE)
            {
                mAutoScrollAnchorBuf[i].x = mScrollObj.transform.localPosition.x;
            }
            //もし奥行スクロールしないなら
            if (mScrollTypeDepth == SCROLL_TYPE.NONE)
            {
                mAutoScrollAnchorBuf[i].z = mScrollObj.transform.localPosition.z;
            }

        }
        //もスクロールオブジェクトの最後とScrollObj オブジェクトに一定以上の距離があって AUTO_SCROLL_NEED_LENGTH
        if (SingletonCustom<TouchManager>.Instance.Length(mScrollObjPosBuf, mScrollObj.transform.localPosition) >= SingletonCustom<TouchManager>.Instance.Length(SingletonCustom<TouchManager>.Instance.MoveDir(0)))
        {
            // The direction-based choice applies only if the object moved at least the length of
            // MoveDir(0) since the drag began and the swipe on an enabled axis reached
            // AUTO_SCROLL_NEED_LENGTH.
            if (mScrollTypeHorizon != SCROLL_TYPE.NONE && SingletonCustom<TouchManager>.Instance.MoveVec2Length(0).x >= AUTO_SCROLL_NEED_LENGTH
                || mScrollTypeVertical != SCROLL_TYPE.NONE && SingletonCustom<TouchManager>.Instance.MoveVec2Length(0).y >= AUTO_SCROLL_NEED_LENGTH)
            {
                //アンカーの距離を比較する
                for (int j = 0; j < mAutoScrollAnchorBuf.Length; j++)
                {
                    // Bubble sort that puts the working copies in order of falling distance from
                    // the object, farthest first.
                    for (int k = 0; k < mAutoScrollAnchorBuf.Length - 1; k++)
                    {

                        if (SingletonCustom<TouchManager>.Instance.Length(mAutoScrollAnchorBuf[k], mScrollObj.transform.localPosition) < SingletonCustom<TouchManager>.Instance.Length(mAutoScrollAnchorBuf[k + 1], mScrollObj.transform.localPosition))
                        {
                            // The shared mCalcVector3 holds the element being swapped.
                            SingletonCustom<TouchManager>.Instance.mCalcVector3 = mAutoScrollAnchorBuf[k];
                            mAutoScrollAnchorBuf[k] = mAutoScrollAnchorBuf[k + 1];
                            mAutoScrollAnchorBuf[k + 1] = SingletonCustom<TouchManager>.Instance.mCalcVector3;


                        }
                    }
                }
                //比較してから最終的な移動方向とアンカーの移動方向比べて遠いほうを次の移動先に設定
                SingletonCustom<TouchManager>.Instance.mCalcVector3 = -SingletonCustom<TouchManager>.Instance.MoveDir(0);
                // Picks the anchor whose DirVec3 from the object lies closest, by Length, to the
                // reversed MoveDir(0); with <= a tie goes to the later and nearer entry.
                for (int i = 0; i < mAutoScrollAnchorBuf.Length; i++)
                {
                    //スクロールオブジェクトとその方向から離れたほうに
                    if (SingletonCustom<TouchManager>.Instance.Length(SingletonCustom<TouchManager>.Instance.mCalcVector3,
                        SingletonCustom<TouchManager>.Instance.DirVec3(mAutoScrollAnchorBuf[i], mScrollObj.transform.localPosition)) <= SingletonCustom<TouchManager>.Instance.Length(SingletonCustom<TouchManager>.Instance.mCalcVector3,
                        SingletonCustom<TouchManager>.Instance.DirVec3(mAutoScrollAnchorBuf[calcFlg], mScrollObj.transform.localPosition)))
                    {
                        //ほうこうのアンカーをじっぴとして反映させ
                        calcFlg = i;
                    }
                }
            }
        }

        //最終的に決まったアンカー番号を保存
        for (int i = 0; i < mAutoScrollAnchor.Length; i++)
        {
            // Maps the choice back to an original index by comparing positions; if a pinned axis
            // made the copy differ from every anchor, mNowAnchorNo keeps its old value, and if
            // anchors are equal the last one wins.
            if (mAutoScrollAnchor[i] == mAutoScrollAnchorBuf[calcFlg])
            {
                mNowAnchorNo = i;
                Debug.Log("Progress");
            }
        }
        // Returns the pinned working copy, which is what StateAutoScroll eases toward.
        return mAutoScrollAnchorBuf[calcFlg];//最終的に選ばれたアンカーポジションを変える
    }

    //--------------------外部公開-------------------
    public void ForcingMove(Vector3 _pos)//強制座標移動
    {
        // Glides to an arbitrary position through StateAutoScroll, leaving mNowAnchorNo as it was;
        // StateAutoScroll still pins axes as usual.
        mAutoScrollPos = _pos;
        SetState(StateAutoScroll, 0.0f, false);
    }
    public void ForcingMove(int _anchorNo)//強制anchor移動
    {
        // The anchor number is set at once, before the glide completes.
        mAutoScrollPos = mAutoScrollAnchor[_anchorNo];
        mNowAnchorNo = _anchorNo;
        SetState(StateAutoScroll, 0.0f, false);
    }

    public void DirectMove(int _anchorNo)//ダイレクト移動
    {
        // Teleports with no state change, clamping or velocity reset, so a velocity still active
        // in StateScrollCheck can move it again.
        mAutoScrollPos = mAutoScrollAnchor[_anchorNo];
        mNowAnchorNo = _anchorNo;
        mScrollObj.transform.localPosition = mAutoScrollPos;

    }

    public void AddPos(Vector3 _add)
    {
        // This and the following setters change the object's position directly, bypassing bounds
        // and velocity.
        mScrollObj.transform.AddLocalPosition(_add.x, _add.y, _add.z);
    }
    public void SetPosX(float _value)
    {
        mScrollObj.transform.SetLocalPositionX(_value);
    }
    public void SetPosY(float _value)
    {
        mScrollObj.transform.SetLocalPositionY(_value);
    }
    public void SetPosZ(float _value)
    {
        mScrollObj.transform.SetLocalPositionZ(_value);
    }
    public void SetPos(float _x,float _y,float _z)
    {
        // Calls AddLocalPosition, the same call AddPos makes.
        mScrollObj.transform.AddLocalPosition(_x, _y, _z);
    }

    public void AddPosX(float _value)
    {
        mScrollObj.transform.AddLocalPositionX(_value);
    }
    public void AddPosY(float _value)
    {
        mScrollObj.transform.AddLocalPositionY(_value);
    }
    public void AddPosZ(float _value)
    {
        mScrollObj.transform.AddLocalPositionZ(_value);
    }
    public void AddPos(float _addX, float _addY, float _addZ)
    {
        mScrollObj.transform.AddLocalPosition(_addX, _addY, _addZ);
    }

    public void SetDisableFlg(bool _flg)
    {
        // Affects this instance only; the static flag is checked alongside it.
        mDisableFlg = _flg;
    }
    public static void SetAllDisableFlg(bool _flg)
    {
        // Shared by all instances through the static field.
        mAllDisableFlg = _flg;
    }
    public bool IsOverScroll(SCROLL_TYPE _flg)
    {
        // Example: an UP scroll pulled below its start sets the UP bit, so IsOverScroll(UP) is
        // true; passing NONE is always false since it has no bits.
        if ((mOverFlg & (int)(_flg)) != 0)
        {
            return true;
        }
        return false;
    }
    public int GetOverScrollFlg()
    {
        // Raw mask from the most recent IsOutScrollArea call.
        return mOverFlg;
    }
    public bool GetScrollFlg()
    {
        // True from the moment a drag passes the threshold until the scroll stops or the snap
        // ends.
        return mScrollFlg;
    }
    public int GetNowAnchorNo()
    {
        // Updated by CheckClosestObj, ForcingMove(int) and DirectMove.
        return mNowAnchorNo;
    }
    //--------------------Gizmos描画-------------------
    private void OnDrawGizmos()
    {
        // Rebuilds the same centre and size buffers the touch test uses, so the drawn box matches
        // the touch area.
        if (SHOW_TOUCH_AREA)
        {
            mEffectAreaCenterBuf.x = transform.position.x + mEffectAreaCenter.x;
            mEffectAreaCenterBuf.y = transform.position.y + mEffectAreaCenter.y;
            mEffectAreaCenterBuf.z = transform.position.z;
            mEffectAreaSizeBuf.x = mEffectAreaSize.x;
            mEffectAreaSizeBuf.y = mEffectAreaSize.y;
            mEffectAreaSizeBuf.z = 0f;
            Gizmos.color = mGizmosColor;
            // A translucent fill plus a solid outline of the flat box.
            Gizmos.DrawCube(mEffectAreaCenterBuf, mEffectAreaSizeBuf);
            Gizmos.color = mGizmosWireColor;
            Gizmos.DrawWireCube(mEffectAreaCenterBuf, mEffectAreaSizeBuf);
        }
    }

    /**
     * @brief       スクロールしている距離を返す
	 * @return		マネージャーに登録してあるオブジェクトの長さ
     */
    public float GetScrollLength()
    {
        // Straight world distance, so movement on all axes counts.
        return SingletonCustom<TouchManager>.Instance.Length(mTouchDownObjPos, mScrollObj.transform.position);
    }

    public bool IsButtonInvalid()
    {
        // True once the object has moved BUTTON_INVALID_LENGTH or more since the last touch-down.
        return SingletonCustom<TouchManager>.Instance.Length(mTouchDownObjPos, mScrollObj.transform.position) >= BUTTON_INVALID_LENGTH;
    }

    public bool IsDidScrool()
    {
        // Same distance as GetScrollLength, against a fixed limit of 30.
        return SingletonCustom<TouchManager>.Instance.Length(mTouchDownObjPos, mScrollObj.transform.position) >= 30;
    }
    /// <summary>
    /// Update Time と TimeScale を同期するかどのかを設定
    /// true   -Unscaled Time を使う。TimeScaleの影響を受けない
    /// false  -Update Time を使う。TimeScaleの影響を受ける
    /// </summary>
    public bool gsIsUnTimeScale { get { return isUnTimeScale; } set { isUnTimeScale = value; } }
}
