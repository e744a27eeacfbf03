using UnityEngine;

/// <summary>
/// 計算用の共有ワーク変数と計算関数.
/// The m* fields are shared scratch values: any caller may overwrite them at any time.
/// </summary>
public static class CalcManager
{
	/// <summary>回転軸</summary>
	public enum AXIS
	{
		X,
		Y,
		Z,
	}

	// 計算用ワーク
	public static Vector3 mCalcVector3;
	public static Vector2 mCalcVector2;
	public static float mCalcFloat;
	public static int mCalcInt;

	/// <summary>ゼロベクトル (書き換えないこと)</summary>
	public static Vector3 mVector3Zero = Vector3.zero;

	/// <summary>2点間の距離</summary>
	public static float Length( Vector3 _pos0, Vector3 _pos1 )
	{
		return ( _pos1 - _pos0 ).magnitude;
	}

	/// <summary>2つのオブジェクトの距離</summary>
	public static float Length( GameObject _obj0, GameObject _obj1 )
	{
		return Length( _obj0.transform.position, _obj1.transform.position );
	}

	/// <summary>
	/// _center を通る _axis 軸まわりに _pos を _angle 度回転させた座標.
	/// 向きは Unity と同じ (Quaternion.AngleAxis(_angle, 軸) * (_pos - _center) + _center).
	/// </summary>
	public static Vector3 PosRotation2D( Vector3 _pos, Vector3 _center, float _angle, AXIS _axis )
	{
		float rad = _angle * Mathf.Deg2Rad;
		float sin = Mathf.Sin( rad );
		float cos = Mathf.Cos( rad );
		Vector3 local = _pos - _center;
		Vector3 result = local;

		switch( _axis ) {
		case AXIS.X:
			result.y = local.y * cos - local.z * sin;
			result.z = local.y * sin + local.z * cos;
			break;
		case AXIS.Y:
			result.x = local.x * cos + local.z * sin;
			result.z = -local.x * sin + local.z * cos;
			break;
		case AXIS.Z:
			result.x = local.x * cos - local.y * sin;
			result.y = local.x * sin + local.y * cos;
			break;
		}
		return result + _center;
	}
}
