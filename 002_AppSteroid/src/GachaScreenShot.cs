using System.IO;
using UnityEngine;

/// <summary>
/// ガチャ画面のスクリーンショット
/// Shot captures the screen into the caller's texture and writes it under
/// Application.persistentDataPath; SetTexturePath then shows that file in the view that Open and
/// Close show and hide.
/// </summary>
public class GachaScreenShot : MonoBehaviour {
	[SerializeField, Header("表示ルート")]
	private GameObject objRoot;
	[SerializeField, Header("撮影画像の表示先")]
	private Renderer texRenderer;

	//表示中か
	private bool mOpenFlg = false;

	//保存ファイル名
	private readonly string FILE_NAME = "GachaScreenShot";

	//開く
	public void Open() {
		objRoot.SetActive(true);
		mOpenFlg = true;
	}

	//閉じる
	public void Close() {
		objRoot.SetActive(false);
		mOpenFlg = false;
	}

	//表示中か
	public bool isOpen() {
		return mOpenFlg;
	}

	//保存した画像を表示用テクスチャに読み込む
	public void SetTexturePath(string _path) {
		Texture2D tex = new Texture2D(0, 0);
		tex.LoadImage(File.ReadAllBytes(_path));
		texRenderer.material.mainTexture = tex;
	}

	/// <summary>
	/// 画面を _tex (画面サイズ) に読み込んでファイルに書き出し、そのパスを返す。
	/// 書き出しはPNG (_format "JPG" 指定でもエンジンのエンコーダがPNGのみのため)
	/// </summary>
	public string Shot(ref Texture2D _tex, string _format) {
		if (_tex == null || _tex.width != Screen.width || _tex.height != Screen.height) {
			_tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		}
		_tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		_tex.Apply();

		string path = Path.Combine(Application.persistentDataPath, FILE_NAME + ".png");
		File.WriteAllBytes(path, _tex.EncodeToPNG());
		return path;
	}
}
