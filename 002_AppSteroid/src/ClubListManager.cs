/*
 * Holds the club prefabs, indexed by club number. It creates club instances and reads the
 * MeshRenderer and MeshFilter from the child named "Object" of the prefab itself, not of any
 * instance.
 */
using UnityEngine;

public class ClubListManager : MonoBehaviour {

	/// <summary>
	/// クラブ
	/// </summary>
	[SerializeField, Header("クラブリスト")]
    public GameObject[] objList = null;

    /// <summary>
    /// クラブ（色違い）
    /// </summary>
    [SerializeField, Header("クラブリスト（色違い）")]
    public GameObject[] objList_Color = null;

	// 生成
	public T InstantiateObj<T>(int _no, Vector3 _pos, Quaternion _rot) {
		GameObject obj;
		obj = Instantiate(objList[_no], _pos, _rot);

		// An instance is created whatever T is, but only T = GameObject gets it back; any other T
		// returns default, leaving the instance in the scene with no reference to it.
		if (typeof(T) == typeof(GameObject)) {
			return (T)System.Convert.ChangeType(obj, typeof(T));
		}
		return default(T);
	}

	// 番号からメッシュレンダラー取得
	public MeshRenderer GetMeshRenderer(int _no)
	{
		return objList[_no].transform.FindChild("Object").GetComponent<MeshRenderer>();
	}

	public MeshFilter GetMeshFilter(int _no) {
		return objList[_no].transform.FindChild("Object").GetComponent<MeshFilter>();
	}
}
