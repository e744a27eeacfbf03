/*
 * Drives the edit-course mode menu: each button handler plays a click sound, usually shows the
 * access dialog, calls one NiftyNetwork request and in its callback either opens a DM message
 * dialog or saves the chosen course into GameSaveData before moving to another scene. OnEnable
 * registers the layer-close callback and calls Init, which resets shared play settings, checks the
 * server clock and may pay a daily ranking reward. The ranking, my-list and help dialogs are
 * created lazily under rootDialog or this transform, and ReturnScene closes whichever of them is
 * live before leaving for the title. Challenge play is gated by a stamina count kept in
 * GameSaveData, refilled each second in Update, by a video ad, or replaced by spending points.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;
using System;

/// <summary>
/// モード選択シーン制御クラス.
/// </summary>
public class Scene_EditModeSelect : MonoBehaviourExtension
{
	/// <summary>
	/// 遊び方ダイアログ.
	/// </summary>
	public GameObject prefabHelpDialog;

	/// <summary>
	/// 通信中ダイアログ.
	/// </summary>
	[SerializeField, Header("通信中ダイアログ")]
	private OnlineAccessDialog accessDialog;

	/// <summary>
	/// ダイアログルート.
	/// </summary>
	[SerializeField, Header("ダイアログルート")]
	private Transform rootDialog;

	/// <summary>
	/// 通常時スクリプトレイアウトルート.
	/// </summary>
	[SerializeField, Header("通常時レイアウトルート")]
	private GameObject layoutDefault;

	/// <summary>
	/// ID入力時スクリプトレイアウトルート.
	/// </summary>
	[SerializeField, Header("ID入力時レイアウトルート")]
	private GameObject layoutChooseId;

	/// <summary>
	/// 入力ID用テキスト.
	/// </summary>
	[SerializeField, Header("入力IDテキスト")]
	private UnityEngine.UI.Text textInputId;

	/// <summary>
	/// スタミナ表示画像.
	/// </summary>
	[SerializeField, Header("スタミナ表示画像配列")]
	private tk2dSprite[] arrayStaminaSp;

	[SerializeField, Header("ランキングダイアログ")]
	private ChallengeRanking challengeRanking;

	[SerializeField, Header("マイリスト")]
	private EditMyList editMyList;

	[SerializeField, Header("所持ポイント表示")]
	private HavePointDisplay havePointDisplay;

	/// <summary>
	/// Live copies of the ranking and my-list prefabs; null until first needed, reused while alive,
	/// and checked by ReturnScene to decide what a back action closes.
	/// </summary>
	private ChallengeRanking instanceChallengeRanking = null;
	private EditMyList instanceEditMyList = null;
	/// <summary>
	/// Overwritten by every ClickHelpButton call; ReturnScene only closes it when the ranking and
	/// my-list instances are absent.
	/// </summary>
	private EditModeSelectHelpDialog instanceHelpDialog;

	/// <summary>
	/// Passed to CallGetChallengeRanking as the day selector; CallChallengeRanking puts it back to
	/// true after each successful result, so any other value set on this public field lasts for one
	/// request only.
	/// </summary>
	public bool toDayFlg = true;

	/// <summary>
	/// Points spent for one challenge play when stamina is empty; the CheckPointUse dialog text
	/// spells out 100 on its own, so both must change together.
	/// </summary>
	private readonly int REQUEST_POINT = 100;
	/// <summary>
	/// Upper bound for challenge stamina, used both for the video-ad refill and for clamping in
	/// Update.
	/// </summary>
	private readonly int STAMINA_MAX = 5;
	private readonly int DAILY_RANKING_REWARD_POINT = 300;

	/// <summary>
	/// Starts at 1 so the first Update already runs the stamina check instead of waiting a second.
	/// </summary>
	private float intervalTime = 1f;

	/// <summary>
	/// 有効化時の処理.
	/// </summary>
	private void OnEnable()
	{
		// Registered first so that closing the current layer routes into LayerEnd and ReturnScene.
		OpenLayer();
		AdManager.Instance.ShowFullScreen(0);
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);

		// Init runs after the ads calls and before the BGM check; it also starts the server time
		// request.
		Init();

		// Only switches music when the EDIT track is not already playing, so an EDIT track that is
		// already running is not restarted; otherwise every BGM is stopped before EDIT starts
		// looping.
		if(SingletonCustom<AudioManager>.Instance.IsBgmPlaying(AudioManager.BGM_INDEX.EDIT) == false)
		{
			SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM, false);
			SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.EDIT, true, 0f, GameDataParams.BGM_VOLUME, 1f);
		}
	}

	/// <summary>
	/// レイヤー終了時のコールバック関数.
	/// </summary>
	/// <param name="_closeType">終了タイプ</param>
	private void LayerEnd(SceneManager.LayerCloseType _closeType)
	{
		// Handled the same way as the title button, so a layer close first closes an open dialog
		// instead of leaving the scene.
		ReturnScene();
	}

	/// <summary>
	/// レイヤーを開く.
	/// </summary>
	private void OpenLayer()
	{
		// とりあえずコールバック登録しとく
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(LayerEnd);
	}

	/// <summary>
	/// シーンを戻る.
	/// </summary>
	private void ReturnScene()
	{
		// Order matters: ranking, then my list, then help; only with none of them alive does the
		// scene fade out to TITLE. Unity compares destroyed objects equal to null, so a destroyed
		// instance falls through to the next case.
		if(instanceChallengeRanking != null)
		{
			instanceChallengeRanking.Hide(false);
		}
		else if(instanceEditMyList != null)
		{
			instanceEditMyList.Hide(false);
		}
		else if(instanceHelpDialog != null)
		{
			instanceHelpDialog.ClickClose();
		}
		else
		{
			SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT);
		}
	}

	/// <summary>
	/// コースエディットボタン押下時の処理.
	/// </summary>
	public void ClickEditButton()
	{
		// Both guards stop input while the scene is inactive or a fade is running, so a second tap
		// during a transition does nothing.
		if(!IsActive()) return;
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg()) return;

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);

		accessDialog.Show();

		// On a FALSE result the access dialog is hidden and no message is shown; any other result
		// waits 0.31 seconds and then moves to the course select scene.
		SingletonCustom<NiftyNetwork>.Instance.CallGetStageData((NiftyNetwork.ReturnData _data) => {
			accessDialog.Hide();

			// 通信の応答がない場合
			if(_data.result == NiftyNetwork.RESULT.FALSE)
			{
				return;
			}

			WaitAfterExec(0.31f, () => {
				SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.EDIT_COURSE_SELECT, LoadingManager.FADE_TYPE.OUT);
			});
		});
	}

	/// <summary>
	/// モードボタン押下時の処理.
	/// </summary>
	/// <param name="_no">_no</param>
	public void ClickModeButton(int _no)
	{
		if(!IsActive()) return;
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg()) return;

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);

		// ここでコースデータの設定する
		NiftyNetwork.FIND_MODE mode = NiftyNetwork.FIND_MODE.NEW;
		// Maps the button number, cast to EDIT_PLAY_TYPE, onto a search mode; for example button
		// POPULAR searches with RECOMMEND. MY_LIST and SEARCH return before any dialog or request,
		// and a number matching no case keeps the NEW default.
		switch ((GameDataParams.EDIT_PLAY_TYPE)_no)
		{
			case GameDataParams.EDIT_PLAY_TYPE.NEW:
			mode = NiftyNetwork.FIND_MODE.NEW;
			break;
			case GameDataParams.EDIT_PLAY_TYPE.POPULAR:
			mode = NiftyNetwork.FIND_MODE.RECOMMEND;
			break;
			case GameDataParams.EDIT_PLAY_TYPE.EASY:
			mode = NiftyNetwork.FIND_MODE.EASY;
			break;
			case GameDataParams.EDIT_PLAY_TYPE.DIFFICULT:
			mode = NiftyNetwork.FIND_MODE.HARD;
			break;
			case GameDataParams.EDIT_PLAY_TYPE.RANDOM:
			mode = NiftyNetwork.FIND_MODE.RANDOM;
			break;
			case GameDataParams.EDIT_PLAY_TYPE.MY_LIST:
			return;
			case GameDataParams.EDIT_PLAY_TYPE.CHALLENGE:
			mode = NiftyNetwork.FIND_MODE.CHALLENGE;
			break;
			case GameDataParams.EDIT_PLAY_TYPE.SEARCH:
			return;
		}

		accessDialog.Show();

		// FALSE and NOT_FOUND each show a one-button message and stop; any other result uses the
		// course that the request left in findStageData.
		SingletonCustom<NiftyNetwork>.Instance.CallFindStageData(mode, (NiftyNetwork.ReturnData _data) => {
			accessDialog.Hide();

			// 通信の応答がない場合
			if(_data.result == NiftyNetwork.RESULT.FALSE)
			{
				SingletonCustom<DM>.Instance.OpenDialog(
					DM.PARAM_LIST.DIALOG_TEXT, "通信に失敗しました",
					DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
					DM.PARAM_LIST.SHOW_BACK_FADE, true,
					DM.PARAM_LIST.BUTTON_TEXT, DM.List("閉じる"),
					DM.PARAM_LIST.CALL_BACK, DM.List(() => {}));
				return;
			}
			// コースが見つからずランダムで読み込めなかった場合
			else if(_data.result == NiftyNetwork.RESULT.NOT_FOUND)
			{
				SingletonCustom<DM>.Instance.OpenDialog(
					DM.PARAM_LIST.DIALOG_TEXT, "コースが見つかりません",
					DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
					DM.PARAM_LIST.SHOW_BACK_FADE, true,
					DM.PARAM_LIST.BUTTON_TEXT, DM.List("閉じる"),
					DM.PARAM_LIST.CALL_BACK, DM.List(() => {}));
				return;
			}

			WaitAfterExec(0.31f, () => {

				// These setters must run before NextScene so the MAIN scene reads this course; the
				// area number is a random entry of editCourseUseBgm, for example index 2 of a
				// four-entry array.
				GameSaveData.SetSelectEditPlayCourseData(SingletonCustom<NiftyNetwork>.Instance.findStageData.stageData);
				GameSaveData.SetSelectEditPlayCourseId(SingletonCustom<NiftyNetwork>.Instance.findStageData.stageId);
				GameSaveData.SetSelectCourseName(SingletonCustom<NiftyNetwork>.Instance.findStageData.stageName);
				GameSaveData.SetSelectAreaNo(GameDataParams.editCourseUseBgm[UnityEngine.Random.Range(0, GameDataParams.editCourseUseBgm.Length)]);
				GameSaveData.SetSelectGameMode(GameSaveData.GameMode.EDIT_PLAY);

				SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.MAIN, LoadingManager.FADE_TYPE.OUT);
			});
		});
	}

	/// <summary>
	/// マイリストアイテム削除.
	/// </summary>
	/// <param name="_stageId">ステージID</param>
	public void DeleteMyListItem(string _stageId)
	{
		// ぶっこわす
		if(instanceEditMyList != null)
		{
			// DestroyImmediate makes the field compare equal to null at once, so the list is
			// rebuilt from a fresh instance once the refreshed favorites arrive.
			DestroyImmediate(instanceEditMyList.gameObject);
		}

		// The access dialog stays up across both requests: it is hidden on the first request's
		// failure or in the second request's callback.
		accessDialog.Show();

		SingletonCustom<NiftyNetwork>.Instance.CallDeleteFavoriteStageData(_stageId, (NiftyNetwork.ReturnData _data) => {

			// 通信の応答がない場合
			if(_data.result == NiftyNetwork.RESULT.FALSE)
			{
				SingletonCustom<DM>.Instance.OpenDialog(
					DM.PARAM_LIST.DIALOG_TEXT, "通信に失敗しました",
					DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
					DM.PARAM_LIST.SHOW_BACK_FADE, true,
					DM.PARAM_LIST.BUTTON_TEXT, DM.List("閉じる"),
					DM.PARAM_LIST.CALL_BACK, DM.List(() => {}));
				accessDialog.Hide();
				return;
			}

			WaitAfterExec(0.31f, () => {
				
				// After a successful delete the favorites are fetched again; NOT_FOUND here means
				// the list became empty, and a message is shown instead of a list.
				SingletonCustom<NiftyNetwork>.Instance.CallFindStageData(NiftyNetwork.FIND_MODE.FAVORITE, (NiftyNetwork.ReturnData _ret_data) => {
					accessDialog.Hide();
					
					// 通信の応答がない場合
					if(_ret_data.result == NiftyNetwork.RESULT.FALSE)
					{
						SingletonCustom<DM>.Instance.OpenDialog(
							DM.PARAM_LIST.DIALOG_TEXT, "通信に失敗しました",
							DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
							DM.PARAM_LIST.SHOW_BACK_FADE, true,
							DM.PARAM_LIST.BUTTON_TEXT, DM.List("閉じる"),
							DM.PARAM_LIST.CALL_BACK, DM.List(() => {}));
						return;
					}
					// 登録されているコースがない場合
					else if(_ret_data.result == NiftyNetwork.RESULT.NOT_FOUND)
					{
						SingletonCustom<DM>.Instance.OpenDialog(
							DM.PARAM_LIST.DIALOG_TEXT, "マイリストに登録している" + System.Environment.NewLine + "コースがありません",
							DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
							DM.PARAM_LIST.SHOW_BACK_FADE, true,
							DM.PARAM_LIST.BUTTON_TEXT, DM.List("閉じる"),
							DM.PARAM_LIST.CALL_BACK, DM.List(() => {}));
						return;
					}

					WaitAfterExec(0.31f, () => {
						
						// Creates the list only if none is alive, parents it to rootDialog at its
						// origin and gives it this scene so it can call DeleteMyListItem.
						if(instanceEditMyList == null)
						{
							instanceEditMyList = Instantiate(editMyList, Vector3.zero, Quaternion.identity) as EditMyList;
							instanceEditMyList.transform.parent = rootDialog;
							instanceEditMyList.transform.localPosition = Vector3.zero;
							instanceEditMyList.sceneEditmode = this;
						}
						instanceEditMyList.Show();
					});
				});
			});
		});
	}

	/// <summary>
	/// マイリストボタン押下時の処理.
	/// </summary>
	public void ClickMyList()
	{
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg()) return;

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);

		// An open list is hidden before refetching so stale entries are not shown during the
		// request; the same instance is reused after the fetch if still alive.
		if(instanceEditMyList != null)
		{
			instanceEditMyList.Hide(true);
		}

		accessDialog.Show();

		SingletonCustom<NiftyNetwork>.Instance.CallFindStageData(NiftyNetwork.FIND_MODE.FAVORITE, (NiftyNetwork.ReturnData _data) => {
			accessDialog.Hide();

			// 通信の応答がない場合
			if(_data.result == NiftyNetwork.RESULT.FALSE)
			{
				SingletonCustom<DM>.Instance.OpenDialog(
					DM.PARAM_LIST.DIALOG_TEXT, "通信に失敗しました",
					DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
					DM.PARAM_LIST.SHOW_BACK_FADE, true,
					DM.PARAM_LIST.BUTTON_TEXT, DM.List("閉じる"),
					DM.PARAM_LIST.CALL_BACK, DM.List(() => {}));
				return;
			}
			// 登録されているコースがない場合
			else if(_data.result == NiftyNetwork.RESULT.NOT_FOUND)
			{
				SingletonCustom<DM>.Instance.OpenDialog(
					DM.PARAM_LIST.DIALOG_TEXT, "マイリストに登録している" + System.Environment.NewLine + "コースがありません",
					DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
					DM.PARAM_LIST.SHOW_BACK_FADE, true,
					DM.PARAM_LIST.BUTTON_TEXT, DM.List("閉じる"),
					DM.PARAM_LIST.CALL_BACK, DM.List(() => {}));
				return;
			}

			WaitAfterExec(0.31f, () => {

				// Same lazy creation as in DeleteMyListItem; keep the two in step when changing
				// how the list is set up.
				if(instanceEditMyList == null)
				{
					instanceEditMyList = Instantiate(editMyList, Vector3.zero, Quaternion.identity) as EditMyList;
					instanceEditMyList.transform.parent = rootDialog;
					instanceEditMyList.transform.localPosition = Vector3.zero;
					instanceEditMyList.sceneEditmode = this;
				}
				
				instanceEditMyList.Show();
			});
		});
	}

	/// <summary>
	/// ID選択ボタン押下時の処理.
	/// </summary>
	public void ClickChooseId()
	{
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg()) return;

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);

		// Swaps to the ID input layout only from the default layout; a second tap while the ID
		// layout shows changes nothing.
		if(layoutDefault.activeSelf)
		{
			layoutDefault.SetActive(false);
			layoutChooseId.SetActive(true);
		}
	}

	/// <summary>
	/// ID選択ボタン＞検索ボタン押下時の処理.
	/// </summary>
	public void ClickChooseLayoutEnter()
	{
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg()) return;

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);

		accessDialog.Show();

		// Sends the raw text of textInputId as the course ID; on success the course from
		// findStageData is saved and MAIN loads at once without the 0.31-second wait. The area
		// number is not set here, so it stays at the 0 written by Init.
		SingletonCustom<NiftyNetwork>.Instance.CallChooseStageData(textInputId.text, (NiftyNetwork.ReturnData _data) => {
			accessDialog.Hide();

			// 通信の応答がない場合
			if(_data.result == NiftyNetwork.RESULT.FALSE)
			{
				SingletonCustom<DM>.Instance.OpenDialog(
					DM.PARAM_LIST.DIALOG_TEXT, "通信に失敗しました",
					DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
					DM.PARAM_LIST.SHOW_BACK_FADE, true,
					DM.PARAM_LIST.BUTTON_TEXT, DM.List("閉じる"),
					DM.PARAM_LIST.CALL_BACK, DM.List(() => {}));
				return;
			}
			// コースの指定IDが無い場合
			else if(_data.result == NiftyNetwork.RESULT.NOT_FOUND)
			{
				SingletonCustom<DM>.Instance.OpenDialog(
					DM.PARAM_LIST.DIALOG_TEXT, "コースが見つかりません",
					DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
					DM.PARAM_LIST.SHOW_BACK_FADE, true,
					DM.PARAM_LIST.BUTTON_TEXT, DM.List("閉じる"),
					DM.PARAM_LIST.CALL_BACK, DM.List(() => {}));
				return;
			}

			GameSaveData.SetSelectEditPlayCourseData(SingletonCustom<NiftyNetwork>.Instance.findStageData.stageData);
			GameSaveData.SetSelectEditPlayCourseId(SingletonCustom<NiftyNetwork>.Instance.findStageData.stageId);
			GameSaveData.SetSelectCourseName(SingletonCustom<NiftyNetwork>.Instance.findStageData.stageName);
			GameSaveData.SetSelectGameMode(GameSaveData.GameMode.EDIT_PLAY);

			SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.MAIN, LoadingManager.FADE_TYPE.OUT);
		});
	}

	/// <summary>
	/// 入力ID戻るボタン押下時の処理.
	/// </summary>
	public void ClickChooseLayoutBack()
	{
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg()) return;

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);

		// Restores the default layout unconditionally; the typed text stays in textInputId.
		layoutDefault.SetActive(true);
		layoutChooseId.SetActive(false);
	}

	/// <summary>
	/// ランキングボタン押下時の処理.
	/// </summary>
	public void ClickChallengeRanking()
	{
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg()) return;

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);

		accessDialog.Show();

		// The access dialog is shown here rather than in CallChallengeRanking, which is also
		// called from Init while that dialog is already up.
		CallChallengeRanking();
	}

	/// <summary>
	/// ランキングデータの取得呼び出し.
	/// </summary>
	private void CallChallengeRanking()
	{
		if(instanceChallengeRanking != null)
		{
			// Hide(true) is applied to an existing ranking before the new request; the same
			// instance is filled again on success.
			instanceChallengeRanking.Hide(true);
		}

		SingletonCustom<NiftyNetwork>.Instance.CallGetChallengeRanking(toDayFlg, (NiftyNetwork.ReturnData _data) => {
			accessDialog.Hide();

			// 通信の応答がない場合
			if(_data.result == NiftyNetwork.RESULT.FALSE || _data.result == NiftyNetwork.RESULT.NOT_FOUND)
			{
				SingletonCustom<DM>.Instance.OpenDialog(
					DM.PARAM_LIST.DIALOG_TEXT, "通信に失敗しました",
					DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
					DM.PARAM_LIST.SHOW_BACK_FADE, true,
					DM.PARAM_LIST.BUTTON_TEXT, DM.List("閉じる"),
					DM.PARAM_LIST.CALL_BACK, DM.List(() => {}));
				return;
			}
			
			if(instanceChallengeRanking == null)
			{
				instanceChallengeRanking = Instantiate(challengeRanking, Vector3.zero, Quaternion.identity) as ChallengeRanking;
				instanceChallengeRanking.transform.parent = rootDialog;
				instanceChallengeRanking.transform.localPosition = Vector3.zero;
				instanceChallengeRanking.scene_editmode = this;
			}
			
			// The flag used for Show is the one sent with the request; it is reset to true only
			// after a successful result.
			instanceChallengeRanking.Show(toDayFlg, _data.challengeRanking.rankArray);
			toDayFlg = true;
		});
	}

	/// <summary>
	/// 挑戦モードボタン押下時の処理.
	/// </summary>
	public void ClickChallenge()
	{
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg()) return;

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	
		// ユーザー登録が済んでいない場合
		if(PlayerPrefs.GetInt("DEFINE_SIGN_UP", 0) == 0)
		{
			SingletonCustom<DM>.Instance.OpenDialog(
				DM.PARAM_LIST.DIALOG_TEXT, "通信対戦でプロフィールを" + Environment.NewLine + "登録してください",
				DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
				DM.PARAM_LIST.SHOW_BACK_FADE, true,
				DM.PARAM_LIST.BUTTON_TEXT, DM.List("閉じる"),
				DM.PARAM_LIST.CALL_BACK, DM.List(() => {}));
		}
		else
		{
			// スタミナがない場合
			int stamina = GameSaveData.GetChallengeStamina();

			Debug.Log("今のスタミナ:" + stamina);

			// Zero or less stamina leads to the refill paths; otherwise one stamina is spent via
			// CallChallengeStage(true).
			if(stamina <= 0)
			{
				// 動画視聴できる場合
				if(AdManager.Instance.IsCanPlayVideoAds(false))
				{
					SingletonCustom<DM>.Instance.OpenDialog(
						DM.PARAM_LIST.DIALOG_TEXT, "スタミナが不足しています" + Environment.NewLine + "動画を視聴してスタミナを" + Environment.NewLine + "全回復しますか？",
						DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
						DM.PARAM_LIST.SHOW_BACK_FADE, true,
						DM.PARAM_LIST.BUTTON_TEXT, DM.List("はい", "いいえ"),
						DM.PARAM_LIST.CALL_BACK, DM.List(() => {
						// 先にBGMを止める
						SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM, false);

						// Playback is started after the BGM stop; on success stamina is set to
						// STAMINA_MAX both on the server side and in GameSaveData before the
						// sprites redraw. Music restarts when sound is on, whether or not the
						// video succeeded.
						AdManager.Instance.PlayVideoAds((bool _is_success) => { 

							// 調べて完走だったら御褒美をやるス
							if(_is_success)
							{
								SingletonCustom<NiftyNetwork>.Instance.StaminaHealed(STAMINA_MAX, true);
								GameSaveData.SetChallengeStamina(STAMINA_MAX);

								UpdateStaminaSprite();

								SingletonCustom<DM>.Instance.OpenDialog(
									DM.PARAM_LIST.DIALOG_TEXT, "スタミナが全回復しました",
									DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
									DM.PARAM_LIST.SHOW_BACK_FADE, true,
									DM.PARAM_LIST.BUTTON_TEXT, DM.List("閉じる"),
									DM.PARAM_LIST.CALL_BACK, DM.List(() => {}));
							}

							if(SingletonCustom<AudioManager>.Instance.IsSound())
							{
								SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.EDIT, true, 0f, GameDataParams.BGM_VOLUME, 1f);
							}

						}, false);
					}, () => {
						
						// 所持ポイントが足りていればポイント消費へ
						if(GameSaveData.GetHavePoint() >= REQUEST_POINT)
						{
							// Declining the video still offers the point option, but only when at
							// least REQUEST_POINT points are held; with fewer points the dialog
							// closes with nothing else shown.
							CheckPointUse();
						}
					}));
				}
				else
				{
					// 所持ポイントが足りていればポイント消費へ
					if(GameSaveData.GetHavePoint() >= REQUEST_POINT)
					{
						CheckPointUse();
					}
					else
					{
						SingletonCustom<DM>.Instance.OpenDialog(
							DM.PARAM_LIST.DIALOG_TEXT, "スタミナが不足しています",
							DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
							DM.PARAM_LIST.SHOW_BACK_FADE, true,
							DM.PARAM_LIST.BUTTON_TEXT, DM.List("閉じる"),
							DM.PARAM_LIST.CALL_BACK, DM.List(() => {}));
					}
				}
			}
			// スタミナがあれば挑戦コース読み込みへ
			else
			{
				CallChallengeStage(true);
			}
		}
	}

	/// <summary>
	/// プレイするか
	/// </summary>
	private void CheckPointUse()
	{
		// Only the yes button starts a stage, passing false so the cost is taken from points
		// instead of stamina.
		SingletonCustom<DM>.Instance.OpenDialog(
			DM.PARAM_LIST.DIALOG_TEXT, "スタミナが不足しています" + Environment.NewLine + "100ポイントを消費して" + Environment.NewLine + "プレイしますか？",
			DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
			DM.PARAM_LIST.SHOW_BACK_FADE, true,
			DM.PARAM_LIST.BUTTON_TEXT, DM.List("はい", "いいえ"),
			DM.PARAM_LIST.CALL_BACK, DM.List(() => {
			CallChallengeStage(false);
		}, () => {}));
	}

	/// <summary>
	/// 挑戦ステージの呼び出し.
	/// </summary>
	private void CallChallengeStage(bool _is_stamina)
	{
		// The stamina value is read before the request, and the decrement below is based on this
		// value; for example 3 before the request becomes 2 on success.
		int current_stamina = GameSaveData.GetChallengeStamina();

		accessDialog.Show();

		SingletonCustom<NiftyNetwork>.Instance.CallChallengeStage((NiftyNetwork.ReturnData _data) => {
			accessDialog.Hide();

			// 通信の応答がない場合
			if(_data.result == NiftyNetwork.RESULT.FALSE)
			{
				SingletonCustom<DM>.Instance.OpenDialog(
					DM.PARAM_LIST.DIALOG_TEXT, "通信に失敗しました",
					DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
					DM.PARAM_LIST.SHOW_BACK_FADE, true,
					DM.PARAM_LIST.BUTTON_TEXT, DM.List("閉じる"),
					DM.PARAM_LIST.CALL_BACK, DM.List(() => {}));
				return;
			}
			// コースが見つからず読み込めなかった場合
			else if(_data.result == NiftyNetwork.RESULT.NOT_FOUND)
			{
				SingletonCustom<DM>.Instance.OpenDialog(
					DM.PARAM_LIST.DIALOG_TEXT, "コースが見つかりません",
					DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
					DM.PARAM_LIST.SHOW_BACK_FADE, true,
					DM.PARAM_LIST.BUTTON_TEXT, DM.List("閉じる"),
					DM.PARAM_LIST.CALL_BACK, DM.List(() => {}));
				return;
			}

			// スタミナを使っていれば減らす
			if(_is_stamina)
			{
				GameSaveData.SetChallengeStamina(current_stamina - 1);
				SingletonCustom<NiftyNetwork>.Instance.StaminaDown();
				UpdateStaminaSprite();
			}
			// ポイントを使っていれば減らす
			else
			{
				GameSaveData.ReduceHavePoint(REQUEST_POINT, true);
				UpdateStaminaSprite();
			}

			WaitAfterExec(0.31f, () => {

				DateTime time = SingletonCustom<NiftyNetwork>.Instance.GetClock();
				string challenge_date = GameSaveData.GetChallengeDate();

				// Compares the stored challenge date with the server clock's short date string; on
				// a new day, or with no date stored, the date is replaced and the challenge high
				// score is reset to 99.
				if (string.IsNullOrEmpty(challenge_date) ||
					string.Compare(challenge_date, time.ToShortDateString()) != 0)
				{
					GameSaveData.SetChallengeDate( time.ToShortDateString() );
					GameSaveData.SetChallengeHiscore(99);
				}

				// The first-hole flag, course data, random area and CHALLENGE_PLAY mode are all
				// saved before MAIN loads, which then reads them.
				GameSaveData.SetChallengeFirstHolePlay(false);
				GameSaveData.SetSelectEditPlayCourseData(SingletonCustom<NiftyNetwork>.Instance.findStageData.stageData);
				GameSaveData.SetSelectAreaNo(GameDataParams.editCourseUseBgm[UnityEngine.Random.Range(0, GameDataParams.editCourseUseBgm.Length)]);
				GameSaveData.SetSelectGameMode(GameSaveData.GameMode.CHALLENGE_PLAY);
				SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.MAIN, LoadingManager.FADE_TYPE.OUT);
			});
		});
	}

	/// <summary>
	/// 遊び方ボタン押下時の処理.
	/// </summary>
	public void ClickHelpButton()
	{
		if(!IsActive()) return;
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg()) return;

		// The click sound only plays once the help flag has been stored; the automatic first-visit
		// call from Init comes before that flag is set, so it opens silently.
		if(GameSaveData.GetEditHelpDialog("EditModeSelect"))
		{
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		}

		// A new dialog is created on every call, placed under this transform at z -25 and opened;
		// the field keeps only the latest one.
		instanceHelpDialog = Instantiate(prefabHelpDialog).GetComponent<EditModeSelectHelpDialog>();
		instanceHelpDialog.transform.parent = transform;
		instanceHelpDialog.transform.SetLocalPosition(0, 0, -25f);
		instanceHelpDialog.Open();
	}

	/// <summary>
	/// タイトルボタン押下時の処理.
	/// </summary>
	public void ClickTitleButton()
	{
		if(!IsActive()) return;
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg()) return;

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);

		// Shares the back logic, so this button first closes any open dialog before going to the
		// title.
		ReturnScene();
	}

	/// <summary>
	/// クラブ選択ボタン押下処理.
	/// </summary>
	public void ClickClubSelectButton()
	{
		if(!IsActive()) return;
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg()) return;

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		// Moves to the club screen; when the scene comes back from there, Init keeps the chosen
		// club.
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.CLUB_SELECT, LoadingManager.FADE_TYPE.OUT);
	}

	/// <summary>
	/// スタミナ表示更新.
	/// </summary>
	private void UpdateStaminaSprite()
	{
		// Every slot is first drawn as stamina02, then the first slots up to the stored stamina
		// count are redrawn as stamina01; for example stamina 3 with five slots gives three
		// stamina01 and two stamina02.
		for(int i = 0; i < arrayStaminaSp.Length; i ++)
		{
			arrayStaminaSp[i].SetSprite("stamina02");
		}

		int num = GameSaveData.GetChallengeStamina();
		for(int i = 0; i < num; i ++)
		{
			arrayStaminaSp[i].SetSprite("stamina01");
		}
	}

	/// <summary>
	/// 初期化処理.
	/// </summary>
	private void Init()
	{
		// A list left from an earlier visit is destroyed and the field cleared, so the next
		// my-list action builds a new one.
		if(instanceEditMyList != null)
		{
			Destroy(instanceEditMyList.gameObject);
			instanceEditMyList = null;
		}

		// First visit only: the help dialog opens and the flag is stored right after, so later
		// visits skip it.
		if(GameSaveData.GetEditHelpDialog("EditModeSelect") == false)
		{
			ClickHelpButton();
			GameSaveData.SetEditHelpDialog("EditModeSelect", true);
		}

		// Each enable starts with the default layout and the ranking flag set to true.
		toDayFlg = true;

		layoutDefault.SetActive(true);
		layoutChooseId.SetActive(false);

		// Resets the shared play settings to one human stroke player with no CPU before any mode
		// is started from here. The club is kept when it was just chosen on the club screen.
		GameSaveData.SetMemberNum(1);
		GameSaveData.SetPlayerNum(1);
		GameSaveData.SetCpuNum(0);
		GameSaveData.SetSelectPlayMode(GameSaveData.PlayMode.STROKE);
		GameSaveData.SetSelectAreaNo(0);
		// The club is reset to 0 with COLOR_0 unless the previous scene was the club select
		// screen.
		if(!SingletonCustom<SceneManager>.Instance.CheckPrevScene(SceneManager.SceneType.CLUB_SELECT))
		{
			GameSaveData.SetSelectClubNo(0, GameSaveData.CLUB_COLOR_TYPE.COLOR_0, -1);
		}
		GameSaveData.SetPlayCourseKind(GameSaveData.CourseKind.Edit);

		// Writes the settings above to disk before the network request starts.
		PlayerPrefs.Save();


		UpdateStaminaSprite();

		accessDialog.Show();

		// The server time must arrive before the reward check, which compares dates taken from
		// NiftyNetwork's clock; on failure the only button leads back to the title.
		SingletonCustom<NiftyNetwork>.Instance.CallTime((NiftyNetwork.ReturnData _data) => {
			// 通信の応答がない場合
			if(_data.result == NiftyNetwork.RESULT.FALSE)
			{
				SingletonCustom<DM>.Instance.OpenDialog(
					DM.PARAM_LIST.DIALOG_TEXT, "通信に失敗しました",
					DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
					DM.PARAM_LIST.SHOW_BACK_FADE, true,
					DM.PARAM_LIST.BUTTON_TEXT, DM.List("閉じる"),
					DM.PARAM_LIST.CALL_BACK, DM.List(() => 
					{
						SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT);
					}));
				accessDialog.Hide();
				return;
			}

			// A pending ranking read request takes priority over the daily reward check;
			// CallChallengeRanking hides the access dialog itself, and the flag is cleared with 0.
			if(GameSaveData.GetEditReadRanking())
			{
				CallChallengeRanking();
				GameSaveData.SetEditReadRanking(0);
			}
			else if(string.Compare(SingletonCustom<NiftyNetwork>.Instance.GetClock().ToShortDateString(), GameSaveData.GetChallengeRewardDate()) != 0)
			{
				Debug.Log("順位取得");

				// ここで昨日の順位を取得する
				SingletonCustom<NiftyNetwork>.Instance.CallGetChallengeYesterdayNum( (NiftyNetwork.ReturnData _ret_data) => {
					accessDialog.Hide();
					
					if(_ret_data.result == NiftyNetwork.RESULT.FALSE)
					{
						SingletonCustom<DM>.Instance.OpenDialog(
							DM.PARAM_LIST.DIALOG_TEXT, "通信に失敗しました",
							DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
							DM.PARAM_LIST.SHOW_BACK_FADE, true,
							DM.PARAM_LIST.BUTTON_TEXT, DM.List("閉じる"),
							DM.PARAM_LIST.CALL_BACK, DM.List(() => 
							{
								SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT);
							}));
							return;
					}

					// 0-99その日のランキング101以降はなし
					if(_ret_data.challngeYesterdayNum.num >= 0 && _ret_data.challngeYesterdayNum.num <= 99)
					{
						GameSaveData.SetChallengeRewardDate(SingletonCustom<NiftyNetwork>.Instance.GetClock().ToShortDateString());

						// ポイント加算
						GameSaveData.AddHavePoint(DAILY_RANKING_REWARD_POINT, true);

						WaitAfterExec(0.31f, () => {

							SingletonCustom<DM>.Instance.OpenDialog(
								DM.PARAM_LIST.DIALOG_TEXT, "昨日のランキングで" + Environment.NewLine
								+ (_ret_data.challngeYesterdayNum.num + 1) + "位に入賞しました！" + Environment.NewLine
								+ DAILY_RANKING_REWARD_POINT + "Pを獲得！",
								DM.PARAM_LIST.DIALOG_SIZE_H, 400f,
								DM.PARAM_LIST.SHOW_BACK_FADE, true,
								DM.PARAM_LIST.BUTTON_TEXT, DM.List("閉じる"),
								DM.PARAM_LIST.CALL_BACK, DM.List(() => {}));
						});
					}
				});
			}
			else
			{
				accessDialog.Hide();
			}

		});
	}

	/// <summary>
	/// 更新処理.
	/// </summary>
	private void Update()
	{
		// Accumulates frame time so the body below runs about once per second.
		intervalTime += Time.deltaTime;

		if(intervalTime >= 1f)
		{
			int num = GameSaveData.GetChallengeStamina();
			// StaminaHeal gives the number of points recovered since the last check; zero or less
			// leaves stamina and sprites alone.
			int healed = SingletonCustom<NiftyNetwork>.Instance.StaminaHeal();

			if(healed > 0)
			{
				num += healed;
				// The sum is clamped to STAMINA_MAX; for example 3 stored plus 4 healed gives 7,
				// saved as 5. StaminaHealed is still passed the raw 4, with true marking a full
				// recovery.
				if(num > STAMINA_MAX)
				{
					num = STAMINA_MAX;
				}

				// 全回復
				if(num >= STAMINA_MAX)
				{
					SingletonCustom<NiftyNetwork>.Instance.StaminaHealed(healed, true);
				}
				else
				{
					SingletonCustom<NiftyNetwork>.Instance.StaminaHealed(healed, false);
				}

				GameSaveData.SetChallengeStamina(num);

				UpdateStaminaSprite();
			}

			// Reset to zero rather than reduced by one, so the time beyond one second in a slow
			// frame is dropped.
			intervalTime = 0f;
		}
	}
}
