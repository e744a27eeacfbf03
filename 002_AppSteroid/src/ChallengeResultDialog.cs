/*
 * Shows the results dialog for a two-hole challenge run. After the first hole, Open saves that
 * hole's result and loads the next challenge stage with no display. After the second hole, it
 * compares the two-hole total with the saved best and scales in either the record panel or the
 * normal panel. OpenRetry reuses the normal panel as a retry prompt. The button handlers send the
 * total to the ranking, open the ranking, retry by spending one stamina or REQUEST_POINT points,
 * or return to edit-mode select. currentStrokes is filled only by Open's second-hole path, so
 * ClickSendRanking depends on Open having run that far, and Update polls for regained stamina
 * about once a second.
 */
using UnityEngine;
using System;

public class ChallengeResultDialog : MonoBehaviourExtension {

	[Header("記録更新表示オブジェクト")]
	[SerializeField] GameObject objResultHiscore;
	[Header("未更新表示オブジェクト")]
	[SerializeField] GameObject objResult;

	[Header("記録更新時ホール1スコア名テキスト")]
	[SerializeField]TextMesh textHiscoreFirstHoleScoreName;
	[Header("記録更新時ホール1スコア数テキスト")]
	[SerializeField]TextMesh textHiscoreFirstHoleScore;
	[Header("記録更新時ホール2スコア名テキスト")]
	[SerializeField]TextMesh textHiscoreSecondHoleScoreName;
	[Header("記録更新時ホール2スコア数テキスト")]
	[SerializeField]TextMesh textHiscoreSecondHoleScore;
	[Header("記録更新時合計スコアテキスト")]
	[SerializeField]TextMesh textHiscoreTotalScore;

	[Header("未更新時ホール1スコア名テキスト")]
	[SerializeField]TextMesh textFirstHoleScoreName;
	[Header("未更新時ホール1スコア数テキスト")]
	[SerializeField]TextMesh textFirstHoleScore;
	[Header("未更新時ホール2スコア名テキスト")]
	[SerializeField]TextMesh textSecondHoleScoreName;
	[Header("未更新時ホール2スコア数テキスト")]
	[SerializeField]TextMesh textSecondHoleScore;
	[Header("未更新時合計スコアテキスト")]
	[SerializeField]TextMesh textTotalScore;

	[Header("背景フレーム")]
	[SerializeField]tk2dSlicedSprite spFrame;

	[Header("スタミナ表示ルート")]
	[SerializeField]GameObject rootStamina;
	[Header("ボタンフレームルート")]
	[SerializeField]GameObject rootButtonFrame;

	[Header("ホールスコア表示ルート")]
	[SerializeField]GameObject rootHoleScore;

	[Header("タイトル通常")]
	[SerializeField]GameObject titleDefault;
	[Header("タイトルリトライ")]
	[SerializeField]GameObject titleRetry;

	[Header("スタミナ表示画像配列")]
	[SerializeField] tk2dSprite[] arrayStaminaSp = null;

	[Header("通信中ダイアログ")]
	[SerializeField] OnlineAccessDialog accessDialog = null;

	/// <summary>
	/// Two-hole total computed in Open's second-hole path. ClickSendRanking submits it, and on a
	/// successful send it becomes the saved best. It stays 0 if Open returned early.
	/// </summary>
	private int currentStrokes;

	/* スタミナ最大値 [コード内で設定] */
	private readonly int STAMINA_MAX = 5;

	/// <summary>
	/// Used both as the tween length and as the WaitAfterExec delay, so the object is destroyed
	/// only once the shrink animation has finished.
	/// </summary>
	private readonly float DIALOG_TWEEN_TIME = 0.5f;

	/* 次回復までのインターバルタイム */
	private float intervalTime = 1.0f;

	/* リトライ時のボタンフレーム位置 */
	private readonly float RETRY_BUTTON_FRAME_Y = 110.0f;
	/* リトライ時のスタミナ表示位置 */
	private readonly float RETRY_ROOT_STAMINA_Y = 79.0f;

	/* リトライ時のフレームサイズ */
	private readonly float RETRY_FRAME_HEIGHT = 450.0f;

	/* コース記録表示時のオフセット */
	private readonly float CHALLENGE_HOLE_SCORE_DISP_OFFSET = 10.0f;

