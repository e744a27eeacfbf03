using UnityEngine;
using System;

/// <summary>
/// ダイアログマネージャー
/// OpenDialog takes PARAM_LIST keys each followed by its value. Button i calls callback i
/// (none when the list is shorter or the entry is null); the dialog closes before the callback
/// runs, so a callback may open the next dialog. The dialog is a layer of SceneManager: the back
/// key presses the last button.
/// </summary>
public class DM : SingletonCustom<DM>
{
	public enum PARAM_LIST
	{
		DIALOG_TEXT,		// 本文 string
		BUTTON_TEXT,		// ボタン文字 DM.List(string...)
		CALL_BACK,			// ボタンごとの処理 DM.List(Action...)
		SHOW_BACK_FADE,		// 背景を暗くする bool
		DIALOG_SIZE_W,		// ダイアログの幅 float
		DIALOG_SIZE_H,		// ダイアログの高さ float
		CHAR_SIZE,			// 本文の文字サイズ float
		BUTTON_CHAR_SIZE,	// ボタンの文字サイズ float
		NON_BUTTON,			// ボタンなし
		POS_X,				// 表示位置X float
		POS_Y,				// 表示位置Y float
		POS_W,				// 表示位置 画面幅に対する割合 float
		POS_H,				// 表示位置 画面高さに対する割合 float
	}

	// ボタン文字の指定がない時(コールバック数で決める)
	private static readonly string[][] DEFAULT_BUTTON_TEXT =
	{
		new string[]{ "閉じる" },
		new string[]{ "はい", "いいえ" },
	};

	private bool mOpenFlg = false;
	private string mDialogText;
	private string[] mButtonText;
	private Action[] mCallBack;

	public static string[] List( params string[] _list )
	{
		return _list;
	}

	public static Action[] List( params Action[] _list )
	{
		return _list;
	}

	public void OpenDialog( params object[] _args )
	{
		mDialogText = string.Empty;
		mButtonText = null;
		mCallBack = new Action[0];
		bool nonButton = false;

		for( int i = 0; i + 1 < _args.Length; i += 2 )
		{
			object value = _args[i + 1];
			switch( (PARAM_LIST)_args[i] )
			{
			case PARAM_LIST.DIALOG_TEXT:		mDialogText = (string)value; break;
			case PARAM_LIST.BUTTON_TEXT:		mButtonText = (string[])value; break;
			case PARAM_LIST.CALL_BACK:			mCallBack = (Action[])value; break;
			case PARAM_LIST.NON_BUTTON:			nonButton = true; break;
			// 背景フェード・サイズ・文字サイズ・位置は受け取るだけ(見た目は作らない)
			}
		}
		if( nonButton )
		{
			mButtonText = new string[0];
		}
		else if( mButtonText == null )
		{
			mButtonText = DEFAULT_BUTTON_TEXT[Mathf.Clamp( mCallBack.Length, 1, DEFAULT_BUTTON_TEXT.Length ) - 1];
		}

		// 開いていない時だけレイヤーを積む(開いている時は内容を差し替える)
		if( !mOpenFlg )
		{
			mOpenFlg = true;
			SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack( LayerEnd );
		}
	}

	/// <summary>
	/// ボタンが押された時の処理 (_no: 左から0)
	/// </summary>
	public void ClickButton( int _no )
	{
		if( !mOpenFlg || _no < 0 || _no >= mButtonText.Length )
		{
			return;
		}
		if( SingletonCustom<AudioManager>.Instance != null )
		{
			SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
		}
		PressButton( _no );
	}

	private void PressButton( int _no )
	{
		Action callBack = _no < mCallBack.Length ? mCallBack[_no] : null;
		DialogClose( SceneManager.LayerCloseType.NORMAL );
		if( callBack != null )
		{
			callBack();
		}
	}

	public void DialogClose( SceneManager.LayerCloseType _closeType )
	{
		if( !mOpenFlg )
		{
			return;
		}
		mOpenFlg = false;
		// シーン切り替え時はSceneManagerがレイヤーをまとめて消す
		if( _closeType != SceneManager.LayerCloseType.CHANGE_SCENE )
		{
			SingletonCustom<SceneManager>.Instance.CloseComplete();
		}
	}

	//! レイヤー終了時の処理(戻るキー)
	void LayerEnd( SceneManager.LayerCloseType _closeType )
	{
		if( _closeType == SceneManager.LayerCloseType.BACK_KEY && mButtonText.Length > 0 )
		{
			// SceneManager has already played the button sound for the back key.
			PressButton( mButtonText.Length - 1 );
			return;
		}
		DialogClose( _closeType );
	}

	public bool IsOpen()
	{
		return mOpenFlg;
	}

	public string GetDialogText()
	{
		return mDialogText;
	}

	public string[] GetButtonText()
	{
		return mButtonText;
	}
}
