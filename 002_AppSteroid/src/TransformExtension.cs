/*
 * Shortcuts over Unity's Transform that write a whole vector or a single axis of local position,
 * world position, local scale and Euler angles, plus a child list for a GameObject and a check
 * against SceneManager's layer stack. The single-axis setters read, modify and write back: the
 * property returns a Vector3 copy, so the component is changed on a local and the whole vector is
 * assigned again. No method keeps state of its own, and each call reads the Transform afresh.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Transform / GameObject の拡張メソッド
/// Each Set/Add changes one component (or x, y, z) and keeps the others. The parameters are
/// named x, y, z because callers pass them by name.
/// </summary>
public static class TransformExtension
{
	//---------------- ローカル座標 ----------------
	public static void SetLocalPosition(this Transform _transform, float x, float y, float z)
	{
		_transform.localPosition = new Vector3(x, y, z);
	}

	public static void SetLocalPositionX(this Transform _transform, float x)
	{
		// Writing _transform.localPosition.x directly does not compile, because the property
		// returns a struct copy, so the local is needed.
		Vector3 pos = _transform.localPosition;
		pos.x = x;
		_transform.localPosition = pos;
	}

	public static void SetLocalPositionY(this Transform _transform, float y)
	{
		Vector3 pos = _transform.localPosition;
		pos.y = y;
		_transform.localPosition = pos;
	}

	public static void SetLocalPositionZ(this Transform _transform, float z)
	{
		Vector3 pos = _transform.localPosition;
		pos.z = z;
		_transform.localPosition = pos;
	}

	public static void AddLocalPosition(this Transform _transform, float x, float y, float z)
	{
		_transform.localPosition += new Vector3(x, y, z);
	}

	public static void AddLocalPositionX(this Transform _transform, float x)
	{
		// Goes through AddLocalPosition, so with x = 2 a local position of (1, 1, 1) becomes (3,
		// 1, 1).
		_transform.AddLocalPosition(x, 0.0f, 0.0f);
	}

	public static void AddLocalPositionY(this Transform _transform, float y)
	{
		_transform.AddLocalPosition(0.0f, y, 0.0f);
	}

	public static void AddLocalPositionZ(this Transform _transform, float z)
	{
		_transform.AddLocalPosition(0.0f, 0.0f, z);
	}

	//---------------- ワールド座標 ----------------
	public static void SetPosition(this Transform _transform, float x, float y, float z)
	{
		_transform.position = new Vector3(x, y, z);
	}

	public static void SetPositionX(this Transform _transform, float x)
	{
		Vector3 pos = _transform.position;
		pos.x = x;
		_transform.position = pos;
	}

	public static void SetPositionY(this Transform _transform, float y)
	{
		Vector3 pos = _transform.position;
		pos.y = y;
		_transform.position = pos;
	}

	public static void SetPositionZ(this Transform _transform, float z)
	{
		Vector3 pos = _transform.position;
		pos.z = z;
		_transform.position = pos;
	}

	public static void AddPositionX(this Transform _transform, float x)
	{
		// Moves along the world x axis; under a rotated or scaled parent the local position can
		// change on more than one axis.
		_transform.position += new Vector3(x, 0.0f, 0.0f);
	}

	public static void AddPositionY(this Transform _transform, float y)
	{
		_transform.position += new Vector3(0.0f, y, 0.0f);
	}

	//---------------- スケール ----------------
	public static void SetLocalScale(this Transform _transform, float x, float y, float z)
	{
		_transform.localScale = new Vector3(x, y, z);
	}

	public static void SetLocalScaleX(this Transform _transform, float x)
	{
		Vector3 scale = _transform.localScale;
		scale.x = x;
		_transform.localScale = scale;
	}

	public static void SetLocalScaleY(this Transform _transform, float y)
	{
		Vector3 scale = _transform.localScale;
		scale.y = y;
		_transform.localScale = scale;
	}

	//---------------- 回転 ----------------
	public static void SetEulerAngles(this Transform _transform, float x, float y, float z)
	{
		_transform.eulerAngles = new Vector3(x, y, z);
	}

	public static void SetEulerAnglesY(this Transform _transform, float y)
	{
		// Unity reads Euler angles back from the stored rotation in the range 0 to 360, so the x
		// and z kept here may not be the numbers last written (a written -90 reads back as 270).
		Vector3 angles = _transform.eulerAngles;
		angles.y = y;
		_transform.eulerAngles = angles;
	}

	public static void SetEulerAnglesZ(this Transform _transform, float z)
	{
		Vector3 angles = _transform.eulerAngles;
		angles.z = z;
		_transform.eulerAngles = angles;
	}

	public static void SetLocalEulerAngles(this Transform _transform, float x, float y, float z)
	{
		_transform.localEulerAngles = new Vector3(x, y, z);
	}

	public static void SetLocalEulerAnglesX(this Transform _transform, float x)
	{
		Vector3 angles = _transform.localEulerAngles;
		angles.x = x;
		_transform.localEulerAngles = angles;
	}

	public static void SetLocalEulerAnglesZ(this Transform _transform, float z)
	{
		Vector3 angles = _transform.localEulerAngles;
		angles.z = z;
		_transform.localEulerAngles = angles;
	}

	//---------------- GameObject ----------------
	// 直下の子オブジェクト
	public static List<GameObject> GetChildren(this GameObject _obj)
	{
		List<GameObject> children = new List<GameObject>();
		// Enumerating a Transform gives only its direct children in sibling order, not
		// grandchildren; a GameObject with no children gives an empty list.
		foreach( Transform child in _obj.transform )
		{
			children.Add(child.gameObject);
		}
		return children;
	}

	//---------------- レイヤー ----------------
	/// <summary>
	/// true when the top of SceneManager's layer stack is a method of this object, i.e. the
	/// LayerEnd it registered with AddNowLayerCloseCallBack; a press is ignored while another
	/// layer is on top.
	/// </summary>
	public static bool IsActive(this MonoBehaviour _mono)
	{
		// The cast to object makes == compare references, so only a callback whose target is this
		// very component counts; another component on the same GameObject does not.
		return SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack().Target == (object)_mono;
	}
}
