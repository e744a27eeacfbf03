/*
 * Shows the result panel after an edited course is played. Open compares the stroke count with the
 * hole's par, lays out the caption, text and ball sprites, sets the favourite heart, and scales
 * the panel in. The heart is a local flag, isAddMyList, that reaches the server only through
 * CallResultStage in ClickBack or ClickNext, together with isParPlay. In MyList play those two
 * buttons skip the server and change scene at once. ClickNext also advances the list index with
 * wraparound (index 4 of 5 becomes 0).
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/**
 * @file EditPlayResultDialog.cs
 * @brief エディタコースリザルトダイアログ
 */
public class EditPlayResultDialog : MonoBehaviourExtension
{
	//! 背景エフェクト
	[SerializeField,Header("背景エフェクト")]
	private GameObject objBackEffect;

	//! 表題テキスト
	[SerializeField,Header("表題テキスト")]
	private tk2dSprite captionText;

	//! ゴルフボールのオブジェクト
	[SerializeField,Header("ゴルフボール画像")]
	private tk2dSprite[] golfBallSprite;

	//! 結果テキスト
	[SerializeField,Header("結果テキスト")]
	private TextMesh resultText;

	//! マイリストアイコン
	[SerializeField,Header("マイリストアイコン")]
	private tk2dSprite spMyListIcon;

	//! マイリストボタン画像
	[SerializeField,Header("マイリストボタン画像")]
	private tk2dSlicedSprite spButtonFrame;

	//! マイリストテキスト画像
	[SerializeField,Header("マイリストテキスト画像")]
	private tk2dSprite spButtonText;

	//! マイリスト判定
	[SerializeField,Header("マイリスト判定")]
	private BoxCollider colMyList;

	//! マイリストボタンオブジェクト
	[SerializeField,Header("マイリストボタン")]
	private GameObject objMyListButton;

	//! トップレイアウトルート
	[SerializeField,Header("TOPレイアウトルート")]
	private GameObject objTopLayout;

	//! ボトムレイアウトルート
	[SerializeField,Header("BOTTOMレイアウトルート")]
	private GameObject objBottomLayout;

	//! 背景フレーム
	[SerializeField,Header("フレーム")]
	private tk2dSlicedSprite spBackFrame;

	//! 通信中ダイアログ
	[SerializeField,Header("通信中ダイアログ")]
	private OnlineAccessDialog accessDialog;

	//! リザルト表示オブジェクト
	[SerializeField,Header("リザルト表示オブジェクト")]
	private GameObject objResult;

	//! マイリスト追加フラグ
	private bool isAddMyList = false;

	//! 打数
	private int strokes = 0;

	//! パープレイフラグ
	private bool isParPlay = false;

	//! ダイアログ演出時間
	private readonly float DIALOG_TWEEN_TIME = 0.5f;

	//! マイリストオフセット
	private readonly float MYLIST_OFFSET = 50;

	//! マイリスト登録最大数
	private readonly int MYLIST_MAX = 18;

	/**
	 * @brief ダイアログ起動
	 * @param _strokes _isParPlay
	 **/
	public void Open( int _strokes , bool _isParPlay )
	{
		// The _isParPlay argument is replaced below by a fresh check of _strokes <= par for the
		// selected area and hole, so the outcome depends only on the stroke count. Example: 4
		// strokes on a par-4 hole is a success and 5 is a failure.
		strokes = _strokes;

		// Par以内チェック
		_isParPlay = _strokes <= SingletonCustom<CourseManager>.Instance.GetParNum( GameSaveData.GetSelectAreaNo() , GameSaveData.GetPlayHoleNo() );
			
		//ダイアログ状態ステート切り替え
		if ( _isParPlay )
		{		
			// Success layout: the clear caption, ball sprites spread wider apart (about ±205), the
			// cheer sound, and the background effect switched on. The effect is activated only on
			// this branch.
			captionText.SetSprite( "font_clear" );
			golfBallSprite[ (int)LEFT_RIGHT.LEFT ].transform.SetLocalPositionX( -204.6f );
			golfBallSprite[ (int)LEFT_RIGHT.RIGHT ].transform.SetLocalPositionX( 205.5f );
			resultText.transform.SetLocalPositionX( 8.0f );
			resultText.text = "PAR以内を達成！";
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.CHEER);
			objBackEffect.SetActive( true );
		}
		else
		{
			// Failure layout: the balls sit closer together (about ±153), and no sound plays. The
			// background effect is left in whatever state the prefab gave it.
			captionText.SetSprite( "font_bad" );
			golfBallSprite[ (int)LEFT_RIGHT.LEFT ].transform.SetLocalPositionX( -153.5f );
			golfBallSprite[ (int)LEFT_RIGHT.RIGHT ].transform.SetLocalPositionX( 153.4f );
			resultText.transform.SetLocalPositionX( 8.0f );
			resultText.text = "PAR以内を目指そう！";
		}

