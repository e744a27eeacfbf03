using UnityEngine;

/// <summary>
/// CPUのAI. ボールからカップを狙うショットのベクトル(ボールに与える速度)を求める.
/// PlayerManager holds it as a serialized field and sets the returned vector straight on the
/// ball's Rigidbody, then scales it for a missed or duffed gauge.
/// </summary>
[System.Serializable]
public class CpuArtificialIntelligence
{
	/// <summary>AIの種類</summary>
	public enum AI_TYPE
	{
		NORMAL,
	}

	// AIの種類ごとの狙いのぶれ (方向: ±度, 強さ: ±割合) (仮の値)
	static readonly float[] DIR_ERROR = { 3.0f };
	static readonly float[] POWER_ERROR = { 0.1f };

	/// <summary>
	/// ショットのベクトルを求める.
	/// 向きはボールからカップへの水平方向. 強さはカップまでの距離に届く速さで、
	/// 上限はプレイヤーが限界まで引っ張った時と同じ (クラブの power × PlayerManager.POWER_CORR × 場所の倍率).
	/// グリーン上は転がすだけ (弾道なし, 上限は GREEN_POWER_CORR 倍).
	/// </summary>
	/// <param name="_ball">打つボール</param>
	/// <param name="_turnNo">打つプレイヤー番号</param>
	/// <param name="_power">クラブの power</param>
	/// <param name="_type">AIの種類</param>
	public Vector3 CpuAction( GolfBallScript _ball, int _turnNo, float _power, AI_TYPE _type )
	{
		Vector3 ballPos = _ball.transform.position;
		Vector3 cupPos = SingletonCustom<CourseManager>.Instance.GetHoleCupPos();
		bool isGreen = _ball.GetStopPlaceType() == GameDataParams.StopPlaceType.GREEN;

		// 水平方向の向きと距離
		Vector3 dir = cupPos - ballPos;
		dir.y = 0.0f;
		float length = dir.magnitude;
		dir = ( length > 0.0f ) ? dir / length : Vector3.forward;

		// 方向のぶれ
		dir = CalcManager.PosRotation2D( dir, Vector3.zero, Random.Range( -DIR_ERROR[(int)_type], DIR_ERROR[(int)_type] ), CalcManager.AXIS.Y );

		// 打てる最大の速さ
		float maxSpeed = _power * PlayerManager.POWER_CORR
			* GameDataParams.GetPlacePowerDown( GameSaveData.IsSinglePlay() ? -1 : _turnNo, _ball.GetStopPlaceType() );

		float speed;
		Vector3 shotVec;
		if( isGreen ) {
			// PlayerManager の予測と同じく、転がる距離 = 速さ × (1 - グリーンの動摩擦)
			speed = length / ( 1.0f - GameDataParams.GetCoursePhysic( "Green" ).dynamicFriction );
			maxSpeed *= PlayerManager.GREEN_POWER_CORR;
			shotVec = dir;
		} else {
			// 打ち出し角度 (クラブの効果があればその角度)
			float angle;
			if( GameDataParams.CheckClubAbilityChangeTrajectory( GameDataParams.GetPlayerClubDataAtAbility( _turnNo ) ) ) {
				angle = GameDataParams.GetValueClubAbility( GameDataParams.GetPlayerClubDataAtAbility( _turnNo ) );
			} else {
				angle = GameDataParams.GetPlayerClubData( _turnNo ).GetTrajectory();
			}
			float rad = angle * Mathf.Deg2Rad;

			// 放物線の飛距離 R = v² sin(2θ) / g から、カップまで飛ぶ速さ
			float gravity = Mathf.Abs( Physics.gravity.y );
			speed = Mathf.Sqrt( length * gravity / Mathf.Max( Mathf.Sin( 2.0f * rad ), 0.01f ) );
			shotVec = dir * Mathf.Cos( rad ) + Vector3.up * Mathf.Sin( rad );
		}

		// 強さのぶれ
		speed *= 1.0f + Random.Range( -POWER_ERROR[(int)_type], POWER_ERROR[(int)_type] );

		return shotVec * Mathf.Min( speed, maxSpeed );
	}
}
