/*
 * Runs the course editor: parts are created into slots, dragged on the ground plane, rotated,
 * scaled in steps, swapped for another type or deleted, and the layout is turned into a
 * slash-separated string kept in the current edit slot. Start loads that string through
 * LoadEditData. Update turns pointer input into focus changes and into moves or rotations of
 * focusParts, while the Click methods act on the same focusParts and arrayParts. CheckPlace
 * recolours the focused part after each move, rotation, scale or focus change. SaveEditData runs
 * before leaving by the return path or test play.
 */
using UnityEngine;
using System.Globalization;
using System.Text;

/// <summary>
/// コースエディット画面
/// Parts are kept in slots that match CourseEditData.DataIdx: slot 0 of arrayParts is data index
/// OBJ_DATA_START (1). Each placed part is named by its kind index and sits under rootEditObject
/// ("EditObject"), as EditPartsDrawer expects. The course is saved to the current edit slot when
/// the screen is left.
/// </summary>
public class Scene_EditCourse : MonoBehaviourExtension
{
	//==========================================
	//　定数
	//==========================================
	/// <summary> パー設定最大数 </summary>
	public const int PAR_SETTING_MAX = 5;
	/// <summary> パー設定最小数 </summary>
	public const int PAR_SETTING_MIN = 3;
	/// <summary> 拡縮1段階の倍率 (スケール = 1 + SCALING_UNIT * 段階) </summary>
	public const float SCALING_UNIT = 0.1f;
	/// <summary> 拡縮段階の最大 </summary>
	private readonly int SCALE_IDX_MAX = 10;
	/// <summary> 拡縮段階の最小 </summary>
	private readonly int SCALE_IDX_MIN = -5;
	/// <summary> パー設定の初期値 </summary>
	private readonly int PAR_SETTING_DEFAULT = 4;
	/// <summary> 配置できるパーツ数 </summary>
	private readonly int PARTS_MAX = (int)CourseEditData.DataIdx.OBJ_DATA_END - (int)CourseEditData.DataIdx.OBJ_DATA_START + 1;
	/// <summary> ドラッグ1ピクセルあたりの回転角度 </summary>
	private readonly float ROTATE_SPEED = 0.5f;
	/// <summary> パーツをタッチしたとみなす画面上の距離(ピクセル) </summary>
	private readonly float TOUCH_RANGE = 60f;
	/// <summary> 未配置スロットのデータ (種類 -1) </summary>
	private readonly string EMPTY_OBJ_DATA = "-1,0,0,0,0,0,0,0,0";

	//==========================================
	//　メンバ変数-インスペクター表示
	//==========================================
	[Header("配置オブジェクトプレハブ")]
	[SerializeField]
	private EditPartsData partsData;
	[Header("操作ボタンマネージャー")]
	[SerializeField]
	private EditButtonManager editButtonManager;
	[Header("エディットオブジェクトルート(EditObject)")]
	[SerializeField]
	private Transform rootEditObject;
	[Header("エディット用カメラ")]
	[SerializeField]
	private Camera editCamera;
	[Header("パー設定ダイアログプレハブ")]
	[SerializeField]
	private ParSettingDialog prefabParSettingDialog;
	/// <summary>
	/// Applied as localPosition after parenting, so it is relative to rootEditObject, not world
	/// space.
	/// </summary>
	[Header("パーツ配置座標")]
	[SerializeField]
	private Vector3 putPos;

	//==========================================
	//　メンバ変数-private-
	//==========================================
	/// <summary> 配置済みパーツ(スロット順) </summary>
	private EditPartsDrawer[] arrayParts;
	/// <summary> フォーカス中のパーツ </summary>
	private EditPartsDrawer focusParts;
	/// <summary> パー設定 </summary>
	private int parSetting;
	/// <summary> 床の色番号 </summary>
	private int floorColorIdx;
	/// <summary> 回転操作中か </summary>
	private bool isRotate;
	/// <summary> ドラッグ中か </summary>
	private bool isDrag;
	/// <summary> 前フレームのタッチ座標 </summary>
	private Vector3 prevTouchPos;
	/// <summary> 表示中のパー設定ダイアログ </summary>
	private ParSettingDialog instanceParSettingDialog;

	/// <summary>
	/// パー設定
	/// </summary>
	public int ParSetting
	{
		get { return parSetting; }
	}