		// マイリストモードの場合
		if ( GameSaveData.CheckPlayCourseKind( GameSaveData.CourseKind.MyList ) )
		{
			// センター寄せ
			resultText.transform.SetLocalPositionX( 0.0f );
			// In MyList play the result text is replaced by a name from GetCupInName. That name is
			// built from player 0's bats count and the par, not from _strokes, and the success or
			// failure caption stays as set above.
			resultText.text = GameDataParams.GetCupInName( SingletonCustom<PlayerManager>.Instance.GetBatsNum( 0 ) , SingletonCustom<CourseManager>.Instance.GetParNum( GameSaveData.GetSelectAreaNo() , GameSaveData.GetPlayHoleNo() ) );

			// マイリストボタンオブジェクト非表示
			objMyListButton.SetActive( false );

			// レイアウト変更
			objTopLayout.transform.SetLocalPositionY( -MYLIST_OFFSET );
			// The top block moves down 50 and the bottom block moves up 50 to close the gap left
			// by the hidden favourite button. The frame then shrinks to 600×550 to match.
			objBottomLayout.transform.SetLocalPositionY( MYLIST_OFFSET );
			spBackFrame.dimensions = new Vector3( 600 , 550 );
		}

		// ClickBack and ClickNext send this value to the server.
		isParPlay = _isParPlay;
		
		// 多いだけ登録制限	
		if ( SingletonCustom<NiftyNetwork>.Instance.favoriteStageList.Count >= MYLIST_MAX )
		{
			// 実行制限
			colMyList.enabled = false;
			// 色を暗くする
			spButtonFrame.color = Color.gray;
			// With 18 or more favourites the hit box is disabled and the whole button is greyed.
			// The existing-entry search is also skipped, so the heart keeps its prefab sprite even
			// for a course already in the list. Example: 18 entries disables the button, and 17
			// runs the search.
			spButtonText.color = Color.gray;
			spMyListIcon.color = Color.gray;
		}
		else
		{
			//取得したリストから一致データを検索
			for ( int i = 0 ; i < SingletonCustom<NiftyNetwork>.Instance.favoriteStageList.Count ; i++ )
			{
				// string.Compare returns 0 only when the stored favourite ID equals the ID of the
				// course just played.
				if ( string.Compare( SingletonCustom<NiftyNetwork>.Instance.favoriteStageList[ i ] , GameSaveData.GetSelectEditPlayCourseId() ) == 0 )
				{
					// isAddMyList starts false, so the toggle makes it true on the first match and
					// the heart shows as on. The break stops after that single match.
					isAddMyList = !isAddMyList;
					string playSpriteName = !isAddMyList ? "edit_heart_off" : "edit_heart_on";
					spMyListIcon.SetSprite( playSpriteName );
					break;
				}
			}
		}

		// スケール調整用オブジェクト
		objResult.SetActive( true );
		// The panel is set to scale zero so the tween grows it from nothing. easeOutBack
		// overshoots slightly before it settles at 1, and the ignore-time-scale option keeps the
		// tween running when the time scale is changed.
		objResult.transform.SetLocalScale( 0 , 0 , 0 );

