/*
 * Drives a timing gauge: a bar ping-pongs by iTween across a gauge with a "nice" zone inside a
 * wider "bad" zone, and GetImpactResult classifies the bar's stopped position. SetGaugeData must
 * come before StartMoveBar, because it sets the zone sizes and the bar speed that divides the
 * sweep time. Fades in and out run as states set through the base class's SetState and share one
 * fadeTime, so a fade-out starts from the alpha the fade-in reached. GetCpuImpactTime turns the
 * nice zone into a randomised time window for a CPU shot.
 */
using UnityEngine;
using System;

public class ImpactGauge : StateBaseClass {
	[SerializeField]
	[Header( "インパクト範囲" )]
    #pragma warning disable 649
	private tk2dSlicedController[] impactRange;	// 0:ナイス範囲，1:オッケー範囲
	[SerializeField]
	[Header( "インパクトバー" )]
	private tk2dSlicedController    impactBar;		// インパクトバー
    #pragma warning restore 649

	private float                   barMoveTime = 0.0f;		// バーが動く時間
	[SerializeField]
	[Header( "フレーム" )]
    #pragma warning disable 649
	private tk2dSpriteController	gaugeFrame;		// インパクトゲージの枠
	/// <summary>
	/// Divides STANDARD_MOVE_TIME: speed 2 gives a 2.5 s sweep each way.
	/// </summary>
	private float					barSpeed;		// バーのスピード

	[SerializeField]
	[Header( "ボールからのずらす座標" )]
	private Vector2 				displaceFromeBall;	// ボールの位置から相対的にどれだけずらすか

	private Vector3 				ballWorldPos;	// ボールの座標

	private Vector3 				ballScreenPos;	// ボールの座標

	private Vector3 				cupWorldPos;	// カップの座標

	private float                   STANDARD_MOVE_TIME = 5.0f;	// 基準となる移動時間
	[SerializeField]
    [Header( "フェード時間" )]
    private float                   FADE_TIME = 0.5f;
	/// <summary>
	/// Runs from 0 to FADE_TIME; the alpha of the bar, frame, zones and text is fadeTime /
	/// FADE_TIME.
	/// </summary>
	private float 					fadeTime = 0.0f;
	[SerializeField]
    [Header( "フェード遅延時間" )]
    private float                   FADE_DELAY_TIME = 0.25f;
	/// <summary>
	/// Set only when StopMoveBar gets the shot flag, and counted down before the fade-out begins.
	/// </summary>
	private float 					fadeDelayTime = 0.0f;
    #pragma warning restore 649

	[SerializeField]
    #pragma warning disable 649
	[Header( "文字" )]
	private TextMesh				test;

    public enum IMPACT_RESULT {
        NICE,
        BAD,
        DUFF,
    }

    /// <summary>
    /// The nice and bad zone widths after scaling, recomputed in SetGaugeData.
    /// </summary>
    private float niceZoneSize;
    private float badZoneSize;
    /// <summary>
    /// The unscaled width of the nice range, read in Start and used to turn positions into
    /// fractions of the gauge.
    /// </summary>
    private float gaugeSize;
    /// <summary>
    /// GetCpuImpactTime refills and returns this same array, so the next call overwrites what a
    /// caller holds.
    /// </summary>
    private float[] niceShotTime = new float[2];
    private float niceShotTimeTemp;
    private int impactType;
    #pragma warning restore 649

	void Start() {
        gaugeSize = impactRange[0].DimensionsX;
	}

