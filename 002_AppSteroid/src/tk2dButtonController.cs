using UnityEngine;
using System;

/// <summary>
/// ボタン用のスプライト制御 (TextureName / Color / ColorA は tk2dSpriteController と同じ)
/// Handlers added with AddClickEvent accumulate; a press of the button calls them all in order.
/// </summary>
public class tk2dButtonController : tk2dSpriteController
{
	private Action mClickEvent;

	public void AddClickEvent( Action _event )
	{
		mClickEvent += _event;
	}

	/// <summary>
	/// ボタンが押された時の処理
	/// </summary>
	public void Click()
	{
		if( mClickEvent != null )
		{
			mClickEvent();
		}
	}
}