	/* リトライに必要なポイント */
	public static readonly int REQUEST_POINT = 100;

	/// <summary>
	/// Called at the end of each challenge hole. The saved first-hole-played flag decides whether
	/// this is the first pass, which stores the result and jumps to the next stage, or the second
	/// pass, which shows the results.
	/// </summary>
	public void Open(int _strokes)
	{
		// The first pass stores hole one's strokes, par and score, then sets the flag so that the
		// next call takes the results path below.
		if (!GameSaveData.GetChallengeFirstHolePlay()) {
			GameSaveData.SetChallengeFirstHoleBats (SingletonCustom<PlayerManager>.Instance.GetBatsNum( 0 ));
			GameSaveData.SetChallengeFirstHolePar (SingletonCustom<CourseManager>.Instance.GetParNum( GameSaveData.GetSelectAreaNo(), GameSaveData.GetPlayHoleNo()));
			GameSaveData.SetChallengeFirstHoleScore (SingletonCustom<PlayerManager>.Instance.GetScoreCount( 0 ));
			GameSaveData.SetChallengeFirstHolePlay (true);

			// 次のステージ取得
			SingletonCustom<NiftyNetwork>.Instance.SetNextChallengeStage();

			// Reads the stage data that the preceding call selected. The area comes from a random
			// entry of editCourseUseBgm, because Random.Range(int, int) excludes its maximum and
			// so gives indices 0 to Length-1.
			GameSaveData.SetSelectEditPlayCourseData (SingletonCustom<NiftyNetwork>.Instance.findStageData.stageData);
			GameSaveData.SetSelectAreaNo( GameDataParams.editCourseUseBgm[UnityEngine.Random.Range(0, GameDataParams.editCourseUseBgm.Length)], true );
			GameSaveData.SetSelectGameMode (GameSaveData.GameMode.CHALLENGE_PLAY, true);
			
			// 次のシーンへ
			SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SceneType.MAIN, LoadingManager.FADE_TYPE.OUT, false);

			// On the first pass no panel is shown: the object is destroyed while the main scene
			// reloads.
			Destroy (gameObject);

			return;
		}
		// Example: a saved hole-one score of 3 and a current score of 4 give currentStrokes = 7.
		currentStrokes = GameSaveData.GetChallengeFirstHoleScore () + SingletonCustom<PlayerManager>.Instance.GetScoreCount(0);

