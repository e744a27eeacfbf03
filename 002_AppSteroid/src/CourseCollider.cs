/*
 * Builds this object's collider through PolygonCollider3d. It then gives the MeshCollider a new
 * PhysicMaterial whose friction and bounce come from the course physics entry for this object's
 * tag, and moves the object 0.05 along local -Z. Create depends on polygonCollider being set in
 * Awake.
 */
using UnityEngine;

[RequireComponent(typeof(PolygonCollider3d))]
public class CourseCollider : MonoBehaviour {
	// 物理特性
	private PhysicMaterial physicMaterial;
	// コース用コライダー
	private MeshCollider meshCollider;

	private PolygonCollider3d polygonCollider;

	private float OFFSET_Z = -0.01f;

	void Awake () {
		polygonCollider = GetComponent<PolygonCollider3d>();
	}

	public void Create(bool _reverseX = false, bool _reverseY = false){
		polygonCollider.Create(_reverseX, _reverseY);
		// 3DColliderを持ったGameObjectの参照を取得する ※エディタから登録したもの
		meshCollider = GetComponent<MeshCollider>();
		physicMaterial = new PhysicMaterial ();
		// tagによって摩擦係数が変わる
		physicMaterial.dynamicFriction = GameDataParams.GetCoursePhysic(transform.tag).dynamicFriction;
		physicMaterial.staticFriction  = GameDataParams.GetCoursePhysic(transform.tag).staticFriction;
		// Bounciness is filled from the entry's bounceCombine value.
		physicMaterial.bounciness      = GameDataParams.GetCoursePhysic(transform.tag).bounceCombine;		
		// 名前もつけましょう
		physicMaterial.name = transform.parent.tag;
		meshCollider.material = physicMaterial;
		
		transform.AddLocalPositionZ (-0.05f);
	}
}
