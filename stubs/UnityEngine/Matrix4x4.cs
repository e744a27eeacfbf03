// Stand-in for UnityEngine.Matrix4x4: plain; its one use, the matrix of Graphics.DrawMesh, draws nothing.
namespace UnityEngine
{
	public struct Matrix4x4
	{
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			return new Matrix4x4();
		}
	}
}
