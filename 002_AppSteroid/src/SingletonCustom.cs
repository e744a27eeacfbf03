using UnityEngine;

/// <summary>
/// シングルトン基底クラス
/// Instance is registered by Awake when this base's Awake runs. Subclasses that declare their own
/// Awake (NiftyNetwork, AudioManager, SceneManager) never reach it, so Instance is otherwise found
/// among the live objects on first access. It is null when no such object exists.
/// </summary>
public class SingletonCustom<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T mInstance;

	public static T Instance
	{
		get
		{
			// A destroyed instance compares equal to null, so a new scene object is looked up again.
			if( mInstance == null )
			{
				mInstance = FindObjectOfType<T>();
			}
			return mInstance;
		}
	}

	public void Awake()
	{
		if( mInstance == null )
		{
			mInstance = this as T;
		}
	}
}
