/*
 * Builds the edit-course slot selection screen. It has five pages of four slots each, and a slot's
 * save index is page × 4 + slot position, so page 2 slot 3 is save index 11. Start reads each
 * slot's lock state, its locally saved course text and the server's stage list, rebuilds a 3D
 * preview from the text through LoadEditData, and fills in the slot's statistics. Update lets the
 * player drag a slot's preview camera along its z axis. The click handlers delete a slot, open an
 * ID check dialog, spend points to unlock a slot, change page by reloading this same scene, or
 * store the chosen save index before switching to the course editor.
 */
using UnityEngine;
using System;
using System.Globalization;

public class Scene_EditCourseSelect : MonoBehaviourExtension
{
	//==========================================
	//　定数
	//==========================================
	/// <summary> エディットページ最小数 </summary>
	private readonly int PAGE_MIN = 0;
	/// <summary> エディットページ最大数 </summary>
	private readonly int PAGE_MAX = 5;
	/// <summary> エディット枠数 </summary>
	private readonly int PAGE_EDIT_NUM = 4;
	/// <summary> 無料枠の数 </summary>
	private readonly int FREE_SLOT_NUM = 4;
	/// <summary> 枠解放に必要なポイント </summary>
	private readonly int LOCK_NEED_POINT = 1000;
	/// <summary> 基準になる画面の解像度 </summary>
	private readonly Vector2 STANDARD_RESOLUTION = new Vector2(750, 1334);

	//==========================================
	//　メンバ変数-public-(インスペクター表示)
	//==========================================
	/// <summary> プレハブ配列 </summary>
	[Header("配置オブジェクトプレハブ")]
	[SerializeField]
	private EditPartsData partsData;
	/// <summary> プレビュー用カメラ配置配列 </summary>
	[Header("プレビュー用カメラ配列")]
	[SerializeField]
	private Camera[] arrayPreviewCamera;
	/// <summary> 描画分け用の指定レイヤ </summary>
	[Header("描画分け用指定レイヤ")]
	[SerializeField]
	private string[] arrayPreivewLayer;
	/// <summary> 描画範囲設定用の矩形データ配列 </summary>
	[SerializeField]
	[Header("描画範囲設定用の矩形データ配列")]
	private Rect[] arrayPreviewRect;
	/// <summary> コース枠配列 </summary>
	[Header("コース枠オブジェクト配列")]
	[SerializeField]
	private GameObject[] arrayRootFrame;
	/// <summary> アップロード済みアイコン配列 </summary>
	[Header("アップロード済アイコン")]
	[SerializeField]
	private GameObject[] arrayUploadIcon;
	/// <summary> 削除ボタン配列 </summary>
	[Header("削除ボタン")]
	[SerializeField]
	private GameObject[] arrayDeleteButton;
	/// <summary> エディットID確認ボタン配列 </summary>
	[SerializeField]
	[Header("ID確認ボタン")]
	private GameObject[] arrayIdButton;
	/// <summary> お気になり数テキスト配列 </summary>
	[SerializeField]
	[Header("お気に入り数")]
	private TextMesh[] arrayFavoriteText;
	/// <summary> コース名テキスト配列 </summary>
	[Header("コース名")]
	[SerializeField]
	private TextMesh[] arrayCourseText;
	/// <summary> プレイ回数テキスト配列 </summary>
	[Header("プレイ回数")]
	[SerializeField]
	private TextMesh[] arrayPlayNumText;
	/// <summary> コースパー数テキスト配列 </summary>
	[SerializeField]
	[Header("パー設定")]
	private TextMesh[] arrayParNumText;
	/// <summary> 平均打数 </summary>
	[Header("平均打数")]
	[SerializeField]
	private TextMesh[] arrayAvgStrokesText;
	/// <summary> 何も作ってない時のオブジェクト </summary>
	[Header("未作成時オブジェクト")]
	[SerializeField]
	private GameObject[] arrayObjEmpty;
	/// <summary> ロック中の枠 </summary>
	[SerializeField]
	[Header("未解放状態オブジェクト")]
	private GameObject[] arrayObjLock;
	/// <summary> プレイ回数項目テキスト配列 </summary>
	[Header("プレイ回数項目テキスト配列")]
	[SerializeField]
	private TextMesh[] arrayCaptionPlayText;
	/// <summary> パー設定項目テキスト配列 </summary>
	[Header("パー設定項目テキスト配列")]
	[SerializeField]
	private TextMesh[] arrayCaptionParText;
	/// <summary> 平均打数項目テキスト配列 </summary>
	[SerializeField]
	[Header("平均打数項目テキスト配列")]
	private TextMesh[] arrayCaptionAvgStrokesText;
	/// <summary> 枠解放時のエフェクト群 </summary>
	[Header("解放エフェクト配列")]
	[SerializeField]
	private ParticleSystem[] arrayUnlockEffect;
	/// <summary> エディットコースプレビュールート配列 </summary>
	[SerializeField]
	[Header("プレビュー配置ルート配列")]
	private Transform[] arrayRootPreview;
	/// <summary> ページ数 </summary>
	[Header("ページ数テキスト")]
	[SerializeField]
	private TextMesh textPage;
	

