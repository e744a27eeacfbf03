/*
 * Drives the result layer shown after a hole or at the end of a round. Open fills in the hole and
 * area labels and computes and awards points in single mode. For a final result it also builds the
 * single, stroke or match-play result object and places the final-result group on that object's
 * frame anchor. The click handlers, guarded by IsActive, move to other scenes. OnEnable registers
 * LayerEnd, and the isFinalResult value set in Open decides whether closing the layer returns to
 * the title or advances a hole.
 */
using UnityEngine;

public partial class ResultManager : MonoBehaviour {

	public enum ResultType {
		HOLE_END = 0,
		FIANL_SINGLE,
		FIANL_MULTI,
	}

	[SerializeField] [Header("一人用リザルトデータ(素)")]
	ResultDataSingle resultDataSinglePref;
	ResultDataSingle resultDataSingle = null;

	int getPoint;

	[SerializeField] [Header("マッチプレー用リザルトデータ(素)")]
	ResultDataMatchPlay resultDataMatchPlayPref;
	ResultDataMatchPlay resultDataMatchPlay = null;

	[SerializeField] [Header("ストロークリザルトデータ(素)")]
	ResultDataStrokePlay resultDataStrokePlayPref;
	ResultDataStrokePlay resultDataStrokePlay = null;

	[SerializeField] [Header("エリア情報")]
	GameObject areaData;
	[SerializeField] [Header("エリア番号")]
	tk2dClippedController areaNo;
	[SerializeField] [Header("エリア名")]
	tk2dClippedController areaName;

	[SerializeField] [Header("ホール情報")]
	GameObject holeData;
	[SerializeField] [Header("ホール")]
	TextMesh holeText;
	[SerializeField] [Header("ホール番号")]
	TextMesh holeNoText;

	[SerializeField] [Header("ホールリザルト時のスコア表アンカー")]
	Transform scoreBoardAnchor;

	[SerializeField] [Header("リトライボタン")]
	GameObject retryButton;
	[SerializeField] [Header("次へボタン")]
	GameObject nextButton;
	[SerializeField] [Header("タイトルボタン")]
	GameObject titileButton;
	[SerializeField] [Header("エリアセレクトボタン")]
	GameObject areaSelectButton;
	[SerializeField] [Header("つくるボタン")]
	GameObject editButton;
	[SerializeField] [Header("中断ボタン")]
	GameObject playBreakButton;
	
	[SerializeField] [Header("最終結果")]
	GameObject finalResult;
	[SerializeField] [Header("最終結果ボタンアンカー")]
	GameObject finalResultButtonAnchor;
	[SerializeField] [Header("最終結果文字")]
	GameObject finalResultText;
	[SerializeField] [Header("最終結果文字エフェクト")]
	ParticleSystem finalResultTextEffect;

	bool isFinalResult;
	
	void OnEnable() {
		OpenLayer();
	}

	/// <summary>
	/// On a final result, closing the layer goes straight to the title; otherwise it runs
	/// ClickNextButton, including that method's IsActive guard.
	/// </summary>
	void LayerEnd(SceneManager.LayerCloseType _closeType) {
		if (isFinalResult) {
			ReturnTitle();
		} else {
			ClickNextButton();
		}
	}

	void OpenLayer() {
		// The callback attaches to whichever layer is current when this object is enabled.
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(LayerEnd);
	}
	
