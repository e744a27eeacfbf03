using UnityEngine;

/// <summary>
/// 全シーン共通のカメラ管理
/// The UI is laid out for a 750x1334 screen (one world unit per pixel of that screen, origin at
/// the centre). SetCameraGlobalRect fits a camera's viewport to that aspect, centred.
/// </summary>
public class GlobalCameraManager : SingletonCustom<GlobalCameraManager>
{
	private const float NATIVE_WIDTH = 750.0f;
	private const float NATIVE_HEIGHT = 1334.0f;

	[SerializeField, Header("UIカメラ")]
	private Camera mainCamera;

	public float GetNativeWidth()
	{
		return NATIVE_WIDTH;
	}

	public float GetNativeHeight()
	{
		return NATIVE_HEIGHT;
	}

	// UIカメラ(未設定の時はメインカメラ)のコンポーネント
	public T GetMainCamera<T>()
	{
		return ( mainCamera != null ? mainCamera : Camera.main ).GetComponent<T>();
	}

	public void SetCameraGlobalRect( Camera _camera )
	{
		// Below 1 the screen is wider than the layout (bars left and right), above 1 narrower
		// (bars top and bottom).
		float scale = NATIVE_WIDTH / NATIVE_HEIGHT / ( Screen.width / (float)Screen.height );
		if( scale < 1.0f )
		{
			_camera.rect = new Rect( ( 1.0f - scale ) * 0.5f, 0.0f, scale, 1.0f );
		}
		else
		{
			_camera.rect = new Rect( 0.0f, ( 1.0f - 1.0f / scale ) * 0.5f, 1.0f, 1.0f / scale );
		}
	}
}
