/*
 * A club selection button that draws its own club mesh every frame with Graphics.DrawMesh. The
 * position, rotation and scale come from the GameDataParams entry for the button's number. SetData
 * stores the mesh, material, number and click callback. SetUnlockData later refreshes the lock,
 * the price label and the other-color mark. The lock object's active state is the unlocked flag.
 */
using UnityEngine;

/// <summary>
/// クラブ選択用のボタン
/// </summary>
public class ClubSelectButton : MonoBehaviour {

	// ボタンに押されたときの動作
	public delegate void ButtonCallBack(int _no);
	
    Mesh clubMesh;
    Material clubMaterial;

	/// <summary>
	/// フレーム
	/// </summary>
	[SerializeField, Header ("フレーム")]
	tk2dButtonController frame;
	
	/// <summary>
	/// クラブの鍵（ない場合も有り）
	/// </summary>
	[SerializeField, Header ("鍵")]
    GameObject lockObj;

    /// <summary>
    /// 価格
    /// </summary>
    [SerializeField, Header("値段")]
    TextMesh price;

    [SerializeField, Header("鍵")]
    GameObject objOtherColorMark;

    int buttonNo;
    bool isOtherColor;        // 色違いが解放されているかどうか

	ButtonCallBack buttonCallBack;

	// ボタン情報の作成
	public void SetData(int _no, Mesh _mesh, Material _mat, ButtonCallBack _buttonCallBack, bool _unlock, bool _unlock_other_color)
    {
        clubMesh = _mesh;
        clubMaterial = _mat;

		buttonNo = _no;
        isOtherColor = _unlock_other_color;

        objOtherColorMark.SetActive(isOtherColor);

        // ボタン情報の書き込み
	frame.AddClickEvent(() => { _buttonCallBack(buttonNo); });

		// 解放処理
		lockObj.SetActive(!_unlock);

        if (!_unlock)
        {
            // The price appears only on locked buttons; a price of 500 becomes "500P". An unlocked
            // button keeps whatever the label already showed.
            price.text = GameDataParams.GetClubData(_no).price.ToString() + "P";
        }
    }

    public void SetUnlockData(bool _unlock, bool _unlock_other_color)
    {
        isOtherColor = _unlock_other_color;

        objOtherColorMark.SetActive(isOtherColor);

        lockObj.SetActive(!_unlock);

        if (!_unlock)
        {
            price.text = GameDataParams.GetClubData(buttonNo).price.ToString() + "P";
        }
    }

    void Update()
    {
        // Nothing is drawn until SetData has supplied both a mesh and a material.
        if (clubMesh != null && clubMaterial != null)
        {
            // The matrix puts the mesh at the button's world position plus the club's offset, with
            // the club's euler rotation and button scale. It is drawn on layer 0 with no camera
            // given, so every camera renders it.
            Graphics.DrawMesh(clubMesh, Matrix4x4.TRS(transform.position + GameDataParams.GetClubData(buttonNo).buttonOffset, Quaternion.Euler(GameDataParams.GetClubData(buttonNo).eulerAngles), GameDataParams.GetClubData(buttonNo).buttonSize),
                clubMaterial, 0);
        }
    }
	
	// 解放処理
	public void Unlock() {
		// Only the lock is hidden; the price label and the other-color mark are left as they were.
		lockObj.SetActive(false);
	}
	
	// 解放されているか
	public bool IsUnlock() {
		return lockObj.activeSelf == false;
	}

    public bool IsUnlockOtherColor()
    {
        return isOtherColor;
    }

	// ボタンの取得
	public tk2dButtonController Button() {
		return frame;
	}
}