	public void Open(ResultType _resultType) {
		// Hole numbers are stored 0-based and shown 1-based.
		holeNoText.text = (GameSaveData.GetPlayHoleNo() + 1).ToString();

		// Replaces the two characters after "area" in the texture name with the selected area
		// number padded to two digits, so "area03" becomes "area07" for area 7; the number sprite
		// then reuses the same name.
		areaName.TextureName = areaName.TextureName.Replace(areaName.TextureName.Substring(areaName.TextureName.IndexOf("area") + 4, 2), GameSaveData.GetSelectAreaNo().ToString("D2"));
		areaNo.TextureName = areaName.TextureName;

		isFinalResult = _resultType != ResultType.HOLE_END;
		areaData.SetActive(!GameSaveData.CheckPlayCourseKind(GameSaveData.CourseKind.MyList));

		if (GameSaveData.IsSingleMode()) {
			playBreakButton.SetActive(!isFinalResult);

			getPoint = 0;
			// A hole result counts only the current hole. A final result sums from the start hole
			// through the current one, wrapping past MAX_HOLE_NUM; with 18 holes, start 16 and
			// current 1, it adds holes 16, 17, 0 and 1.
			int roundHoleNo = !isFinalResult ?
				GameSaveData.GetPlayHoleNo() :
				GameSaveData.GetStartHoleNo();
			while (true) {
				// Each hole's strokes and par map to a cup-in type, and that type maps to points.
				getPoint += GameDataParams.GetScoreGetPoint(GameDataParams.GetCupInTypeByScore(GameSaveData.GetPlayScore(roundHoleNo), SingletonCustom<CourseManager>.Instance.GetParNum(GameSaveData.GetSelectAreaNo(), roundHoleNo)));
				if (roundHoleNo == GameSaveData.GetPlayHoleNo()) {
					break;
				} else {
					roundHoleNo = (roundHoleNo + 1) % GameDataParams.MAX_HOLE_NUM;
				}
			}

			// 効果「獲得ポイント倍増」適用
			if (GameDataParams.CheckClubAbilityAddPointMag(GameDataParams.GetPlayerClubDataAtAbility(0)))
			{
				Debug.Log("獲得ポイント倍増反映");
				// The multiplier comes from the club in slot 0, and the product is truncated to
				// int.
				getPoint = (int)(getPoint * GameDataParams.GetValueClubAbility(GameDataParams.GetPlayerClubDataAtAbility(0)));
			}

			GameSaveData.UpdateRecordScore(GameSaveData.GetSelectAreaNo(), GameSaveData.GetPlayHoleNo(), GameSaveData.GetPlayScore(GameSaveData.GetPlayHoleNo()), true);

			// After a hole the points go to the point-get production; after the round they are
			// added straight to the saved total.
			if (!isFinalResult) {
				SingletonCustom<PointGetProduction>.Instance.Start(getPoint, isFinalResult, null, (!isFinalResult || GameSaveData.GetSelectHoleNum() != GameDataParams.MAX_HOLE_NUM) ? 
				                                                   	0 : -100);
			} else {
				GameSaveData.AddHavePoint(getPoint, true);
			}

		}

		if (isFinalResult) {
			if (GameSaveData.IsSingleMode()) {
				ShowSingleFinalResult();

				// アンダーで終わってたらレビュー依頼ダイアログを出す
				if (GameSaveData.GetPlayScoreTotal(GameSaveData.GetStartHoleNo(), GameSaveData.GetPlayHoleNo(), 0) <= -1) {
					ReviewDialog.Show();
				}
			} else {
				ShowMultiFinalResult();
			}

			if (!GameSaveData.IsSinglePlay()) {
				finalResultButtonAnchor.transform.AddLocalPositionY(20f);
			}

			nextButton.SetActive(false);
			finalResultButtonAnchor.SetActive(true);
			iTween.ScaleFrom(finalResultText.gameObject, iTween.Hash(
				iTween.PARAM_LIST.Y, 0,
				iTween.PARAM_LIST.TIME, 0.5f,
				iTween.PARAM_LIST.DELAY, 0.2f,
				iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack));
			finalResultTextEffect.Play();

			// Mirrors the retry button across this object's x at the retry button's y and z; with
			// this object at x 0 and retry at 150, the title button lands at -150.
			titileButton.transform.position = new Vector3(transform.position.x - (retryButton.transform.position.x - transform.position.x), retryButton.transform.position.y, retryButton.transform.position.z);

			holeData.SetActive(false);
			// This must follow the Show…FinalResult call, because GetFrmaeAnchor returns this
			// transform until a result object exists.
			finalResult.transform.SetPositionY(GetFrmaeAnchor().position.y);
			finalResult.SetActive(true);
		}
	}

