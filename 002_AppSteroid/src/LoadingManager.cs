using UnityEngine;
using System.Collections;

/// <summary>
/// シーン切り替え時のフェード・ローディング管理
/// STATE_FADE fades out, has SceneManager destroy the current scene and load the next, waits,
/// releases the game's pause and fades back in. GetFadeFlg is true for the whole sequence.
/// </summary>
public class LoadingManager : MonoBehaviour
{
	public enum FADE_TYPE
	{
		OUT,			// フェードアウトしてから切り替える
		OUT_IMMEDIATE,	// 即座に暗転して切り替える
	}

	// フェードにかける時間
	private const float FADE_TIME = 0.3f;

	[SerializeField, Header("ローディング表示")]
	private GameObject loadingObject;

	private bool mFadeFlg = false;
	private float mFadeAlpha = 0.0f;	// 暗幕の不透明度 0:透明 1:暗転

	/// <summary>
	/// _loading: the loading display is shown while the next scene is built.
	/// _wait: seconds to wait after loading; _loadingDelay: extra seconds on top.
	/// </summary>
	public void STATE_FADE( FADE_TYPE _type, bool _loading, float _wait, float _loadingDelay )
	{
		if( mFadeFlg )
		{
			return;
		}
		mFadeFlg = true;
		StartCoroutine( Fade( _type, _loading, _wait + _loadingDelay ) );
	}

	private IEnumerator Fade( FADE_TYPE _type, bool _loading, float _wait )
	{
		// フェードアウト
		if( _type == FADE_TYPE.OUT_IMMEDIATE )
		{
			mFadeAlpha = 1.0f;
		}
		while( mFadeAlpha < 1.0f )
		{
			mFadeAlpha = Mathf.Min( 1.0f, mFadeAlpha + Time.deltaTime / FADE_TIME );
			yield return null;
		}
		if( _loading && loadingObject != null )
		{
			loadingObject.SetActive( true );
		}

		// シーン切り替え
		SingletonCustom<SceneManager>.Instance.DestroyScene();
		SingletonCustom<SceneManager>.Instance.LoadScene();

		// At least one frame passes before the pause is released: with an immediate fade this
		// coroutine reaches here inside NextScene, which sets the pause after STATE_FADE returns.
		yield return null;
		if( _wait > 0.0f )
		{
			yield return new WaitForSeconds( _wait );
		}
		if( loadingObject != null )
		{
			loadingObject.SetActive( false );
		}
		// ゲームのポーズを解除
		StateBaseClass.SetPauseFlg( StateBaseClass.PAUSE_LEVEL.NONE );

		// フェードイン
		while( mFadeAlpha > 0.0f )
		{
			mFadeAlpha = Mathf.Max( 0.0f, mFadeAlpha - Time.deltaTime / FADE_TIME );
			yield return null;
		}
		mFadeFlg = false;
	}

	public bool GetFadeFlg()
	{
		return mFadeFlg;
	}
}
