using UnityEngine;

/// <summary>
/// タッチ管理
/// Reads the pointer (Input mouse button 0 = finger 0) once per frame. Positions are in the UI's
/// world units: the screen centre is 0 and the screen spans GlobalCameraManager's native width and
/// height. Only one finger exists, so finger 1 is never touched and IsMultiTouch is false.
/// </summary>
public class TouchManager : SingletonCustom<TouchManager>
{
	public enum TOUCH_TYPE
	{
		DOWN,	// 押した位置
		MOVE,	// 押している間の現在位置
		UP,		// 離した位置
		MAX,	// 最新の位置
	}

	private const int FINGER_NUM = 1;

	public Vector3 mCalcVector3;			// 計算用

	private int mUpdateFrame = -1;
	private bool mTouchDown;				// このフレームで押した
	private bool mTouch;					// 押している
	private bool mTouchUp;					// このフレームで離した
	private Vector3[] mTouchPos = new Vector3[(int)TOUCH_TYPE.MAX + 1];
	private Vector3 mDeltaPos;				// 1フレームの移動量
	private Vector3 mMousePos;				// 画面座標
	private Vector3 mMouseDeltaPos;			// 画面座標での1フレームの移動量

	void Update()
	{
		UpdateTouch();
	}

	// Any query runs this first, so the values are this frame's whatever the Update order.
	private void UpdateTouch()
	{
		if( mUpdateFrame == Time.frameCount )
		{
			return;
		}
		mUpdateFrame = Time.frameCount;

		mTouchDown = Input.GetMouseButtonDown(0);
		mTouch = Input.GetMouseButton(0);
		mTouchUp = Input.GetMouseButtonUp(0);

		mMouseDeltaPos = mTouchDown ? Vector3.zero : Input.mousePosition - mMousePos;
		mMousePos = Input.mousePosition;
		Vector3 pos = ScreenToUIPos( mMousePos );
		mDeltaPos = mTouchDown ? Vector3.zero : pos - mTouchPos[(int)TOUCH_TYPE.MAX];
		mTouchPos[(int)TOUCH_TYPE.MAX] = pos;
		if( mTouchDown )
		{
			mTouchPos[(int)TOUCH_TYPE.DOWN] = pos;
		}
		if( mTouch )
		{
			mTouchPos[(int)TOUCH_TYPE.MOVE] = pos;
		}
		if( mTouchUp )
		{
			mTouchPos[(int)TOUCH_TYPE.UP] = pos;
		}
	}

	private Vector3 ScreenToUIPos( Vector3 _screenPos )
	{
		GlobalCameraManager camera = SingletonCustom<GlobalCameraManager>.Instance;
		float width = camera != null ? camera.GetNativeWidth() : Screen.width;
		float height = camera != null ? camera.GetNativeHeight() : Screen.height;
		return new Vector3( ( _screenPos.x / Screen.width - 0.5f ) * width, ( _screenPos.y / Screen.height - 0.5f ) * height, 0.0f );
	}

	public Vector3 GetTouchPos( TOUCH_TYPE _type, int _finger = 0 )
	{
		UpdateTouch();
		return _finger < FINGER_NUM ? mTouchPos[(int)_type] : Vector3.zero;
	}

	// MAX は押しているか
	public bool CheckTouchFlg( TOUCH_TYPE _type, int _finger = 0 )
	{
		switch( _type )
		{
		case TOUCH_TYPE.DOWN:	return CheckTouchDown( _finger );
		case TOUCH_TYPE.MOVE:	return CheckTouchMove( _finger );
		case TOUCH_TYPE.UP:		return CheckTouchUp( _finger );
		}
		return TouchFlg( _finger );
	}

	public bool CheckTouchDown( int _finger )
	{
		UpdateTouch();
		return _finger < FINGER_NUM && mTouchDown;
	}

	// 押し続けている(押したフレームを含む)
	public bool CheckTouchMove( int _finger )
	{
		return TouchFlg( _finger );
	}

	public bool CheckTouchUp( int _finger = 0 )
	{
		UpdateTouch();
		return _finger < FINGER_NUM && mTouchUp;
	}

	public bool TouchFlg( int _finger )
	{
		UpdateTouch();
		return _finger < FINGER_NUM && mTouch;
	}

	public bool IsMultiTouch()
	{
		return false;
	}

	/// <summary>
	/// 最新のタッチ位置がオブジェクトのBoxColliderの範囲内か (no BoxCollider: false)
	/// </summary>
	public bool CheckHitObject( GameObject _obj, int _finger = 0 )
	{
		BoxCollider box = _obj != null ? _obj.GetComponent<BoxCollider>() : null;
		if( box == null || _finger >= FINGER_NUM )
		{
			return false;
		}
		Vector3 scale = _obj.transform.lossyScale;
		Vector3 size = new Vector3( box.size.x * Mathf.Abs( scale.x ), box.size.y * Mathf.Abs( scale.y ), 0.0f );
		return CheckTouchInArea( _obj.transform.TransformPoint( box.center ), size );
	}

	// 最新のタッチ位置が中心_center、大きさ_sizeの範囲内か(XYのみ)
	public bool CheckTouchInArea( Vector3 _center, Vector3 _size )
	{
		Vector3 pos = GetTouchPos( TOUCH_TYPE.MAX );
		return Mathf.Abs( pos.x - _center.x ) <= _size.x * 0.5f && Mathf.Abs( pos.y - _center.y ) <= _size.y * 0.5f;
	}

	// 押した位置から最新の位置までの距離
	public float MoveLength( int _finger = 0 )
	{
		return Length( MoveVec( _finger ) );
	}

	// 押した位置から最新の位置へのベクトル
	private Vector3 MoveVec( int _finger )
	{
		return GetTouchPos( TOUCH_TYPE.MAX, _finger ) - GetTouchPos( TOUCH_TYPE.DOWN, _finger );
	}

	/// <summary>
	/// 押した位置から最新の位置への向き(長さ1, 動いていない時は0). The shot code sets its y to
	/// -tan(launch angle) against this unit length; ScrollManager compares it with DirVec3's
	/// directions.
	/// </summary>
	public Vector3 MoveDir( int _finger = 0 )
	{
		return MoveVec( _finger ).normalized;
	}

	// 押した位置からの移動量(軸ごとの絶対値)
	public Vector2 MoveVec2Length( int _finger )
	{
		Vector3 dir = MoveVec( _finger );
		return new Vector2( Mathf.Abs( dir.x ), Mathf.Abs( dir.y ) );
	}

	public Vector3 GetDeltaPos( int _finger = 0 )
	{
		UpdateTouch();
		return _finger < FINGER_NUM ? mDeltaPos : Vector3.zero;
	}

	// 画面座標での1フレームの移動量
	public Vector3 GetMouseDeltaPos()
	{
		UpdateTouch();
		return mMouseDeltaPos;
	}

	public float Length( Vector3 _a, Vector3 _b )
	{
		return ( _a - _b ).magnitude;
	}

	public float Length( Vector3 _vec )
	{
		return _vec.magnitude;
	}

	// _from から _to への向き
	public Vector3 DirVec3( Vector3 _to, Vector3 _from )
	{
		return ( _to - _from ).normalized;
	}
}