	void ShowEndHoleResult() {
	
	}

	void ShowSingleFinalResult() {
		if (resultDataSingle == null) {
			// The object is created once and reused if Open runs again, but its data is refreshed
			// on every call.
			resultDataSingle = Instantiate(resultDataSinglePref, transform.position, Quaternion.identity) as ResultDataSingle;
			resultDataSingle.transform.parent = transform;	
		}

		resultDataSingle.SetResultData(GameSaveData.GetPlayScoreTotal(GameSaveData.GetStartHoleNo(), GameSaveData.GetPlayHoleNo(), 0), -4, getPoint);
		// The final-result group takes the frame anchor's x and y but keeps its own z.
		finalResult.transform.SetPosition(resultDataSingle.GetFrameAnchor().transform.position.x, resultDataSingle.GetFrameAnchor().transform.position.y, finalResult.transform.position.z);
	}

	void ShowMultiFinalResult() {
		// MyList rounds show the edit button in place of area select.
		if (GameSaveData.CheckPlayCourseKind(GameSaveData.CourseKind.MyList)) {
			areaSelectButton.SetActive(false);
			editButton.SetActive(true);
		}

		if (GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.STROKE)) {
			if (resultDataStrokePlay == null) {
				resultDataStrokePlay = Instantiate(resultDataStrokePlayPref, transform.position, Quaternion.identity) as ResultDataStrokePlay;
				resultDataStrokePlay.transform.parent = transform;
			}
			resultDataStrokePlay.SetResultData();
		} else {
			// Match-play data is set only when the object is first created, from the win count
			// read at the current play hole; later calls leave it unchanged.
			if (resultDataMatchPlay == null) {
				resultDataMatchPlay = Instantiate(resultDataMatchPlayPref, transform.position, Quaternion.identity) as ResultDataMatchPlay;
				resultDataMatchPlay.transform.parent = transform;	
				resultDataMatchPlay.SetResultData(GameSaveData.GetMatchPlayWinNum(GameSaveData.GetPlayHoleNo()));
			}
		}
	}
	
	public void ClickTitleButton() {
		if (!IsActive()) {
			return;
		}

		// A final result goes straight to the title. Mid-round, a dialog asks first, with
		// ReturnTitle as its first callback and none as its second.
		if (isFinalResult) {
			ReturnTitle();
		} else {
			SingletonCustom<DM>.Instance.OpenDialog(
				DM.PARAM_LIST.DIALOG_TEXT, "タイトルに戻りますか？",
				DM.PARAM_LIST.CALL_BACK, DM.List(ReturnTitle, null)
				);
		}

		if (SingletonCustom<AudioManager>.Instance != null) {
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		}
	}

	void ReturnTitle() {
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT);
	}

	public void ClickRetryButton() {
		if (!IsActive()) {
			return;
		}

		// A MyList retry rewinds the list index to the round's starting course as well as
		// resetting the hole.
		if (GameSaveData.CheckPlayCourseKind(GameSaveData.CourseKind.MyList)) {
			GameSaveData.SetMyListIdx(GameSaveData.GetSelectMyListStartCourseId());
		}

		GameSaveData.SetPlayHoleNo(GameSaveData.GetStartHoleNo(), true);
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.MAIN, LoadingManager.FADE_TYPE.OUT);

		if (SingletonCustom<AudioManager>.Instance != null) {
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		}
	}
	
	public void ClickAreaSelectButton() {
		if (!IsActive()) {
			return;
		}

		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.AREA_SELECT, LoadingManager.FADE_TYPE.OUT);

		if (SingletonCustom<AudioManager>.Instance != null) {
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		}
	}

	public void ClickEditButton() {
		if (!IsActive()) {
			return;
		}

		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.EDIT_MODE_SELECT, LoadingManager.FADE_TYPE.OUT);

		if (SingletonCustom<AudioManager>.Instance != null) {
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		}
	}

	public void ClickNextButton() {
		if (!IsActive()) {
			return;
		}

		// The next hole wraps from the last hole back to 0; for MyList the list index also
		// advances, wrapping at the number of fetched stages.
		GameSaveData.SetPlayHoleNo((GameSaveData.GetPlayHoleNo() + 1) % GameDataParams.MAX_HOLE_NUM, true);

		if (GameSaveData.CheckPlayCourseKind(GameSaveData.CourseKind.MyList)) {
			GameSaveData.SetMyListIdx((GameSaveData.GetMyListIdx() + 1) % SingletonCustom<NiftyNetwork>.Instance.findStageDataList.Count);
		}

		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.MAIN, LoadingManager.FADE_TYPE.OUT);

		if (SingletonCustom<AudioManager>.Instance != null) {
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		}
	}
	
	public void ClickTwitterButton() {
		if (!IsActive()) {
			return;
		}

		PostShare.ToTwitter(string.Empty, string.Empty);

		if (SingletonCustom<AudioManager>.Instance != null) {
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		}
	}

	public void ClickLineButton() {
		if (!IsActive()) {
			return;
		}

		PostShare.ToLINE(string.Empty);

		if (SingletonCustom<AudioManager>.Instance != null) {
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		}
	}

	/// <summary>
	/// Checks single, then stroke, then match play, and returns this transform when none has been
	/// created.
	/// </summary>
	public Transform GetFrmaeAnchor() {
		if (resultDataSingle != null) {
			return resultDataSingle.GetFrameAnchor();
		}

		if (resultDataStrokePlay != null) {
			return resultDataStrokePlay.GetFrameAnchor();
		}

		if (resultDataMatchPlay != null) {
			return resultDataMatchPlay.GetFrameAnchor();
		}

		return transform;
	}

	/// <summary>
	/// HOLE_END uses this object's anchor. A final type uses the matching result object's anchor
	/// and falls back to this one when that object does not exist yet.
	/// </summary>
	public Transform GetScoreBoardAnchor(ResultType _resutlType) {
		switch (_resutlType) {
		case ResultType.HOLE_END:
			return scoreBoardAnchor;

		case ResultType.FIANL_SINGLE:
			if (resultDataSingle != null) {
				return resultDataSingle.GetScoreBoardAnchor();
			}
			break;

		case ResultType.FIANL_MULTI:
			if (GameSaveData.CheckSelectPlayMode(GameSaveData.PlayMode.STROKE)) {
				if (resultDataStrokePlay != null) {
					return resultDataStrokePlay.GetScoreBoardAnchor();
				}
			} else {
				if (resultDataMatchPlay != null) {
					return resultDataMatchPlay.GetScoreBoardAnchor();
				}
			}
			break;
		}

		return scoreBoardAnchor;
	}

	/// <summary>
	/// Rechecked every frame, so the single result's buttons are enabled only while this layer is
	/// active.
	/// </summary>
	void Update() {
		if (resultDataSingle != null) {
			resultDataSingle.SetIsButtonActive(IsActive());
		}
	}

	public void CLickPlayBreakButton() {
		if (!IsActive()) {
			// Logs the method name of the current layer's close callback.
			Debug.Log("IsActive() : " + SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack().Method.Name);
			return;
		}

		SingletonCustom<DM>.Instance.OpenDialog(
			DM.PARAM_LIST.DIALOG_TEXT, "中断しますか？",
			DM.PARAM_LIST.CALL_BACK, DM.List(PlayBreak, null)
			);

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	public void PlayBreak() {
		// The break data is saved before the scene change to the title begins.
		GameSaveData.SavePlayBreakData(false);
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT);
	}
}