	//==========================================
	//　メンバ変数-private-
	//==========================================
	/// <summary> コースのカメラをスクロール中のオブジェクト </summary>
	private int cameraScrollTargetIdx = -1;
	/// <summary> スクロール時のコース画面のカメラ位置下限 </summary>
	[Header("カメラ移動座標下限値")]
	[SerializeField]
	private float MOVE_CAMERA_POS_MIN;
	/// <summary> スクロール時のコース画面のカメラ位置上限 </summary>
	[Header("カメラ移動座標上限値")]
	[SerializeField]
	private float MOVE_CAMERA_POS_MAX = 36f;
	/// <summary> スクロール時のスタート地点座標 </summary>
	private Vector3 posCameraScrollStart;
	/// <summary> カメラのスクロール量 </summary>
	private float cameraScrollValue = 0f;
    /// <summary> IDチェックダイアログ </summary>
    private EditIdCheckDialog instanceEditIdCheckDialog = null;


	//==========================================
	//　private関数
	//==========================================
	/// <summary>
	/// 初期化
	/// </summary>
	private void OnEnable()
	{
		// Registers LayerEnd as the close callback of the current layer, so a back action on this
		// screen ends up in ReturnScene.
		this.OpenLayer();
		// 広告表示
		AdManager.Instance.ShowFullScreen(0);
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);

		// Unity runs OnEnable before Start, so Start's SetBlankData first resets these flags and
		// then sets them again for each slot that has data.
		for (int i = 0; i < PAGE_EDIT_NUM; ++i)
		{
			// Save index of slot i on the current page; with four slots per page, page 1 slot 2
			// maps to save index 6.
			int save_idx = GameSaveData.GetCurrentEditPage() * PAGE_EDIT_NUM + i;
			arrayUploadIcon[i].SetActive(GameSaveData.GetCourseEditUpload(save_idx));
			arrayIdButton[i].SetActive(GameSaveData.GetCourseEditUpload(save_idx));
		}

