using UnityEngine;

/// <summary>
/// ターンチェンジ演出表示クラス
/// </summary>
public class ChangeTurnCutIn : MonoBehaviour
{
	/// <summary>
	/// アニメーション時間
	/// </summary>
	[Header( "アニメーション時間" )]
	[SerializeField]
	private float ANI_TIME = 1f;

	/// <summary>
	/// プレイヤー番号
	/// </summary>
	[Header( "プレイヤー番号" )]
	[SerializeField]
	private tk2dSpriteController playerNo;

	//プレイヤー番号のベース文言
	private string playerNoBaseName;

	//X座標デフォルト位置
	private float defPosX;

	//表示中フラグ
	private bool isShow;

	/// <summary>
	/// 初回更新
	/// </summary>
	private void Start()
	{
		// The off-screen start position is read once here, so it must be set in the scene before
		// play; later resets and the exit move both derive from it.
		defPosX = transform.localPosition.x;
		playerNoBaseName = playerNo.TextureName;
	}

	/// <summary>
	/// 起動
	/// </summary>
	public void Start( int _no )
	{
		//リセット処理
		ResetProduction();

		//画像表示　保管
		iTween.MoveTo( this.gameObject, iTween.Hash( iTween.PARAM_LIST.X, 0, iTween.PARAM_LIST.IS_LOCAL, true, iTween.PARAM_LIST.TIME, ANI_TIME, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack ) );

		//画像を消す
		iTween.MoveTo( this.gameObject, iTween.Hash( iTween.PARAM_LIST.X, -defPosX, iTween.PARAM_LIST.IS_LOCAL, true, iTween.PARAM_LIST.TIME, ANI_TIME, iTween.PARAM_LIST.DELAY, ANI_TIME * 2, iTween.PARAM_LIST.CALL_END_METHOD, new System.Action( () => { ShowEnd(); } ) ) );

		//プレイヤー番号を表示
		playerNo.TextureName = "text_turn_" + GameDataParams.GetPlayerRelaTexName( _no );

		// Set after both tweens are queued; the banner slides to x=0, holds for ANI_TIME, then
		// exits to the mirrored side, ending at 3×ANI_TIME.
		isShow = true;
	}

	/// <summary>
	/// 演出終わり
	/// </summary>
	private void ShowEnd()
	{
		isShow = false;
	}

	/// <summary>
	/// 演出の更新時間を取得
	/// </summary>
	public float GetProductionTime()
	{
		// Reports 3.5×ANI_TIME (3.5s at the default 1s), half a step longer than the 3×ANI_TIME
		// the tweens actually take.
		return ANI_TIME + ANI_TIME * 2.5f;
	}

	/// <summary>
	/// リセット処理
	/// </summary>
	public void ResetProduction()
	{
		// Stopping first keeps an earlier, unfinished exit tween from pulling the banner away
		// after a restart.
		iTween.Stop( this.gameObject );
		transform.SetLocalPositionX( defPosX );
	}
}
