using UnityEngine;

/// <summary>
/// 数字(記号)をスプライトで表示する
/// SetNumber keeps the text to show; a width or height below 0 keeps the current character size.
/// The width and height scales shrink the whole row, e.g. for two-digit scores.
/// </summary>
public class NumberSpriteManager : MonoBehaviour
{
	public enum FONT_TYPE
	{
		MAX,	// 指定なし(設定済みのフォントのまま)
	}

	[SerializeField, Header("文字の幅")]
	private float charWidth = 30.0f;
	[SerializeField, Header("文字の高さ")]
	private float charHeight = 40.0f;

	private string mText = string.Empty;

	public void SetNumber( string _text, float _width, float _height, FONT_TYPE _fontType )
	{
		mText = _text;
		if( _width >= 0.0f )
		{
			charWidth = _width;
		}
		if( _height >= 0.0f )
		{
			charHeight = _height;
		}
	}

	public void SetWidthScale( float _scale )
	{
		transform.SetLocalScaleX( _scale );
	}

	public void SetHeightScale( float _scale )
	{
		transform.SetLocalScaleY( _scale );
	}
}
