/*
 * Shows a distance readout that fades in, holds and fades out. Update drives it frame by frame
 * through a four-state machine. Start(int, float, float) sets the timings and text and enters
 * FADE_IN. Each phase counts productionTime up to its limit, resets it to zero and moves to the
 * next state, ending back at NONE. Hide cuts the sequence short and makes everything transparent.
 */
using UnityEngine;

/// <summary>
/// 飛距離UI
/// </summary>
public class FlyingDistanceProduction : MonoBehaviour
{
	/// <summary>
	/// フェードイン時間
	/// </summary>
	[Header( "アニメーション時間" )]
	[SerializeField]
	private float APPEAR_TIME = 0.5f;
	/// <summary>
	/// 表示時間
	/// </summary>
	[Header( "表示時間" )]
	[SerializeField]
	private float SHOW_TIME = 1f;

	/// <summary>
	/// 背景
	/// </summary>
	[Header( "背景" )]
	[SerializeField]
	private tk2dSpriteController[] background;

	/// <summary>
	/// テキスト
	/// </summary>
	[Header( "テキスト" )]
	[SerializeField]
	private TextMesh[] resultText;

	/// <summary>
	/// 演出終了までの時間
	/// </summary>
	float productionTime = 0f;

	/// <summary>
	/// 演出状態
	/// </summary>
	private enum PRODUCTION_TYPE
	{
		/// <summary>
		/// Update does nothing in this state, so alpha stays at whatever was last set.
		/// </summary>
		NONE,				//非表示
		FADE_IN,			//フェードイン
		SHOW,				//表示
		FADE_OUT,			//フェードアウト
	}

	//演出タイプ
	private PRODUCTION_TYPE productionType = PRODUCTION_TYPE.NONE;

	//色情報キャッシュ
	private Color colorTemp;

	/// <summary>
	/// 初期化
	/// </summary>
	private void Start()
	{
		productionType = PRODUCTION_TYPE.NONE;
	}

	/// <summary>
	///	更新関数
	/// </summary>
	private void Update()
	{
		switch( productionType )
		{
			//フェードイン
		case PRODUCTION_TYPE.FADE_IN:
			productionTime += Time.deltaTime;

			//テクスチャ更新
			for ( int i = 0; i < background.Length; ++i )
			{
				// Alpha is elapsed time over APPEAR_TIME: 0.25 s into a 0.5 s fade gives 0.5.
				background[i].ColorA = productionTime / APPEAR_TIME;
			}

			for ( int i = 0; i < resultText.Length; ++i )
			{
				colorTemp = resultText[i].color;
				colorTemp.a = productionTime / APPEAR_TIME;
				resultText[i].color = colorTemp;
			}

			//終了条件
			if ( productionTime >= APPEAR_TIME )
			{
				// Resetting the timer lets the SHOW phase count its hold time from zero.
				productionType = PRODUCTION_TYPE.SHOW;
				productionTime = 0f;
			}

			break;

			//表示
		case PRODUCTION_TYPE.SHOW:
			productionTime += Time.deltaTime;

			//終了条件
			if ( productionTime >= SHOW_TIME )
			{
				productionType = PRODUCTION_TYPE.FADE_OUT;
				productionTime = 0f;
			}

			break;

			//フェードアウト
		case PRODUCTION_TYPE.FADE_OUT:
			productionTime += Time.deltaTime;

			for ( int i = 0; i < background.Length; ++i )
			{
				// The fade-out reuses APPEAR_TIME, so the fade-in and fade-out take the same time.
				background[i].ColorA = 1f - (productionTime / APPEAR_TIME);
			}

			for ( int i = 0; i < resultText.Length; ++i )
			{
				colorTemp = resultText[i].color;
				colorTemp.a = 1f - ( productionTime / APPEAR_TIME );
				resultText[i].color = colorTemp;
			}

			//終了条件
			if ( productionTime >= APPEAR_TIME )
			{
				productionType = PRODUCTION_TYPE.NONE;
				productionTime = 0f;
			}

			break;

		}
	}

	/// <summary>
	/// スタート
	/// </summary>
	/// <param name="_distance"></param>
	public void Start( int _distance, float _appear, float _showTime )
	{
		//フェードイン、フェードアウトの時間を設定
		APPEAR_TIME = _appear;
		//表示時間を設定
		SHOW_TIME = _showTime;
		// Game code calls this overload because it takes parameters; Unity's parameterless Start
		// only sets NONE. The timings passed in replace the inspector values for this run and for
		// later ones.
		productionType = PRODUCTION_TYPE.FADE_IN;
		// Only the second text changes, so resultText needs at least two entries.
		resultText[1].text = _distance.ToString() + "cm";
		productionTime = 0f;
	}

	/// <summary>
	/// 非表示にする
	/// </summary>
	public void Hide()
	{
		productionType = PRODUCTION_TYPE.NONE;
		productionTime = 0f;

		for ( int i = 0; i < background.Length; ++i )
		{
			background[i].ColorA = 0f;
		}

		for ( int i = 0; i < resultText.Length; ++i )
		{
			colorTemp = resultText[i].color;
			colorTemp.a = 0f;
			resultText[i].color = colorTemp;
		}
	}

	/// <summary>
	/// 演出時間
	/// </summary>
	public float ProductionTime()
	{
		// The total is both fades plus the hold: with 0.5 and 1 it gives 2.0 seconds.
		return APPEAR_TIME * 2f + SHOW_TIME;
	}
}
