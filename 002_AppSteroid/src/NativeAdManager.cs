using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// ネイティブ広告の表示オブジェクト
/// AdManager fills the image and texts; Show turns the object on and off. A house ad (the game's
/// own) remembers its number for its click.
/// </summary>
public class NativeAdManager : MonoBehaviour
{
	[Header("広告画像")]
	public RawImage adTex;
	[Header("広告タイトル")]
	public Text adTitle;
	[Header("広告説明")]
	public Text adDescription;
	[Header("広告ボタン")]
	public Button adButton;

	private int mHouseAdNo = -1;	// 自社広告番号 (-1:自社広告ではない)

	public void Show( bool _show )
	{
		gameObject.SetActive( _show );
	}

	// 読み込み開始 (読み込むものがないので、すぐに完了を知らせる)
	public void LoadStart( Action _callBack )
	{
		if( _callBack != null )
		{
			_callBack();
		}
	}

	public void SetHouseAdClickListener( int _no )
	{
		mHouseAdNo = _no;
	}
}
