/*
 * Plays a give-up banner: each letter drops in with a bounce and fades in after the one before it,
 * a background fades in and out with them, particle effects play, and a sound effect starts after
 * a delay. Awake picks the English or Japanese letter set and records each letter's transparent
 * colour, position and scale. ResetEffect restores those values before each run and on Hide.
 * Update counts hideTime down and deactivates the object at zero, and PlayEffect activates it
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ギブアップ演出
/// </summary>
public class GiveUpProduction : MonoBehaviour
{
	//表示する文字リスト
	private List<tk2dClippedController> textList = new List<tk2dClippedController>();

	//初期色登録用
	private List<Color> textColor = new List<Color>();

	/// <summary>
	/// エフェクト出現時間
	/// </summary>
	[Header( "エフェクト出現時間" )]
	[SerializeField]
	private float APPEAR_TIME = 1f;
	/// <summary>
	/// 文字毎のずれ
	/// </summary>
	[Header( "文字毎のずれ" )]
	[SerializeField]
	private float INTERVAL_TIME = 0.2f;
	/// <summary>
	/// 文字表示遅延時間
	/// </summary>
	[Header( "文字表示遅延時間" )]
	[SerializeField]
	private float TEXT_DELAY = 0.5f;
	/// <summary>
	/// エフェクト表示時間
	/// </summary>
	[Header( "エフェクト表示時間" )]
	[SerializeField]
	private float SHOW_TIME = 0.5f;
	/// <summary>
	/// 文字
	/// </summary>
	[Header( "文字" )]
	[SerializeField]
	private tk2dClippedController[] placeTextJP;
	/// <summary>
	/// 文字EN
	/// </summary>
	[Header( "文字EN" )]
	[SerializeField]
	private tk2dClippedController[] placeTextEN;

	/// <summary>
	/// 付属エフェクト
	/// </summary>
	[Header( "付属エフェクト" )]
	[SerializeField]
	private ParticleSystem[] optionEffect;

	/// <summary>
	/// 背景
	/// </summary>
	[Header( "背景" )]
	[SerializeField]
	private tk2dSpriteController back;

	/// <summary>
	/// Scratch colour reused by Awake and PlayEffect.
	/// </summary>
	private Color colorTemp;

	/// <summary>
	/// Rest positions and scales of each letter, indexed the same as textList and textColor.
	/// </summary>
	List<Vector3> defTextLocalPos  = new List<Vector3>();
	List<Vector3> defTextLocalScale = new List<Vector3>();

	//表示時間
	private float hideTime = 0f;

	/// <summary>
	/// 起動
	/// </summary>
	private void Awake()
	{
		// Only the set chosen here is animated; the other array is left untouched.
		if ( Define.IsEnglishLanguage() )
		{
			for ( int i = 0; i < placeTextEN.Length; ++i )
			{
				textList.Add( placeTextEN[i] );
			}
		}
		else
		{
			for ( int i = 0; i < placeTextJP.Length; ++i )
			{
				textList.Add( placeTextJP[i] );
			}
		}

		for ( int i = 0; i < textList.Count; ++i )
		{
			colorTemp = textList[i].Color;
			colorTemp.a = 0f;
			textList[i].Color = colorTemp;

			// The stored colour has alpha 0, so restoring it in ResetEffect hides the letter, and
			// the fade-out tween also returns to it.
			textColor.Add( textList[i].Color );

			defTextLocalPos.Add( textList[i].transform.localPosition );
			defTextLocalScale.Add( textList[i].transform.localScale );
		}
		ResetEffect();
	}
	
	/// <summary>
	/// エフェクトのリセット
	/// </summary>
	private void ResetEffect()
	{
		for ( int i = 0; i < textList.Count; ++i )
		{
			// Stopping running tweens first keeps a previous run from overwriting the restored
			// values.
			iTween.Stop( textList[i].gameObject );
			textList[i].Color = textColor[i];
			textList[i].transform.localPosition = defTextLocalPos[i];
			textList[i].transform.localScale = defTextLocalScale[i];
			textList[i].transform.SetLocalEulerAnglesZ( 0f );
		}

		iTween.Stop( back.gameObject );
		back.ColorA = 0f;

		for ( int i = 0; i < optionEffect.Length; ++i )
		{
			optionEffect[i].Stop();
			optionEffect[i].Clear();
		}
	}

	/// <summary>
	/// エフェクトの再生
	/// </summary>
	public void PlayEffect()
	{
		ResetEffect();
		// ResetEffect runs before activation, so the letters become visible already transparent
		// and in their rest positions.
		gameObject.SetActive( true );

		// With the default 0.5 delay and 0.2 interval, letter 0 starts at 0.5 s, letter 1 at 0.7 s
		// and letter 3 at 1.1 s. MoveFrom drops each letter from 200 units above its rest
		// position.
		for ( int i = 0; i < textList.Count; ++i )
		{
			//移動
			iTween.MoveFrom( textList[i].gameObject, iTween.Hash( iTween.PARAM_LIST.IS_LOCAL, true, iTween.PARAM_LIST.Y, defTextLocalPos[i].y + 200f, iTween.PARAM_LIST.TIME, APPEAR_TIME, iTween.PARAM_LIST.DELAY, i * INTERVAL_TIME + TEXT_DELAY, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBounce ) );

			//フェード　保管
			colorTemp = textColor[i];
			colorTemp.a = 1f;
			iTween.ColorTo( textList[i].gameObject, iTween.Hash( iTween.PARAM_LIST.TIME, APPEAR_TIME, iTween.PARAM_LIST.DELAY, i * INTERVAL_TIME + TEXT_DELAY, iTween.PARAM_LIST.COLOR, colorTemp, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInQuad ) );
			
			//フェード　アウト
			iTween.ColorTo( textList[i].gameObject, iTween.Hash( iTween.PARAM_LIST.TIME, APPEAR_TIME, iTween.PARAM_LIST.DELAY, textList.Count * INTERVAL_TIME + SHOW_TIME + TEXT_DELAY, iTween.PARAM_LIST.COLOR, textColor[i] ) );
		}

		//背景　フェード　保管
		colorTemp = back.Color;
		// The background fade-in starts after TEXT_DELAY, at the same time as letter 0.
		colorTemp.a = 1f;
		iTween.ColorTo( back.gameObject, iTween.Hash( iTween.PARAM_LIST.TIME, APPEAR_TIME, iTween.PARAM_LIST.DELAY, TEXT_DELAY, iTween.PARAM_LIST.COLOR, colorTemp, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInQuad ) );

		//背景　フェード　アウト
		colorTemp.a = 0f;
        // Every letter and the background start fading out at count × interval + SHOW_TIME +
        // TEXT_DELAY, whatever each letter's own start. With 4 letters and the defaults, that is
        // 0.8 + 0.5 + 0.5 = 1.8 s.
        iTween.ColorTo(back.gameObject, iTween.Hash(iTween.PARAM_LIST.TIME, APPEAR_TIME, iTween.PARAM_LIST.DELAY, textList.Count * INTERVAL_TIME + SHOW_TIME + TEXT_DELAY, iTween.PARAM_LIST.COLOR, colorTemp));

		for ( int i = 0; i < optionEffect.Length; ++i )
		{
			optionEffect[i].Play();
		}

		//表示時間計算
		hideTime = ( APPEAR_TIME + INTERVAL_TIME * textList.Count ) * 2f + SHOW_TIME * 2f;
		// With 4 letters and the default times, hideTime is (1 + 0.8) × 2 + 0.5 × 2 = 4.6 s. The
		// sound waits INTERVAL_TIME + TEXT_DELAY, 0.7 s by default, which is when letter 1 starts.
		Invoke( "DelaySePlay", INTERVAL_TIME + TEXT_DELAY );
	}

	/// <summary>
	/// 非表示
	/// </summary>
	public void Hide()
	{
		ResetEffect();
		SingletonCustom<AudioManager>.Instance.SeStop( AudioManager.SE_INDEX.SHOT_DUFF );
		// Dropping a pending DelaySePlay stops the sound from starting after the banner has been
		// hidden.
		CancelInvoke();
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void Update()
	{
		hideTime -= Time.deltaTime;
		if ( hideTime <= 0f )
		{
			// hideTime starts at zero, so an object that is active before any PlayEffect call is
			// switched off on its first frame.
			gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// 演出の更新時間を取得
	/// </summary>
	public float GetProductionTime()
	{
		// This is one SHOW_TIME shorter than hideTime: 4 letters with the defaults give 4.1 s
		// against 4.6 s.
		return ( APPEAR_TIME + INTERVAL_TIME * textList.Count ) * 2f + SHOW_TIME;
	}

	/// <summary>
	/// ギブアップ演出の出現時間を取得
	/// </summary>
	public float GetAppearTime()
	{
		return APPEAR_TIME;
	}
	/// <summary>
	/// ギブアップ演出の表示時間を取得
	/// </summary>
	public float GetShowTime()
	{
		return SHOW_TIME;
	}

	/// <summary>
	/// ギブアップＳＥの遅延再生
	/// </summary>
	private void DelaySePlay()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.SHOT_DUFF, false, 0f, 1f, 1f );
	}
}
