/*
 * Plays a set of particle effects for one kind of cup-in, then destroys its own GameObject after
 * SHOW_TIME seconds. PlayEffect must run in the same frame the object is created, because hideTime
 * starts at zero and the first Update would otherwise destroy it. For the FOUR_MORE_OVER kind, the
 * score's digits are written into digit effects from slot 2 onward, and the text anchor is shifted
 * by the digit count.
 */
using UnityEngine;

public class CupInEffect : MonoBehaviour
{
	/// <summary>
	/// エフェクト表示時間
	/// </summary>
	[Header( "エフェクト表示時間" )]
	[SerializeField]
	private float SHOW_TIME = 0.5f;
	/// <summary>
	/// テキストアンカー
	/// </summary>
	[Header( "テキストアンカー" )]
	[SerializeField]
	private Transform textAnchor;

	/// <summary>
	/// カップインの種類
	/// </summary>
	[Header( "カップイン種類" )]
	[SerializeField]
	private GameDataParams.CupInType cupInType;

	/// <summary>
	/// カップインエフェクト
	/// </summary>
	[Header( "カップインエフェクト" )]
	[SerializeField]
	private ParticleSystem[] cupInEffect;

	//表示時間
	private float hideTime = 0f;

	/// <summary>
	/// エフェクトの初期化
	/// </summary>
	public void ResetEffect()
	{
		// Null slots are skipped here, but PlayEffect calls Play on its entries without this
		// check.
		for ( int i = 0; i < cupInEffect.Length; ++i )
		{
			if ( cupInEffect[i] != null )
			{
				cupInEffect[i].Stop();
				cupInEffect[i].Clear();
			}
		}
	}

	/// <summary>
	/// エフェクト再生
	/// </summary>
	public void PlayEffect( int _score = 0 )
	{
		if ( cupInType == GameDataParams.CupInType.FOUR_MORE_OVER )
		{
			SettingsFourMoreOver( _score.ToString() );
		}

		ResetEffect();
		if ( cupInType == GameDataParams.CupInType.FOUR_MORE_OVER )
		{
			// A score below 10 has one digit, so only slots 0 to 2 play, with slot 2 showing that
			// digit.
			if ( _score < 10 )
			{
				for ( int i = 0; i < 3; ++i )
				{
					cupInEffect[i].Play();
				}
			}
			else
			{
				for ( int i = 0; i < cupInEffect.Length; ++i )
				{
					cupInEffect[i].Play();
				}
			}
		}
		else
		{
			for ( int i = 0; i < cupInEffect.Length; ++i )
			{
				cupInEffect[i].Play();
			}
		}
		// Restarts the countdown that Update uses to destroy this object.
		hideTime = SHOW_TIME;
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void Update()
	{
		hideTime -= Time.deltaTime;
		if ( hideTime <= 0f )
		{
			Destroy( this.gameObject );
		}
	}

	/// <summary>
	/// フォーモアオーバーの場合ScoreEffectの設定を行う
	/// </summary>
	/// <param name="_score"></param>
	private void SettingsFourMoreOver( string _score )
	{
		// For score 7, slot 2 alone gets 7. For score 12, the string "12" puts 1 into slot 2 and 2
		// into slot 3.
		if ( int.Parse( _score ) < 10 )
		{
			cupInEffect[2].GetComponent<noEffectChanger>().EffectNo = int.Parse( _score.ToString() );
		}
		else
		{
			for ( int i = 0; i < _score.Length; ++i )
			{
				cupInEffect[i + 2].GetComponent<noEffectChanger>().EffectNo = int.Parse( _score[i].ToString() );
			}
		}

		// The offset is half of 86 units times the digit count plus one: "7" gives -86 and "12"
		// gives -129.
		textAnchor.SetLocalPositionX( -( 86f * ( _score.Length + 1 ) ) * 0.5f );
	}

	/// <summary>
	/// 演出の更新時間を取得
	/// </summary>
	public float GetProductionTime()
	{
		// This is the same SHOW_TIME after which Update destroys the object.
		return SHOW_TIME;
	}
}
