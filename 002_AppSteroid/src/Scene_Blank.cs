/*
 * Splash screen. The logo starts fully transparent and fades in by 0.025 alpha per frame, about 40
 * frames in all. The screen then waits until AudioManager reports its resources loaded before
 * loading "Scene_EraserGolf".
 */
using UnityEngine;
using System.Collections;

public class Scene_Blank : MonoBehaviour {

	[Header("ロゴ画像")]
	[SerializeField]
    private tk2dSprite spRendererLogo;

    public void Start()
    {
        //最初は非表示にしておく
        Color color = spRendererLogo.color;
        color.a = 0;
        spRendererLogo.color = color;

		StartCoroutine(_Splash());
	}

	private IEnumerator _Splash() {
        // Waits one frame before the fade starts, so the transparent logo has been drawn once.
        yield return new WaitForEndOfFrame();
        
        float frame = 0.0f;
        while (frame < 1.0f)
        {
            //スプラッシュ画像を徐々に表示
            Color color = spRendererLogo.color;
            float alpha = frame;
            color.a = alpha;
            spRendererLogo.color = color;
            yield return new WaitForEndOfFrame();
            frame += 0.025f;
        }
        
        // The scene change holds here for as long as loading takes, one frame per check.
        while (!SingletonCustom<AudioManager>.Instance.IsLoadResource)
        {
            yield return new WaitForEndOfFrame();
        }

		//最初のシーンをロード
        UnityEngine.SceneManagement.SceneManager.LoadScene("Scene_EraserGolf");
	}
}