		// 日付を比較
		if (string.Compare( SingletonCustom<NiftyNetwork>.Instance.GetClock().ToShortDateString() ,GameSaveData.GetChallengeDate()) != 0) {
			// The saved challenge date is set when a stage is fetched. If the network clock's
			// short date no longer matches it, this notice is shown and no panel opens; closing
			// the notice goes back to edit-mode select.
			SingletonCustom<DM>.Instance.OpenDialog (
				DM.PARAM_LIST.DIALOG_TEXT,
				"日付が変更されました" + System.Environment.NewLine + "今回の記録は送信できません",
				
				DM.PARAM_LIST.DIALOG_SIZE_H,
				400.0f,
				DM.PARAM_LIST.SHOW_BACK_FADE,
				true,
				DM.PARAM_LIST.BUTTON_TEXT,
				DM.List ("閉じる"),
				DM.PARAM_LIST.CALL_BACK,
				DM.List (() => {
					// メニュー
					SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SceneType.EDIT_MODE_SELECT, LoadingManager.FADE_TYPE.OUT, false);
				})
			);
			return;
		}

		UpdateStaminaSprite ();

		Debug.Log ("打った:" + SingletonCustom<PlayerManager>.Instance.GetBatsNum( 0 ));
		Debug.Log ("パー:" + SingletonCustom<CourseManager>.Instance.GetParNum( GameSaveData.GetSelectAreaNo(), GameSaveData.GetPlayHoleNo()));

		
		// スコア更新が取れている場合
		if (currentStrokes < GameSaveData.GetChallengeHiscore()) {

			// The comparison is strict, so a total equal to the best counts as no record. Because
			// CallChallengeStage resets the best to 99 on a new day, the first run of a day with a
			// total under 99 is a record.
			SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.CHEER, false);

			objResultHiscore.SetActive (true);
			objResultHiscore.transform.SetLocalScale(1.0f, 1.0f, 1.0f);

			float addScore = 0.0f;
			float scoreSize = 0.0f;

			GameDataParams.GetCupInName(textHiscoreFirstHoleScoreName, GameSaveData.GetChallengeFirstHoleScore(), GameSaveData.GetChallengeFirstHolePar());

			textHiscoreFirstHoleScore.text = "(" + GameDataParams.ConverScoreSigned(GameSaveData.GetChallengeFirstHoleScore()) + ")";
			// The width of each text plus the offset gives a slot. Example: a name 80 wide gives
			// addScore 90, and a score 40 wide gives scoreSize 50, for a total of 140. The name is
			// centred at -70+45 = -25 and the score at 70-25 = 45, so the pair spans -70 to 70 and
			// the slots meet at 20.
			addScore = textHiscoreFirstHoleScoreName.GetComponent<Renderer> ().bounds.size.x + CHALLENGE_HOLE_SCORE_DISP_OFFSET;
			scoreSize = textHiscoreFirstHoleScore.GetComponent<Renderer> ().bounds.size.x + CHALLENGE_HOLE_SCORE_DISP_OFFSET;

			textHiscoreFirstHoleScoreName.transform.SetLocalPositionX( -((addScore + scoreSize) / 2.0f) + (addScore / 2.0f));
			textHiscoreFirstHoleScore.transform.SetLocalPositionX( (addScore + scoreSize) / 2.0f - (scoreSize / 2.0f));

			// Hole two uses the live score and the par of the current area and hole. Hole one uses
			// the values saved on the first pass.
			GameDataParams.GetCupInName(textHiscoreSecondHoleScoreName, SingletonCustom<PlayerManager>.Instance.GetScoreCount( 0 ), SingletonCustom<CourseManager>.Instance.GetParNum( GameSaveData.GetSelectAreaNo(), GameSaveData.GetPlayHoleNo()));

			textHiscoreSecondHoleScore.text = "(" + GameDataParams.ConverScoreSigned(SingletonCustom<PlayerManager>.Instance.GetScoreCount( 0 ) ) + ")";
			addScore = textHiscoreSecondHoleScoreName.GetComponent<Renderer> ().bounds.size.x + CHALLENGE_HOLE_SCORE_DISP_OFFSET;
			scoreSize = textHiscoreSecondHoleScore.GetComponent<Renderer> ().bounds.size.x + CHALLENGE_HOLE_SCORE_DISP_OFFSET;

			textHiscoreSecondHoleScoreName.transform.SetLocalPositionX( -((addScore + scoreSize) / 2.0f) + (addScore / 2.0f));
			textHiscoreSecondHoleScore.transform.SetLocalPositionX( (addScore + scoreSize) / 2.0f - (scoreSize / 2.0f));

			textHiscoreTotalScore.text = "(" + GameDataParams.ConverScoreSigned(GameSaveData.GetChallengeFirstHoleScore() + SingletonCustom<PlayerManager>.Instance.GetScoreCount( 0 )) + ")";

			objResultHiscore.transform.SetLocalScale(0.0f, 0.0f, 0.0f);
			
			// easeOutBack overshoots slightly before settling at 1. Ignoring the time scale lets
			// the panel animate even while the game's time is stopped.
			iTween.ScaleTo (objResultHiscore, iTween.Hash (
				iTween.PARAM_LIST.X, 1.0f,
				iTween.PARAM_LIST.Y, 1.0f,
				iTween.PARAM_LIST.Z, 1.0f,
				iTween.PARAM_LIST.TIME, DIALOG_TWEEN_TIME,
				
				iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack,
				iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true
			));


		// 通常の場合
		}else{
			// Mirrors the record branch on the normal panel's texts, using the same
			// measure-at-full-scale, centre, then collapse-and-grow steps.
			objResult.SetActive (true);
			objResult.transform.SetLocalScale(1.0f, 1.0f, 1.0f);

			float addScore = 0.0f;
			float scoreSize = 0.0f;

			GameDataParams.GetCupInName(textFirstHoleScoreName, GameSaveData.GetChallengeFirstHoleScore(), GameSaveData.GetChallengeFirstHolePar());

			textFirstHoleScore.text = "(" + GameDataParams.ConverScoreSigned(GameSaveData.GetChallengeFirstHoleScore()) + ")";
			addScore = textFirstHoleScoreName.GetComponent<Renderer> ().bounds.size.x + CHALLENGE_HOLE_SCORE_DISP_OFFSET;
			scoreSize = textFirstHoleScore.GetComponent<Renderer> ().bounds.size.x + CHALLENGE_HOLE_SCORE_DISP_OFFSET;

			textFirstHoleScoreName.transform.SetLocalPositionX( -((addScore + scoreSize) / 2.0f) + (addScore / 2.0f));
			textFirstHoleScore.transform.SetLocalPositionX( (addScore + scoreSize) / 2.0f - (scoreSize / 2.0f));

			GameDataParams.GetCupInName(textSecondHoleScoreName, SingletonCustom<PlayerManager>.Instance.GetScoreCount( 0 ), SingletonCustom<CourseManager>.Instance.GetParNum( GameSaveData.GetSelectAreaNo(), GameSaveData.GetPlayHoleNo()));

			textSecondHoleScore.text = "(" + GameDataParams.ConverScoreSigned(SingletonCustom<PlayerManager>.Instance.GetScoreCount( 0 ) ) + ")";
			addScore = textSecondHoleScoreName.GetComponent<Renderer> ().bounds.size.x + CHALLENGE_HOLE_SCORE_DISP_OFFSET;
			scoreSize = textSecondHoleScore.GetComponent<Renderer> ().bounds.size.x + CHALLENGE_HOLE_SCORE_DISP_OFFSET;
			
			textSecondHoleScoreName.transform.SetLocalPositionX( -((addScore + scoreSize) / 2.0f) + (addScore / 2.0f));
			textSecondHoleScore.transform.SetLocalPositionX( (addScore + scoreSize) / 2.0f - (scoreSize / 2.0f));
			
			textTotalScore.text = "(" + GameDataParams.ConverScoreSigned(GameSaveData.GetChallengeFirstHoleScore() + SingletonCustom<PlayerManager>.Instance.GetScoreCount( 0 )) + ")";

			objResult.transform.SetLocalScale(0.0f, 0.0f, 0.0f);
			
			iTween.ScaleTo (objResult, iTween.Hash (
				iTween.PARAM_LIST.X, 1.0f,
				iTween.PARAM_LIST.Y, 1.0f,
				iTween.PARAM_LIST.Z, 1.0f,
				iTween.PARAM_LIST.TIME, DIALOG_TWEEN_TIME,
				
				iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack,
				iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true
			));
		}
	}

	/// <summary>
	/// Shows the normal panel as a retry prompt: the retry title is shown, the hole scores are
	/// hidden, the frame is shortened and the buttons are moved. It does not set currentStrokes or
	/// any score text.
	/// </summary>
	public void OpenRetry()
	{
		Scene_Main.gameStartFlg = false;

		UpdateStaminaSprite ();

		titleDefault.SetActive (false);
		titleRetry.SetActive (true);

		objResult.SetActive (true);
		objResult.transform.SetLocalScale(0.0f, 0.0f, 0.0f);
		
		rootButtonFrame.transform.SetLocalPositionY( RETRY_BUTTON_FRAME_Y );

		rootHoleScore.SetActive (false);

		// Only the height changes, and the frame keeps the width set in the scene.
		spFrame.dimensions = new Vector2 (spFrame.dimensions.x, RETRY_FRAME_HEIGHT);

		iTween.ScaleTo (objResult, iTween.Hash (
			iTween.PARAM_LIST.X, 1.0f,
			iTween.PARAM_LIST.Y, 1.0f,
			iTween.PARAM_LIST.Z, 1.0f,
			iTween.PARAM_LIST.TIME, DIALOG_TWEEN_TIME,
			
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack,
			iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true
		));
	}

	/*--------------------------------------------------------*/
	/* ランキング送信ボタン押下											   */
	/*--------------------------------------------------------*/
	public void ClickSendRanking()
	{
		// The same date check as in Open is repeated here, because the day can change while the
		// result panel is open.
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_COMMON, false);
		
		// 日付を比較
		if (string.Compare( SingletonCustom<NiftyNetwork>.Instance.GetClock().ToShortDateString() ,GameSaveData.GetChallengeDate()) != 0) {
			SingletonCustom<DM>.Instance.OpenDialog (
				DM.PARAM_LIST.DIALOG_TEXT,
				"日付が変更されました" + System.Environment.NewLine + "今回の記録は送信できません",
				
				DM.PARAM_LIST.DIALOG_SIZE_H,
				400.0f,
				DM.PARAM_LIST.SHOW_BACK_FADE,
				true,
				DM.PARAM_LIST.BUTTON_TEXT,
				DM.List ("閉じる"),
				DM.PARAM_LIST.CALL_BACK,
				DM.List (() => {
					// メニュー
					SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SceneType.EDIT_MODE_SELECT, LoadingManager.FADE_TYPE.OUT, false);
				})
			);
			return;
		}
		
		// 通信ダイアログの表示
		accessDialog.Show (false);
		
		// ランキング送信
		SingletonCustom<NiftyNetwork>.Instance.CallSendChallengeRanking (
			PlayerPrefs.GetString( "DEFINE_USER_NAME" ),
			PlayerPrefs.GetInt( "DEFINE_USER_ADDRESS" ),
			currentStrokes,
			GameSaveData.GetSelectClubNo(0),
			0,
			(NiftyNetwork.ReturnData _data) => {
				
				// 通信ダイアログの非表示
				accessDialog.Hide ();
				
				// On failure, the resend choice calls this method again, so the date is checked
				// again and the access dialog is shown again. Any result other than FALSE is
				// treated as success.
				if (_data.result == NiftyNetwork.RESULT.FALSE) {
					
					SingletonCustom<DM>.Instance.OpenDialog (
						DM.PARAM_LIST.DIALOG_TEXT,
						"通信に失敗しました",
						
						DM.PARAM_LIST.DIALOG_SIZE_H,
						400.0f,
						DM.PARAM_LIST.SHOW_BACK_FADE,
						true,
						DM.PARAM_LIST.BUTTON_TEXT,
						DM.List ("再送信", "閉じる"),
						DM.PARAM_LIST.CALL_BACK,
						DM.List (ClickSendRanking, () => {})
					);

				}else{

					iTween.ScaleTo (objResult, iTween.Hash (
						iTween.PARAM_LIST.X, 0.0f,
						iTween.PARAM_LIST.Y, 0.0f,
						iTween.PARAM_LIST.Z, 0.0f,
						iTween.PARAM_LIST.TIME, DIALOG_TWEEN_TIME,
						
						iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack,
						iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true
					));

					// The best is stored only after a successful send. The next Open compares
					// totals against this value.
					GameSaveData.SetChallengeHiscore (currentStrokes);
					
					// After the shrink, the object is destroyed, the ranking-read flag is set to
					// 1, and the scene changes to edit-mode select.
					WaitAfterExec ( DIALOG_TWEEN_TIME, () => {
						Destroy (gameObject);
						// ランキング取得
						GameSaveData.SetEditReadRanking( 1 );
						// エディットモード選択
						SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SceneType.EDIT_MODE_SELECT, LoadingManager.FADE_TYPE.OUT, false);
					});

				}
			}
		);
	}

	/// <summary>
	/// Follows the same exit as a successful send, but saves nothing and makes no network call.
	/// </summary>
	public void ClickShowRanking()
	{
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_COMMON, false);

		iTween.ScaleTo (objResult, iTween.Hash (
			iTween.PARAM_LIST.X, 0.0f,
			iTween.PARAM_LIST.Y, 0.0f,
			iTween.PARAM_LIST.Z, 0.0f,
			iTween.PARAM_LIST.TIME, DIALOG_TWEEN_TIME,
			
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack,
			iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true
		));
		WaitAfterExec ( DIALOG_TWEEN_TIME, () => {
			
			Destroy (gameObject);
			
			// ランキング取得
			GameSaveData.SetEditReadRanking( 1 );
			// エディットモード選択
			SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SceneType.EDIT_MODE_SELECT, LoadingManager.FADE_TYPE.OUT, false);
		});
	}

	/*--------------------------------------------------------*/
	/* リトライボタン押下											*/
	/*--------------------------------------------------------*/
	public void ClickRetry()
	{

		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_COMMON, false);
		
		// With stamina above 0, the next stage is fetched at the cost of one stamina. At 0, the
		// player is offered a video ad if one can be played, then points if they hold at least
		// REQUEST_POINT, and otherwise is only told that stamina is short.
		int stamina = GameSaveData.GetChallengeStamina ();
		
		// スタミナが0の場合
		if( stamina <= 0 ){
			
			// 動画広告再生可能
			if (AdManager.Instance.IsCanPlayVideoAds (false)) {
				
				SingletonCustom<DM>.Instance.OpenDialog (
					DM.PARAM_LIST.DIALOG_TEXT,
					"スタミナが不足しています" + System.Environment.NewLine + "動画を視聴してスタミナを" + System.Environment.NewLine + "全回復しますか？",
					
					DM.PARAM_LIST.DIALOG_SIZE_H,
					400.0f,
					DM.PARAM_LIST.SHOW_BACK_FADE,
					true,
					DM.PARAM_LIST.BUTTON_TEXT,
					DM.List ("はい", "いいえ"),
					DM.PARAM_LIST.CALL_BACK,
					DM.List (() => {
						
						// BGM・SE停止
						SingletonCustom<AudioManager>.Instance.SeStop (AudioManager.SE_INDEX.FINAL_HOLE_END);
						SingletonCustom<AudioManager>.Instance.BgmStop( AudioManager.BGM_INDEX.MAX_NUM, false );
						
						// 動画広告の再生
						AdManager.Instance.PlayVideoAds (
							(bool _is_success) => {
								
								// 広告表示成功
								if( _is_success ){

									// スタミナを最大値で設定
									SingletonCustom<NiftyNetwork>.Instance.StaminaHealed( STAMINA_MAX, true );
									// After a successful ad, stamina is set to STAMINA_MAX both on
									// the network and locally. The stage is not started, so the
									// player presses retry again.
									GameSaveData.SetChallengeStamina (STAMINA_MAX);
									// スタミナのスプライト切り替え
									UpdateStaminaSprite();
									
									SingletonCustom<DM>.Instance.OpenDialog ( DM.PARAM_LIST.DIALOG_TEXT,
									         "スタミナが全回復しました",
									         
									         DM.PARAM_LIST.DIALOG_SIZE_H,
									         400.0f,
									         DM.PARAM_LIST.SHOW_BACK_FADE,
									         true,
									         DM.PARAM_LIST.BUTTON_TEXT,
									         DM.List ("閉じる"),
									         DM.PARAM_LIST.CALL_BACK,
									         DM.List (
										() => {
										}
									)
									);
								}

								// BGM再生
								if( SingletonCustom<AudioManager>.Instance.IsSound() ){
									// The result BGM restarts after the ad whether or not it
									// succeeded, as long as sound is enabled.
									SingletonCustom<AudioManager>.Instance.BgmPlay( AudioManager.BGM_INDEX.RESULT, true, 0.0f, GameDataParams.BGM_VOLUME );
								}
							},
							false
						);
					}, () => {

						// Declining the ad falls back to the points prompt only when enough points
						// are held. Otherwise nothing further happens.
						if (GameSaveData.GetHavePoint () >= REQUEST_POINT) {
							CheckPointUse ();
						}
					})
				);
			}else{
				// The comparison includes the boundary, so holding exactly 100 points is enough.
				if (GameSaveData.GetHavePoint () >= REQUEST_POINT) {
					CheckPointUse ();
				}else{
					SingletonCustom<DM>.Instance.OpenDialog(
						DM.PARAM_LIST.DIALOG_TEXT,
						"スタミナが不足しています",
						
						DM.PARAM_LIST.DIALOG_SIZE_H,
						400.0f,
						DM.PARAM_LIST.SHOW_BACK_FADE,
						true,
						DM.PARAM_LIST.BUTTON_TEXT,
						DM.List ("閉じる"),
						DM.PARAM_LIST.CALL_BACK,
						DM.List (
							() => {
							}
						)
						);
				}
			}

		}else{

			// true makes CallChallengeStage charge one stamina instead of points.
			CallChallengeStage( true );
		}
	}
	
	/*--------------------------------------------------------*/
	/* 戻るボタン押下											*/
	/*--------------------------------------------------------*/
	public void ClickReturn()
	{
		// Only leaving the record panel asks for confirmation, since leaving from there drops a
		// record that has not been sent.
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_COMMON, false);
		
		// 記録送信画面を開いている場合
		if (objResultHiscore.activeSelf) {
			
			SingletonCustom<DM>.Instance.OpenDialog(
				DM.PARAM_LIST.DIALOG_TEXT,
				"記録を送信せずに" + Environment.NewLine + "メニュー画面に戻ります" + Environment.NewLine + "よろしいですか？",
				
				DM.PARAM_LIST.SHOW_BACK_FADE,
				true,
				DM.PARAM_LIST.BUTTON_TEXT,
				DM.List ("はい", "いいえ"),
				DM.PARAM_LIST.CALL_BACK,
				DM.List (() => {
					
					ExecReturn( objResultHiscore );
					
				}, () => {})
			);
			
		}else{
			ExecReturn( objResult );
		}
	}

	/// <summary>
	/// Shrinks the given panel. After DIALOG_TWEEN_TIME it destroys this object and changes the
	/// scene to edit-mode select.
	/// </summary>
	private void ExecReturn(GameObject _obj)
	{
		iTween.ScaleTo (_obj, iTween.Hash (
			iTween.PARAM_LIST.X, 0.0f,
			iTween.PARAM_LIST.Y, 0.0f,
			iTween.PARAM_LIST.Z, 0.0f,
			iTween.PARAM_LIST.TIME, DIALOG_TWEEN_TIME,
			
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack,
			iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true
		));
		WaitAfterExec ( DIALOG_TWEEN_TIME, () => {
			
			// The retry title is active only after OpenRetry, and only that form clears the pause
			// level before leaving.
			if( titleRetry.activeSelf ){
				StateBaseClass.SetPauseFlg( StateBaseClass.PAUSE_LEVEL.NONE );
			}
			
			Destroy (gameObject);
			// エディットモード選択
			SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SceneType.EDIT_MODE_SELECT, LoadingManager.FADE_TYPE.OUT, false);
		});
	}

	/*--------------------------------------------------------*/
	/* スタミナ表示画像の更新										*/
	/*--------------------------------------------------------*/
	private void UpdateStaminaSprite()
	{
		// Every icon is reset first, so a drop in stamina also clears icons that were full before.
		// Example: with 5 icons and stamina 3, entries 0 to 2 are full and entries 3 and 4 are
		// empty.
		for (int i = 0; i < arrayStaminaSp.Length; i++) {
			arrayStaminaSp[i].SetSprite( "stamina02" );
		}

		for (int i = 0, ii = GameSaveData.GetChallengeStamina (); i < ii; i++) {
			arrayStaminaSp [i].SetSprite ("stamina01");
		}
	}

	/*--------------------------------------------------------*/
	/* 100ポイント消費可能かチェックする									*/
	/*--------------------------------------------------------*/
	private void CheckPointUse(){

		SingletonCustom<DM>.Instance.OpenDialog (
			DM.PARAM_LIST.DIALOG_TEXT,
			"スタミナが不足しています" + System.Environment.NewLine + "100ポイントを消費して" + System.Environment.NewLine + "プレイしますか？",
			
			DM.PARAM_LIST.DIALOG_SIZE_H,
			400.0f,
			DM.PARAM_LIST.SHOW_BACK_FADE,
			true,
			DM.PARAM_LIST.BUTTON_TEXT,
			DM.List ("はい", "いいえ"),
			DM.PARAM_LIST.CALL_BACK,
			DM.List (() => {
				
				CallChallengeStage( false );
				
			}, () => {})
		);
	}

	/*--------------------------------------------------------*/
	/* チャレンジステージデータ取得		*/
	/*--------------------------------------------------------*/
	private void CallChallengeStage(bool _is_stamina)
	{
		// Stamina is read before the request, so the deduction in the callback subtracts one from
		// the value at call time.
		int current_stamina = GameSaveData.GetChallengeStamina ();
		// 通信ダイアログの表示
		accessDialog.Show (false);

		SingletonCustom<NiftyNetwork>.Instance.CallChallengeStage(
			(NiftyNetwork.ReturnData _data) => {
				
				// 通信ダイアログの非表示
				accessDialog.Hide ();
				
				if (_data.result == NiftyNetwork.RESULT.FALSE) {
					
					SingletonCustom<DM>.Instance.OpenDialog(
							DM.PARAM_LIST.DIALOG_TEXT,
							"通信に失敗しました",
							
							DM.PARAM_LIST.DIALOG_SIZE_H,
							400.0f,
							DM.PARAM_LIST.SHOW_BACK_FADE,
							true,
							DM.PARAM_LIST.BUTTON_TEXT,
							DM.List ("閉じる"),
							DM.PARAM_LIST.CALL_BACK,
							DM.List (() => {
						})
					);
					
				}else if( _data.result == NiftyNetwork.RESULT.NOT_FOUND ){
					
					SingletonCustom<DM>.Instance.OpenDialog(
							DM.PARAM_LIST.DIALOG_TEXT,
							"コースが見つかりません",
							
							DM.PARAM_LIST.DIALOG_SIZE_H,
							400.0f,
							DM.PARAM_LIST.SHOW_BACK_FADE,
							true,
							DM.PARAM_LIST.BUTTON_TEXT,
							DM.List ("閉じる"),
							DM.PARAM_LIST.CALL_BACK,
							DM.List (() => {
						})
					);
				}else{
					
					// The cost is charged only after a successful fetch. A failure or NOT_FOUND
					// costs neither stamina nor points.
					if (_is_stamina) {
						// スタミナを１つ減らす
						GameSaveData.SetChallengeStamina (current_stamina - 1);

						SingletonCustom<NiftyNetwork>.Instance.StaminaDown ();

						// スタミナ表示更新
						UpdateStaminaSprite ();
					}else{
						
						// Paying with points leaves stamina unchanged. The sprite refresh still
						// runs.
						GameSaveData.ReduceHavePoint( REQUEST_POINT, true );
						
						// スタミナ表示更新
						UpdateStaminaSprite ();
					}

					// The 0.35 s delay runs before the save updates and the scene change.
					WaitAfterExec(0.35f, () => {

						DateTime date = SingletonCustom<NiftyNetwork>.Instance.GetClock ();
						string challengeDate = GameSaveData.GetChallengeDate ();
						
						// On a new day, or when no date has been saved, the date is stored and the
						// best is reset to 99. Open and ClickSendRanking check against this date,
						// so a run stays valid only within the same day.
						if (challengeDate == null || challengeDate == string.Empty || string.Compare (challengeDate, date.ToShortDateString ()) != 0) {
							// 現在時刻のデータをセーブ
							GameSaveData.SetChallengeDate (date.ToShortDateString ());
							
							// スコア記録を初期化(99)
							GameSaveData.SetChallengeHiscore (99);
						}
						
						// Clearing the flag makes the next Open call take its first-hole branch.
						GameSaveData.SetChallengeFirstHolePlay (false);
						
						GameSaveData.SetSelectEditPlayCourseData (SingletonCustom<NiftyNetwork>.Instance.findStageData.stageData);
						GameSaveData.SetSelectAreaNo( GameDataParams.editCourseUseBgm[UnityEngine.Random.Range(0, GameDataParams.editCourseUseBgm.Length)], true );
						GameSaveData.SetSelectGameMode (GameSaveData.GameMode.CHALLENGE_PLAY, true);
						
						// 次のシーンへ
						SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SceneType.MAIN, LoadingManager.FADE_TYPE.OUT, false);
						
					});
				}
			}
		);
	}

	/// <summary>
	/// intervalTime starts at 1.0, so the first frame already polls. After that, it polls about
	/// once a second while the dialog exists.
	/// </summary>
	private void Update()
	{
		intervalTime += Time.deltaTime;

		if( intervalTime >= 1.0f ){

			int stamina = GameSaveData.GetChallengeStamina ();
			// Stamina is raised by the amount regained and clamped. Example: stamina 4 plus 3
			// gives 7, which is clamped to 5. When the result reaches STAMINA_MAX, StaminaHealed
			// gets true.
			int add = SingletonCustom<NiftyNetwork>.Instance.StaminaHeal ();

			if( add > 0 ){

				stamina += add;
				
				if (stamina > STAMINA_MAX) {
					stamina = STAMINA_MAX;
				}

				// 現在スタミナから回復値を引く
				if( stamina >= STAMINA_MAX ){
					SingletonCustom<NiftyNetwork>.Instance.StaminaHealed( add, true );
				}else{
					SingletonCustom<NiftyNetwork>.Instance.StaminaHealed( add, false );
				}

				GameSaveData.SetChallengeStamina( stamina );
				UpdateStaminaSprite ();
			}

			// The timer resets to 0 instead of subtracting 1, so any overshoot past one second is
			// dropped.
			intervalTime = 0.0f;
		}
	}
}