		// ダイアログ演出
		iTween.ScaleTo
		(
			objResult , 
			iTween.Hash
			(
				iTween.PARAM_LIST.X, 1.0f ,
				iTween.PARAM_LIST.Y, 1.0f,
				iTween.PARAM_LIST.Z, 1.0f ,
				iTween.PARAM_LIST.TIME, DIALOG_TWEEN_TIME,
				iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack,
				iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true
			)
		);
	}

	/**
	 * @brief マイリスト登録切り替え
	 * @param 無し
	 **/
	public void ClickMyList()
	{
		// Only the local flag and the sprite change here, with no request. The choice is sent
		// later by ClickBack or ClickNext.
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		isAddMyList = !isAddMyList;
		string playSpriteName = !isAddMyList ? "edit_heart_off" : "edit_heart_on";
		spMyListIcon.SetSprite( playSpriteName );
	}

	/**
	 * @brief 戻るボタン
	 * @param 無し
	 **/
	public void ClickBack()
	{		
		// SE 再生
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);

		// マイリスト時
		if ( GameSaveData.CheckPlayCourseKind( GameSaveData.CourseKind.MyList ) )
		{
			// In MyList play, back goes straight to the edit mode select scene, with no server
			// call and no close animation.
			SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.EDIT_MODE_SELECT , LoadingManager.FADE_TYPE.OUT );
		}
		else
		{
			// セーブ処理要求
			accessDialog.Show(false);
			// The third argument is false here and true in ClickNext. The access dialog stays up
			// until the callback runs.
			SingletonCustom<NiftyNetwork>.Instance.CallResultStage( isParPlay , isAddMyList , false , (_data) =>
			{
				accessDialog.Hide();

				// On FALSE or NOT_FOUND an error dialog opens, and its close button does nothing
				// more. The early return leaves this panel open and unchanged, so the player can
				// press a button again to resend.
				if ( _data.result == NiftyNetwork.RESULT.FALSE || _data.result == NiftyNetwork.RESULT.NOT_FOUND )
				{
					// ダイアログ表示
					SingletonCustom<DM>.Instance.OpenDialog( DM.PARAM_LIST.DIALOG_TEXT , "通信に失敗しました" ,
																	DM.PARAM_LIST.DIALOG_SIZE_H , 400f ,
																	DM.PARAM_LIST.SHOW_BACK_FADE , true ,
																	DM.PARAM_LIST.BUTTON_TEXT , DM.List( "閉じる" ) ,
																	DM.PARAM_LIST.CALL_BACK , DM.List( (Action)( () =>
																	{
																		return;
																	}) ) );
					return;
				}

				// ダイアログ演出( CLOSE )
				iTween.ScaleTo
				(
					objResult , 
					iTween.Hash
					(
						iTween.PARAM_LIST.X, 0.0f ,
						iTween.PARAM_LIST.Y, 0.0f,
						iTween.PARAM_LIST.Z, 0.0f ,
						iTween.PARAM_LIST.TIME, DIALOG_TWEEN_TIME,
						iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack,
						iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true
					)
				);

				//オブジェクト破棄
				WaitAfterExec( DIALOG_TWEEN_TIME , (Action)delegate()
				{
					// Unity's Destroy takes effect at the end of the frame, so the scene change on
					// the next line still runs from this delegate.
					Destroy( gameObject );
					SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.EDIT_MODE_SELECT , LoadingManager.FADE_TYPE.OUT );
				});
			});
		}
	}

	/**
	 * @brief 進むボタン
	 * @param 無し
	 **/
	public void ClickNext()
	{
		// SE 再生
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);

		// マイリスト時
		if ( GameSaveData.CheckPlayCourseKind( GameSaveData.CourseKind.MyList ) )
		{
			// インデックスを進める
			GameSaveData.SetMyListIdx( ( GameSaveData.GetMyListIdx() + 1 ) % SingletonCustom<NiftyNetwork>.Instance.findStageDataList.Count );
			// エリア番号
			GameSaveData.SetSelectAreaNo( GameDataParams.editCourseUseBgm[ UnityEngine.Random.Range( 0 , GameDataParams.editCourseUseBgm.Length ) ] , true );

			// メインシーンへ
			SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.MAIN , LoadingManager.FADE_TYPE.OUT );
		}
		else
		{
			// セーブ処理要求
			accessDialog.Show(false);
			SingletonCustom<NiftyNetwork>.Instance.CallResultStage( isParPlay , isAddMyList , true , (_data) =>
			{
				accessDialog.Hide();

				if ( _data.result == NiftyNetwork.RESULT.FALSE || _data.result == NiftyNetwork.RESULT.NOT_FOUND )
				{	
					// ダイアログ表示
					SingletonCustom<DM>.Instance.OpenDialog( DM.PARAM_LIST.DIALOG_TEXT , "通信に失敗しました" ,
																	DM.PARAM_LIST.DIALOG_SIZE_H , 400f ,
																	DM.PARAM_LIST.SHOW_BACK_FADE , true , 
																	DM.PARAM_LIST.BUTTON_TEXT , DM.List( "閉じる" ) ,
																	DM.PARAM_LIST.CALL_BACK , DM.List( (Action)( () => 
																	{
																		return;
																	}) ) );
					return;
				}

				// ダイアログ演出( CLOSE )
				iTween.ScaleTo
				(
					objResult , 
					iTween.Hash
					(
						iTween.PARAM_LIST.X, 0.0f ,
						iTween.PARAM_LIST.Y, 0.0f,
						iTween.PARAM_LIST.Z, 0.0f ,
						iTween.PARAM_LIST.TIME, DIALOG_TWEEN_TIME,
						iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack,
						iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true
					)
				);

				//オブジェクト破棄
				WaitAfterExec( DIALOG_TWEEN_TIME , (Action)delegate()
				{
					Destroy( gameObject );
				
					// After a successful request, the course held in NiftyNetwork.findStageData
					// becomes the selected course to play next: its data, ID and name are stored,
					// and the mode is set to EDIT_PLAY.
					GameSaveData.SetSelectEditPlayCourseData( SingletonCustom<NiftyNetwork>.Instance.findStageData.stageData );
					GameSaveData.SetSelectEditPlayCourseId( SingletonCustom<NiftyNetwork>.Instance.findStageData.stageId );
					GameSaveData.SetSelectCourseName( SingletonCustom<NiftyNetwork>.Instance.findStageData.stageName );
					GameSaveData.SetSelectGameMode( GameSaveData.GameMode.EDIT_PLAY , true );
					
					// Random.Range with ints excludes the upper bound, so any entry of
					// editCourseUseBgm can be chosen. For example, a length of 3 gives index 0, 1
					// or 2.
					GameSaveData.SetSelectAreaNo( GameDataParams.editCourseUseBgm[ UnityEngine.Random.Range( 0 , GameDataParams.editCourseUseBgm.Length ) ] , true );
					
					SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.MAIN , LoadingManager.FADE_TYPE.OUT );
				});
			});
		}
	}

	/**
	 * @brief リトライボタン
	 * @param 無し
	 **/
	public void ClickRetry()
	{
		// SE 再生
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		
		// ダイアログ演出( CLOSE )
		iTween.ScaleTo
		(
			objResult , 
			iTween.Hash
			(
				iTween.PARAM_LIST.X, 0.0f ,
				iTween.PARAM_LIST.Y, 0.0f,
				iTween.PARAM_LIST.Z, 0.0f ,
				iTween.PARAM_LIST.TIME, DIALOG_TWEEN_TIME,
				iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack,
				iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true
			)
		);

		//オブジェクト破棄
		WaitAfterExec( DIALOG_TWEEN_TIME , (Action)delegate()
		{
			// Retry makes no server call. It sets EDIT_PLAY mode again, picks a new random area
			// from editCourseUseBgm, and reloads the main scene.
			Destroy( gameObject );
			GameSaveData.SetSelectGameMode( GameSaveData.GameMode.EDIT_PLAY , true );
			GameSaveData.SetSelectAreaNo( GameDataParams.editCourseUseBgm[ UnityEngine.Random.Range( 0 , GameDataParams.editCourseUseBgm.Length ) ] , true );
			SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.MAIN , LoadingManager.FADE_TYPE.OUT );
		});
	}
}