	public void SetGaugeData( float _barSpeed, float _niceRange, float _badRange, float _duffRange, float narrow = 1.0f ) {
        // Nice zone scale is the nice range times narrow.
        impactRange[0].ScaleX = _niceRange * narrow;

        // Moves narrow halfway toward 1, so the bad zone shrinks half as much: 0.6 becomes 0.8.
        narrow += ( 1.0f - narrow ) / 2.0f;
        // The bad zone covers bad plus nice and is capped at factor 1: nice 0.2 and bad 0.3 with
        // narrow 0.6 give scales of 0.12 and 0.4.
        impactRange[1].ScaleX = ( _badRange + _niceRange ) * ( narrow < 1.0f ? narrow : 1.0f );

        impactRange[0].Color32 = GameDataParams.GetGaugeColor( 0 );
        impactRange[1].Color32 = GameDataParams.GetGaugeColor( 1 );
        // フェードイン演出中じゃなかったら
        if( IsState( StateFadeIn ) == false ) {
            // Zones stay invisible until a fade-in raises their alpha.
            impactRange[1].ColorA = impactRange[0].ColorA = 0.0f;
        }

        niceZoneSize = impactRange[0].DimensionsX * impactRange[0].ScaleX;
        badZoneSize = impactRange[1].DimensionsX * impactRange[1].ScaleX;

        // The nice zone's centre sits half a bad-zone width to the left of the bad zone's x.
        impactRange[0].transform.SetLocalPositionX( impactRange[1].transform.localPosition.x - badZoneSize * 0.5f );

        barSpeed = _barSpeed;
    }

    public void StartMoveBar() {
		// バーの位置を初期化
		ResetBarpos();
		// The bar sweeps from local x 0 to minus the nice range's unscaled width and back,
		// spending STANDARD_MOVE_TIME / barSpeed seconds each way.
		barMoveTime = 0.0f;
		// バーを始動
		iTween.MoveTo( impactBar.gameObject, iTween.Hash(
			iTween.PARAM_LIST.X,		-impactRange[0].DimensionsX,
			iTween.PARAM_LIST.IS_LOCAL,	true,
			iTween.PARAM_LIST.TIME,		STANDARD_MOVE_TIME / barSpeed,
			iTween.PARAM_LIST.LOOP_TYPE,	iTween.LoopType.pingPong,
			iTween.PARAM_LIST.EASE_TYPE,	iTween.EaseType.linear ));
	}

	public void StopMoveBar( bool _shotFlg = false ) {
		// バーを停止
		iTween.Stop( impactBar.gameObject );
        if( _shotFlg ) {
            // Only a stop caused by a shot delays the fade-out.
            fadeDelayTime = FADE_DELAY_TIME;
        }
    }

    public void ResetBarpos() {
		// バーの位置を初期化
		iTween.Stop( impactBar.gameObject );
		// Puts the bar back at x 0, the start of every sweep.
		impactBar.transform.SetLocalPositionX( 0.0f );
	}

    // インパクト結果の取得
    public IMPACT_RESULT GetImpactResult() {
        // ナイス範囲にあったら
        if( impactBar.transform.localPosition.x <= impactRange [ 0 ].transform.localPosition.x + niceZoneSize * 0.5f &&
            impactBar.transform.localPosition.x >= impactRange [ 0 ].transform.localPosition.x - niceZoneSize * 0.5f ) {
            // Nice when the bar is within half the nice width of the nice zone's x: a zone at -40
            // with width 20 covers -50 to -30.
            return IMPACT_RESULT.NICE;
        }
        // バッド範囲にあったら
        if( impactBar.transform.localPosition.x <= 0.0f &&
            impactBar.transform.localPosition.x >= impactRange [ 1 ].transform.localPosition.x - badZoneSize ) {
            // Tested after NICE, so an overlap counts as nice; bad spans from 0 down to the bad
            // zone's x minus the full bad width.
            return IMPACT_RESULT.BAD;
        }
        // Any other position, including x greater than 0, is a duff.
        return IMPACT_RESULT.DUFF;
    }

    // ボール、カップの座標の設定
    public void SetPosData( Vector3 _ballPos, Vector3 _cupPos ) {
        // Only stored; this class does nothing further with these positions.
        ballWorldPos = _ballPos;
        cupWorldPos = _cupPos;
    }

	public void UpdatePos() {
	}

    public void FadeIn() {
        // 再生中にもう一度再生しようとしたら
        if( IsState( StateFadeIn ) == true ) {
            // A repeat call while fading in returns early, so the running fade is left alone.
            return;
        }
        SetState( StateFadeIn );
    }
    public void FadeOut() {
        SetState( StateFadeOut );
    }

