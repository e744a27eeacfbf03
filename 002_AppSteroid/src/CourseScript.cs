/*
 * Holds one stage's anchor transforms and derives positions and camera bounds from them. Those
 * anchors are the ball start, hole cup, desk corners and two course corners. The derived values
 * are course length, centre, size and the camera view range. Camera margins are scaled by
 * field-of-view ratios read from the CourseManager singleton. Start keeps the camera path's name
 * matching this object and finds the flag under the hole cup. FlagFadeIn and FlagFadeOut need
 * Start to have run first, or flagAnimation is still null.
 */
using UnityEngine;

/// <summary>
/// 1ステージのコース情報一括処理を扱うスクリプトこのスクリプトを使用し各機能スクリプトを制御する
/// </summary>
public class CourseScript : MonoBehaviour
{
    /// <summary>
    /// Values are used directly as indices into deskFourCorners, so the inspector array order must
    /// be LEFT_BACK, RIGHT_BACK, RIGHT_FRONT, LEFT_FRONT (0 to 3).
    /// </summary>
    public enum DeskFourCornersType
    {
        LEFT_BACK,
        RIGHT_BACK,

        RIGHT_FRONT,
        LEFT_FRONT
    }
    /// <summary>
    /// Picks slots 0 and 1 of courseFourCorners; every course calculation below reads only these
    /// two opposite corners.
    /// </summary>
    public enum CourseFourCornersType
    {
        LEFT_FRONT,
        RIGHT_BACK
    }
    /// <summary>
    /// Chooses which side GetFarthestPos measures; it is not used as an array index.
    /// </summary>
    public enum FourCornersType
    {
        LEFT,
        RIGHT,
        FRONT,
        BACK
    }

   
    [SerializeField]
    private Transform ballStartAnchor;  //ボール開始位置の指定

    [SerializeField]
    private Transform holeCupAnchor;    //ホールカップの座標指定

    [Header("カメラ移動パス")]
    [SerializeField]
    private iTweenPath cameraMovePath;

    private FlagAnimation flagAnimation;    //フラグのアニメーション

    [SerializeField]
    private Transform[] deskFourCorners = new Transform[4];

    [SerializeField]
    private Transform[] courseFourCorners = new Transform[4];

    /// <summary>
    /// World-unit margin added around the course on x and z; y is zero, so heights are never
    /// padded.
    /// </summary>
    private Vector3 MARGIN_CAMERA_SCOPE = new Vector3(1.5f, 0.0f, 2f);


    // Start is called before the first frame update
    void Start()
    {
        if( null != cameraMovePath)
        {
            // Drops the "(Clone)" suffix that Instantiate adds, so a stage named "Course03(Clone)"
            // gives the path the name "Course03".
            if (cameraMovePath.pathName != gameObject.name.Replace("(Clone)", string.Empty))
            {
                cameraMovePath.pathName = gameObject.name.Replace("(Clone)", string.Empty);
            }
        }

        // The flag object must sit somewhere under holeCupAnchor.
        flagAnimation = holeCupAnchor.GetComponentInChildren<FlagAnimation>();
    }

    /// <summary>
    /// テーブルの角の座標を取得
    /// </summary>
    /// <param name="_type">座標タイプ</param>
    /// <returns>座標</returns>
    public Vector3 GetDeskCornersPos(DeskFourCornersType _type)
    {
        return deskFourCorners[(int)_type].position;
    }

    /// <summary>
    /// テーブルの角の座標をセット
    /// </summary>
    /// <param name="_type">座標タイプ</param>
    /// <param name="_pos">座標</param>
    public void SetDeskCornersPos(DeskFourCornersType _type, Vector3 _pos)
    {
        // Moves the corner transform itself, so later GetDeskCornersPos calls return the new
        // position.
        deskFourCorners[(int)_type].position = _pos;
    }

    /// <summary>
    /// ホールカップの座標を取得
    /// </summary>
    /// <returns>座標</returns>
    public Vector3 GetHoleCupPos()
    {
        return holeCupAnchor.position;
    }

    public Transform GetHoleCupAnchor()
    {
        return holeCupAnchor;
    }

    /// <summary>
    /// ボール開始位置の座標を取得
    /// </summary>
    /// <returns>座標</returns>
    public Vector3 GetBallStartPos()
    {
        return ballStartAnchor.position;
    }

    /// <summary>
    /// コースの長さを取得
    /// </summary>
    /// <returns>長さ</returns>
    public float GetCourseLength()
    {
        Vector3 ballStartTemp = ballStartAnchor.position;
        // Flattening the ball start to the cup's height ignores elevation: ball (0,2,0) and cup
        // (3,0,4) give 5.
        ballStartTemp.y = holeCupAnchor.position.y;

        return Vector3.Distance(holeCupAnchor.position, ballStartTemp);
    }

