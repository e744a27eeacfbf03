/*
 * Builds the course for the current hole and drives its camera. CreateCourse either instantiates a
 * course prefab by area and hole or rebuilds one from a '/'-separated edit string. It then
 * reshapes the desk mesh around the cup, adds the desk collider and spawns a theme effect.
 * CreateGolfBall spawns one ball per member. PlayStartCameraDirection starts the opening camera
 * move. Update then handles a tap that skips that move, eases the camera after the current turn's
 * ball and clamps it inside the course through CourseSizeLimit. courseObj, the frustum sizes from
 * UpdateFrustumSize and cameraStanbyPos are shared by nearly every method, so CreateCourse has to
 * run before the camera methods.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

/// <summary>
/// マネージャクラス
/// コースに関する処理一式
/// </summary>
public class CourseManager : SingletonCustom<CourseManager>
{
    //----------
    //変数宣言
    //----------
    //コースの生成
    [SerializeField]
    private GolfBallScript ballPrefab = null;                   //ゴルフボールのプレハブオブジェクト
    
    /// <summary>
    /// Desk mesh whose vertices CreateCourse moves in world space and writes back in local space;
    /// the same object later receives the MeshCollider.
    /// </summary>
    [SerializeField]
    private MeshFilter deskMeshFilter = null;                   //机コースのメッシュ
    /// <summary>
    /// Built in CreateCourse from the "Fairway" physics values and given to the desk's
    /// MeshCollider.
    /// </summary>
    private PhysicMaterial deskPhysicMaterial;

    //カメラ関連
    [SerializeField]
    private Camera courseCamera;                                //このコース内でのメインのカメラ
    /// <summary>
    /// Captured from the camera when PlayStartCameraDirection starts, so it stays 0 until then.
    /// </summary>
    private float defFieldOfView;                               //視野角
    /// <summary>
    /// Replaced in PlayStartCameraDirection by the vertical field of view, in degrees, that shows
    /// the whole course width from the camera's height; 1.0 until that call.
    /// </summary>
    private float maxfieldOfView = 1.0f;                        //最大視野角
    
    //コース情報関連
    //カップ周りのメッシュ
    Vector3[] cupVertices = new Vector3[6];                     //カップ部分の6点
    /// <summary>
    /// Offset of each cup vertex from cupCenterPos, used to rebuild the cup ring around the
    /// course's real cup position.
    /// </summary>
    Vector3[] cupVerticesOffset = new Vector3[6];               //カップ部分の中心点からの差分
    /// <summary>
    /// Null until CreateCourse runs, which OnDrawGizmos relies on; after CreateCourse it holds the
    /// desk vertices in the desk's local space.
    /// </summary>
    Vector3[] vertices = null;                                  //机オブジェクトを構成するポリゴンの各点
    /// <summary>
    /// Each row pairs two mesh vertex indices: CreateCourse moves the column 0 vertex to the cup
    /// rim and the column 1 vertex to the same point DESK_HEIGHT lower. The row 0, column 0 vertex
    /// also sets the height of all four desk corners.
    /// </summary>
    int[,] VerticesNo = new int[,]
    { { 14,6,},
      { 15,11, },
      { 16,10, },
      { 17,9, },
      { 18,8, },
      { 19,7, }};

    float BACK_CAMERA_OFFSET = 3;                               //カメラオフセット(後ろ向き)
    float FRONT_CAMERA_OFFSET = 3.2f;                           //カメラオフセット(手前向き)

    /// <summary>
    /// Average of the six cup vertices in world space, with y replaced by the course's cup height.
    /// </summary>
    Vector3 cupCenterPos = Vector3.zero;                        ///<summary>
                                                                ///カップの中心位置
                                                                ///6頂点を足してコンポーネント数(6)で割るだけ
                                                                ///</summary>

    ///<summary>
    ///机の高さ
    ///</summary>
    float DESK_HEIGHT = 6.0f;                                   
    /// <summary>
    /// Used as a Lerp factor scaled by Time.deltaTime, so the camera closes a fixed share of the
    /// remaining gap each frame; at 60 fps and double speed, 1.0 * 2 * 0.0167 ≈ 0.033, about 3.3
    /// percent per frame.
    /// </summary>
    float COMPLIANCE_SPEED = 1.0f;                              //カメラを追従させる速度
    float CAMERA_MOVE_SPEED = 0.5f;                             //カメラの移動速度
    /// <summary>
    /// The intro tween time scales with distance as START_CAMERA_MOVE_TIME * length /
    /// START_CAMERA_MOVE_LENGTH; a 23-unit move takes 3.5 * 23 / 11.5 = 7 seconds.
    /// </summary>
    float START_CAMERA_MOVE_TIME = 3.5f;                        //演出中カメラ移動時間
    float START_CAMERA_MOVE_LENGTH = 11.5f;                     //演出中カメラ移動距離
    /// <summary>
    /// Height above this object at which the theme effect is spawned; effects whose name contains
    /// "snow" go 2 units higher still.
    /// </summary>
    float AREA_EFFECT_POS_Y = 4.16f;
    /// <summary>
    /// Path nodes are appended every time a path intro runs and are cleared only through the
    /// inspector toggle handled at the top of Update.
    /// </summary>
    List<Vector3> gizmosPosList = new List<Vector3>();          //ギズモ表示用座標リスト

    //ボール関連
    GolfBallScript[] ballObj;

    //演出関連
    bool isStartCameraDirection = false;                        //コース開始時カメラ演出
    /// <summary>
    /// Set by the first tap-up during the intro; afterwards Update only re-issues the move to
    /// standby if the camera has no tween left.
    /// </summary>
    bool isSkipCameraDirection = false;                         //カメラ演出スキップ
    /// <summary>
    /// Set when the whole course already fits in view; it stops Update's after-intro branch from
    /// repeatedly sending the camera to standby.
    /// </summary>
    bool isCanNotCameraDirection = false;                       //カメラ演出不可能の場合
    /// <summary>
    /// Assigned in CreateCourse and read by almost every other method, so those methods need
    /// CreateCourse to have run first.
    /// </summary>
    CourseScript courseObj;                                     //コース情報を持つ専用のオブジェクト
    bool isPause = false;                                       //ポーズ中

    /// <summary>
    /// Target x and z for the camera when the ball is idle and at the end of the intro or a skip;
    /// set by CameraStanby, PlayStartCameraDirection and multi-touch in Update.
    /// </summary>
    Vector3 cameraStanbyPos;                                    //カメラの待機場所。ボールが止まっている時にここに移動する
    /// <summary>
    /// Start point of the no-path intro; it is only used to compute the tween duration from its
    /// distance to cameraStanbyPos.
    /// </summary>
    Vector3 cameraMovePosStart;                                 //最初のカメラ座標
    Vector3 cameraMoveAmount;                                   //カメラの移動量
    /// <summary>
    /// Depth and width of the ground area the camera sees at cup height; both stay 0 until
    /// UpdateFrustumSize first runs, and clamping and follow offsets depend on them.
    /// </summary>
    float frustumHeight;
    float frustumWidth;

    /// <summary>
    /// Par read from field 0 of the edit string; GetParNum returns it for edit and my-list courses.
    /// </summary>
    int editParSetting;                                         //エディットで設定したパー

    /// <summary>
    /// CreateCourse spawns only the first entry whose theme matches the selected area.
    /// </summary>
    [SerializeField]
    [Header("エリアエフェクト")]
    AreaEffectData[] areaEffectData;

    /// <summary>
    /// Inspector toggle; Update clears gizmosPosList once and resets the flag.
    /// </summary>
    [SerializeField]
    [Header("ギズモ用座標リストリセット")]
    bool isGizmosPosListReset = false;                          //ギズモ座標リストリセット


    //エリアエフェクト用構造体
    [System.Serializable]
    private struct AreaEffectData
    {
        public GameDataParams.AreaTheme theme;
        public ParticleSystem           areaEffect;
    }

    [Header("デバッグ")]
    public int AREA_NO = -1;
    public int HOLE_NO = -1;

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
        // Handled before the pause check, so the toggle also works while the game is paused.
        if(isGizmosPosListReset)
        {
            gizmosPosList.Clear();
            isGizmosPosListReset = false;
        }
        //----------
        //早期リターン
        //----------
        //ポーズ中の場合
        if(StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME))
        {
            // While paused, this skips intro skip handling, ball following and clamping; any
            // tweens already started keep their own timing.
            return;
        }

        //----------
        //カメラ演出
        //----------
        //開始時の場合
        if(isStartCameraDirection)
        {
            //演出中にタッチされた場合
            if(!isSkipCameraDirection)
            {
                //タッチ押し上げ判定
                if (SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.UP, 0))
                {
                    // The first tap-up during the intro stops the intro tween and sends the camera
                    // to standby x and z over one second. Its completion callback clears
                    // isStartCameraDirection.
                    Debug.Log("まだカメラ演出をスキップしていない場合");

                    //移動を止める
                    iTween.Stop(courseCamera.gameObject);
                    
                    //待機状態までカメラをz方向に移動
                    iTween.MoveTo(courseCamera.gameObject, iTween.Hash(
                        iTween.PARAM_LIST.X, cameraStanbyPos.x,
                        iTween.PARAM_LIST.Z, cameraStanbyPos.z,

                        iTween.PARAM_LIST.TIME, 1.0f,
                        iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutQuart,

                        iTween.PARAM_LIST.CALL_END_METHOD, "OnCompleteStartCameraDirection",
                        iTween.PARAM_LIST.CALL_END_METHOD_TARGET, this.gameObject));

                    //フラグ等
                    isSkipCameraDirection = true;
                }
            }
            else if(courseCamera.GetComponent<iTween>() == null)
            {
                // A skip was already requested but the camera has no iTween component left, so the
                // move is issued again; this lets the intro still finish through its callback.
                Debug.Log("スキップいたにもかかわらず、移動しなかった場合");
                iTween.MoveTo(courseCamera.gameObject, iTween.Hash(
                        iTween.PARAM_LIST.X, cameraStanbyPos.x,
                        iTween.PARAM_LIST.Z, cameraStanbyPos.z,

                        iTween.PARAM_LIST.TIME, 1.0f,
                        iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutQuart,

                        iTween.PARAM_LIST.CALL_END_METHOD, "OnCompleteStartCameraDirection",
                        iTween.PARAM_LIST.CALL_END_METHOD_TARGET, this.gameObject));

            }
        }
        //カメラ演出が終わっているにもかかわらずUiManagerがカメラ操作可能じゃなかった場合。
        else
        {
            // After the intro, if camera control is still not enabled and no tween is running, the
            // camera is sent to standby again. Checking for an existing tween keeps these moves
            // from stacking frame after frame.
            if(!isCanNotCameraDirection && !SingletonCustom<PlayerManager>.Instance.IsEffectiveCameraOperation() &&
                courseCamera.GetComponent<iTween>() == null)
            {
                Debug.Log("カメラ演出が終わっているにもかかわらず、カメラ操作が有効になっていない場合");
                iTween.MoveTo(courseCamera.gameObject, iTween.Hash(
                            iTween.PARAM_LIST.X, cameraStanbyPos.x,
                            iTween.PARAM_LIST.Z, cameraStanbyPos.z,

                            iTween.PARAM_LIST.TIME, 1.0f,
                            iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutQuart,

                            iTween.PARAM_LIST.CALL_END_METHOD, "OnCompleteStartCameraDirection",
                            iTween.PARAM_LIST.CALL_END_METHOD_TARGET, this.gameObject));
            
            }
        }

        //----------
        //早期リターン
        //----------
        //ゲーム開始前の場合
        if (!Scene_Main.gameStartFlg)
        {
            // Following and clamping happen only between game start and game end.
            return;
        }
        //コース結果画面表示開始時の場合、ボールに追従しない
        if (Scene_Main.gameEndFlg)
        {
            return;
        }

        //----------
        //カメラ追従
        //----------

        //カメラの範囲がコースより小さい場合
        if(Mathf.Max(frustumWidth,frustumHeight) < Mathf.Max(courseObj.GetCourseSize().x,courseObj.GetCourseSize().z))
        {
            //ボールが待機状態の場合、カメラの待機場所に少しずつ移動する
            if (SingletonCustom<PlayerManager>.Instance.GetBall(SingletonCustom<PlayerManager>.Instance.GetNowTurnNo()) != null)
            {
                // Following runs only when the view is smaller than the course's larger side. An
                // idle ball eases the camera toward standby at twice the follow speed.
                if (SingletonCustom<PlayerManager>.Instance.GetBall(SingletonCustom<PlayerManager>.Instance.GetNowTurnNo()).IsStandby())
                {
                    courseCamera.transform.SetPosition(
                        Mathf.Lerp(courseCamera.transform.position.x, cameraStanbyPos.x, COMPLIANCE_SPEED * 2.0f * Time.deltaTime),
                        courseCamera.transform.position.y,
                        Mathf.Lerp(courseCamera.transform.position.z, cameraStanbyPos.z, COMPLIANCE_SPEED * 2.0f * Time.deltaTime));
                }
                //ボールが動いている場合
                else if (SingletonCustom<PlayerManager>.Instance.GetBall(SingletonCustom<PlayerManager>.Instance.GetNowTurnNo()).IsStopCheck())
                {
                    //コースの範囲外にならないように、初期化
                    CalcManager.mCalcVector3 = courseCamera.transform.position;

                    //ボールの移動方向に応じてカメラを移動させる
                    if (CheckBallComplianceRangeIn(
                        SingletonCustom<PlayerManager>.Instance.GetBall(SingletonCustom<PlayerManager>.Instance.GetNowTurnNo()).GetRigidbody().velocity,
                        ref CalcManager.mCalcVector3))
                    {
                        // For a moving ball, CheckBallComplianceRangeIn writes a clamped target
                        // ahead of the ball into the shared CalcManager.mCalcVector3, and the
                        // camera eases toward it at single speed; y is never changed.
                        courseCamera.transform.SetPosition(
                            Mathf.Lerp(courseCamera.transform.position.x, CalcManager.mCalcVector3.x, COMPLIANCE_SPEED * Time.deltaTime),
                            courseCamera.transform.position.y,
                            Mathf.Lerp(courseCamera.transform.position.z, CalcManager.mCalcVector3.z, COMPLIANCE_SPEED * Time.deltaTime));
                    }
                }
            }
        }


        //カメラ操作が有効かつCPUがプレイしていない場合
        if (!isStartCameraDirection && SingletonCustom<PlayerManager>.Instance.IsEffectiveCameraOperation() &&
            !SingletonCustom<PlayerManager>.Instance.IsCPU(SingletonCustom<PlayerManager>.Instance.GetNowTurnNo()))
        {
            //2本以上指でタッチしていた場合
            if (SingletonCustom<TouchManager>.Instance.IsMultiTouch())
            {
                // The current position becomes the new standby point and the frustum is
                // recomputed, so later clamping uses the camera's current height and field of
                // view.
                Debug.Log("マルチタッチ");
                //基準となる座標を現在のカメラの位置に変更
                cameraStanbyPos = courseCamera.transform.position;
                UpdateFrustumSize();
            }
        }
        // Clamping runs every frame that reaches this point, so any move above, including a tween
        // in progress, is pulled back inside the course.
        courseCamera.transform.position = CourseSizeLimit(courseCamera.transform.position);
    }

    /// <summary>
    /// Handles each axis on its own. When the course is shorter than the view on that axis, the
    /// camera is centred on it; otherwise it is clamped by CheckCameraInCourse. Example: FRONT at
    /// -5, course depth 8 and frustumHeight 10 give 8 &lt; 10, so z = -5 + 4 = -1. The y value is
    /// left as passed.
    /// </summary>
    private Vector3 CourseSizeLimit(Vector3 _pos)
    {
        //コースの縦幅がカメラの範囲より小さい場合
        if(courseObj.GetCourseSize().z < frustumHeight)
        {
            //Ｚ座標をコースの中央に移動
            _pos.z = courseObj.GetFarthestPos(CourseScript.FourCornersType.FRONT) + (courseObj.GetCourseSize().z * 0.5f);
        }
        //そうでない場合は座標修正
        else
        {
            // Depth-wise clamp to the BACK and FRONT edges.
            _pos = CheckCameraInCourse(true, _pos);
        }

        //コースの横幅がカメラの範囲より小さい場合
        if (courseObj.GetCourseSize().x < frustumWidth)
        {
            //Ｘ座標をコースの中央に移動
            _pos.x = courseObj.GetFarthestPos(CourseScript.FourCornersType.LEFT) + (courseObj.GetCourseSize().x * 0.5f);
        }
        //そうでない場合は座標修正
        else
        {
            _pos = CheckCameraInCourse(false, _pos);
        }

        return _pos;

    }

    /// <summary>
    /// スコアアニメーション終了時にいったんカメラ待機状態にする
    /// </summary>
    public void CameraStanby()
    {
        //カメラサイズを更新しておく
        UpdateFrustumSize();


        //カメラを限界近くまで移動させる
        CalcManager.mCalcVector3 = courseObj.GetHoleCupPos() -
            SingletonCustom<PlayerManager>.Instance.GetBall(SingletonCustom<PlayerManager>.Instance.GetNowTurnNo()).transform.position;
        // Standby is the ball's position pushed toward the cup by 0.45 of the view width. With a
        // width of 10 and the cup due east, that is 4.5 units east of the ball. A ball sitting on
        // the cup gives a zero direction, so standby is the ball itself.
        cameraStanbyPos = SingletonCustom<PlayerManager>.Instance.GetBall(SingletonCustom<PlayerManager>.Instance.GetNowTurnNo()).transform.position +
            (CalcManager.mCalcVector3.normalized * frustumWidth * 0.45f);

        Debug.Log("カメラ待機状態");

    }

    /// <summary>
    /// エディットで作成したコースデータから生成する
    /// </summary>
    private CourseScript CreateFromEditData(bool _is_mylist = false)
    {

        // Loads the empty edit-course shell and the parts catalog, then looks up the named child
        // anchors that parts are parented under.
        GameObject win = GameObject.Instantiate(Resources.Load("EditCourse")) as GameObject;
        CourseScript script = win.GetComponent<CourseScript>();
        EditPartsData editParts = GameObject.Instantiate(Resources.Load("EditPartsData") as GameObject).GetComponent<EditPartsData>();
        Transform courseCornerAnchor = win.transform.FindChild("CourseFourCorners");
        Transform deskCornerAnchor   = win.transform.FindChild("CupDeskFourCorners");
        Transform ballStartAnchor    = win.transform.FindChild("BallStartAnchor");
        Transform courseAnchor       = win.transform.FindChild("CourseAnchor");

        Transform holeAnchor         = courseAnchor.FindChild("HoleAnchor");
        Transform objectAnchor       = courseAnchor.FindChild("ObjectAnchor");
        Transform fairwayAnchor      = courseAnchor.FindChild("FairwayAnchor");
        Transform bunkerAnchor       = courseAnchor.FindChild("BunkerAnchor");
        Transform pondAnchor         = courseAnchor.FindChild("PondAnchor");
        string    editData           = string.Empty;


        // The edit string comes from one of three places: the downloaded my-list entry at the
        // saved index, the saved course data when replaying in edit-play or challenge mode, or the
        // current edit slot.
        if (GameSaveData.CheckPlayCourseKind(GameSaveData.CourseKind.MyList))
        {
            SingletonCustom<NiftyNetwork>.Instance.PlayFavoriteIndex(GameSaveData.GetMyListIdx());

            //GameOverに保存するデータ
            NiftyNetwork.StageData saveData = SingletonCustom<NiftyNetwork>.Instance.findStageDataList[GameSaveData.GetMyListIdx()];
            editData = saveData.stageData;
            NiftyNetwork.StageData stageIdData = SingletonCustom<NiftyNetwork>.Instance.findStageDataList[GameSaveData.GetMyListIdx()];

            // The my-list entry's id and name are stored so later screens can refer to the course
            // being played.
            GameSaveData.SetSelectEditPlayCourseId(stageIdData.stageId);
            GameSaveData.SetSelectCourseName(SingletonCustom<NiftyNetwork>.Instance.findStageDataList[GameSaveData.GetMyListIdx()].stageName);

        }
        else if (GameSaveData.GetSelectGameMode() == GameSaveData.GameMode.EDIT_PLAY ||
           GameSaveData.GetSelectGameMode() == GameSaveData.GameMode.CHALLENGE_PLAY)
        {
            //ゲームオーバーで遊びなおす時の場合
            editData = GameSaveData.GetSelectEditPlayCourseData();
        }
        else
        {
            //エディット後遊ぶ場合
            editData = GameSaveData.GetCourseEditData(GameSaveData.GetCurrentEditIdx());
        }

        // Layout: field 0 is par, fields 1 to 30 are parts and the optional field 31 is the floor
        // id. Each part holds comma-separated kind, subKind, position x y z, euler x y z and a
        // scale step.
        string[] splitEditData = editData.Split('/');
        Vector3 courseMaxPos = Vector3.zero;
        Vector3 courseMinPos = Vector3.zero;
        // int.Parse throws a FormatException on an empty or non-numeric par field, which also
        // covers an empty edit string.
        editParSetting = int.Parse(splitEditData[0]);

        // At most 30 parts are read; records with fewer than nine values are skipped rather than
        // failing.
        for (int set = 1; set < 31 && set < splitEditData.Length; set++)
        {
            string[] splitParts = splitEditData[set].Split(',');
            if(splitParts.Length < 9)
            {
                continue;
            }
            int kind              = int.Parse(splitParts[0]);
            // Kinds outside the ScalingHeight table are skipped, which keeps the
            // ScalingHeight[kind] lookup below in range.
            if(kind < 0 || kind >= CourseEditData.ScalingHeight.Length)
            {
                continue;
            }

            int subKind           = int.Parse(splitParts[1]);
            GameObject instantObj = GameObject.Instantiate(editParts.GetEditPartsPrefab(kind, subKind));

            // Parsing with the invariant culture reads "1.5" the same way whatever the device
            // locale is.
            instantObj.transform.SetLocalPosition(
                float.Parse(splitParts[2], CultureInfo.InvariantCulture),
                float.Parse(splitParts[3], CultureInfo.InvariantCulture),
                float.Parse(splitParts[4], CultureInfo.InvariantCulture));
            instantObj.transform.SetLocalEulerAngles(
                float.Parse(splitParts[5], CultureInfo.InvariantCulture),
                float.Parse(splitParts[6], CultureInfo.InvariantCulture),
                float.Parse(splitParts[7], CultureInfo.InvariantCulture));

            // Each scale step adds one SCALING_UNIT to a base of 1. Step 0 keeps the size, and a
            // negative step shrinks the part.
            float scale = 1.0f + (Scene_EditCourse.SCALING_UNIT * int.Parse(splitParts[8]));

            // Height is scaled only for kinds flagged in ScalingHeight; every other kind keeps a y
            // scale of 1.
            instantObj.transform.SetLocalScale(
                scale,
                CourseEditData.ScalingHeight[kind] ? scale : 1.0f,
                scale
            );

            EditPartsDrawer setting = instantObj.GetComponent<EditPartsDrawer>();

            if(setting != null)
            {
                // Removes the editor-only setup and builds the check points that the bounds below
                // are taken from.
                setting.RemoveEditSetting();
                setting.CreateCheckPoint();
            }

            BoxCollider boxCol = instantObj.GetComponent<BoxCollider>();
            boxCol = instantObj.GetComponentInChildren<BoxCollider>();

            #region 最大点、最小点をポイント

            // courseMinPos and courseMaxPos both start at zero, so the bounds always include the
            // origin. Check points with x from 2 to 6 give min x 0 and max x 6.
            if(setting.ListCheckPoint.Count > 0)
            {
                for (int listPoint = 0; listPoint < setting.ListCheckPoint.Count; listPoint++)
                {
                    if (courseMaxPos.x < setting.ListCheckPoint[listPoint].x)
                    {
                        courseMaxPos.x = setting.ListCheckPoint[listPoint].x;
                    }
                    if (courseMinPos.x > setting.ListCheckPoint[listPoint].x)
                    {
                        courseMinPos.x = setting.ListCheckPoint[listPoint].x;
                    }
                    if (courseMaxPos.z < setting.ListCheckPoint[listPoint].z)
                    {
                        courseMaxPos.z = setting.ListCheckPoint[listPoint].z;
                    }
                    if (courseMinPos.z > setting.ListCheckPoint[listPoint].z)
                    {
                        courseMinPos.z = setting.ListCheckPoint[listPoint].z;
                    }
                }

            }
            #endregion

            // Each instance is positioned while it has no parent, so its local values are world
            // values. Unity keeps world position when the parent is set, so reparenting moves
            // nothing.
            switch(kind)
            {
                //コース作成
                case (int)CourseEditData.Kind.DESK:
                    {
                        // Despite the names, right ends as the smallest x and left as the largest.
                        // front ends as the smallest z and back as the largest.
                        instantObj.transform.parent = win.transform;
                        float right = 0.0f;
                        float left = 0.0f;
                        float front = 0.0f;
                        float back = 0.0f;
                        right = setting.ArrayDeskPoint[0].position.x;
                        left = setting.ArrayDeskPoint[0].position.x;
                        front = setting.ArrayDeskPoint[0].position.z;
                        back = setting.ArrayDeskPoint[0].position.z;

                        //四隅からの座標を取得
                        for (int corner = 0; corner < setting.ArrayDeskPoint.Length; corner++)
                        {
                            if (right > setting.ArrayDeskPoint[corner].position.x)
                            {
                                right = setting.ArrayDeskPoint[corner].position.x;
                            }
                            if (left < setting.ArrayDeskPoint[corner].position.x)
                            {
                                left = setting.ArrayDeskPoint[corner].position.x;
                            }
                            if (front > setting.ArrayDeskPoint[corner].position.z)
                            {
                                front = setting.ArrayDeskPoint[corner].position.z;
                            }
                            if (back < setting.ArrayDeskPoint[corner].position.z)
                            {
                                back = setting.ArrayDeskPoint[corner].position.z;
                            }
                        }

                        //穴の座標空四隅の座標の間に収まっていない場合
                        if (back < holeAnchor.transform.position.z ||
                            front > holeAnchor.transform.position.z ||
                            left < holeAnchor.transform.position.x ||
                            right > holeAnchor.transform.position.x)
                        {
                            // When the hole lies outside this desk's box, the desk keeps its box
                            // collider enabled and is tagged "Rough".
                            boxCol.enabled = true;
                            instantObj.tag = "Rough";
                        }
                        //収まっている場合
                        else
                        {
                            //各四隅の座標を前後、左右の順に並べる
                            List<Vector3> boxListX = new List<Vector3>();
                            List<Vector3> boxListZ = new List<Vector3>();

                            for(int point = 0; point < setting.ArrayDeskPoint.Length; point++)
                            {
                                boxListX.Add(setting.ArrayDeskPoint[point].position);
                                boxListZ.Add(setting.ArrayDeskPoint[point].position);
                            }

                            // Two copies of the corner positions are sorted, one by z and one by
                            // x, so corners can be classed as left or right and front or back.
                            boxListZ.Sort((Vector3 _vec1, Vector3 _vec2) =>
                            {
                                //前後関係の確認
                                if (_vec1.z < _vec2.z)
                                {
                                    return -1;
                                }
                                else if (_vec2.z < _vec1.z)
                                {
                                    return 1;
                                }

                                return 0;
                            });

                            //小さい順
                            boxListX.Sort((Vector3 _vec1, Vector3 _vec2) =>
                            {
                                //左右関係の確認
                                if (_vec1.x < _vec2.x)
                                {
                                    return -1;
                                }
                                else if (_vec2.x < _vec1.x)
                                {
                                    return 1;
                                }

                                return 0;
                            });


                            // Points whose x is at most the second-smallest x count as left, and
                            // the rest as right. Walking in z order, the first of each side is
                            // FRONT and the second BACK. Corners (0,0), (4,0), (0,6) and (4,6) map
                            // to LEFT_FRONT, RIGHT_FRONT, LEFT_BACK and RIGHT_BACK. A third point
                            // on one side matches no case and is ignored.
                            int frontPos    = 0;
                            int backPos     = 0;

                            //机Zの比較が小さい順に手前から設定
                            for (int listVal = 0; listVal < boxListZ.Count; listVal++)
                            {

                                //机リストXの比較が小さい上から2つが左
                                if (boxListZ[listVal].x <= boxListX[1].x)
                                {

                                    switch (frontPos)
                                    {
                                        case 0: { script.SetDeskCornersPos(CourseScript.DeskFourCornersType.LEFT_FRONT, boxListZ[listVal]); break; }
                                        case 1: { script.SetDeskCornersPos(CourseScript.DeskFourCornersType.LEFT_BACK, boxListZ[listVal]); break; }
                                    }

                                    frontPos++;
                                }
                                //右
                                else
                                {
                                    switch (backPos)
                                    {
                                        case 0: { script.SetDeskCornersPos(CourseScript.DeskFourCornersType.RIGHT_FRONT, boxListZ[listVal]); break; }
                                        case 1: { script.SetDeskCornersPos(CourseScript.DeskFourCornersType.RIGHT_BACK, boxListZ[listVal]); break; }
                                    }
                                    backPos++;
                                }
                            }

                            // The desk that holds the hole has its box collider off, and its
                            // corners are what CreateCourse later uses to reshape the desk mesh.
                            boxCol.enabled = false;

                        }

                    }
                    break;
                //ティーペグ
                case (int)CourseEditData.Kind.TEA_GROUND:
                    {
                        // The ball start anchor takes the tee's x and z at a fixed height of 0.5,
                        // and the tee is parented under it.
                        ballStartAnchor.SetLocalPosition(instantObj.transform.localPosition.x, 0.5f, instantObj.transform.localPosition.z);
                        instantObj.transform.parent = ballStartAnchor;
                    }
                    break;
                //カップ
                case (int)CourseEditData.Kind.FLAG:
                    {
                        // The flag's animation is switched on, the hole anchor moves to the flag's
                        // x and z at y -0.2, and the flag is parented under it.
                        instantObj.GetComponentInChildren<FlagAnimation>().enabled = true;
                        holeAnchor.SetLocalPosition(instantObj.transform.localPosition.x,-0.2f,instantObj.transform.localPosition.z);
                        instantObj.transform.parent = holeAnchor;
                    }
                    break;
                //入らないグリーン
                case (int)CourseEditData.Kind.GREEN:
                    {
                        // Greens are grouped under the hole anchor beside the flag.
                        instantObj.transform.parent = holeAnchor;
                    }
                    break;
                //フェアウェイ
                case (int)CourseEditData.Kind.FAIRWAY:
                    {
                        instantObj.transform.parent = fairwayAnchor;
                    }
                    break;
                //バンカー
                case (int)CourseEditData.Kind.BUNKER:
                    {
                        instantObj.transform.parent = bunkerAnchor;
                    }
                    break;
                //池
                case (int)CourseEditData.Kind.POND:
                    {
                        instantObj.transform.parent = pondAnchor;
                    }
                    break;
                //三角定規（どれかあまり）
                case (int)CourseEditData.Kind.TRIANGLE_RULER0:
                case (int)CourseEditData.Kind.TRIANGLE_RULER1:
                // The triangle rulers and any other in-range kind go under the object anchor.
                default:
                    {
                        instantObj.transform.parent = objectAnchor;
                    }
                    break;
            }

        }

        // The course corners come from the check-point bounds gathered across all parts.
        script.SetCourseCorners(courseMinPos, courseMaxPos);

        GameObject anchor = GameObject.Find("SceneManagerAnchor");
        int floorID = 0;

        // Floor id defaults to 0 when field 31 is missing; a present but non-numeric value makes
        // int.Parse throw.
        if(splitEditData.Length > 31)
        {
            floorID = int.Parse(splitEditData[31]);
        }

        Material stageFloor = Resources.Load("mat_EditFloor" + floorID) as Material;

        // Every MeshRenderer under SceneManagerAnchor whose name contains "Floor" gets the chosen
        // floor material.
        MeshRenderer[] pole = anchor.GetComponentsInChildren<MeshRenderer>();

        for(int ren = 0;ren < pole.Length;ren++)
        {
            if(pole[ren].name.Contains("Floor"))
            {
                pole[ren].material = stageFloor;
            }
        }

        // Only the catalog object is destroyed; the parts instantiated from it are separate
        // objects and stay in the scene.
        GameObject.Destroy(editParts.gameObject);

        return script;
    }


    /// <summary>
    /// コース作成
    /// </summary>
    public void CreateCourse()
    {
        //エディットコースをプレイする場合
        if(GameSaveData.CheckPlayCourseKind(GameSaveData.CourseKind.Edit))
        {
            // Edit and my-list courses are both built by CreateFromEditData; theme courses come
            // from a prefab chosen by area and hole.
            courseObj = CreateFromEditData();
        }
        //マイリストコースの場合
        else if(GameSaveData.CheckPlayCourseKind(GameSaveData.CourseKind.MyList))
        {
            courseObj = CreateFromEditData(true);
        }
        else
        {
            // The chosen theme prefab is instantiated as a CourseScript, and the lines below
            // parent it under this object at zero local position.
            courseObj = Instantiate(SingletonCustom<CourseData>.Instance.GetCoursePrefab(
                GameSaveData.GetSelectAreaNo(), GameSaveData.GetPlayHoleNo()));
        }
        courseObj.transform.parent = transform;
        courseObj.transform.localPosition = Vector3.zero;

       //プレハブ内で数値を入れた際のミスを無くすため、ローカル→ワールド座標にする
       vertices = deskMeshFilter.mesh.vertices;
        
        // Vertices are moved to world space so that cup positions and desk corners, which are in
        // world space, can be written straight into them.
        for(int verticeOriginal = 0; verticeOriginal < vertices.Length;verticeOriginal++)
        {
            vertices[verticeOriginal] = transform.TransformPoint(vertices[verticeOriginal]);
        }


        //カップ座標の取得
        for(int vertices = 0; vertices < cupVertices.Length ;vertices++)
        {
            // Takes the six rim vertices listed in column 0 of VerticesNo.
            cupVertices[vertices] = this.vertices[VerticesNo[vertices,0]];
        }

        //カップの中心位置を計算
        cupCenterPos = Vector3.zero;

        for(int cup = 0; cup < cupVertices.Length ;cup++)
        {
            cupCenterPos += cupVertices[cup];
        }
        // Dividing by the count of six gives the centroid of the rim; its y is then replaced by
        // the course's cup height.
        cupCenterPos /= cupVertices.Length;
        cupCenterPos.y = courseObj.GetHoleCupPos().y;

        //カップの中心点から各座標のオフセットを記録しておく
        for (int cup = 0; cup < cupVertices.Length; cup++)
        {
            // Each rim vertex keeps its offset from the centre but is moved to the real cup, and
            // its paired vertex sits DESK_HEIGHT below. An offset of (0.3, 0, 0) with the cup at
            // (10, 1, 5) gives a top at (10.3, 1, 5) and a bottom at (10.3, -5, 5).
            cupVerticesOffset[cup]  = cupVertices[cup] - cupCenterPos;
            vertices[VerticesNo[cup, 0]] = courseObj.GetHoleCupPos() + cupVerticesOffset[cup];
            vertices[VerticesNo[cup, 1]] = courseObj.GetHoleCupPos() + cupVerticesOffset[cup] + (Vector3.down * DESK_HEIGHT);
        }

        for(int vertices = 0; vertices < 4; vertices++)
        {
            // Casts 0 to 3 to DeskFourCornersType and gives each desk corner the height of the rim
            // vertex VerticesNo[0,0], keeping its own x and z.
            courseObj.SetDeskCornersPos((CourseScript.DeskFourCornersType)vertices, new Vector3(courseObj.GetDeskCornersPos((CourseScript.DeskFourCornersType)vertices).x, this.vertices[VerticesNo[0 , 0]].y, courseObj.GetDeskCornersPos((CourseScript.DeskFourCornersType)vertices).z));
        }

        //机コース外周描画
        this.vertices[2] = courseObj.GetDeskCornersPos(CourseScript.DeskFourCornersType.LEFT_BACK);
        // Each top corner in vertices 2, 3, 5 and 13 is paired with a vertex DESK_HEIGHT below it
        // in 1, 0, 4 and 12.
        this.vertices[1] = courseObj.GetDeskCornersPos(CourseScript.DeskFourCornersType.LEFT_BACK) + (Vector3.down * DESK_HEIGHT);
        this.vertices[3] = courseObj.GetDeskCornersPos(CourseScript.DeskFourCornersType.RIGHT_BACK);
        this.vertices[0] = courseObj.GetDeskCornersPos(CourseScript.DeskFourCornersType.RIGHT_BACK) + (Vector3.down * DESK_HEIGHT);

        this.vertices[5] = courseObj.GetDeskCornersPos(CourseScript.DeskFourCornersType.RIGHT_FRONT);
        this.vertices[4] = courseObj.GetDeskCornersPos(CourseScript.DeskFourCornersType.RIGHT_FRONT) + (Vector3.down * DESK_HEIGHT);
        this.vertices[13] = courseObj.GetDeskCornersPos(CourseScript.DeskFourCornersType.LEFT_FRONT);
        this.vertices[12] = courseObj.GetDeskCornersPos(CourseScript.DeskFourCornersType.LEFT_FRONT) + (Vector3.down * DESK_HEIGHT);

        //机頂点
        //ワールド座標をローカル座標に戻す
        for (int vertices = 0; vertices < this.vertices.Length; vertices++)
        {
            // Converts back to local space, because mesh vertices are stored relative to the
            // transform.
            this.vertices[vertices] = this.transform.InverseTransformPoint(this.vertices[vertices]);
        }
       
        // Accessing MeshFilter.mesh gives this object its own mesh instance. RecalculateBounds
        // makes culling use the moved vertices.
        deskMeshFilter.mesh.vertices = this.vertices;
        deskMeshFilter.mesh.RecalculateBounds();   //再描画

        //机マテリアル
        deskPhysicMaterial = new PhysicMaterial();

        // Friction values are copied from the "Fairway" entry, and the material is named "Rough".
        deskPhysicMaterial.dynamicFriction  = GameDataParams.GetCoursePhysic("Fairway").dynamicFriction; 
        deskPhysicMaterial.staticFriction   = GameDataParams.GetCoursePhysic("Fairway").staticFriction;   
        deskPhysicMaterial.bounciness       = GameDataParams.GetCoursePhysic("Fairway").bounceCombine;  
        deskPhysicMaterial.name             = "Rough";

        // The MeshCollider is added only after the vertices are written, so its shape comes from
        // the reshaped mesh.
        deskMeshFilter.gameObject.AddComponent<MeshCollider>();
        deskMeshFilter.gameObject.GetComponent<MeshCollider>().material = deskPhysicMaterial;

        // Theme effects apply only to theme courses; the break stops at the first matching theme.
        if (GameSaveData.CheckPlayCourseKind(GameSaveData.CourseKind.Theme))
        {
            //テーマごとのエフェクトを作成
            for (int areaEffect = 0;
                     areaEffect < areaEffectData.Length;
                     areaEffect++)
            {
                if(GameSaveData.CheckSelectAreaNo(areaEffectData[areaEffect].theme))
                {
                    CalcManager.mCalcVector3 = transform.position;
                    CalcManager.mCalcVector3.y += AREA_EFFECT_POS_Y;

                    // A name containing "snow" lifts the effect 2 units above AREA_EFFECT_POS_Y.
                    if(areaEffectData[areaEffect].areaEffect.name.IndexOf("snow") >= 0)
                    {
                        CalcManager.mCalcVector3.y += 2.0f;
                    }

                    GameObject.Instantiate(areaEffectData[areaEffect].areaEffect,
                        CalcManager.mCalcVector3, Quaternion.identity).transform.parent = transform;
                    break;
                }
            }
        }

    }


    /// <summary>
    /// コース開始時のカメラ演出を開始する
    /// </summary>
    public void PlayStartCameraDirection()
    {
        // Reads the course through courseObj, so CreateCourse must have run first; the frustum is
        // refreshed from the camera's current height and field of view.
        defFieldOfView = courseCamera.fieldOfView;
        UpdateFrustumSize();
        // Computes 2 * atan(halfWidth / height) in degrees, where 360/π is 2 * 180/π. halfWidth is
        // the course width divided by the aspect, halved. Size x 16, aspect 2 and height 10 give
        // atan(4/10) ≈ 21.8°, so the result is about 43.6°.
        maxfieldOfView = (360.0f / Mathf.PI) * Mathf.Atan((SingletonCustom<CourseManager>.Instance.GetCourseObj().GetCourseSize().x / courseCamera.aspect * 0.5f) /
            (courseCamera.transform.position.y - SingletonCustom<CourseManager>.Instance.GetCourseObj().GetHoleCupPos().y));

        //パス設定がされていた場合
        if (courseObj.GetCameraMovePath() != null)
        {
            // The first path node is clamped into the course, and the last node becomes the
            // clamped move end point. The path is then raised to the camera's height so the move
            // stays level.
            courseObj.GetCameraMovePath().SetNode(0, CourseSizeLimit(courseObj.GetCameraMovePath().GetNode(0)));
            courseObj.GetCameraMovePath().SetNode(courseObj.GetCameraMovePath().GetNodeCount() - 1, CourseSizeLimit(courseObj.GetMoveEndPos()));
            courseObj.GetCameraMovePath().transform.SetPositionY(courseCamera.transform.position.y);

            //パスの始点に移動
            courseCamera.transform.position = courseObj.GetCameraMovePath().GetNode(0);

            //パスの終点まで移動
            cameraStanbyPos = courseObj.GetMoveEndPos();
            // The path move waits 1.5 seconds, runs for a time proportional to the path length,
            // and ends in OnCompleteStartCameraDirection.
            iTween.MoveTo(courseCamera.gameObject, iTween.Hash(
                          iTween.PARAM_LIST.TIME, (START_CAMERA_MOVE_TIME * courseObj.GetCameraMovePath().PathFullLength() / START_CAMERA_MOVE_LENGTH),
                          iTween.PARAM_LIST.PATH, iTweenPath.GetPath(courseObj.GetCameraMovePath().pathName,courseObj.GetCameraMovePath().transform.position),
                          iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear,
                          iTween.PARAM_LIST.DELAY, 1.5f,
                          iTween.PARAM_LIST.CALL_END_METHOD, "OnCompleteStartCameraDirection",
                        iTween.PARAM_LIST.CALL_END_METHOD_TARGET, this.gameObject));

            //ギズモ用座標更新
            for (int nodeCnt = 0; nodeCnt < courseObj.GetCameraMovePath().GetNodeCount(); nodeCnt++)
            {
                // Nodes are recorded after clamping so the gizmos show the path actually flown.
                gizmosPosList.Add(courseObj.GetCameraMovePath().GetNode(nodeCnt));
            }

            isStartCameraDirection = true;
        }
        //パス設定がされておらず、カメラ範囲がコースより小さい場合
        else if(Mathf.Max(frustumWidth,frustumHeight) < Mathf.Max(courseObj.GetCourseSize().x, courseObj.GetCourseSize().z))
        {
            //カレントズームの開始座標時はホールの座標と同じ
            cameraMovePosStart = courseObj.GetHoleCupPos();
            // With no path and a course larger than the view, the camera starts over the cup,
            // clamped, at its own height, and moves to the clamped ball start.
            cameraMovePosStart.y = courseCamera.transform.position.y;
            //コースの範囲外にならないように、初期化
            cameraMovePosStart = CourseSizeLimit(cameraMovePosStart);
            //ホールの座標にカメラを移動
            courseCamera.transform.SetPositionX(cameraMovePosStart.x);
            // Both points are clamped before the tween, so the distance used for the duration is
            // the distance actually travelled.
            courseCamera.transform.SetPositionZ(cameraMovePosStart.z);

            //カメラの停止座標をスタート座標のみにする
            cameraStanbyPos = courseObj.GetBallStartPos();
            cameraStanbyPos.y = courseCamera.transform.position.y;

            //コースの範囲外にならないように、初期化
            cameraStanbyPos = CourseSizeLimit(cameraStanbyPos);

            //ボールに近づける
            iTween.MoveTo(courseCamera.gameObject, iTween.Hash(
                    iTween.PARAM_LIST.X, cameraStanbyPos.x,
                    iTween.PARAM_LIST.Z, cameraStanbyPos.z,

                    iTween.PARAM_LIST.TIME, (START_CAMERA_MOVE_TIME * CalcManager.Length(this.cameraMovePosStart, this.cameraStanbyPos) / START_CAMERA_MOVE_LENGTH),
                    iTween.PARAM_LIST.DELAY, 1.5f,
                  
                    iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear,
                    iTween.PARAM_LIST.CALL_END_METHOD, "OnCompleteStartCameraDirection",
                    iTween.PARAM_LIST.CALL_END_METHOD_TARGET, this.gameObject));

            isStartCameraDirection = true;

            Debug.Log("横長ステージでコースの横幅がカメラサイズより長い場合");
        }
        //最小カメラサイズよりコースが小さい場合
        else
        {
            // The whole course fits in view, so the intro is skipped: the completion handler runs
            // at once and the camera is clamped to the course centre on each axis that fits.
            Debug.Log("カメラ範囲よりコースが小さい");
            this.isCanNotCameraDirection = true;
            OnCompleteStartCameraDirection();
            courseCamera.transform.position = CourseSizeLimit(courseCamera.transform.position);
        }


    }

    /// <summary>
    /// iTween calls this by its name string, so renaming it breaks the end of every intro and skip
    /// move. It also refreshes the frustum for the final camera pose.
    /// </summary>
    void OnCompleteStartCameraDirection()
    {
        isStartCameraDirection = false;
        UpdateFrustumSize();

        Debug.Log("OnCompleteStartCameraDirection");
    }

    /// <summary>
    /// ボール作成
    /// </summary>
    public void CreateGolfBall()
    {
        // One ball per member is created at the course's ball start; each name gets its index
        // appended, and only the current turn's ball stays active.
        ballObj = new GolfBallScript[GameSaveData.GetMemberNum()];

        for (int memberCnt = 0; memberCnt < GameSaveData.GetMemberNum(); memberCnt++)
        {
            ballObj[memberCnt] = Instantiate(ballPrefab, courseObj.GetBallStartPos(), Quaternion.identity);

            ballObj[memberCnt].transform.parent = transform;
            ballObj[memberCnt].name += memberCnt;

            // Balls for other members are hidden until their turn.
            if(memberCnt != SingletonCustom<PlayerManager>.Instance.GetNowTurnNo())
            {
                ballObj[memberCnt].gameObject.SetActive(false);
            }

        }

        SingletonCustom<PlayerManager>.Instance.SetGolfBall(ballObj);
        // The ball array is handed to PlayerManager before the current ball starts its appear
        // state.
        ballObj[SingletonCustom<PlayerManager>.Instance.GetNowTurnNo()].ChangeStateAppear(0f);



    }

    /// <summary>
    /// コースに関する値を渡す
    /// </summary>
    public CourseScript GetCourseObj()
    {
        return courseObj;
    }

    /// <summary>
    /// ボールの開始位置を渡す
    /// </summary>
    public Vector3 GetBallStartPos()
    {
        return courseObj.GetBallStartPos();
    }

    public Vector3 GetHoleCupPos()
    {
        return courseObj.GetHoleCupPos();
    }

    public Transform GetHoleCupAnchor()
    {
        return courseObj.GetHoleCupAnchor();

    }

    public Camera GetCourseCamera()
    {
        return courseCamera;
    }
    /// <summary>
    /// Stays 0 until PlayStartCameraDirection has run.
    /// </summary>
    public float GetDefFieldOfView()
    {
        return defFieldOfView;
    }

    /// <summary>
    /// Stays 1.0 until PlayStartCameraDirection has run.
    /// </summary>
    public float GetMaxfieldOfView()
    {
        return maxfieldOfView;
    }

    public bool IsStartCameraDirection()
    {
        return isStartCameraDirection;
    }

    public void FlagFadeIn()
    {
        courseObj.FlagFadeIn();
    }

    public void FlagFadeOut()
    {
        courseObj.FlagFadeOut();
    }

    /// <summary>
    /// ギズモ表示
    /// </summary>
    void OnDrawGizmos()
    {
        // Each desk vertex is drawn at the desk object's position plus its stored value; nothing
        // is drawn before CreateCourse.
        if(vertices != null)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawWireSphere(deskMeshFilter.gameObject.transform.position + cupCenterPos, 0.05f);

            Gizmos.color = Color.red;
            for (int vertices = 0; vertices < this.vertices.Length; vertices++)
            {
                Gizmos.DrawWireSphere(deskMeshFilter.gameObject.transform.position + this.vertices[vertices], 0.05f);
            }
        }

        //演出で引いていた座標のギズモ表示
        for (int gizmosPos = 0; gizmosPos < gizmosPosList.Count; gizmosPos++)
        {
            // Path nodes use whatever gizmo color was set last: red after the desk vertices, or
            // the default color otherwise.
            Gizmos.DrawWireSphere(gizmosPosList[gizmosPos], 0.05f);

        }

    }

    /// <summary>
    /// The visible height on the ground is 2 * d * tan(fov / 2), where d is the camera's height
    /// above the cup. With d = 10 and fov = 60°, that is 2 * 10 * 0.577 ≈ 11.5, and an aspect of
    /// 16/9 makes the width about 20.5. A camera at or below the cup gives zero or a negative
    /// value.
    /// </summary>
    private void UpdateFrustumSize()
    {
        frustumHeight = 2.0f * (courseCamera.transform.position.y - SingletonCustom<CourseManager>.Instance.GetCourseObj().GetHoleCupPos().y) *
                        Mathf.Tan(courseCamera.fieldOfView * 0.5f * Mathf.Deg2Rad);

        frustumWidth = frustumHeight * courseCamera.aspect;
    }

    /// <summary>
    /// Keeps x in cameraMoveAmount.x and stores the z of the amount in cameraMoveAmount.y.
    /// </summary>
    public void SetCameraMoveAmount(Vector3 _amount)
    {
        cameraMoveAmount.x = _amount.x;
        cameraMoveAmount.y = _amount.z;
    }

    
    /// <summary>
    /// カメラがコースからはみ出していないかを判定し、はみ出している場合ははみ出さないように調整
    /// </summary>
    public Vector3 CheckCameraInCourse(bool _verticale, Vector3 _cameraPos)
    {
        //縦方向
        if(_verticale)
        {
            //奥にはみ出ている場合
            if ((_cameraPos.z + (frustumHeight * 0.5f)) > courseObj.GetFarthestPos(CourseScript.FourCornersType.BACK))
            {
                // Only one edge is corrected per call. With BACK at 20, frustumHeight 10 and z 18,
                // 18 + 5 > 20, so z becomes 15. When the course is shallower than the view,
                // CourseSizeLimit centres it instead of calling this.
                _cameraPos.z = courseObj.GetFarthestPos(CourseScript.FourCornersType.BACK) - (frustumHeight * 0.5f);
            }
            //手前にはみ出ている場合
            else if((_cameraPos.z - (frustumHeight * 0.5f)) < courseObj.GetFarthestPos(CourseScript.FourCornersType.FRONT))
            {
                // The front edge is checked only when the back edge did not overflow.
                _cameraPos.z = courseObj.GetFarthestPos(CourseScript.FourCornersType.FRONT) + (frustumHeight * 0.5f);
            }
        }
        //横方向
        else
        {
            //右にはみ出ている場合
            if ((_cameraPos.x + (frustumWidth * 0.5f)) > courseObj.GetFarthestPos(CourseScript.FourCornersType.RIGHT))
            {
                // Same rule across x: half the view width must stay inside RIGHT and LEFT.
                _cameraPos.x = courseObj.GetFarthestPos(CourseScript.FourCornersType.RIGHT) - (frustumWidth * 0.5f);
            }
            //左にはみ出ている場合
            else if ((_cameraPos.x - (frustumWidth * 0.5f)) < courseObj.GetFarthestPos(CourseScript.FourCornersType.LEFT))
            {
                _cameraPos.x = courseObj.GetFarthestPos(CourseScript.FourCornersType.LEFT) + (frustumWidth * 0.5f);
            }
        }

        return _cameraPos;

    }

    /// <summary>
    /// ボールがどっち向きに動こうとしているかでカメラを少しずらしてる
    /// ボールがコースからはみだして見えなくなるのを防ぐ
    /// </summary>
    public bool CheckBallComplianceRangeIn(Vector3 _dir, ref Vector3 _compliancePos)
    {
        // Always returns true, so the caller in Update applies the target every frame. The target
        // is the ball position plus 0.45 of the view width along the velocity, clamped to the
        // course. A velocity toward +x with a width of 10 gives 4.5 units ahead; zero velocity
        // gives the ball's own position.
        bool isCompliance = false;
        isCompliance = true;

        //ボールからプラスして追従させる。カメラがみえている範囲の0.45倍ずらすと良い感じになる
        _compliancePos = CourseSizeLimit(SingletonCustom<PlayerManager>.Instance.GetBall(SingletonCustom<PlayerManager>.Instance.GetNowTurnNo()).transform.position + (_dir.normalized * frustumWidth * 0.45f));

        // The returned flag is always true, and the target is handed back through the ref
        // parameter.
        return isCompliance;
    }


    /// <summary>
    /// パー取得
    /// </summary>
    public int GetParNum(int _areaNo, int _holeNo)
    {
        // For edit and my-list courses, the area and hole arguments are ignored and the par from
        // the edit string is returned.
        if(GameSaveData.CheckPlayCourseKind(GameSaveData.CourseKind.Edit) ||
           GameSaveData.CheckPlayCourseKind(GameSaveData.CourseKind.MyList))
        {
            return editParSetting;
        }

        return GameDataParams.GetHoleParNum(_areaNo, _holeNo);
    }

}