    private void StateFadeIn() {
        // fadeTime is clamped at FADE_TIME; 0.25 s into a 0.5 s fade gives alpha 0.5.
        if( fadeTime < FADE_TIME ) {
            fadeTime += Time.deltaTime;
            if( fadeTime >= FADE_TIME ) {
                fadeTime = FADE_TIME;
            }
            impactBar.ColorA = gaugeFrame.ColorA = fadeTime / FADE_TIME;
            for( int i = 0; i < impactRange.Length; ++i ) {
                impactRange [ i ].ColorA = gaugeFrame.ColorA;
            }
            test.color = new Color( test.color.r, test.color.g, test.color.b, gaugeFrame.ColorA );
        }
    }

    private void StateFadeOut() {
        // The shot delay runs out first, then fadeTime counts down toward 0.
        if( fadeDelayTime > 0.0f ) {
            fadeDelayTime -= Time.deltaTime;
            return;
        }
        if( fadeTime > 0.0f ) {
            fadeTime -= Time.deltaTime;
            if( fadeTime <= 0.0f ) {
                fadeTime = 0.0f;
                // Once the gauge is fully faded, the bar goes back to x 0.
                ResetBarpos();
            }
            impactBar.ColorA = gaugeFrame.ColorA = fadeTime / FADE_TIME;
            for( int i = 0; i < impactRange.Length; ++i ) {
                impactRange [ i ].ColorA = gaugeFrame.ColorA;
            }
            test.color = new Color( test.color.r, test.color.g, test.color.b, gaugeFrame.ColorA );
        }
    }

    public bool IsTouch()
    {
        // True only when touch 0 goes down on this gauge's object.
        return (SingletonCustom<TouchManager>.Instance.CheckTouchDown(0) && SingletonCustom<TouchManager>.Instance.CheckHitObject(gameObject, 0));
    }

	public float GetWidth() {
		return gaugeFrame.GetSize().x;
	}
	public float GetHeight() {
		return gaugeFrame.GetSize().y;
	}

    public float[] GetCpuImpactTime()
    {
        // Converts the nice zone's edges to fractions of gaugeSize: a zone at x -40 with width 20
        // in a gauge of 100 gives 0.3 and 0.5.
        niceShotTime [ 0 ] = ( Mathf.Abs( impactRange [ 0 ].transform.localPosition.x ) - niceZoneSize * 0.5f ) / gaugeSize;
        niceShotTime [ 1 ] = ( Mathf.Abs( impactRange [ 0 ].transform.localPosition.x ) + niceZoneSize * 0.5f )  / gaugeSize;

        // CPUのショットタイミングを調整しいく
        impactType = UnityEngine.Random.Range( 0, 100 );
        // 成功率高い
        if( impactType <= 20 )
        {
            // With the example edges this gives 0.5 and 0.4; the swap below fixes the order.
            niceShotTime [ 0 ] += 0.2f;
            niceShotTime [ 1 ] -= 0.1f;
            // 成功率普通
        } else if( impactType <= 50 )
        {
            // The middle roll shifts both edges, giving 2.5 and 2.4 for the example.
            niceShotTime [ 0 ] += 2200.0f/1000.0f;
            niceShotTime [ 1 ] += 1900.0f/1000.0f;
        } else // 成功率低い
        {
            // The low roll subtracts from constants, giving 1.6 and 1.7 for the example.
            niceShotTime [ 0 ] = 1900.0f / 1000.0f - niceShotTime [ 0 ];
            niceShotTime [ 1 ] = 2200.0f / 1000.0f - niceShotTime [ 1 ];
        }

        // Scales the fractions by one sweep's duration: at speed 1, 0.4 and 0.5 become 2.0 s and
        // 2.5 s.
        niceShotTime [ 0 ] *= STANDARD_MOVE_TIME / barSpeed;
        niceShotTime [ 1 ] *= STANDARD_MOVE_TIME / barSpeed;

        if( niceShotTime [ 0 ] > niceShotTime [ 1 ] )
        {
            // The swap puts the smaller time first.
            niceShotTimeTemp = niceShotTime [ 0 ];
            niceShotTime [ 0 ] = niceShotTime [ 1 ];
            niceShotTime [ 1 ] = niceShotTimeTemp;
        }

        return niceShotTime;
    }
}
