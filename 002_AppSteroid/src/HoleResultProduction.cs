/*
 * Shows a hole result, a place text and a distance text, that fades in, holds and fades out,
 * stepped by Update through four states. Start(string, int) fills the texts and enters FADE_IN.
 * Each phase counts productionTime up to its limit, resets it to zero and moves on until it
 * reaches NONE. Hide jumps straight to NONE and leaves everything transparent.
 */
using UnityEngine;

public class HoleResultProduction : MonoBehaviour
{
	/// <summary>
	/// アニメーション時間
	/// </summary>
	[Header( "アニメーション時間" )]
	[SerializeField]
	private float PRODUCTION_TIME = 0.5f;
	/// <summary>
	/// アニメーション時間
	/// </summary>
	[Header( "アニメーション時間" )]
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
		/// Update leaves colours alone in this state.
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

	// Update is called once per frame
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
				// Alpha rises linearly: 0.25 s into the default 0.5 s fade gives 0.5.
				background[i].ColorA = productionTime / PRODUCTION_TIME;
			}

			for ( int i = 0; i < resultText.Length; ++i )
			{
				colorTemp = resultText[i].color;
				colorTemp.a = productionTime / PRODUCTION_TIME;
				resultText[i].color = colorTemp;
			}

			//終了条件
			if ( productionTime >= PRODUCTION_TIME )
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
				// PRODUCTION_TIME sets the length of both fades, and SHOW_TIME sets only the hold.
				background[i].ColorA = 1f - (productionTime / PRODUCTION_TIME);
			}

			for ( int i = 0; i < resultText.Length; ++i )
			{
				colorTemp = resultText[i].color;
				colorTemp.a = 1f - ( productionTime / PRODUCTION_TIME );
				resultText[i].color = colorTemp;
			}

			//終了条件
			if ( productionTime >= PRODUCTION_TIME )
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
	/// <param name="_splace"></param>
	/// <param name="_distance"></param>
	public void Start( string _splace, int _distance )
	{
		// Game code calls this overload; Unity's parameterless Start only resets the state.
		// Calling it during a run restarts the fade-in with productionTime at zero.
		productionType = PRODUCTION_TYPE.FADE_IN;
		resultText[0].text = _splace;
		// resultText needs at least two entries: [0] gets the place string and [1] gets a label,
		// the distance and "cm".
		resultText[1].text = "飛距離" + _distance.ToString() + "cm";
		productionTime = 0f;
	}

	/// <summary>
	/// 非表示にする
	/// </summary>
	public void Hide()
	{
		// Update changes nothing in NONE, so the zero alpha set below lasts until the next Start.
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
		// With the defaults, 0.5 × 2 + 1 = 2.0 seconds.
		return PRODUCTION_TIME * 2f + SHOW_TIME;
	}
}
