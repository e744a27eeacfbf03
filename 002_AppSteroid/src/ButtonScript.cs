/*
 * Keeps a button and its attached sprite, sliced and text parts in one tint: the Color and Alpha
 * setters write the value to the button and then to every part, while the getters read only the
 * button. A null part array would throw when either setter runs.
 */
using UnityEngine;


public class ButtonScript : MonoBehaviour 
{
	#region
	[SerializeField]
	[Header("ボタン")]
	tk2dButtonController button = null;
	[Header("パーツ(sprite)")]
	[SerializeField]
	tk2dSpriteController[] spriteParts = null;
	[SerializeField]
	[Header("パーツ(sliced)")]
	tk2dSlicedController[] slicedParts = null;
    [Header("テキスト")]
	[SerializeField]
	TextMesh[] textParts = null;
    #endregion ボタン制御部分のメンバ変数

    /// <summary>
    /// Scratch value reused by the Alpha setter for each text part.
    /// </summary>
    private Color colorTemp;
    #region プロパティ
    public Color Color
	{
		get
		{return button.Color;}
		set 
		{
            button.Color = value;
            for (int i = 0; i < spriteParts.Length; i++)
            {
                spriteParts[i].Color = value;
            }
            for (int i = 0; i < slicedParts.Length; i++)
            {
                slicedParts[i].Color = value;
            }
            for (int i = 0; i < textParts.Length; i++)
            {
                textParts[i].color = value;
            }
		}
	}
	public float Alpha
	{
		get
		{ return button.ColorA;}
		set
		{
            button.ColorA = value;
            for (int i = 0; i < spriteParts.Length; i++)
            {
                spriteParts[i].ColorA = value;
            }
            for (int i = 0; i < slicedParts.Length; i++)
            {
                slicedParts[i].ColorA = value;
            }
            for (int i = 0; i < textParts.Length; i++)
            {
                // The color is copied, changed and assigned back so only alpha changes, e.g.
                // (1,1,1,1) with 0.5 becomes (1,1,1,0.5).
                colorTemp = textParts[i].color;
                colorTemp.a = value;
                textParts[i].color = colorTemp;
            }
        }
	}
	public tk2dButtonController Button
	{
		get { return button; }
	}

	#endregion プロパティ

    /// <summary>
    /// Only the button's texture changes; parts keep theirs.
    /// </summary>
    public string TextureName
    {
        get { return button.TextureName; }
        set { button.TextureName = value; }
    }
}