    /// <summary>
    /// コースの四つ角をセット
    /// </summary>
    /// <param name="_leftFront">左手前</param>
    /// <param name="_rightBack">右奥</param>
    public void SetCourseCorners(Vector3 _leftFront, Vector3 _rightBack)
    {
        courseFourCorners[(int)CourseFourCornersType.LEFT_FRONT].position = _leftFront;
        courseFourCorners[(int)CourseFourCornersType.RIGHT_BACK].position = _rightBack;
    }

    /// <summary>
    /// コースの中央位置を取得
    /// </summary>
    /// <returns>座標</returns>
    public Vector3 GetCourseCenterPos()
    {
        // Midpoint of the two corners, e.g. (0,0,0) and (4,0,6) give (2,0,3).
        return (courseFourCorners[(int)CourseFourCornersType.LEFT_FRONT].position +
            courseFourCorners[(int)CourseFourCornersType.RIGHT_BACK].position) / 2f;
    }

    //カメラの視野幅を取得
    public Vector3 GetCameraViewRange()
    {
        // Corner span plus a margin scaled by max FOV over default FOV, times 2.5. Span (10,0,20)
        // with ratio 1.2 gives margin (1.8,0,2.4) × 2.5 = (4.5,0,6), so the result is (14.5,0,26).
        return (courseFourCorners[(int)CourseFourCornersType.RIGHT_BACK].position -
            courseFourCorners[(int)CourseFourCornersType.LEFT_FRONT].position) +
            (MARGIN_CAMERA_SCOPE * (
            SingletonCustom<CourseManager>.Instance.GetMaxfieldOfView() / SingletonCustom<CourseManager>.Instance.GetDefFieldOfView())) * 2.5f;
    }

    /// <summary>
    /// 最も遠い座標を取得
    /// </summary>
    /// <param name="_type">座標マージンタイプ</param>
    /// <returns>座標</returns>
    public float GetFarthestPos(FourCornersType _type)
    {
        // FRONT and BACK scale the z margin by the camera's current FOV over the default. LEFT and
        // RIGHT use the fixed x margin. With a front z of 0 and a ratio of 1, FRONT returns -2.
        switch(_type)
        {
            case FourCornersType.FRONT:
                return courseFourCorners[(int)CourseFourCornersType.LEFT_FRONT].position.z - 
                    (MARGIN_CAMERA_SCOPE.z * (SingletonCustom<CourseManager>.Instance.GetCourseCamera().fieldOfView / SingletonCustom<CourseManager>.Instance.GetDefFieldOfView()));

            case FourCornersType.BACK:
                return courseFourCorners[(int)CourseFourCornersType.RIGHT_BACK].position.z +
                    (MARGIN_CAMERA_SCOPE.z * (SingletonCustom<CourseManager>.Instance.GetCourseCamera().fieldOfView / SingletonCustom<CourseManager>.Instance.GetDefFieldOfView()));

            case FourCornersType.LEFT:
                return courseFourCorners[(int)CourseFourCornersType.LEFT_FRONT].position.x - MARGIN_CAMERA_SCOPE.x;

            case FourCornersType.RIGHT:
                return courseFourCorners[(int)CourseFourCornersType.RIGHT_BACK].position.x + MARGIN_CAMERA_SCOPE.x;
        }

        // Reached only for a value outside the four named sides.
        return 0f;
    }

    /// <summary>
    /// コースのサイズを取得
    /// </summary>
    /// <returns>サイズ</returns>
    public Vector3 GetCourseSize()
    {
        // Full margin on both sides of each axis, e.g. a span of 10 by 20 gives (13,0,24).
        return new Vector3(
            courseFourCorners[(int)CourseFourCornersType.RIGHT_BACK].position.x - courseFourCorners[(int)CourseFourCornersType.LEFT_FRONT].position.x + (MARGIN_CAMERA_SCOPE.x * 2f),
            0,
            courseFourCorners[(int)CourseFourCornersType.RIGHT_BACK].position.z - courseFourCorners[(int)CourseFourCornersType.LEFT_FRONT].position.z + (MARGIN_CAMERA_SCOPE.z * 2f));
    }

    /// <summary>
    /// フラグをフェードインさせる
    /// </summary>
    public void FlagFadeIn()
    {
        flagAnimation.Play(FlagAnimation.ANI_TYPE.FADE_IN);
    }

    /// <summary>
    /// フラグをフェードアウトさせる
    /// </summary>
    public void FlagFadeOut()
    {
        flagAnimation.Play(FlagAnimation.ANI_TYPE.FADE_OUT);
    }

    /// <summary>
    /// カメラの移動パスを取得
    /// </summary>
    /// <returns>カメラの移動パス情報</returns>
    public iTweenPath GetCameraMovePath()
    {
        return cameraMovePath;
    }

    /// <summary>
    /// カメラの移動終了位置を取得
    /// </summary>
    /// <returns>終了位置</returns>
    public Vector3 GetMoveEndPos()
    {
        // The last node is the end point; it is read from the path as currently configured.
        return cameraMovePath.GetNode(cameraMovePath.GetNodeCount() - 1, false);
    }
}
