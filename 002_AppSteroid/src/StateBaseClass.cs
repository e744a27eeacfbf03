using UnityEngine;

/// <summary>
/// ステート管理基底クラス
/// A state is a pair of methods: the init method runs once when the state starts, then the main
/// method runs every frame. The state can start after a delay. Init() is called from Awake.
/// </summary>
public class StateBaseClass : MonoBehaviour
{
	public delegate void StateMethod();

	/// <summary>
	/// ポーズレベル
	/// The level is shared by the whole game. The state machine itself keeps running while paused
	/// (the pause menu's score board scrolls through its ScrollManager); managers that must stop
	/// check CheckPauseFlg in their own Update.
	/// </summary>
	public enum PAUSE_LEVEL
	{
		NONE,
		GAME,
	}
	private static PAUSE_LEVEL mPauseLevel = PAUSE_LEVEL.NONE;

	private StateMethod mStateInit;		// ステート開始時に一度だけ呼ぶ処理
	private StateMethod mStateMain;		// 毎フレーム呼ぶ処理
	protected float mStateTime;			// 現在のステートの経過時間
	protected float mIntervalTime;		// ステート開始までの待ち時間

	// 1フレームの経過時間(timeScaleの影響を受ける)
	protected float DELTA_TIME
	{
		get { return Time.deltaTime; }
	}

	void Awake()
	{
		Init();
	}

	public virtual void Init()
	{
	}

	protected virtual void Update()
	{
		// 開始待ち
		if( mIntervalTime > 0.0f )
		{
			mIntervalTime -= DELTA_TIME;
			return;
		}
		StateMethod main = mStateMain;
		if( mStateInit != null )
		{
			StateMethod init = mStateInit;
			mStateInit = null;
			init();
			// The init method changed the state: the new one starts from the next frame.
			if( mStateMain != main || mStateInit != null )
			{
				return;
			}
		}
		if( main == null )
		{
			return;
		}
		main();
		if( mStateMain == main )
		{
			mStateTime += DELTA_TIME;
		}
	}

	public void SetState( StateMethod _main )
	{
		SetState( null, _main, 0.0f );
	}

	public void SetState( StateMethod _init, StateMethod _main, float _delay = 0.0f )
	{
		mStateInit = _init;
		mStateMain = _main;
		mIntervalTime = _delay;
		mStateTime = 0.0f;
	}

	/// <summary>
	/// 初期化処理なしのステート変更 _timeReset が false の時は経過時間を引き継ぐ
	/// </summary>
	public void SetState( StateMethod _main, float _delay, bool _timeReset )
	{
		float time = mStateTime;
		SetState( null, _main, _delay );
		if( !_timeReset )
		{
			mStateTime = time;
		}
	}

	public bool IsState( StateMethod _main )
	{
		return mStateMain == _main;
	}

	public StateMethod GetState()
	{
		return mStateMain;
	}

	public static void SetPauseFlg( PAUSE_LEVEL _level )
	{
		mPauseLevel = _level;
	}

	public static bool CheckPauseFlg( PAUSE_LEVEL _level )
	{
		return mPauseLevel >= _level;
	}

	// このオブジェクトのレイヤーが最前面か
	public bool IsActive()
	{
		return TransformExtension.IsActive( this );
	}
}
