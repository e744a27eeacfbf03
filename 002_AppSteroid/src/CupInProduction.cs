/*
 * Spawns the cup-in effect prefab for a result type, parents it under this object and plays it.
 * For the local player it also adds an achievement count and runs a caddie reaction through
 * CaddieManager. The prefabs are indexed by the CupInType value, so the inspector array must
 * follow the enum order. playEffectNo keeps the last type played, and both Hide and
 * GetProductionTime read it.
 */
using UnityEngine;

/// <summary>
/// 演出クラス
/// </summary>
public class CupInProduction : MonoBehaviour
{
	/// <summary>
	/// エフェクトプレハブ
	/// </summary>
	[Header( "カップエフェクト" )]
	[SerializeField]
	private CupInEffect[] cupInEffectPref;
	private CupInEffect[] cupInEffect;

	/// <summary>
	/// キャディ表示用アンカー
	/// </summary>
	[Header( "キャディ表示用アンカー" )]
	[SerializeField]
	private Transform[] caddiePositionAnchor;

	/// <summary>
	/// テストエフェクト
	/// </summary>
	public GameDataParams.CupInType testEffect;

	// 再生しているエフェクトの番号
	private int playEffectNo;

	/// <summary>
	/// 初回更新
	/// </summary>
	private void Awake()
	{
		// Holds the spawned instance for each prefab slot; an entry stays null until that type has
		// been played.
		cupInEffect = new CupInEffect[cupInEffectPref.Length];
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void Update()
	{
	}
	
	/// <summary>
	/// エフェクト再生
	/// </summary>
	/// <param name="_type">カップの種類</param>
	/// <param name="_score">スコア</param>
	public void PlayEffect( GameDataParams.CupInType _type, int _score = 0, int _playerNo = 0 )
	{
		// Stored so that Hide and GetProductionTime act on this latest effect.
		playEffectNo = (int)_type;
		// A second call with the same type replaces the slot's reference; the earlier instance
		// still destroys itself when its own timer runs out.
		cupInEffect[(int)_type] = Instantiate( cupInEffectPref[(int)_type] , transform.position, Quaternion.identity ) as CupInEffect;
		// Parenting keeps the spawned effect positioned relative to this production object.
		cupInEffect[(int)_type].transform.parent = transform;
		cupInEffect[(int)_type].PlayEffect( _score );
		
		// Caddie reactions and achievement counts run only in single play, or over the
		// network for player 0 alone, so the other player's cup-ins are not counted.
		if ( GameSaveData.GetSelectGameMode() == GameSaveData.GameMode.SINGLE
		     || (GameSaveData.GetSelectGameMode() == GameSaveData.GameMode.NETWORK_PLAY && _playerNo == 0)
		   )
		{
			// The value 6 is kept for any type the switch does not list.
			int faceType = 6;
			switch ( _type )
			{
			case GameDataParams.CupInType.HOLE_IN_ONE:
				faceType = 0;
				OnlineUserData.PlusAchieveInt( OnlineUserData.ACHIEVE_TYPE.HOLE_IN_ONE, 1 );
				break;
				
			case GameDataParams.CupInType.CONDOR:
				// Condor, albatross and eagle pass 3, 2 and 1 to SetExclamationNum, and all three
				// use face 1.
				SingletonCustom<CaddieManager>.Instance.SetExclamationNum( 3 );
				faceType = 1;
				OnlineUserData.PlusAchieveInt( OnlineUserData.ACHIEVE_TYPE.CONDOR, 1 );
				break;
				
			case GameDataParams.CupInType.ALBATROSS:
				SingletonCustom<CaddieManager>.Instance.SetExclamationNum( 2 );
				faceType = 1;
				OnlineUserData.PlusAchieveInt( OnlineUserData.ACHIEVE_TYPE.ALBATROSS, 1 );
				break;
				
			case GameDataParams.CupInType.EAGLE:
				SingletonCustom<CaddieManager>.Instance.SetExclamationNum( 1 );
				faceType = 1;
				OnlineUserData.PlusAchieveInt( OnlineUserData.ACHIEVE_TYPE.EAGLE, 1 );
				break;
				
			case GameDataParams.CupInType.BIRDIE:
				faceType = 2;
				OnlineUserData.PlusAchieveInt( OnlineUserData.ACHIEVE_TYPE.BIRDIE, 1 );
				break;
				
			case GameDataParams.CupInType.PAR:
				faceType = 3;
				OnlineUserData.PlusAchieveInt( OnlineUserData.ACHIEVE_TYPE.PAR, 1 );
				break;
				
			case GameDataParams.CupInType.BOGEY:
				faceType = 4;
				OnlineUserData.PlusAchieveInt( OnlineUserData.ACHIEVE_TYPE.BOGEY, 1 );
				break;
				
			// Double bogey or worse shares face 5 and adds no achievement count.
			case GameDataParams.CupInType.DOUBLE_BOGEY:
			case GameDataParams.CupInType.TRIPLE_BOGEY:
			case GameDataParams.CupInType.FOUR_MORE_OVER:			
				faceType = 5;
				break;
			}

			// The caddie is shown at anchor 0 and then moved toward anchor 1, so
			// caddiePositionAnchor needs at least two entries.
			SingletonCustom<CaddieManager>.Instance.Show( GameSaveData.GetCaddieSelectNo(), caddiePositionAnchor[0].position, (CaddieManager.FaceType)faceType, 0.8f, true, 0.2f );
			SingletonCustom<CaddieManager>.Instance.MoveTo( caddiePositionAnchor[1].position, 0.5f, 0f, iTween.EaseType.easeOutQuad, true, 0f, 1f, 0.2f );
			SingletonCustom<CaddieManager>.Instance.Hide( 1.8f, true, 0.2f );
		}
	}

	/// <summary>
	/// 非表示
	/// </summary>
	public void Hide()
	{
		// Acts only on the slot from the latest PlayEffect call, so PlayEffect must have run
		// before this.
		cupInEffect[ playEffectNo ].ResetEffect();
		SingletonCustom<CaddieManager>.Instance.Hide( 0f, false, 0.5f );
	}

	/// <summary>
	/// 演出の更新時間を取得
	/// </summary>
	public float GetProductionTime()
	{
		// This is the instance's SHOW_TIME, the time before it destroys itself.
		return cupInEffect[playEffectNo].GetProductionTime();
	}
}
