/*
 * Keeps a row of edit operation buttons in step with what the editor has focused. Each button's
 * sprite and label turn white or gray, and a matching flag in arrayEnebleSetting gates its click
 * handler. Each click handler returns early while its flag is off and otherwise forwards to
 * Scene_EditCourse. SetFocus enables buttons for the focused part, and SetNoneFocus leaves only
 * the par-strokes button on. Start allocates the flag array and begins in the unfocused layout, so
 * the click handlers depend on Start having run first.
 */
using UnityEngine;

/// <summary>
/// エディットのボタンマネージャー
/// </summary>
public class EditButtonManager : MonoBehaviour
{
	/// <summary>
	/// 操作ボタンの種類
	/// </summary>
	public enum OperationButtonType
	{
		/// <summary>
		/// The values double as indices into the sprite, text and flag arrays, so those arrays need
		/// at least six entries in this order.
		/// </summary>
		ROTATE = 0,		//回転
		SCALE_UP,		//拡大
		SCALE_DOWN,		//縮小
		DELETE,			//削除
		TYPE,			//パーツの種類
		STROKES			//規定打数
	}

	[Header("シーンクラス")]
	[SerializeField]
	private Scene_EditCourse scene_edit;

	/// <summary>
	/// 操作ボタンスプライト配列
	/// </summary>
	[SerializeField]
	[Header("操作ボタン画像")]
	private tk2dSprite[] arraySpOperationButton;

	/// <summary>
	/// 操作ボタンテキスト配列
	/// </summary>
	[Header("操作ボタンテキスト")]
	[SerializeField]
	private TextMesh[] arrayTextOperationButton;

	/// <summary>
	///  操作ボタン有効設定配列
	/// </summary>
	private bool[] arrayEnebleSetting;

	/// <summary>
	/// 現在のパーツのインデックス
	/// </summary>
	private int currentObjIdx;

	/// <summary>
	/// 回転ボタンをクリックしたかどうか
	/// </summary>
	public void ClickRotate()
	{
		// The flag written by SetEnable is the only gate here: a gray button can still be pressed,
		// but the call stops at this check.
		if(arrayEnebleSetting[(int)OperationButtonType.ROTATE] == false)
		{
			return;
		}

		//リターンが真で回転
		if(scene_edit.ClickRotate())
		{
			// When the scene returns true, every button goes gray except rotate, so the next
			// rotate press still reaches the scene.
			for(int i = 0; i < arraySpOperationButton.Length; ++i)
			{
				this.SetEnable(i, false);
			}
			this.SetEnable((int)OperationButtonType.ROTATE, true);
		}
		else
		{
			// When the scene returns false, the full layout is rebuilt for the index that SetFocus
			// last stored in currentObjIdx.
			this.SetFocus(currentObjIdx);
		}
	}

	/// <summary>
	/// 拡大ボタンをクリックしたかどうか
	/// </summary>
	public void ClickScaleUp()
	{
		if(arrayEnebleSetting[(int)OperationButtonType.SCALE_UP] == false)
		{
			return;
		}
		scene_edit.ClickScaleUp();
	}

	/// <summary>
	/// 縮小ボタンをクリックしたかどうか
	/// </summary>
	public void ClickScaleDown()
	{
		if(arrayEnebleSetting[(int)OperationButtonType.SCALE_DOWN] == false)
		{
			return;
		}
		scene_edit.ClickScaleDown();
	}

	/// <summary>
	/// 削除ボタンをクリックしたかどうか
	/// </summary>
	public void ClickDelete()
	{
		if(arrayEnebleSetting[(int)OperationButtonType.DELETE] == false)
		{
			return;
		}
		scene_edit.ClickDelete();
	}

	/// <summary>
	/// パーツの種類を切り替えたかどうか
	/// </summary>
	public void ClickTypeSwitch()
	{
		if(arrayEnebleSetting[(int)OperationButtonType.TYPE] == false)
		{
			return;
		}
		scene_edit.ClickTypeSwitch();
	}

	/// <summary>
	/// 規定打数の切り替えボタンをクリックしたかどうか
	/// </summary>
	public void ClickParSettingSwitch()
	{
		if(arrayEnebleSetting[(int)OperationButtonType.STROKES] == false)
		{
			return;
		}
		scene_edit.ClickParSettingSwitch();
	}

	/// <summary>
	/// パーツにフォーカスを当てる
	/// </summary>
	/// <param name="_objIdx">オブジェクトインデックス</param>
	public void SetFocus(int _objIdx)
	{
		// It is remembered so that ClickRotate can restore this layout later.
		currentObjIdx = _objIdx;
		//一旦すべて無効
		for(int i = 0; i < arraySpOperationButton.Length; ++i)
		{
			// Clearing everything first means any button not re-enabled below stays off.
			this.SetEnable(i, false);
		}

		//ピンは回転不可
		this.SetEnable((int)OperationButtonType.ROTATE, (int)CourseEditData.Kind.FLAG != currentObjIdx);

		//削除は有効
		this.SetEnable((int)OperationButtonType.DELETE,true);

		//ピンは拡大不可
		this.SetEnable((int)OperationButtonType.SCALE_UP, (int)CourseEditData.Kind.FLAG != currentObjIdx);

		//ピンは縮小不可
		this.SetEnable((int)OperationButtonType.SCALE_DOWN, (int)CourseEditData.Kind.FLAG != currentObjIdx);

		//種類切り替えの処理
        this.SetEnable((int)OperationButtonType.TYPE, EditPartsData.IsCheckPartsType(_objIdx));

		//規定打数
		this.SetEnable((int)OperationButtonType.STROKES, true);
	}

	/// <summary>
	/// パーツにフォーカスが当たっていないとき
	/// </summary>
	public void SetNoneFocus()
	{
		//すべて無効
		for(int i = 0; i < arraySpOperationButton.Length; ++i)
		{
			// Every button is turned off before STROKES is switched back on, so par setting stays
			// available with nothing selected.
			this.SetEnable(i, false);
		}

		//規定打数を有効
		this.SetEnable((int)OperationButtonType.STROKES, true);
	}

	/// <summary>
	/// 有効設定
	/// </summary>
	/// <param name="_typeIdx">タイプインデックス</param>
	/// <param name="_isEnable">有効にするかどうか</param>
	private void SetEnable(int _typeIdx, bool _isEnable)
	{
		//画像を変更
		arraySpOperationButton[_typeIdx].color = _isEnable ? Color.white : Color.gray;

		//テキストを変更
		arrayTextOperationButton[_typeIdx].color = _isEnable ? Color.white : Color.gray;

		// Only this flag changes behavior; the two color changes above are purely visual.
		arrayEnebleSetting[_typeIdx] = _isEnable;

		return;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	private void Start()
	{
		// The array is sized from the sprite array, so the text array must be at least as long,
		// because SetEnable indexes both with the same value.
		arrayEnebleSetting = new bool[arraySpOperationButton.Length];
		for(int i = 0; i < arrayEnebleSetting.Length; ++i)
		{
			arrayEnebleSetting[i] = false;
		}

		// The manager starts in the unfocused layout, with only STROKES usable.
		this.SetNoneFocus();
	}
}
