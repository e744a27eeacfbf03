/*
 * Runs a near-pin shot. The object moves to a random target, the player drags on screen to aim and
 * releases to hit the golf ball, and the score depends on how far from the target the ball stops.
 * GameStart sets up the gauge and fall marker and installs StateGamePlay. Update runs that state
 * each frame unless the game is paused, not started or ended. Each frame the state maps the ball
 * into 2D, takes touch input, fires on release, then redraws the arrow, gauge, predicted
 * trajectory and fall marker. CalcManager.mCalcVector3 is a shared scratch vector that many steps
 * overwrite, so read it only right after it is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

//===============================================================================
// ニアピンモードマネージャー.
//===============================================================================
public class NearPinManager : SingletonCustom<NearPinManager> {
	// 長さの最大値
	const float MAX_PULL_LENGTH = 400.0f;

	// 矢印サイズ倍率.
	const float ARROW_SIZE_MAG = 1.8f;

	[Header("ゴルフボール")]
	[SerializeField]
	Pleasure_GolfBall golfBall;

	/// <summary>
	/// True from a touch down while the ball is in standby until the next touch up. Arrow, gauge
	/// placement, trajectory preview and the shot itself all depend on it.
	/// </summary>
	bool isSingleTouch = false;

	public tk2dSpriteController shotArrow;
	/// <summary>
	/// Arrow scale for the current frame: the buffered scale corrected for the course camera's
	/// field of view.
	/// </summary>
	Vector2 arrowDefScale;
	/// <summary>
	/// Arrow scale captured in GameStart; the base that arrowDefScale is derived from.
	/// </summary>
	Vector2 arrowDefScaleBuf;

	[SerializeField, Header("インパクトゲージ")]
	private ImpactGauge impactGauge;
	bool isImpactGaugeTouch = false;
	/// <summary>
	/// Gauge position minus touch position at the moment of grabbing, so the gauge keeps its grip
	/// point while dragged instead of jumping its centre under the finger.
	/// </summary>
	Vector3 impactGaugeTouchOffset;

	[SerializeField, Header("落下予測地点エフェクト")]
	ParticleSystem fallPointEffect;
	/// <summary>
	/// Predicted landing point. The fall marker eases toward it each frame, using only its
	/// horizontal part.
	/// </summary>
	Vector3 fallPointPos;

	Vector3 nowBallScreenPos;

	bool gameStartFlg = false;
	bool gameEndFlg = false;

	[SerializeField, Header("3Dカメラ")]
	Camera courseCamera;

	[SerializeField, Header("弾道オブジェクト用メッシュ")]
	TrajectoryObj trajectoryObjPref;
	int trajectoryObjNum;

	[SerializeField, Header("ポイント判定境界")]
	Transform borderAnchor;
	/// <summary>
	/// World distance from this target to the border anchor, taken in GameStart. It is the width of
	/// one scoring ring in GetStopPoint.
	/// </summary>
	float borderValue;

	delegate void StateGame();
	/// <summary>
	/// Per-frame state routine called by Update. It stays null until GameStart, so nothing but the
	/// gauge drag runs before then.
	/// </summary>
	StateGame stateGame = null;

	RaycastHit stopPointCheck;

	public int[] GET_POINT_LIST = { 300, 50, 0, 100, 0, 50 };

	private float POWER_CORR = 0.09f;		// パワー補正値.
	private float SHOT_POWER = 200.0f;		// ショット時のパワー.
	private float CANCEL_POWER = 50.0f;		// キャンセルパワー.
	private float COMPLIANCE_SPEED = 0.5f;

	/// <summary>
	/// Pool of trajectory marker objects. It only grows, and surplus markers are deactivated rather
	/// than destroyed.
	/// </summary>
	List<TrajectoryObj> trajectoryObj = new List<TrajectoryObj>();
	/// <summary>
	/// Sample points of the last computed preview arc, also drawn as gizmos.
	/// </summary>
	List<Vector3> trajectoryPos = new List<Vector3>();

	Vector3[] targetPos;

	//===========================================================================
	// 初期化.
	//===========================================================================
	void Start() {
		// ターゲットの座標をランダムで設定
		targetPos = new Vector3[] {
			new Vector3(  0.0f, 0.175f, 3.81f ),
			new Vector3( -1.3f, 0.175f, 3.81f ),
			new Vector3(  1.3f, 0.175f, 3.81f ),
			new Vector3(  0.0f, 0.175f, 2.45f ),
			new Vector3( -1.3f, 0.175f, 2.45f ),
			new Vector3(  1.3f, 0.175f, 2.45f )
		};

		// The manager object itself is the target: scoring and the trajectory cut-off height both
		// use this transform's position.
		transform.localPosition = targetPos[ UnityEngine.Random.Range( 0, targetPos.Length ) ];
	}

	//===========================================================================
	// ゲーム開始.
	//===========================================================================
	public void GameStart() {
		isSingleTouch = false;

		// Must run before the play state, because Settings2DImformation derives arrowDefScale from
		// this buffer every frame.
		arrowDefScaleBuf = shotArrow.Scale;

		impactGauge.SetGaugeData( GameDataParams.GetClubData( 0 ).GetBarSpeed(), GameDataParams.GetClubData( 0 ).impactGauge.niceRange, GameDataParams.GetClubData( 0 ).impactGauge.badRange, GameDataParams.GetClubData( 0 ).impactGauge.duffRange );

		golfBall.ChangeStateStanby();

		stateGame = StateGamePlay;

		// Puts the fall marker under the ball but keeps the marker's own height.
		CalcManager.mCalcVector3 = golfBall.transform.position;
		CalcManager.mCalcVector3.y = fallPointEffect.transform.position.y;

		fallPointEffect.transform.position = fallPointPos = CalcManager.mCalcVector3;

		// Measured after Start has moved this object onto its target, so the ring width follows
		// the chosen target.
		borderValue = CalcManager.Length( this.gameObject, borderAnchor.gameObject );

		gameStartFlg = true;
	}

	//===========================================================================
	// 更新
	//===========================================================================
	void Update() {
		if ( StateBaseClass.CheckPauseFlg( StateBaseClass.PAUSE_LEVEL.GAME ) ) {
			return;
		}

		if ( !gameStartFlg ) {
			return;
		}

		if ( gameEndFlg ) {
			return;
		}

		if ( impactGauge.IsTouch() ) {
			isImpactGaugeTouch = true;

			// The offset is refreshed on every frame that IsTouch reports true, not only on the
			// first.
			impactGaugeTouchOffset.x = impactGauge.transform.position.x - SingletonCustom<TouchManager>.Instance.GetTouchPos( TouchManager.TOUCH_TYPE.MAX, 0 ).x;
			impactGaugeTouchOffset.y = impactGauge.transform.position.y - SingletonCustom<TouchManager>.Instance.GetTouchPos( TouchManager.TOUCH_TYPE.MAX, 0 ).y;
			impactGaugeTouchOffset.z = 0.0f;
		}

		// 位置移動させる.
		if ( isImpactGaugeTouch ) {
			// Moving the finger moves the gauge, and lifting it ends the drag. The clamp below
			// still runs on that release frame.
			if ( SingletonCustom<TouchManager>.Instance.CheckTouchMove( 0 ) ) {
				CalcManager.mCalcVector3 = impactGaugeTouchOffset + SingletonCustom<TouchManager>.Instance.GetTouchPos( TouchManager.TOUCH_TYPE.MAX, 0 );
				CalcManager.mCalcVector3.z = impactGauge.transform.position.z;
				impactGauge.transform.position = CalcManager.mCalcVector3;
			}else if ( SingletonCustom<TouchManager>.Instance.CheckTouchUp( 0 ) ) {
				isImpactGaugeTouch = false;
			}

			// 範囲チェック.
			CalcManager.mCalcVector3 = impactGauge.transform.localPosition;
			// Keeps the gauge inside the native screen, using GetHeight for x limits and GetWidth
			// for y limits. With width 1136 and height value 100, x is held between -518 and 418.
			// The right margin is 1.5 heights and the bottom limit is 0.4 of the screen height, so
			// the limits are not symmetric.
			if ( CalcManager.mCalcVector3.x - impactGauge.GetHeight() * 0.5f < -SingletonCustom<GlobalCameraManager>.Instance.GetNativeWidth() * 0.5f ) {
				CalcManager.mCalcVector3.x = (-SingletonCustom<GlobalCameraManager>.Instance.GetNativeWidth() + impactGauge.GetHeight() ) * 0.5f;
			}else if ( CalcManager.mCalcVector3.x + impactGauge.GetHeight() * 1.5f > SingletonCustom<GlobalCameraManager>.Instance.GetNativeWidth() * 0.5f ) {
				CalcManager.mCalcVector3.x = (SingletonCustom<GlobalCameraManager>.Instance.GetNativeWidth() * 0.5f) - ( impactGauge.GetHeight() * 1.5f );
			}

			if ( CalcManager.mCalcVector3.y - impactGauge.GetWidth() * 0.5f < -SingletonCustom<GlobalCameraManager>.Instance.GetNativeHeight() * 0.4f ) {
				CalcManager.mCalcVector3.y = -SingletonCustom<GlobalCameraManager>.Instance.GetNativeHeight() * 0.4f + impactGauge.GetWidth() * 0.5f;
			}else if ( CalcManager.mCalcVector3.y + impactGauge.GetWidth() * 0.5f > SingletonCustom<GlobalCameraManager>.Instance.GetNativeHeight() * 0.5f ) {
				CalcManager.mCalcVector3.y = (SingletonCustom<GlobalCameraManager>.Instance.GetNativeHeight() - impactGauge.GetWidth()) * 0.5f;
			}

			impactGauge.transform.localPosition = CalcManager.mCalcVector3;
		}

		// 各モードのステートの実行.
		if ( stateGame != null ) {
			stateGame();
		}
	}

	//===========================================================================
	// ステートゲームプレイ.
	//===========================================================================
	void StateGamePlay() {
		// ゴルフボールがない時は処理しない.
		if ( golfBall == null ) {
			return;
		}

		// Runs before input so the arrow is placed at the ball's current screen position this
		// frame.
		Settings2DImformation();

		if ( golfBall.IsStandby() ) {
			impactGauge.FadeIn();
			// Input is read only while the ball is in standby, so a new drag cannot start during
			// flight.
			TouchBall();
		}
		
		// シングルタッチで放していたら打てる.
		if ( isSingleTouch && SingletonCustom<TouchManager>.Instance.CheckTouchFlg( TouchManager.TOUCH_TYPE.UP ) ) {
			// Every release ends the drag. Releasing within CANCEL_POWER of the start cancels the
			// shot after the bar has stopped.
			isSingleTouch = false;
			impactGauge.StopMoveBar();

			if ( SingletonCustom<TouchManager>.Instance.MoveLength() > CANCEL_POWER ) {
				golfBall.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

				// Overwritten from club 0 on every shot, so the field's initial value is never
				// used for firing.
				SHOT_POWER = GameDataParams.GetClubData( 0 ).power;

				// 発射方向.
				Vector3 shotDir = SingletonCustom<TouchManager>.Instance.MoveDir();
				// Screen-space drag y becomes world z, so the drag lies in the ground plane.
				shotDir.z = shotDir.y;

				// アニメーション再生.
				ClubAnimation.Instance.Play( 0, golfBall.transform.position, -shotDir.normalized );

				// 発射角度変化.
				shotDir.y = -Mathf.Tan( GameDataParams.GetClubData( 0 ).GetTrajectory() * Mathf.Deg2Rad );

				// 発射.
				if ( SingletonCustom<TouchManager>.Instance.MoveLength() >= MAX_PULL_LENGTH ) {
					shotDir = shotDir.normalized * SHOT_POWER;
				}else {
					// Speed grows linearly with drag length up to MAX_PULL_LENGTH. With club power
					// 200, a 200-pixel drag gives 100, and -0.09 then gives a speed of 9.
					shotDir = shotDir.normalized * SHOT_POWER * ( SingletonCustom<TouchManager>.Instance.MoveLength() / MAX_PULL_LENGTH );
				}

				// 発射方向修正.
				shotDir *= -POWER_CORR;

				// NICE keeps full speed, BAD halves it and DUFF keeps a tenth. Any other result
				// leaves the speed unchanged and plays no effect.
				switch ( impactGauge.GetImpactResult() ) {
				case ImpactGauge.IMPACT_RESULT.NICE:
					Debug.Log( "ナイスショット" );
					Pleasure_GUIManager.Instance.PlayShotEffect( ShotEffectManager.ShotType.NICE_SHOT );
					break;
				case ImpactGauge.IMPACT_RESULT.BAD:
					shotDir *= 0.5f;
					Debug.Log( "ミスった" );
					Pleasure_GUIManager.Instance.PlayShotEffect( ShotEffectManager.ShotType.MISS_SHOT );
					break;
				case ImpactGauge.IMPACT_RESULT.DUFF:
					shotDir *= 0.1f;
					Pleasure_GUIManager.Instance.PlayShotEffect( ShotEffectManager.ShotType.DUFF_SHOT );
					Debug.Log( "ダフった" );
					break;
				}

				// 場所による飛距離調整
				shotDir *= GameDataParams.GetPlacePowerDown( 0, GameDataParams.StopPlaceType.FAIRWAY );

				// The ball's state changes before the velocity is set, so the stop check starts
				// with the launch.
				golfBall.ChangeStateStopCheck();
				golfBall.GetComponent<Rigidbody>().velocity = shotDir;

				// 効果音鳴らす.
				AudioManager.Instance.SePlay( AudioManager.SE_INDEX.SHOT );
			}
		}

		// 2D描画.
		Show2DImformation();

		// 落下予測地点の表示.
		ShowFallPoint();
	}

	//===========================================================================
	// 2Dを表示する場合の各パラメータを計算する.
	//===========================================================================
	void Settings2DImformation() {
		// Projects the ball through the 3D course camera, then back through the 2D main camera, so
		// the arrow sits on top of the ball.
		nowBallScreenPos = courseCamera.WorldToScreenPoint( golfBall.transform.position );
		CalcManager.mCalcVector3 = GlobalCameraManager.Instance.GetMainCamera<Camera>().ScreenToWorldPoint( nowBallScreenPos );

		shotArrow.transform.position = CalcManager.mCalcVector3;

		// A wider field of view gives a smaller arrow. At twice CAMERA_DEF_SIZE the arrow is half
		// its buffered scale.
		arrowDefScale = arrowDefScaleBuf / (courseCamera.fieldOfView / Define.CAMERA_DEF_SIZE );
	}

	//===========================================================================
	// 2D描画.
	//===========================================================================
	void Show2DImformation() {
		// 矢印.
		ShowArrow();
		ShowImpactGauge();
	}

	//===========================================================================
	// 矢印の表示.
	//===========================================================================
	void ShowArrow() {
		// シングルタッチ長さチェック.
		shotArrow.gameObject.SetActive( isSingleTouch && SingletonCustom<TouchManager>.Instance.MoveLength() > CANCEL_POWER );
		// The arrow is shown only while dragging beyond CANCEL_POWER, the same condition the shot
		// uses.
		if ( !shotArrow.gameObject.activeSelf )return;

		// Scale変更（長さによって太さを変える）.
		shotArrow.ScaleY = arrowDefScale.y * ARROW_SIZE_MAG * ( ( SingletonCustom<TouchManager>.Instance.MoveLength() > MAX_PULL_LENGTH ) ? MAX_PULL_LENGTH : SingletonCustom<TouchManager>.Instance.MoveLength() ) / MAX_PULL_LENGTH;

		// 回転変更.
		CalcManager.mCalcVector3.y = Mathf.Atan2( SingletonCustom<TouchManager>.Instance.GetTouchPos( TouchManager.TOUCH_TYPE.MOVE ).y - SingletonCustom<TouchManager>.Instance.GetTouchPos( TouchManager.TOUCH_TYPE.DOWN ).y, SingletonCustom<TouchManager>.Instance.GetTouchPos( TouchManager.TOUCH_TYPE.MOVE ).x - SingletonCustom<TouchManager>.Instance.GetTouchPos( TouchManager.TOUCH_TYPE.DOWN ).x );
		// 57.29578 converts radians to degrees. The 90° offset turns the sprite's axis to the drag
		// angle measured from the touch-down point.
		shotArrow.transform.rotation = Quaternion.Euler( 0.0f, 0.0f, 57.29578f * CalcManager.mCalcVector3.y + 90.0f );
	}

	//===========================================================================
	// インパクトゲージを表示.
	//===========================================================================
	void ShowImpactGauge() {
		if ( isSingleTouch && SingletonCustom<TouchManager>.Instance.MoveLength() > CANCEL_POWER ) {
			// While aiming, the gauge follows the ball's world position.
			impactGauge.SetPosData( golfBall.transform.position, Vector3.zero );
			impactGauge.UpdatePos();
		}
	}

	//===========================================================================
	// 落下予想地点エフェクトを表示.
	//===========================================================================
	void ShowFallPoint() {
		if ( isSingleTouch && SingletonCustom<TouchManager>.Instance.MoveLength() > CANCEL_POWER ) {
			var mov = SingletonCustom<TouchManager>.Instance.GetDeltaPos();

			// The preview is recomputed only on frames when the finger moved at least 0.5.
			// Otherwise the previous markers and landing point stay.
			if ( mov.magnitude >= 0.5f ) {
				// 発射方向.
				Vector3 shotDir = SingletonCustom<TouchManager>.Instance.MoveDir();
				shotDir.z = shotDir.y;

				// 発射角度変化.
				shotDir.y = -Mathf.Tan( GameDataParams.GetClubData( 0 ).GetTrajectory() * Mathf.Deg2Rad );

				// 発射.
				if ( SingletonCustom<TouchManager>.Instance.MoveLength() >= MAX_PULL_LENGTH ) {
					shotDir = shotDir.normalized * GameDataParams.GetClubData( 0 ).power;
				}else {
					shotDir = shotDir.normalized * GameDataParams.GetClubData( 0 ).power * ( SingletonCustom<TouchManager>.Instance.MoveLength() / MAX_PULL_LENGTH );
				}

				// 発射方向修正.
				shotDir *= -POWER_CORR;

				// 場所による飛距離調整.
				shotDir *= GameDataParams.GetPlacePowerDown( 0, GameDataParams.StopPlaceType.FAIRWAY );

				// ------------------------------
				// 弾道軌道計算.
				float time = 0.0f;

				// 落下地点を求めるためだけの計算.
				trajectoryPos.Clear();
				// Steps by the frame time for up to 5 s and stops at the first sample below the
				// target's height. The last sample becomes the landing point. Impact quality is
				// not applied, so the prediction matches an unscaled (NICE) shot.
				while ( true ) {
					fallPointPos = TrajectoryCalculate.Velocity( golfBall.transform.position, shotDir, Physics.gravity, 1.0f, golfBall.GetRigidbody().drag, time );

					time += Time.deltaTime;

					trajectoryPos.Add( fallPointPos );

					if ( time > 5.0f ) {
						break;
					}
					if ( fallPointPos.y < transform.position.y ) {
						break;
					}
				}

				// 弾道オブジェ表示用計算.
				time = 0.0f;
				// A second, coarser pass at 0.05 s steps for up to about 2 s gives roughly 41
				// points at most for the visible arc.
				trajectoryPos.Clear();
				while ( true ) {
					trajectoryPos.Add( TrajectoryCalculate.Velocity( golfBall.transform.position, shotDir, Physics.gravity, 1.0f, golfBall.GetRigidbody().drag, time ) );
					time += 0.05f;

					if ( time > 2.0f ) {
						break;
					}
					// Every point before the last is above the target height, so the visible
					// markers form an unbroken prefix of the list.
					if ( trajectoryPos[trajectoryPos.Count - 1].y <= transform.position.y ) {
						break;
					}
				}

				// 必要量オブジェの生成
				if ( trajectoryObj.Count < trajectoryPos.Count ) {
					// The pool grows to at least the number of points. Starting at Count-1 adds
					// one more object than the shortfall when the pool is not empty.
					for ( int i = ( ( trajectoryObj.Count <= 0 ) ? 0 : trajectoryObj.Count - 1 ) ; i < trajectoryPos.Count ; i++ ) {
						trajectoryObj.Add( Instantiate( trajectoryObjPref, CalcManager.mVector3Zero, Quaternion.identity ) as TrajectoryObj );
						trajectoryObj[trajectoryObj.Count - 1].transform.parent = transform;
					}
				}

				// オブジェ表示
				trajectoryObjNum = 0;
				for ( int i = 0 ; i < trajectoryObj.Count ; i++ ) {
					// The final point at or below the target height is hidden, as are surplus pool
					// objects.
					if ( i < trajectoryPos.Count && trajectoryPos[i].y > transform.position.y ) {
						trajectoryObj[i].transform.position = trajectoryPos[i];
						trajectoryObj[i].gameObject.SetActive( true );

						trajectoryObjNum++;
					}else {
						trajectoryObj[i].gameObject.SetActive( false );
					}
				}

				for ( int i = 0 ; i < trajectoryObjNum ; i++ ) {
					// The second argument falls from 1 to 0 at mid-arc and rises back to 1. The
					// fourth is 1 for the first half, then max(0, 1 - i/n - 0.2). With n=10 and
					// i=5 these are 0 and 0.3; at i=9 they are 0.8 and 0.
					trajectoryObj[i].SetColor( 1.0f, 1.0f - ( ( ( ( (float)i / (float)trajectoryObjNum ) * 2.0f ) <= 1.0f ) ? (float)i / (float)trajectoryObjNum * 2.0f : 2.0f - (float)i / (float)trajectoryObjNum * 2.0f ), 0.0f, ( i >= trajectoryObjNum / 2 ) ? Mathf.Max( 0.0f, 1.0f - (float)i / (float)trajectoryObjNum - 0.2f ) : 1.0f );
				}
				// ------------------------------
			}
		}else {
			// 弾道オブジェ消去.
			for ( int i = 0 ; i < trajectoryObj.Count ; i++ ) {
				// Not aiming, or the drag went within the cancel distance, so all preview markers
				// are hidden.
				trajectoryObj[i].gameObject.SetActive( false );
			}
		}

		fallPointPos.y = fallPointEffect.transform.position.y;
		// Moves the marker half its remaining horizontal gap each frame. A gap of 2 closes by 1,
		// then 0.5, and so on.
		fallPointEffect.transform.Translate( (fallPointPos - fallPointEffect.transform.position ) * COMPLIANCE_SPEED, Space.Self );
	}

	//===========================================================================
	// ボールをタッチしたかのチェック.
	//===========================================================================
	void TouchBall() {
		//   インパクトゲージタッチ中だったらスキップ.
		if ( isImpactGaugeTouch ) {
			// A touch that grabs the impact gauge must not also start a shot.
			return;
		}

		// シングルタッチした.
		if ( SingletonCustom<TouchManager>.Instance.CheckTouchFlg( TouchManager.TOUCH_TYPE.DOWN ) ) {
			isSingleTouch = true;
			impactGauge.StartMoveBar();
		}
	}
	
	//===========================================================================
	// 消去エフェクト生成.
	//===========================================================================
	public IEnumerator DestroyEraserEffect( float _waitTime = 0 ) {
		// A coroutine, so it has to be started with StartCoroutine. DestroyEffect runs twice after
		// the delay.
		yield return new WaitForSeconds( _waitTime );

		for ( int i = 0 ; i < 2 ; i++ ) {
			golfBall.DestroyEffect();
		}
	}

	void OnDrawGizmos() {
		// Editor-only view of the last sampled arc as red spheres.
		if ( trajectoryPos != null ) {
			Gizmos.color = Color.red;
			for ( int i = 0 ; i < trajectoryPos.Count ; i++ ) {
				Gizmos.DrawSphere( trajectoryPos[i], 0.05f );
			}
		}
	}

	//===========================================================================
	// 球が止まったかどうかを取得.
	//===========================================================================
	public bool IsBallStop() {
		return golfBall.IsConfirmStop();
	}

	//===========================================================================
	// 球が止まった位置からポイントを取得.
	//===========================================================================
	public int GetStopPoint() {
		CalcManager.mCalcVector3 = transform.position;
		CalcManager.mCalcVector3.y = golfBall.transform.position.y;

		// The horizontal distance to the target, divided by the ring width and truncated, selects
		// the point entry. With ring width 0.5 and a distance of 1.2, the index is 2.
		return GameDataParams.GetPleasureGetPoint( (int)( CalcManager.Length( CalcManager.mCalcVector3, golfBall.transform.position ) / borderValue ) );
	}

	//===========================================================================
	// 球が落ちたかどうか
	//===========================================================================
	public bool IsBallDrop() {
		return golfBall.IsDrop();
	}

	public void SetGameStartFlg( bool _flg ) { gameStartFlg = _flg; }
	/// <summary>
	/// Private and set nowhere in this class. Once true, Update returns early and the play state
	/// stops.
	/// </summary>
	void SetGameEndFlg( bool _flg ) { gameEndFlg = _flg; }
}
