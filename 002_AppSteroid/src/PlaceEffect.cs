/*
 * Plays a one-shot effect for a place type. Place-name letters drop in and fade, a ground sprite
 * fades in and out, a ball sprite slides and bounces or falls to rest, and for some types
 * particles fire. Awake gathers the letters for the current language and records their rest
 * positions, scales and fully transparent colours. ResetEffect restores those values and
 * deactivates the object; PlayEffect resets, reactivates and queues iTween fades and moves. Update
 * then drives the ball by elapsed time and hides the object when the countdown set by PlayEffect
 * runs out, so Awake must have run before either public method.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 場所エフェクトを単発で再生するスクリプト
/// </summary>
public class PlaceEffect : MonoBehaviour {

	/// <summary>
	/// Chooses the ground texture rewrite and particle case in PlayEffect, and which ball animation
	/// Update runs.
	/// </summary>
	[SerializeField, Header( "場所タイプ" )]
	private GameDataParams.StopPlaceType placeType;

	[SerializeField, Header("エフェクト出現時間")]
	private float APPEAR_TIME = 1.0f;

	[SerializeField, Header( "ボール" )]
	private tk2dSpriteController ball;
	/// <summary>
	/// Ball colour with alpha forced to 0, applied by ResetEffect and used as the ball's fade-out
	/// target.
	/// </summary>
	private Color ballColor;
	/// <summary>
	/// Seconds since PlayEffect; Update moves the ball only while this is at most BALL_MOVE_TIME.
	/// </summary>
	private float ballMoveTime;
	private Vector3 defBallLocalPos;

	[SerializeField, Header("文字毎のずれ")]
	private float INTERVAL_TIME = 0.2f;
	/// <summary>
	/// Ground texture name cached on the first FAIRWAY play, so every later play substitutes into
	/// the name still holding "00" rather than an already rewritten one.
	/// </summary>
	private string fairwayBaseName = string.Empty;
	[SerializeField, Header("文字表示遅延時間")]
	private float TEXT_DELAY = 0.5f;

	[SerializeField, Header("場所文字")]
	private tk2dSpriteController[] placeTextJP;
	[SerializeField, Header("Place文字")]
	private tk2dSpriteController[] placeTextEN;
	/// <summary>
	/// Letters for the current language; the three lists below hold, at the same index, each
	/// letter's transparent colour, rest position and rest scale.
	/// </summary>
	private List<tk2dSpriteController>	placeTextList = new List<tk2dSpriteController>();
	private List<Color>					placeTextColor = new List<Color>();
	private List<Vector3>				defPlaceTextLocalPos = new List<Vector3>();
	private List<Vector3>				defPlaceTextLocalScale = new List<Vector3>();

	[SerializeField, Header("地面")]
	private tk2dSpriteController placeGround;
	private Color placeGroundColor;

	private Color colorTemp;

	[SerializeField, Header("付属エフェクト")]
	private ParticleSystem[] optionEffect;

	[SerializeField, Header("エフェクト表示時間")]
	private float SHOW_TIME = 0.5f;
	[SerializeField, Header("ボール移動時間")]
	private float BALL_MOVE_TIME = 1.0f;

	private float hideTime;

	/// <summary>
	/// The language is read once here, so a language change after Awake does not reach this
	/// instance.
	/// </summary>
	private void Awake() {
		if ( Define.IsEnglishLanguage() ) {
			for ( int i = 0; i < placeTextEN.Length; ++i ) {
				placeTextList.Add( placeTextEN[i] );
			}
		} else {
			for ( int i = 0; i < placeTextJP.Length; ++i ) {
				placeTextList.Add( placeTextJP[i] );
			}
		}

		for ( int i = 0; i < placeTextList.Count; ++i ) {
			colorTemp				= placeTextList[i].Color;
			// Letters start invisible, and the stored alpha-0 colour is both the reset colour and
			// the fade-out target.
			colorTemp.a				= 0;
			placeTextList[i].Color	= colorTemp;
			placeTextColor.Add( placeTextList[i].Color );
			defPlaceTextLocalPos.Add( placeTextList[i].transform.localPosition );
			defPlaceTextLocalScale.Add( placeTextList[i].transform.localScale );
		}

		// Ground and ball transparent colours are only recorded here; they are applied when
		// ResetEffect runs.
		colorTemp			= placeGround.Color;
		colorTemp.a			= 0;
		placeGroundColor	= colorTemp;

		colorTemp		= ball.Color;
		colorTemp.a		= 0;
		ballColor		= colorTemp;
		defBallLocalPos = ball.transform.localPosition;
	}

	public void ResetEffect() {
		for ( int i = 0; i < placeTextList.Count; ++i ) {
			// Stopping running tweens first keeps an interrupted play from overwriting the
			// restored values on later frames.
			iTween.Stop( placeTextList[i].gameObject );
			placeTextList[i].Color				= placeTextColor[i];
			placeTextList[i].transform.localPosition	= defPlaceTextLocalPos[i];
			placeTextList[i].transform.localScale		= defPlaceTextLocalScale[i];
			placeTextList[i].transform.SetLocalEulerAnglesZ( 0 );
		}
		iTween.Stop( placeGround.gameObject );
		placeGround.Color = placeGroundColor;
		iTween.Stop( ball.gameObject );
		ball.Color = ballColor;
		for ( int i = 0; i < optionEffect.Length; ++i ) {
			optionEffect[i].Clear();
			optionEffect[i].Stop();
		}
		// Deactivating stops Update, so the ball freezes and the hide countdown pauses until
		// PlayEffect reactivates the object.
		this.gameObject.SetActive( false );
	}


	/// <summary>
	/// エフェクトを再生
	/// </summary>
	public void PlayEffect( PlaceEffectManager.FairwayTyp _fairwayTyp ) {
		switch ( placeType ) {
		case GameDataParams.StopPlaceType.FAIRWAY:
			// "00" in the cached name becomes the two-digit enum value, e.g. ICE_POND (14) gives
			// "14", while NORMAL keeps "00".
			if ( fairwayBaseName == string.Empty ) {
				fairwayBaseName = placeGround.TextureName;
			}
			placeGround.TextureName = fairwayBaseName.Replace( "00", ( (int)_fairwayTyp ).ToString( "D2" ) );
			break;
		case GameDataParams.StopPlaceType.ROUGH:
			// On a Theme course, ROUGH rewrites "00" to "01" for SCIENCE or "02" for
			// ARTS_AND_CRAFTS, and only a name still containing "00" is rewritten.
			if ( GameSaveData.CheckPlayCourseKind( GameSaveData.CourseKind.Theme ) ) {
				if ( placeGround.TextureName.IndexOf( "00" ) >= 0 && GameSaveData.CheckSelectAreaNo( GameDataParams.AreaTheme.SCIENCE ) ) {
					placeGround.TextureName = placeGround.TextureName.Replace( "00", "01" );
				} else if ( placeGround.TextureName.IndexOf( "00" ) >= 0 && GameSaveData.CheckSelectAreaNo( GameDataParams.AreaTheme.ARTS_AND_CRAFTS ) ) {
					placeGround.TextureName = placeGround.TextureName.Replace( "00", "02" );
				}
			}
			break;
		}

		// Reset runs before activation so the Y read by MoveFrom below is the rest height, not
		// where an interrupted play left the letter.
		ResetEffect();
		this.gameObject.SetActive( true );

		for ( int i = 0; i < placeTextList.Count; ++i ) {
			// Each letter drops with a bounce from 50 units above, delayed by i * INTERVAL_TIME +
			// TEXT_DELAY; with defaults letter 0 starts at 0.5 s and letter 2 at 0.9 s.
			iTween.MoveFrom( placeTextList[i].gameObject, iTween.Hash(
				iTween.PARAM_LIST.TIME, APPEAR_TIME,
				iTween.PARAM_LIST.DELAY, i * INTERVAL_TIME + TEXT_DELAY,
				iTween.PARAM_LIST.Y, placeTextList[i].transform.localPosition.y + 50.0f,
				iTween.PARAM_LIST.IS_LOCAL, true,
				iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBounce
				) );
			colorTemp	= placeTextColor[i];
			colorTemp.a = 1;
			iTween.ColorTo( placeTextList[i].gameObject, iTween.Hash(
				iTween.PARAM_LIST.TIME, APPEAR_TIME,
				iTween.PARAM_LIST.DELAY, i * INTERVAL_TIME + TEXT_DELAY,
				iTween.PARAM_LIST.COLOR, colorTemp
				) );
			// Every letter starts fading back at the same moment, after the last letter's stagger
			// plus SHOW_TIME and TEXT_DELAY: 3 letters with defaults give 0.6 + 0.5 + 0.5 = 1.6 s,
			// ending at 2.6 s.
			iTween.ColorTo( placeTextList[i].gameObject, iTween.Hash(
				iTween.PARAM_LIST.TIME, APPEAR_TIME,
				iTween.PARAM_LIST.DELAY, placeTextList.Count * INTERVAL_TIME + SHOW_TIME + TEXT_DELAY,
				iTween.PARAM_LIST.COLOR, placeTextColor[i]
				) );
		}

		colorTemp = placeGroundColor;
		colorTemp.a = 1;
		// The ground fades in at once, without the text delay, and fades out on the letters'
		// schedule.
		iTween.ColorTo( placeGround.gameObject, iTween.Hash(	
				iTween.PARAM_LIST.TIME,  APPEAR_TIME,
				iTween.PARAM_LIST.DELAY, 0,
				iTween.PARAM_LIST.COLOR, colorTemp
			) );
		iTween.ColorTo( placeGround.gameObject, iTween.Hash( 
				iTween.PARAM_LIST.TIME, APPEAR_TIME,
				iTween.PARAM_LIST.DELAY, placeTextList.Count * INTERVAL_TIME + SHOW_TIME + TEXT_DELAY,
				iTween.PARAM_LIST.COLOR, placeGroundColor
			) );

		colorTemp = ballColor;
		colorTemp.a = 1;
		// The ball fades in over half of APPEAR_TIME so it is visible while Update moves it.
		iTween.ColorTo( ball.gameObject, iTween.Hash(
				iTween.PARAM_LIST.TIME, APPEAR_TIME * 0.5f,
				iTween.PARAM_LIST.COLOR, colorTemp
			) );
		iTween.ColorTo( ball.gameObject, iTween.Hash(
				iTween.PARAM_LIST.TIME, APPEAR_TIME,
				iTween.PARAM_LIST.DELAY, placeTextList.Count * INTERVAL_TIME + SHOW_TIME + TEXT_DELAY,
				iTween.PARAM_LIST.COLOR, ballColor
			) );
		// Zeroing restarts the path: the next Update puts the ball 500 units left of and 200 above
		// its rest position.
		ballMoveTime = 0;


		switch ( placeType ) {
		case GameDataParams.StopPlaceType.WATER_HAZARD:
		case GameDataParams.StopPlaceType.BUNKER:
		case GameDataParams.StopPlaceType.LAVA_POND:
			for ( int i = 0; i < optionEffect.Length; ++i ) {
				// Particles wait 0.8 of the ball move time (0.8 s with defaults), so they start
				// close to the ball's arrival.
				optionEffect[i].startDelay = BALL_MOVE_TIME * 0.8f;
				optionEffect[i].Play();
			}
			break;
		}
		// Same value GetProductionTime returns: 3 letters with defaults give (1.0 + 0.6) * 2 + 0.5
		// = 3.7 s.
		hideTime = ( APPEAR_TIME + INTERVAL_TIME * placeTextList.Count ) * 2 + SHOW_TIME;
	}

	private void Update() {
		hideTime		-= Time.deltaTime;
		ballMoveTime	+= Time.deltaTime;
		// After BALL_MOVE_TIME the ball keeps its last frame's position while the hide countdown
		// keeps running.
		if ( ballMoveTime <= BALL_MOVE_TIME ) {
			if ( ballMoveTime > BALL_MOVE_TIME ) {
				ballMoveTime = BALL_MOVE_TIME;
			}

			switch ( placeType ) {
			case GameDataParams.StopPlaceType.FAIRWAY:
				FairwayBallAnimation( );
				break;
			case GameDataParams.StopPlaceType.GREEN:
				GreenBallAnimation();
				break;
			case GameDataParams.StopPlaceType.BUNKER:
				BunkerBallAnimation();
				break;
			case GameDataParams.StopPlaceType.WATER_HAZARD:
			case GameDataParams.StopPlaceType.POND:
			case GameDataParams.StopPlaceType.LAVA_POND:
				WaterHazardBallAnimation();
				break;
			case GameDataParams.StopPlaceType.ROUGH:
				RoughBallAnimation();
				break;
			case GameDataParams.StopPlaceType.OB:
				OBBallAnimation();
				break;
			// Types not listed use the fairway path.
			default:
				FairwayBallAnimation();
				break;
			}
		}

		if ( hideTime <= 0 ) {
			this.gameObject.SetActive( false );
		}
	}

	private void FairwayBallAnimation() {
		// X eases out from 500 left to rest. Y runs the bounce at double speed so it ends in half
		// the move time, and Mathf.Max keeps it at or above rest height. Z unwinds ten full turns
		// (3600 degrees) to 0.
		ball.transform.SetLocalPositionX( iTween.easeOutCubic( defBallLocalPos.x - 500, defBallLocalPos.x, ballMoveTime / BALL_MOVE_TIME ) );
		ball.transform.SetLocalPositionY( Mathf.Max( defBallLocalPos.y, iTween.easeOutBounce( defBallLocalPos.y + 200, defBallLocalPos.y, ballMoveTime*2 / BALL_MOVE_TIME ) ) );
		ball.transform.SetEulerAnglesZ( iTween.easeOutCubic(3600, 0, ballMoveTime / BALL_MOVE_TIME) );
	}
	/// <summary>
	/// Same path as the fairway ball.
	/// </summary>
	private void GreenBallAnimation() {
		ball.transform.SetLocalPositionX(iTween.easeOutCubic( defBallLocalPos.x - 500, defBallLocalPos.x, ballMoveTime / BALL_MOVE_TIME ));
		ball.transform.SetLocalPositionY( Mathf.Max(defBallLocalPos.y, iTween.easeOutBounce( defBallLocalPos.y + 200, defBallLocalPos.y, ballMoveTime * 2 / BALL_MOVE_TIME ) ) );
		ball.transform.SetEulerAnglesZ(iTween.easeOutCubic(3600, 0, ballMoveTime / BALL_MOVE_TIME));
	}
	private void BunkerBallAnimation() {
		// X moves at constant speed while Y falls from 200 above with easeInQuad, speeding up into
		// rest instead of bouncing. An exact end time snaps Y to rest.
		ball.transform.SetLocalPositionX( iTween.linear( defBallLocalPos.x - 500, defBallLocalPos.x, ballMoveTime / BALL_MOVE_TIME ) );
		ball.transform.SetLocalPositionY( ballMoveTime == BALL_MOVE_TIME ? defBallLocalPos.y : iTween.easeInQuad( defBallLocalPos.y+200, defBallLocalPos.y, ballMoveTime / BALL_MOVE_TIME ) );
		ball.transform.SetEulerAnglesZ(Mathf.Max(0, iTween.easeOutCubic(3600, 0, ballMoveTime / BALL_MOVE_TIME)));
	}
	/// <summary>
	/// Same fall as the bunker, shared by water hazard, pond and lava pond.
	/// </summary>
	private void WaterHazardBallAnimation() {
		ball.transform.SetLocalPositionX( iTween.linear( defBallLocalPos.x - 500, defBallLocalPos.x, ballMoveTime / BALL_MOVE_TIME ) );
		ball.transform.SetLocalPositionY( ballMoveTime == BALL_MOVE_TIME ? defBallLocalPos.y : iTween.easeInQuad( defBallLocalPos.y+200, defBallLocalPos.y, ballMoveTime / BALL_MOVE_TIME ) );
		ball.transform.SetEulerAnglesZ( Mathf.Max( 0, iTween.easeOutCubic(3600, 0, ballMoveTime / BALL_MOVE_TIME) ) );
	}
	/// <summary>
	/// As the fairway path, but the bounce runs at 1.5 times speed and finishes at two thirds of
	/// the move time.
	/// </summary>
	private void RoughBallAnimation() {
		ball.transform.SetLocalPositionX(iTween.easeOutCubic(defBallLocalPos.x - 500, defBallLocalPos.x, ballMoveTime / BALL_MOVE_TIME));
		ball.transform.SetLocalPositionY( Mathf.Max(defBallLocalPos.y, iTween.easeOutBounce( defBallLocalPos.y + 200, defBallLocalPos.y, ballMoveTime * 1.5f / BALL_MOVE_TIME ) ) );
		ball.transform.SetEulerAnglesZ( Mathf.Max(0, iTween.easeOutCubic(3600, 0, ballMoveTime / BALL_MOVE_TIME)) );
	}
	/// <summary>
	/// Same path as the fairway ball.
	/// </summary>
	private void OBBallAnimation() {
		ball.transform.SetLocalPositionX(iTween.easeOutCubic(defBallLocalPos.x - 500, defBallLocalPos.x, ballMoveTime / BALL_MOVE_TIME));
		ball.transform.SetLocalPositionY( Mathf.Max(defBallLocalPos.y, iTween.easeOutBounce( defBallLocalPos.y + 200, defBallLocalPos.y, ballMoveTime * 2 / BALL_MOVE_TIME ) ) );
		ball.transform.SetEulerAnglesZ(iTween.easeOutCubic(3600, 0, ballMoveTime / BALL_MOVE_TIME));
	}

	/// <summary>
	/// Total play length, computed by the same formula PlayEffect uses for its hide countdown.
	/// </summary>
	public float GetProductionTime() {
		return ( APPEAR_TIME + INTERVAL_TIME * placeTextList.Count ) * 2 + SHOW_TIME;
	}

	public float GetAppearTime() {
		return APPEAR_TIME;
	}

	public float GetShowTime() {
		return SHOW_TIME;
	}

}