		// Music is only restarted when the edit BGM is not already playing, so changing page,
		// which reloads this scene, keeps the track going.
		if (!SingletonCustom<AudioManager>.Instance.IsBgmPlaying(AudioManager.BGM_INDEX.EDIT))
		{
			SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
			SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.EDIT, true, 0f, GameDataParams.BGM_VOLUME);
		}
    }

    /// <summary>
    /// レイヤー終了
    /// </summary>
    /// <param name="_closeType">タイプ</param>
    private void LayerEnd(SceneManager.LayerCloseType _closeType)
    {
        // The close type is ignored; every layer close is handled as a back action.
        this.ReturnScene();
    }

	/// <summary>
	/// レイヤーを開く
	/// </summary>
	private void OpenLayer()
	{
        SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(new SceneManager.LayerClose(LayerEnd));
    }

    /// <summary>
    /// 戻る
    /// </summary>
    private void ReturnScene()
    {
        // While a dialog opened by ClickIdButton is referenced, the back action goes to it instead
        // of leaving the screen. Unity's overloaded equality makes a destroyed dialog compare
        // equal to null here.
        if (this.instanceEditIdCheckDialog != null)
        {
            this.instanceEditIdCheckDialog.BackKey();
        }
        else
        {
            SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.EDIT_MODE_SELECT);
        }
    }

	//==========================================
	//　クリックされた時
	//==========================================
	/// <summary>
	/// コース削除ボタンを押した時のイベント設定
	/// </summary>
	/// <param name="_no">対象番号</param>
	public void ClickDelete(int _no)
	{
		// Each click handler does nothing while IsActive returns false.
		if (!this.IsActive())
		{
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		// Computed before the dialog opens, so the confirm callback clears the save slot that was
		// on screen when the button was pressed.
		int save_idx = GameSaveData.GetCurrentEditPage() * PAGE_EDIT_NUM + _no;
		SingletonCustom<DM>.Instance.OpenDialog(new object[] {
			DM.PARAM_LIST.DIALOG_TEXT, "コース配置を全削除します" + Environment.NewLine + "よろしいですか？",
			DM.PARAM_LIST.SHOW_BACK_FADE, true,
			DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
			DM.PARAM_LIST.BUTTON_TEXT, DM.List(new string[] { "はい", "いいえ" }),
			DM.PARAM_LIST.CALL_BACK, DM.List(new Action[] {
				() => {
					// Runs only for the first button ("はい"). It blanks just this slot's display,
					// then clears its upload flag, saved course text and name.
					SetBlankData(_no);
					GameSaveData.SetCourseEditUpload(save_idx, false);
					GameSaveData.SetCourseEditData(save_idx, string.Empty);
					GameSaveData.SetCourseEditName(save_idx, string.Empty);
				},
				() => {},
			}),
		});
	}

	/// <summary>
	/// コースIDを確認する
	/// </summary>
	/// <param name="_no">対象番号</param>
	public void ClickIdButton(int _no)
	{
		if (!this.IsActive())
		{
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		int save_idx = GameSaveData.GetCurrentEditPage() * PAGE_EDIT_NUM + _no;
		// Records which save slot the ID dialog is about before the dialog is created and opened.
		GameSaveData.SetCurrentEditIdx(save_idx);

		// Loads the IdCheckDialog prefab from Resources and parents it under this screen at the
		// local origin, moved to z -50.
		GameObject check_dialog = Instantiate(Resources.Load("IdCheckDialog")) as GameObject;
		check_dialog.transform.parent = this.transform;
		check_dialog.transform.localPosition = Vector3.zero;
		check_dialog.transform.SetLocalPositionZ(-50f);

		// Keeping this reference is what makes ReturnScene route back presses to the dialog.
		this.instanceEditIdCheckDialog = check_dialog.GetComponent<EditIdCheckDialog>();
		this.instanceEditIdCheckDialog.Open();
	}

	/// <summary>
	/// コースを押した時のイベント設定
	/// </summary>
	/// <param name="_no">対象番号</param>
	public void ClickCourseButton(int _no)
	{
		if (!this.IsActive())
		{
			return;
		}

		// Update sets cameraScrollTargetIdx while a preview frame is pressed or dragged, and keeps
		// it set briefly after a drag; course presses are ignored during that time.
		if (cameraScrollTargetIdx != -1)
		{
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		// The lock state is checked by save index, not by slot position.
		if (GameSaveData.GetCourseEditSlotLock(_no + GameSaveData.GetCurrentEditPage() * PAGE_EDIT_NUM))
		{
			// Unlocking costs LOCK_NEED_POINT (1000) points; with 999 points the player only gets
			// the shortage dialog.
			if (GameSaveData.GetHavePoint() >= LOCK_NEED_POINT)
			{
				SingletonCustom<DM>.Instance.OpenDialog(new object[] {
					DM.PARAM_LIST.DIALOG_TEXT, LOCK_NEED_POINT + "Pを消費して" + Environment.NewLine + "コース枠を解放します" + Environment.NewLine + "よろしいですか？",
					DM.PARAM_LIST.SHOW_BACK_FADE, true,
					DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
					DM.PARAM_LIST.BUTTON_TEXT, DM.List(new string[] { "はい", "いいえ" }),
					DM.PARAM_LIST.CALL_BACK, DM.List(new Action[] {
						() => {
							// Runs only on confirmation. It plays the slot's unlock effect, swaps
							// the lock object for the empty one, saves the slot as unlocked and
							// then deducts the points.
							arrayUnlockEffect[_no].Play();
							arrayObjEmpty[_no].SetActive(true);
							arrayObjLock[_no].SetActive(false);
							GameSaveData.SetCourseEditSlotLock(_no + GameSaveData.GetCurrentEditPage() * PAGE_EDIT_NUM, false);
							// ポイント消費
							GameSaveData.ReduceHavePoint(LOCK_NEED_POINT);
						},
						() => {},
					}),
				});
			}
			else
			{
				SingletonCustom<DM>.Instance.OpenDialog(new object[] {
					DM.PARAM_LIST.DIALOG_TEXT, "ポイントが不足しています",
					DM.PARAM_LIST.SHOW_BACK_FADE, true,
					DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
					DM.PARAM_LIST.BUTTON_TEXT, DM.List(new string[] { "とじる" }),
					DM.PARAM_LIST.CALL_BACK, DM.List(new Action[] {
						() => {},
					}),
				});
			}
			// Pressing a locked slot never enters the editor, even after unlocking; another press
			// is needed.
			return;
		}
		Debug.Log("edit_page:" + GameSaveData.GetCurrentEditPage());
		Debug.Log("save_idx:" + (_no + GameSaveData.GetCurrentEditPage() * PAGE_EDIT_NUM));

		// Stores the chosen save index just before switching to the course editor scene.
		GameSaveData.SetCurrentEditIdx(_no + GameSaveData.GetCurrentEditPage() * PAGE_EDIT_NUM);
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.EDIT_COURSE);
	}

	/// <summary>
	/// コースページ送る
	/// </summary>
	/// <param name="_num">移動ページ数。</param>
	public void ClickPageArrowButton(int _num)
	{
		if (!this.IsActive())
		{
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		// Wraps around: from page 0, -1 gives -1 and becomes PAGE_MAX - 1 = 4; from page 4, +1
		// gives 5 and becomes PAGE_MIN = 0. Any result below zero goes to the last page, and any
		// result at or above PAGE_MAX goes to the first.
		int move_page = GameSaveData.GetCurrentEditPage() + _num;
		if (move_page < 0)
		{
			move_page = PAGE_MAX - 1;
		}
		if (move_page >= PAGE_MAX)
		{
			move_page = PAGE_MIN;
		}
		GameSaveData.SetCurrentEditPage(move_page);
		// Reloads this same scene type so that Start rebuilds the four slots for the new page.
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.EDIT_COURSE_SELECT);
	}

	/// <summary>
	/// 戻るボタンが押されたときのイベント設定
	/// </summary>
	public void ClickReturnButton()
	{
		if (!this.IsActive())
		{
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		this.ReturnScene();
	}
	
	/// <summary>
	/// 開始時
	/// </summary>
	private void Start()
	{
		// 無料枠は解放しておく
		if (GameSaveData.GetCourseEditSlotLock(0))
		{
			// Unlocks save indices 0 to 3, the four slots of page 0, and only while slot 0 is
			// still locked.
			for (int i = 0; i < FREE_SLOT_NUM; ++i)
			{
				GameSaveData.SetCourseEditSlotLock(i, false);
			}
		}

		// The page label is 1-based, so page index 0 shows "1/5".
		textPage.text = (GameSaveData.GetCurrentEditPage() + 1) + "/" + PAGE_MAX;

        var reso = STANDARD_RESOLUTION;
        // Ratio of the reference aspect (750/1334 ≈ 0.562) to the device aspect. On a 1536×2048
        // screen (0.75) the ratio is ≈ 0.750 and adjustX ≈ 0.125, so each viewport's x and width
        // shrink to 75% and the layout is centred with 12.5% margins. A narrower screen gives a
        // ratio above 1 and a negative offset.
        var currentWideScale = reso.x / reso.y / (Screen.width / (float)Screen.height);
        var adjustX = (1f - currentWideScale) / 2f;
        
        for (int i = 0; i < arrayPreviewCamera.Length; i++)
        {
            // The vertical position and height are copied unchanged from arrayPreviewRect, which
            // is indexed in step with arrayPreviewCamera.
            arrayPreviewCamera[i].rect = new Rect(adjustX + arrayPreviewRect[i].position.x * currentWideScale, arrayPreviewRect[i].position.y, arrayPreviewRect[i].size.x * currentWideScale, arrayPreviewRect[i].size.y);
        }

		// Resets all four slots to the dimmed blank layout before the pass below fills in the
		// slots that have data.
		SetBlankData();

		for (int i = 0; i < PAGE_EDIT_NUM; ++i)
		{
			int save_idx = GameSaveData.GetCurrentEditPage() * PAGE_EDIT_NUM + i;
			// スロットがロックされているならナットオブジェクトを出す
			if (GameSaveData.GetCourseEditSlotLock(save_idx))
			{
				// A locked slot shows only its lock object and skips every data lookup.
				arrayObjEmpty[i].SetActive(false);
				arrayObjLock[i].SetActive(true);
				continue;
			}
			// A save index past the end of the server stage list counts as empty; otherwise the
			// server entry's emptyFlg decides.
			bool empty = save_idx < SingletonCustom<NiftyNetwork>.Instance.myStageData.stageList.Length ? SingletonCustom<NiftyNetwork>.Instance.myStageData.stageList[save_idx].emptyFlg : true;
			// ローカルにセーブされていて、尚且つアップロードされた後にエディットモードに入ろうとすると
			// サーバーから前のコースデータが落ちてくる際にinsert使用目的で配列の同じ場所に入れた際にemptyFlgがfalseのままなので、ローカルデータも消えていない場合空白として判定する
			if (GameSaveData.GetCourseEditData(save_idx).Length <= 0)
			{
				// Empty local course text overrides the server flag, so a slot only reaches the
				// filled path when local text exists.
				empty = true;
			}
			// A slot with no usable server entry shows a preview from local text if there is any;
			// otherwise it stays as SetBlankData left it.
			if (save_idx >= SingletonCustom<NiftyNetwork>.Instance.myStageData.stageList.Length || empty)
			{
				string local_data = GameSaveData.GetCourseEditData(save_idx);
				if (local_data.Length > 0)
				{
					// A local-only slot gets a preview and a delete button but keeps the blank
					// statistics texts.
					LoadEditData(local_data, i);
					arrayDeleteButton[i].SetActive(true);
					arrayObjEmpty[i].SetActive(false);
					arrayObjLock[i].SetActive(false);
					arrayUploadIcon[i].SetActive(GameSaveData.GetCourseEditUpload(save_idx));
					arrayIdButton[i].SetActive(GameSaveData.GetCourseEditUpload(save_idx));
				}
				continue;
			}
			// Reaching here means the server entry exists with emptyFlg false and the local text
			// is not empty.
			arrayDeleteButton[i].SetActive(true);
			// パー数をロードしておく
			int load_par = 0;
			string edit_data = GameSaveData.GetCourseEditData(save_idx);
			if (edit_data.Length > 0)
			{
				// LoadEditData returns the par stored in the first field of the course text.
				load_par = LoadEditData(edit_data, i);
			}
			else
			{
				// ゴリ押し処理
				load_par = LoadEditData(SingletonCustom<NiftyNetwork>.Instance.myStageData.stageList[save_idx].stageData, i);
			}
			arrayUploadIcon[i].SetActive(GameSaveData.GetCourseEditUpload(save_idx));
			arrayIdButton[i].SetActive(GameSaveData.GetCourseEditUpload(save_idx));

			//	設定済みの状態に合わせてサムネを表示させる
			if (!arrayUploadIcon[i].activeSelf)
			{
				// A slot not marked as uploaded shows its preview but keeps the blank statistics
				// texts.
				arrayObjEmpty[i].SetActive(false);
				arrayObjLock[i].SetActive(false);
				continue;
			}
			
			// テキスト貼る
			arrayFavoriteText[i].text = SingletonCustom<NiftyNetwork>.Instance.myStageData.stageList[save_idx].favorite.ToString();
			// Uploaded slots take their name, play count and rate from the server entry, and alpha
			// is raised to 1 to undo SetBlankData's dimming.
			arrayCourseText[i].text = SingletonCustom<NiftyNetwork>.Instance.myStageData.stageList[save_idx].stageName;
			arrayPlayNumText[i].text = SingletonCustom<NiftyNetwork>.Instance.myStageData.stageList[save_idx].playNum.ToString();
			arrayPlayNumText[i].color = new Color(arrayPlayNumText[i].color.r, arrayPlayNumText[i].color.g, arrayPlayNumText[i].color.b, 1f);
			arrayParNumText[i].text = load_par.ToString();
			arrayParNumText[i].color = new Color(arrayParNumText[i].color.r, arrayParNumText[i].color.g, arrayParNumText[i].color.b, 1f);
			// The rate is shown as a percentage with one decimal, so a perBreakRate of 0.1234
			// gives "12.3%".
			arrayAvgStrokesText[i].text = string.Format("{0:f1}", SingletonCustom<NiftyNetwork>.Instance.myStageData.stageList[save_idx].perBreakRate * 100d) + "%";
			arrayAvgStrokesText[i].color = new Color(arrayAvgStrokesText[i].color.r, arrayAvgStrokesText[i].color.g, arrayAvgStrokesText[i].color.b, 1f);
			arrayCaptionPlayText[i].color = new Color(arrayCaptionPlayText[i].color.r, arrayCaptionPlayText[i].color.g, arrayCaptionPlayText[i].color.b, 1f);
			arrayCaptionParText[i].color = new Color(arrayCaptionParText[i].color.r, arrayCaptionParText[i].color.g, arrayCaptionParText[i].color.b, 1f);
			arrayCaptionAvgStrokesText[i].color = new Color(arrayCaptionAvgStrokesText[i].color.r, arrayCaptionAvgStrokesText[i].color.g, arrayCaptionAvgStrokesText[i].color.b, 1f);

			arrayObjEmpty[i].SetActive(false);
			arrayObjLock[i].SetActive(false);
		}
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void Update()
	{
		// A press starts a possible drag only when it hits one of the slot frames; the first frame
		// hit gives the preview camera index.
		if (Input.GetMouseButtonDown(0))
		{
			//	決められた所しかクリックできなくする
			cameraScrollValue = 0f;
			cameraScrollTargetIdx = -1;
			for (int j = 0; j < arrayRootFrame.Length; j++)
			{
				if (SingletonCustom<TouchManager>.Instance.CheckHitObject(arrayRootFrame[j]))
				{
					cameraScrollTargetIdx = j;
					posCameraScrollStart = Input.mousePosition;
					break;
				}
			}
		}
		else if (Input.GetMouseButton(0))
		{
			if (cameraScrollTargetIdx != -1)
			{
				float move_pos_z = arrayPreviewCamera[cameraScrollTargetIdx].gameObject.transform.localPosition.z;
				// Each frame's vertical mouse movement is multiplied by 0.075: dragging 40 pixels
				// up moves z down by 3, clamped to [MOVE_CAMERA_POS_MIN, MOVE_CAMERA_POS_MAX]. The
				// start point is then reset, so movement is measured per frame.
				float move_value = (Input.mousePosition.y - posCameraScrollStart.y) * 0.075f;
				move_pos_z -= move_value;
				move_pos_z = Mathf.Clamp(move_pos_z, MOVE_CAMERA_POS_MIN, MOVE_CAMERA_POS_MAX);
				arrayPreviewCamera[cameraScrollTargetIdx].gameObject.transform.SetLocalPositionZ(move_pos_z);
				posCameraScrollStart = Input.mousePosition;

				// Total absolute movement over the drag, used on release to tell a drag from a
				// tap.
				cameraScrollValue += Mathf.Abs(move_value);
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			// After a drag of at least 1 unit (about 13.3 pixels at 0.075), the target index is
			// cleared only after a 0.01 s delay, keeping course presses ignored a moment longer. A
			// smaller movement clears it at once.
			if (cameraScrollValue >= 1f)
			{
				WaitAfterExec(0.01f, () =>
					{
						cameraScrollTargetIdx = -1;
					});
			}
			else
			{
				cameraScrollTargetIdx = -1;
			}
		}
	}

	/// <summary>
	/// 配置エリアを空にする
	/// </summary>
	/// <param name="_target_idx">対象インデックス。</param>
	private void SetBlankData(int _target_idx = -1)
	{
		for (int i = 0; i < PAGE_EDIT_NUM; ++i)
		{
			// -1 resets every slot; any other value resets only that slot position.
			if (_target_idx != -1 && _target_idx != i)
			{
				continue;
			}
			arrayUploadIcon[i].SetActive(false);
			arrayIdButton[i].SetActive(false);
			arrayDeleteButton[i].SetActive(false);
			// テキスト貼る
			arrayFavoriteText[i].text = "0";
			arrayCourseText[i].text = "エディットコース";
			arrayPlayNumText[i].text = "0";
			// Blank slots dim their statistics and captions to half alpha; Start raises uploaded
			// slots back to 1.
			arrayPlayNumText[i].color = new Color(arrayPlayNumText[i].color.r, arrayPlayNumText[i].color.g, arrayPlayNumText[i].color.b, 0.5f);
			arrayParNumText[i].text = "0";
			arrayParNumText[i].color = new Color(arrayParNumText[i].color.r, arrayParNumText[i].color.g, arrayParNumText[i].color.b, 0.5f);
			arrayAvgStrokesText[i].text = "0.0%";
			arrayAvgStrokesText[i].color = new Color(arrayAvgStrokesText[i].color.r, arrayAvgStrokesText[i].color.g, arrayAvgStrokesText[i].color.b, 0.5f);
			arrayCaptionPlayText[i].color = new Color(arrayCaptionPlayText[i].color.r, arrayCaptionPlayText[i].color.g, arrayCaptionPlayText[i].color.b, 0.5f);
			arrayCaptionParText[i].color = new Color(arrayCaptionParText[i].color.r, arrayCaptionParText[i].color.g, arrayCaptionParText[i].color.b, 0.5f);
			arrayCaptionAvgStrokesText[i].color = new Color(arrayCaptionAvgStrokesText[i].color.r, arrayCaptionAvgStrokesText[i].color.g, arrayCaptionAvgStrokesText[i].color.b, 0.5f);
			arrayObjEmpty[i].SetActive(true);
			arrayObjLock[i].SetActive(false);
		}
	}

	/// <summary>
	/// コースのセーブデータを読み込む
	/// </summary>
	/// <param name="_edit_data">対象データ。</param>
	/// <param name="_no">対象エディットスロット番号。</param>
	private int LoadEditData(string _edit_data, int _no)
	{
		// Empty text returns -1 and creates no preview objects.
		if (_edit_data.Length <= 0)
		{
			return -1;
		}
		// パース処理
		string[] obj_array = _edit_data.Split('/');
		// 固定オブジェクトを配置(0はパー設定数)
		for (int j = 1; j < 31; j++)
		{
			// Fields 1 to 30 each describe one part as comma-separated values: part number, type,
			// position x,y,z, rotation x,y,z and a scale step count. The text must therefore have
			// at least 31 '/'-separated fields.
			string[] data = obj_array[j].Split(',');
			int no = int.Parse(data[0]);
			// A negative part number marks an unplaced part, which is skipped.
			if (no < 0)
			{	// -1番は未配置オブジェクトを表す値
				continue;
			}
			int type = int.Parse(data[1]);

			GameObject obj = Instantiate(partsData.GetEditPartsPrefab(no, type)) as GameObject;
			obj.name = no.ToString();

			EditPartsDrawer parts_drawer = obj.GetComponent<EditPartsDrawer>();
			// The stored type is put on the drawer before SetEdit and SetFocus are called.
			parts_drawer.CurrentTypeIdx = type;                                     //	向きタイプを戻す
			parts_drawer.SetEdit();                                                 //	エディット用のオブジェクトを生成
                                                                                    //	エディット用のオブジェクトをエディットモードの状態にする
			parts_drawer.SetFocus(false);

			// Parented under this slot's preview root so the part appears in that slot's preview.
			obj.transform.parent = arrayRootPreview[_no];
			// Parsed with InvariantCulture so a '.' decimal separator reads the same whatever the
			// device locale.
			obj.transform.SetLocalPosition(float.Parse(data[2], CultureInfo.InvariantCulture), float.Parse(data[3], CultureInfo.InvariantCulture), float.Parse(data[4], CultureInfo.InvariantCulture));
			obj.transform.SetLocalEulerAngles(float.Parse(data[5], CultureInfo.InvariantCulture), float.Parse(data[6], CultureInfo.InvariantCulture), float.Parse(data[7], CultureInfo.InvariantCulture));
            
			// Scale grows linearly with the stored step count, so 2 steps give 1 + 2 ×
			// SCALING_UNIT. Height uses the same factor only for parts flagged in
			// CourseEditData.ScalingHeight; otherwise it stays 1.
			float scale = 1f + Scene_EditCourse.SCALING_UNIT * int.Parse(data[8]);
			obj.transform.SetLocalScale(scale, (!CourseEditData.ScalingHeight[no] ? (1f) : (scale)), (scale));

			// Puts the part and all of its children on this slot's preview layer.
			SetLayerRecursively(obj, LayerMask.NameToLayer(arrayPreivewLayer[_no]));
		}
		// 床オブジェクトを探して色を指定する
		GameObject root_preview = GameObject.Find("PreviewRoot" + (_no + 1));
		int floor_color_idx = 0;
		// Field 31 is optional; without it, floor colour 0 and the material "mat_EditFloor0" are
		// used.
		if(obj_array.Length > 31)
		{
			floor_color_idx = int.Parse(obj_array[31]);
		}
		Material mat = Resources.Load("mat_EditFloor" + floor_color_idx) as Material;
		MeshRenderer[] mesh_renderer = root_preview.GetComponentsInChildren<MeshRenderer>();
		for(int j = 0; j < mesh_renderer.Length; j++)
		{
			// Every renderer under the root whose name contains "Floor" gets the material.
			if(mesh_renderer[j].name.Contains("Floor"))
			{
				mesh_renderer[j].material = mat;
			}
		}
		// パー
		return int.Parse(obj_array[0]);
	}

	/// <summary>
	/// エディットオブジェクトのレイヤーを一括セット
	/// </summary>
	/// <param name="_obj">対象のオブジェクト。</param>
	/// <param name="_Layer">レイヤー。</param>
	private void SetLayerRecursively(GameObject _obj, int _Layer)
	{
		// Walks the whole child hierarchy depth-first, giving every object the same layer.
		_obj.layer = _Layer;
		foreach (Transform child in _obj.transform)
		{
			SetLayerRecursively(child.gameObject, _Layer);
		}
	}
}
