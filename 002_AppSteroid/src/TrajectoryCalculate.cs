using UnityEngine;

/// <summary>
/// 弾道計算.
/// </summary>
public static class TrajectoryCalculate
{
	/// <summary>
	/// 初速 _velocity で _startPos から打ち出したボールの _time 秒後の位置.
	/// 重力 _gravity と速度に比例する空気抵抗 (抵抗力 = _drag × 速度, 加速度はそれを _mass で割ったもの) を受ける.
	/// _drag が 0 なら放物線 _startPos + _velocity t + _gravity t² / 2.
	/// </summary>
	public static Vector3 Velocity( Vector3 _startPos, Vector3 _velocity, Vector3 _gravity, float _mass, float _drag, float _time )
	{
		float k = ( _mass > 0.0f ) ? _drag / _mass : 0.0f;

		if( k <= 0.0001f ) {
			return _startPos + _velocity * _time + _gravity * ( 0.5f * _time * _time );
		}

		// dv/dt = g - k v の解: x(t) = x0 + (g / k) t + (v0 - g / k)(1 - e^(-kt)) / k
		Vector3 terminal = _gravity * ( 1.0f / k );
		float decay = ( 1.0f - (float)System.Math.Exp( -k * _time ) ) / k;
		return _startPos + terminal * _time + ( _velocity - terminal ) * decay;
	}
}
