/*
 * Lays out four quads as a rectangular frame around a given size. The quads must be ordered in
 * arrayObjQuads as in Type. Top and bottom use the size's z for their local y and its x for their
 * width. The sides use the same axes the other way round.
 */
using UnityEngine;

public class OperationFocus : MonoBehaviour
{
	
	[SerializeField]
	private GameObject[] arrayObjQuads;
	public enum Type
	{
		Top,
		Bottom,
		Left,
		Right
	}
	/// <summary>
	/// For a size of (4, any, 2), top and bottom sit at y ±1 with width 4, and left and right sit
	/// at x ∓2 with width 2.1.
	/// </summary>
	public void SetSize(Vector3 _size)
	{
		arrayObjQuads[(int) Type.Top     ].transform.SetLocalPositionY(_size.z / 2);
		arrayObjQuads[(int) Type.Bottom  ].transform.SetLocalPositionY(-_size.z / 2);
		arrayObjQuads[(int) Type.Left    ].transform.SetLocalPositionX(-_size.x / 2);
		arrayObjQuads[(int) Type.Right   ].transform.SetLocalPositionX(_size.x / 2);
		arrayObjQuads[(int) Type.Top     ].transform.SetLocalScaleX(Mathf.Abs(_size.x));
		arrayObjQuads[(int) Type.Bottom  ].transform.SetLocalScaleX(Mathf.Abs(_size.x));
		arrayObjQuads[(int) Type.Left    ].transform.SetLocalScaleX(Mathf.Abs(_size.z) + 0.1f);
		arrayObjQuads[(int) Type.Right   ].transform.SetLocalScaleX(Mathf.Abs(_size.z) + 0.1f);
	}
	
	
}
