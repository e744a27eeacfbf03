using UnityEngine;

/// <summary>
/// 平面の形から3Dのコライダーを作る
/// Create makes sure the MeshCollider that CourseCollider reads next exists on this object. The
/// engine here simulates no physics, so no collision mesh is built and the flips have nothing to
/// mirror.
/// </summary>
public class PolygonCollider3d : MonoBehaviour
{
	public void Create( bool _reverseX, bool _reverseY )
	{
		if( GetComponent<MeshCollider>() == null )
		{
			gameObject.AddComponent<MeshCollider>();
		}
	}
}