	//==========================================
	//　private関数
	//==========================================
	/// <summary>
	/// 初期化
	/// </summary>
	private void Awake()
	{
		// One entry per slot; CreateEditData writes every slot, empty ones as EMPTY_OBJ_DATA, so a
		// saved string holds PARTS_MAX part entries.
		arrayParts = new EditPartsDrawer[PARTS_MAX];
		// Kept when the slot holds no saved course, because LoadEditData returns early on an empty
		// string.
		parSetting = PAR_SETTING_DEFAULT;
	}

	private void OnEnable()
	{
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(new SceneManager.LayerClose(LayerEnd));
	}

	/// <summary>
	/// 開始時: 現在のスロットのコースを読み込む
	/// </summary>
	private void Start()
	{
		// Awake has already sized arrayParts, which LoadEditData fills through CreateParts.
		LoadEditData(GameSaveData.GetCourseEditData(GameSaveData.GetCurrentEditIdx()));
	}

	/// <summary>
	/// 更新: タッチしたパーツを選んでドラッグで移動、回転中はドラッグで回転
	/// </summary>
	private void Update()
	{
		// While the par dialog is up, presses are ignored so they cannot move parts behind it.
		if (!this.IsActive() || instanceParSettingDialog != null)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			prevTouchPos = Input.mousePosition;
			// In rotate mode a press anywhere starts a drag that turns the focused part; otherwise
			// only a press within TOUCH_RANGE of a part starts one.
			if (isRotate)
			{
				isDrag = true;
			}
			else
			{
				// パーツ以外を押した時はフォーカスを外さない(操作ボタンを押すため)
				EditPartsDrawer touch_parts = GetTouchParts(Input.mousePosition);
				if (touch_parts != null)
				{
					SetFocusParts(touch_parts);
					isDrag = true;
				}
			}
		}
		else if (Input.GetMouseButton(0))
		{
			if (isDrag && focusParts != null)
			{
				Vector3 delta = Input.mousePosition - prevTouchPos;
				if (isRotate)
				{
					// Example: dragging 20 pixels right turns the part by -10 degrees about its Y
					// axis.
					focusParts.transform.Rotate(0f, -delta.x * ROTATE_SPEED, 0f);
				}
				else
				{
					// 画面上の移動量をパーツの奥行きでワールドの移動量にする
					float depth = editCamera.WorldToScreenPoint(focusParts.transform.position).z;
					// Both screen points are projected at the part's own depth, so the world step
					// matches how far the finger moved over the part; y is then zeroed to keep the
					// part at its height.
					Vector3 move = editCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, depth))
						- editCamera.ScreenToWorldPoint(new Vector3(prevTouchPos.x, prevTouchPos.y, depth));
					move.y = 0f;
					focusParts.transform.position += move;
				}
			}
			// Updated on every held frame, even without a drag, so the next delta covers one frame
			// only.
			prevTouchPos = Input.mousePosition;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			if (isDrag && focusParts != null)
			{
				// The colour is judged again where the drag ended.
				CheckPlace();
			}
			isDrag = false;
		}
	}

	/// <summary>
	/// レイヤー終了
	/// </summary>
	private void LayerEnd(SceneManager.LayerCloseType _closeType)
	{
		// A layer close while the par dialog is up goes to the dialog's ClickBackButton and no
		// further; only with no dialog does it save and leave.
		if (instanceParSettingDialog != null)
		{
			instanceParSettingDialog.ClickBackButton(false);
			return;
		}
		this.ReturnScene();
	}

	/// <summary>
	/// 保存してコース選択に戻る
	/// </summary>
	private void ReturnScene()
	{
		// Saving comes before the scene change so the edit outlives the switch.
		SaveEditData();
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.EDIT_COURSE_SELECT);
	}

	/// <summary>
	/// タッチ位置に一番近いパーツ (TOUCH_RANGE 以内、なければ null)
	/// </summary>
	private EditPartsDrawer GetTouchParts(Vector3 _touch_pos)
	{
		EditPartsDrawer ret = null;
		// near starts at TOUCH_RANGE and shrinks to each closer hit: parts at 50 and 30 pixels
		// give the 30 one, while a lone part at 70 gives null. With <=, an equal distance goes to
		// the later slot.
		float near = TOUCH_RANGE;
		for (int i = 0; i < arrayParts.Length; ++i)
		{
			if (arrayParts[i] == null)
			{
				continue;
			}
			Vector3 screen_pos = editCamera.WorldToScreenPoint(arrayParts[i].transform.position);
			// Only screen x and y count; z, the depth, is dropped.
			float length = new Vector3(screen_pos.x - _touch_pos.x, screen_pos.y - _touch_pos.y, 0f).magnitude;
			if (length <= near)
			{
				near = length;
				ret = arrayParts[i];
			}
		}
		return ret;
	}

	/// <summary>
	/// パーツ生成: 種類名を付けて EditObject の下に置く
	/// </summary>
	private EditPartsDrawer CreateParts(int _slot, int _kind, int _type)
	{
		// The corrected index, not _type, picks the prefab and is stored in CurrentTypeIdx, so it
		// is what gets saved.
		int type = partsData.FixEditPartsIdx(_kind, _type);
		GameObject obj = Instantiate(partsData.GetEditPartsPrefab(_kind, type)) as GameObject;
		obj.name = _kind.ToString();
		obj.transform.parent = rootEditObject;

		EditPartsDrawer parts = obj.GetComponent<EditPartsDrawer>();
		parts.Scene = this;
		parts.CurrentTypeIdx = type;
		parts.SetEdit();
		parts.SetFocus(false);
		// The slot is overwritten without destroying what was there; ClickTypeSwitch destroys the
		// old part itself.
		arrayParts[_slot] = parts;
		return parts;
	}

	/// <summary>
	/// 拡縮段階をスケールに反映 (高さは ScalingHeight のパーツのみ)
	/// </summary>
	private void ApplyScale(EditPartsDrawer _parts)
	{
		// Example: ScaleIdx 3 gives 1.3, 10 gives 2.0, -5 gives 0.5; the height stays 1 unless
		// IsScalingHeight.
		float scale = 1f + SCALING_UNIT * _parts.ScaleIdx;
		_parts.transform.SetLocalScale(scale, _parts.IsScalingHeight ? scale : 1f, scale);
	}

	/// <summary>
	/// フォーカス設定 (null でフォーカスなし)
	/// </summary>
	private void SetFocusParts(EditPartsDrawer _parts)
	{
		// The previous part is unfocused only when it differs, so refocusing the same part keeps
		// its focus on.
		if (focusParts != null && focusParts != _parts)
		{
			focusParts.SetFocus(false);
		}
		focusParts = _parts;
		if (focusParts == null)
		{
			editButtonManager.SetNoneFocus();
			return;
		}
		if (!focusParts.IsFocus)
		{
			focusParts.SetFocus(true);
		}
		// Each new focus gets its colour checked and switches the button manager to the part's
		// kind.
		CheckPlace();
		editButtonManager.SetFocus(focusParts.Kind);
	}

	/// <summary>
	/// 置けるかを判定してフォーカスの色を変える
	/// </summary>
	private void CheckPlace()
	{
		focusParts.SetState(focusParts.IsCheckUnderCol() ? EditPartsDrawer.State.PLACE_POSSIBLE : EditPartsDrawer.State.PLACE_INPOSSIBLE);
	}

	/// <summary>
	/// コースデータを読み込んでパーツを配置する
	/// </summary>
	private void LoadEditData(string _edit_data)
	{
		// An empty string means no saved course, so par, floor colour and the empty slots keep
		// their current values.
		if (_edit_data.Length <= 0)
		{
			return;
		}
		string[] obj_array = _edit_data.Split('/');
		parSetting = int.Parse(obj_array[(int)CourseEditData.DataIdx.PAR_SETTING]);
		for (int i = 0; i < PARTS_MAX; ++i)
		{
			// Slot i reads entry OBJ_DATA_START + i, the same order in which CreateEditData writes
			// the slots.
			string[] data = obj_array[(int)CourseEditData.DataIdx.OBJ_DATA_START + i].Split(',');
			int kind = int.Parse(data[(int)CourseEditData.ObjData.KIND]);
			if (kind < 0)
			{	// -1番は未配置オブジェクトを表す値
				continue;
			}
			EditPartsDrawer parts = CreateParts(i, kind, int.Parse(data[(int)CourseEditData.ObjData.TYPE]));
			// Invariant culture matches CreateEditData, so a value such as 1.5 reads the same
			// under any device locale.
			parts.transform.SetLocalPosition(float.Parse(data[(int)CourseEditData.ObjData.POS_X], CultureInfo.InvariantCulture), float.Parse(data[(int)CourseEditData.ObjData.POS_Y], CultureInfo.InvariantCulture), float.Parse(data[(int)CourseEditData.ObjData.POS_Z], CultureInfo.InvariantCulture));
			parts.transform.SetLocalEulerAngles(float.Parse(data[(int)CourseEditData.ObjData.ROT_X], CultureInfo.InvariantCulture), float.Parse(data[(int)CourseEditData.ObjData.ROT_Y], CultureInfo.InvariantCulture), float.Parse(data[(int)CourseEditData.ObjData.ROT_Z], CultureInfo.InvariantCulture));
			// ScaleIdx is read first, then ApplyScale turns it into the transform's scale.
			parts.ScaleIdx = int.Parse(data[(int)CourseEditData.ObjData.SCALE_IDX]);
			ApplyScale(parts);
		}
		// A string with no entry at FLOOR_IDX leaves floorColorIdx unchanged.
		if (obj_array.Length > (int)CourseEditData.DataIdx.FLOOR_IDX)
		{
			floorColorIdx = int.Parse(obj_array[(int)CourseEditData.DataIdx.FLOOR_IDX]);
		}
	}

	//==========================================
	//　public関数
	//==========================================
	/// <summary>
	/// コースデータ作成: "パー/パーツ1/…/パーツ30/床色"、パーツは "種類,タイプ,位置xyz,回転xyz,拡縮段階"
	/// </summary>
	public string CreateEditData()
	{
		StringBuilder data = new StringBuilder();
		// Example: par 4 with one part of kind 2, type 0 at (1.5, 0, -3), turned 90 about Y, scale
		// step 2 gives "4/2,0,1.5,0,-3,0,90,0,2/-1,0,0,0,0,0,0,0,0/…" through the last slot, then
		// "/" and the floor index.
		data.Append(parSetting);
		for (int i = 0; i < arrayParts.Length; ++i)
		{
			data.Append('/');
			EditPartsDrawer parts = arrayParts[i];
			if (parts == null)
			{
				data.Append(EMPTY_OBJ_DATA);
				continue;
			}
			Vector3 pos = parts.transform.localPosition;
			Vector3 rot = parts.transform.localEulerAngles;
			// Invariant culture keeps the decimal point a '.', since a ',' separator would split
			// one number across two fields on load.
			data.Append(string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4},{5},{6},{7},{8}",
				parts.Kind, parts.CurrentTypeIdx, pos.x, pos.y, pos.z, rot.x, rot.y, rot.z, parts.ScaleIdx));
		}
		data.Append('/');
		data.Append(floorColorIdx);
		return data.ToString();
	}

	/// <summary>
	/// 現在のスロットに保存 (パーツが無ければ空データ)
	/// </summary>
	public void SaveEditData()
	{
		// A course with no parts is saved as an empty string, so its par and floor colour are not
		// stored.
		bool is_empty = true;
		for (int i = 0; i < arrayParts.Length; ++i)
		{
			if (arrayParts[i] != null)
			{
				is_empty = false;
			}
		}
		GameSaveData.SetCourseEditData(GameSaveData.GetCurrentEditIdx(), is_empty ? string.Empty : CreateEditData());
	}

	/// <summary>
	/// 編集用コライダーを一括設定
	/// </summary>
	public void SetEditColList(bool _isEnable)
	{
		for (int i = 0; i < arrayParts.Length; ++i)
		{
			if (arrayParts[i] != null)
			{
				arrayParts[i].SetEditCol(_isEnable);
			}
		}
	}

	//==========================================
	//　クリックされた時
	//==========================================
	/// <summary>
	/// パーツボタン: 空きスロットに新しいパーツを置いてフォーカスする
	/// </summary>
	/// <param name="_kind">CourseEditData.Kind</param>
	public void ClickPartsButton(int _kind)
	{
		// Adding is blocked in rotate mode, since SetFocusParts would move the focus off the part
		// being turned.
		if (isRotate)
		{
			return;
		}
		// The first empty slot is used, so slots freed by ClickDelete are reused and slot order
		// need not follow placement order.
		for (int i = 0; i < arrayParts.Length; ++i)
		{
			if (arrayParts[i] == null)
			{
				SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
				EditPartsDrawer parts = CreateParts(i, _kind, 0);
				parts.transform.localPosition = putPos;
				SetFocusParts(parts);
				return;
			}
		}
		// 空きスロットなし
		SingletonCustom<DM>.Instance.OpenDialog(DM.PARAM_LIST.DIALOG_TEXT, "これ以上配置できません");
	}

	/// <summary>
	/// 回転: 押すたびに回転操作の開始/終了を切り替える (開始で true)
	/// </summary>
	public bool ClickRotate()
	{
		// With nothing focused, rotate mode is forced off and false is returned, so the caller
		// sees it as ended.
		if (focusParts == null)
		{
			isRotate = false;
			return false;
		}
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		isRotate = !isRotate;
		// Placement is checked again as rotate mode ends, so the colour reflects the final angle.
		if (!isRotate)
		{
			CheckPlace();
		}
		return isRotate;
	}

	/// <summary>
	/// 拡大
	/// </summary>
	public void ClickScaleUp()
	{
		// Together with ClickScaleDown's limit, this keeps the scale between 0.5 (step -5) and 2.0
		// (step 10).
		if (focusParts == null || focusParts.ScaleIdx >= SCALE_IDX_MAX)
		{
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		focusParts.ScaleIdx++;
		ApplyScale(focusParts);
		CheckPlace();
	}

	/// <summary>
	/// 縮小
	/// </summary>
	public void ClickScaleDown()
	{
		if (focusParts == null || focusParts.ScaleIdx <= SCALE_IDX_MIN)
		{
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		focusParts.ScaleIdx--;
		ApplyScale(focusParts);
		CheckPlace();
	}

	/// <summary>
	/// 削除
	/// </summary>
	public void ClickDelete()
	{
		if (focusParts == null)
		{
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		// The slot is cleared so CreateEditData writes it as empty and ClickPartsButton can reuse
		// it.
		int slot = System.Array.IndexOf(arrayParts, focusParts);
		arrayParts[slot] = null;
		Destroy(focusParts.gameObject);
		focusParts = null;
		editButtonManager.SetNoneFocus();
	}

	/// <summary>
	/// 種類切り替え: 次の種類のプレハブに置き換える (位置・回転・拡縮は引き継ぐ)
	/// </summary>
	public void ClickTypeSwitch()
	{
		if (focusParts == null || !EditPartsData.IsCheckPartsType(focusParts.Kind))
		{
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		EditPartsDrawer old_parts = focusParts;
		int slot = System.Array.IndexOf(arrayParts, old_parts);
		// The new part takes the same slot, replacing the old reference, and copies the old part's
		// transform before the old object is destroyed.
		EditPartsDrawer parts = CreateParts(slot, old_parts.Kind, old_parts.CurrentTypeIdx + 1);
		parts.transform.localPosition = old_parts.transform.localPosition;
		parts.transform.localRotation = old_parts.transform.localRotation;
		parts.ScaleIdx = old_parts.ScaleIdx;
		ApplyScale(parts);
		// focusParts is cleared first so SetFocusParts does not call SetFocus(false) on the part
		// being destroyed.
		focusParts = null;
		Destroy(old_parts.gameObject);
		SetFocusParts(parts);
	}

	/// <summary>
	/// パー設定ダイアログを開く
	/// </summary>
	public void ClickParSettingSwitch()
	{
		if (instanceParSettingDialog != null)
		{
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		instanceParSettingDialog = Instantiate(prefabParSettingDialog) as ParSettingDialog;
		instanceParSettingDialog.transform.parent = this.transform;
		// ActClose drops the reference so Update and the guarded buttons respond again; the Open
		// callback writes the chosen par back.
		instanceParSettingDialog.ActClose = () => { instanceParSettingDialog = null; };
		instanceParSettingDialog.Open(parSetting, (_par_num) => { parSetting = _par_num; });
	}

	/// <summary>
	/// テストプレイボタン: 保存してプレビュー画像(edit_preview番号.png)を撮り、テストプレイへ
	/// </summary>
	public void ClickTestPlayButton()
	{
		if (!this.IsActive() || instanceParSettingDialog != null)
		{
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		SaveEditData();
		// The file name carries the edit slot index, so each slot has its own preview.
		Application.CaptureScreenshot("edit_preview" + GameSaveData.GetCurrentEditIdx() + ".png");
		GameSaveData.SetSelectGameMode(GameSaveData.GameMode.TEST_PLAY);
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.MAIN);
	}

	/// <summary>
	/// 戻るボタン
	/// </summary>
	public void ClickReturnButton()
	{
		// Like test play, this is ignored while the par dialog is open; a layer close goes through
		// LayerEnd instead, which hands it to the dialog.
		if (!this.IsActive() || instanceParSettingDialog != null)
		{
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		this.ReturnScene();
	}
}
