/*
 * Runs the upload flow for an edited course as a series of panels inside one object. Open checks
 * par and asks for confirmation. The name panel submits through ClickEntry, which uploads the
 * saved course data, fetches the stage ID list and switches to the course ID panel. From there
 * ClickShare swaps in the share panel with a preview image, and the Twitter and LINE buttons post
 * the registered ID. currentType tells BackKey which panel to close through ClickBack, and
 * isSelect blocks repeated presses while a step runs. Each panel switch scales one panel to zero
 * and, after DIALOG_TWEEN_TIME, activates and scales in the next.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.IO;


/**
 * @file EditUploadDialog.cs
 * @brief エディタアップロードダイアログ
 */

public class EditUploadDialog : MonoBehaviourExtension
{
	[SerializeField,Header("名前入力時オブジェクト")]
	private GameObject objNameInput;

	[SerializeField,Header("コースID確認時オブジェクト")]
	private GameObject objCourseId;

	[SerializeField,Header("共有時オブジェクト")]
	private GameObject objShare;

	[SerializeField,Header("プレビュー描画")]
	private Renderer rendererPreview;	

	[SerializeField,Header("入力テキスト")]
	private Text textInputName;

	[SerializeField,Header("名前入力欄")]
	private InputField inputName;

	[SerializeField,Header("コースID")]
	private InputField inputCourseId;
	
	[SerializeField,Header("通信中ダイアログ")]
	private OnlineAccessDialog accessDialog;

	/// <summary>
	/// Active for the whole life of the dialog. It is switched off only just before this object is
	/// destroyed.
	/// </summary>
	[SerializeField,Header("タッチ判定用オブジェクト")]
	private GameObject objTouchBlock;

	//! 登録したコースID
	private string registerCourseId = string.Empty;
	
	//! 選択中フラグ
	private bool isSelect = false;

	//! ダイアログ演出時間
	private readonly float DIALOG_TWEEN_TIME = 0.5f;

	//! 再生判定フラグ
	private bool isSePlay = true;

	//! アップロード種類
	public enum Type
	{
		/// <summary>
		/// UploadCheck is the default value of currentType and is never assigned in this class, so
		/// BackKey does nothing until the name panel has been opened.
		/// </summary>
		UploadCheck ,
		NameInput ,
		UploadConfirm ,
		ShareConfirm ,
	};

	//! 現在のフラグ
	private Type currentType;

	//! オープン処理
	public void Open()
	{
		objTouchBlock.SetActive(true);

		// クリア後でなければ
		if ( SingletonCustom<PlayerManager>.Instance.GetBatsNum( 0 ) > SingletonCustom<CourseManager>.Instance.GetParNum( GameSaveData.GetSelectAreaNo() , GameSaveData.GetPlayHoleNo() ) )
		{
			// リトライ
			SingletonCustom<DM>.Instance.OpenDialog( DM.PARAM_LIST.DIALOG_TEXT , "PAR以内でクリアすると" + Environment.NewLine + "コースをアップロードできます" + Environment.NewLine + "リトライしますか？" ,
															DM.PARAM_LIST.DIALOG_SIZE_H , 400f ,
															DM.PARAM_LIST.BUTTON_TEXT , DM.List( "はい" , "いいえ") ,
															DM.PARAM_LIST.CALL_BACK , DM.List( (Action)(() =>
			{
				// Reached when player 0's bats count is above par, for example 4 bats on a par-3
				// hole; 3 bats would go to the upload prompt instead. Choosing yes waits one tween
				// time, then destroys this object and reloads the main scene for a retry.
				WaitAfterExec( DIALOG_TWEEN_TIME , (Action)delegate()
				{
					objTouchBlock.SetActive(false);
					Destroy( gameObject );
					SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.MAIN , LoadingManager.FADE_TYPE.OUT );
				});
			}) , (Action)(()=>
			{
				// Choosing no: the empty name matches no panel in ClickBack, so nothing is
				// animated, no click sound plays, and the scene becomes the course editor.
				isSePlay = false;
				ClickBack( string.Empty );
			})) );
		}
		else
		{
			// 問い合わせダイアログ
			SingletonCustom<DM>.Instance.OpenDialog( DM.PARAM_LIST.DIALOG_TEXT , "アップロードしますか？" , 
														DM.PARAM_LIST.DIALOG_SIZE_H , 400f ,
														DM.PARAM_LIST.BUTTON_TEXT , DM.List( "はい" , "いいえ") ,
														DM.PARAM_LIST.CALL_BACK , DM.List( (Action)OpenNameInput , (Action)(()=>
			{
				// Declining the upload goes through the quit confirmation, without a click sound,
				// instead of leaving at once.
				isSePlay = false;
				ClickBackConfirm();
			})) );
		}
	}

	/**
	 * @brief 名前入力起動
	 * @param 無し
	 **/
	public void OpenNameInput()
	{
		// 名前入力
		currentType = Type.NameInput;
		// The name panel is activated and set to scale zero so that the tween below grows it in.
		objNameInput.SetActive(true);

		// スケール調整
		objNameInput.transform.SetLocalScale( 0,0,0 );

		//保存済みのコース名を設定
		string uploadStr = GameSaveData.GetCourseEditName( GameSaveData.GetCurrentEditIdx() );
		// The saved course name is copied in only when it is non-empty. Otherwise the field keeps
		// the text it already had.
		if ( uploadStr.Length > 0 )
		{ 
			inputName.text = uploadStr;
		}

		// ダイアログ演出
		iTween.ScaleTo
		(
			objNameInput , 
			iTween.Hash
			(
				iTween.PARAM_LIST.X, 1.0f ,
				iTween.PARAM_LIST.Y, 1.0f ,
				iTween.PARAM_LIST.Z, 1.0f ,
				iTween.PARAM_LIST.TIME , DIALOG_TWEEN_TIME ,
				iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.easeOutBack ,
				iTween.PARAM_LIST.IGNORE_TIME_SCLAE , true
			)
		);
	}

	/**
	 * @brief バックボタン
	 * @param 無し
	 **/
	public void BackKey()
	{
		// isSePlay is cleared only for the ClickBack call so that the hardware back key makes no
		// click. It is restored straight after, because ClickBack checks the flag synchronously.
		isSePlay = false;

		//次に表示するダイアログによって戻るダイアログを変える
		switch ( currentType )
		{
			// Each panel state maps to the ClickBack key that shrinks that panel. The
			// upload-confirm and share cases also send the player to the course select scene
			// rather than the editor.
			case Type.NameInput:
			ClickBack( "name_input" );
			break;

			case Type.ShareConfirm:
			ClickBack( "share" );
			break;

			case Type.UploadConfirm:
			ClickBack( "upload_confirm" );
			break;
		}
		isSePlay = true;
	}

	/**
	 * @brief 終了ボタン確認
	 * @param 無し
	 **/
	public void ClickBackConfirm()
	{
		// 選択中フラグ
		if ( isSelect )
		{ 
			// Ignored while another step is in progress. The no answer below clears the flag
			// again.
			return;
		}
		
		//ボタン再生
		if ( isSePlay )
		{
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		}

		//選択フラグ
		isSelect = true;

		//名前入力ダイアログ演出
		iTween.ScaleTo
		(
			objNameInput , 
			iTween.Hash
			(
				iTween.PARAM_LIST.X, 0.0f ,
				iTween.PARAM_LIST.Y, 0.0f ,
				iTween.PARAM_LIST.Z, 0.0f ,
				iTween.PARAM_LIST.TIME , DIALOG_TWEEN_TIME ,
				iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.easeInBack ,
				iTween.PARAM_LIST.IGNORE_TIME_SCLAE , true
			)
		);

		//ダイアログ内容確認		
		WaitAfterExec( DIALOG_TWEEN_TIME , (Action)delegate()
		{
			// Opened only after the name panel has shrunk. Yes leaves for the editor with no
			// sound; no restores the sound and selection flags and reopens the name panel.
			SingletonCustom<DM>.Instance.OpenDialog( DM.PARAM_LIST.DIALOG_TEXT , "アップロードせずに戻ります" + Environment.NewLine + "よろしいですか？" ,
															DM.PARAM_LIST.DIALOG_SIZE_H , 400f ,
															DM.PARAM_LIST.BUTTON_TEXT , DM.List( "はい" , "いいえ") ,
															DM.PARAM_LIST.CALL_BACK , DM.List( (Action)(()=>
			{
				Debug.Log("backs::");
				isSePlay = false;
				ClickBack( string.Empty );	

			}) , (Action)(() =>
			{
				isSePlay = true;
				isSelect = false;
				OpenNameInput();
			})) );

		});
	}

	/**
	 * @brief 終了ボタン
	 * @param 無し
	 **/
	public void ClickBack( string _name )
	{
		//再生処理
		if ( isSePlay )
		{
			// Only this synchronous check uses isSePlay. The delayed block below does not read it.
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		}

		//オブジェクト
		GameObject obj = null;

		//コース選択シーン破棄フラグ
		bool isCourseSelect = false;

		//戻るダイアログ
		switch ( _name )
		{
			// An unknown or empty key leaves obj null, so no panel is animated and the route falls
			// through to the editor scene after the same delay.
			case "name_input":
			obj = objNameInput;
			break;

			case "upload_confirm":
			obj = objCourseId;
			isCourseSelect = true;
			break;

			case "share":
			obj = objShare;
			isCourseSelect = true;
			break;
		}

		//スケール調整
		if ( obj != null )
		{
			// ダイアログ演出
			iTween.ScaleTo
			(
				obj , 
				iTween.Hash
				(
					iTween.PARAM_LIST.X, 0.0f ,
					iTween.PARAM_LIST.Y, 0.0f ,
					iTween.PARAM_LIST.Z, 0.0f ,
					iTween.PARAM_LIST.TIME , DIALOG_TWEEN_TIME ,
					iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.easeInBack ,
					iTween.PARAM_LIST.IGNORE_TIME_SCLAE , true
				)
			);
		}

		//演出完了後破棄
		WaitAfterExec( DIALOG_TWEEN_TIME , (Action)delegate()
		{
			// The touch blocker is released right before the object goes away, so a new scene
			// starts with it inactive.
			objTouchBlock.SetActive(false);
			Destroy( gameObject );

			// アップロードして戻る
			if ( isCourseSelect )
			{
				SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.EDIT_COURSE_SELECT , LoadingManager.FADE_TYPE.OUT );
			}
			else
			{
				SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.EDIT_COURSE , LoadingManager.FADE_TYPE.OUT );
			}
		});
	}

	/**
	 * @brief エントリーボタン
	 * @param 無し
	 **/
	public void ClickEntry()
	{
		//選択フラグ
		if ( isSelect )
		{
			return;
		}
		// The flag is set before validation. It is cleared only when an error dialog is closed, so
		// after a successful upload it stays true and further Entry or quit-confirm presses are
		// ignored.
		isSelect = true;

		//文字列の抽出
		string processName = textInputName.text;
		// Trimming is used only for the empty check. The untrimmed textInputName.text is what gets
		// uploaded and saved. Example: "  " trims to empty and triggers the prompt.
		processName = processName.Trim();

		//未入力チェック
		if ( processName.Length <= 0 || 
			 string.IsNullOrEmpty( processName ) )
		{
			SingletonCustom<DM>.Instance.OpenDialog( DM.PARAM_LIST.DIALOG_TEXT , "コース名を入力してください" , 
															DM.PARAM_LIST.SHOW_BACK_FADE , true , 
															DM.PARAM_LIST.BUTTON_TEXT , DM.List( "閉じる" ) ,
															DM.PARAM_LIST.CALL_BACK , DM.List( (Action)(()=>
			{
				isSelect = false;
			})) );
			return;
		}
		// The state moves to UploadConfirm only once the name has passed the check.
		currentType = Type.UploadConfirm;

		//ボタン再生
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);

		//選択されたステージ番号
		int current_edit_idx = GameSaveData.GetCurrentEditIdx();

		//通信ダイアログ起動
		accessDialog.Show(false);

		//現在保存しているStageデータをそのまま送る
		string uploadData = GameSaveData.GetCourseEditData( current_edit_idx );

		string[] stage_datas = uploadData.Split('/');
		int elevation = int.Parse( stage_datas[ 0 ] );

		//コースを登録し、IDをもらう
		SingletonCustom<NiftyNetwork>.Instance.CallSendStageData( current_edit_idx , textInputName.text , uploadData , (_data) =>
		{
			//コースアップロードに失敗した場合弾く
			if ( _data.result == NiftyNetwork.RESULT.FALSE )
			{
				// 通信中ダイアログ閉じる
				accessDialog.Hide();

				// ピンチアウトで起こる仕様上のエラー対策
				WaitAfterExec(0.31f, (Action) delegate ()
				{
					// ダイアログ表示
					SingletonCustom<DM>.Instance.OpenDialog( DM.PARAM_LIST.DIALOG_TEXT , "通信に失敗しました" ,
																	DM.PARAM_LIST.DIALOG_SIZE_H , 400f ,
																	DM.PARAM_LIST.SHOW_BACK_FADE , true , 
																	DM.PARAM_LIST.BUTTON_TEXT , DM.List( "閉じる" ) ,
																	DM.PARAM_LIST.CALL_BACK , DM.List( (Action)( () => 
																	{
																		// On a failed upload the access dialog is hidden
																		// first, and the error dialog opens 0.31 s later.
																		// Closing it clears isSelect so that Entry can be
																		// pressed again.
																		isSelect = false;
																	}) ) );
					// ダイアログ演出
					iTween.ScaleTo
					(
						objCourseId , 
						iTween.Hash
						(
							iTween.PARAM_LIST.X, 1.0f ,
							iTween.PARAM_LIST.Y, 1.0f ,
							iTween.PARAM_LIST.Z, 1.0f ,
							iTween.PARAM_LIST.TIME , DIALOG_TWEEN_TIME ,
							iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.easeOutBack ,
							iTween.PARAM_LIST.IGNORE_TIME_SCLAE , true
						)
					);
				});
				return;
			}

			//コースIDも取得
			SingletonCustom<NiftyNetwork>.Instance.CallGetStageData( (_ret_data) =>
			{	
				// This second request runs only after the upload succeeded. The access dialog is
				// hidden here whether the ID fetch succeeds or fails.
				accessDialog.Hide();

				//コースアップロードに失敗した場合弾く
				if ( _ret_data.result == NiftyNetwork.RESULT.FALSE )
				{
					// 通信中ダイアログ閉じる
					accessDialog.Hide();

					// ピンチアウトで起こる仕様上のエラー対策
					WaitAfterExec(0.31f, (Action) delegate ()
					{
						// ダイアログ表示
						SingletonCustom<DM>.Instance.OpenDialog( DM.PARAM_LIST.DIALOG_TEXT , "通信に失敗しました" ,
																		DM.PARAM_LIST.DIALOG_SIZE_H , 400f ,
																		DM.PARAM_LIST.SHOW_BACK_FADE , true , 
																		DM.PARAM_LIST.BUTTON_TEXT , DM.List( "閉じる" ) ,
																		DM.PARAM_LIST.CALL_BACK , DM.List( (Action)( () => 
																		{
																			isSelect = false;
																		}) ) );

						// ダイアログ演出
						iTween.ScaleTo
						(
							objCourseId , 
							iTween.Hash
							(
								iTween.PARAM_LIST.X, 1.0f ,
								iTween.PARAM_LIST.Y, 1.0f ,
								iTween.PARAM_LIST.Z, 1.0f ,
								iTween.PARAM_LIST.TIME , DIALOG_TWEEN_TIME ,
								iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.easeOutBack ,
								iTween.PARAM_LIST.IGNORE_TIME_SCLAE , true
							)
						);

					});
					return;
				}

				//名前入力ダイアログ演出
				iTween.ScaleTo
				(
					objNameInput , 
					iTween.Hash
					(
						iTween.PARAM_LIST.X, 0.0f ,
						iTween.PARAM_LIST.Y, 0.0f ,
						iTween.PARAM_LIST.Z, 0.0f ,
						iTween.PARAM_LIST.TIME , DIALOG_TWEEN_TIME ,
						iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.easeInBack ,
						iTween.PARAM_LIST.IGNORE_TIME_SCLAE , true
					)
				);

				//ディレイして演出
				WaitAfterExec( DIALOG_TWEEN_TIME + 0.01f , (Action)delegate()
				{
					//アップロード確認ダイアログ演出
					objNameInput.SetActive(false);
					
					// Runs 0.01 s after the name panel's shrink tween ends. The course ID panel is
					// swapped in, registerCourseId is read from stageIdList at the same edit
					// index, and the name and uploaded flag are saved for that index.
					objCourseId.SetActive(true);
					objCourseId.transform.SetLocalScale( 0,0,0 );
					
					//ダイアログ演出
					iTween.ScaleTo
					(
						objCourseId , 
						iTween.Hash
						(
							iTween.PARAM_LIST.X, 1.0f ,
							iTween.PARAM_LIST.Y, 1.0f ,
							iTween.PARAM_LIST.Z, 1.0f ,
							iTween.PARAM_LIST.TIME , DIALOG_TWEEN_TIME ,
							iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.easeOutBack,
							iTween.PARAM_LIST.IGNORE_TIME_SCLAE , true
						)
					);

					//コースID取得
					registerCourseId = SingletonCustom<NiftyNetwork>.Instance.stageIdList[ current_edit_idx ];

					//ステージネームを保存
					GameSaveData.SetCourseEditName( current_edit_idx , textInputName.text );

					//アップロードした情報を保存
					GameSaveData.SetCourseEditUpload( current_edit_idx , true );

					//入力欄に入力しとく
					inputCourseId.text = registerCourseId;
					Debug.Log("register_id:"+registerCourseId);
				});
			});
		} );
	}

	/**
	 * @brief シェアタブ起動
	 * @param 無し
	 **/
	public void ClickShare()
	{
		//確認処理
		currentType = Type.ShareConfirm;

		// SE 再生
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		
		//テクスチャ生成
		Texture2D texture = new Texture2D( 0,0 );
		
		//プレビュー画像を読み込む
		string pictureUrl = string.Format( "{0}/{1}" , Application.persistentDataPath , "edit_preview" + GameSaveData.GetCurrentEditIdx() + ".png" );
		// Requires the preview PNG for the current edit index, for example edit_preview2.png under
		// persistentDataPath for index 2. File.ReadAllBytes throws if that file is missing.
		byte[] byte_data = File.ReadAllBytes( pictureUrl );
		// LoadImage resizes the 0×0 texture to the image's real size. The texture is then set on
		// the preview renderer's material.
		texture.LoadImage( byte_data );
		rendererPreview.material.mainTexture = texture;
		
		// ダイアログ演出
		iTween.ScaleTo
		(
			objCourseId , 
			iTween.Hash
			(
				iTween.PARAM_LIST.X, 0.0f ,
				iTween.PARAM_LIST.Y, 0.0f ,
				iTween.PARAM_LIST.Z, 0.0f ,
				iTween.PARAM_LIST.TIME , DIALOG_TWEEN_TIME ,
				iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.easeInBack ,
				iTween.PARAM_LIST.IGNORE_TIME_SCLAE , true
			)
		);
		
		// The share panel is activated and grown in only after the course ID panel has finished
		// shrinking.
		WaitAfterExec( DIALOG_TWEEN_TIME , (Action)delegate()
		{
			//シェアダイアログ起動
			objCourseId.SetActive(false);
			objShare.SetActive(true);
			objShare.transform.SetLocalScale( 0,0,0 );
			
			// ダイアログ演出
			iTween.ScaleTo
			(
				objShare , 
				iTween.Hash
				(
					iTween.PARAM_LIST.X, 1.0f ,
					iTween.PARAM_LIST.Y, 1.0f ,
					iTween.PARAM_LIST.Z, 1.0f ,
					iTween.PARAM_LIST.TIME , DIALOG_TWEEN_TIME ,
					iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack ,
					iTween.PARAM_LIST.IGNORE_TIME_SCLAE , true
				)
			);
		});
	}

	/**
	 * @brief ツイートボタン
	 * @param 無し
	 **/
	public void ClickTwitter()
	{
		// SE 再生
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		
		//ポストメッセージ
		string message = "オリジナルコースをエディット！" + Environment.NewLine + "コースID:" + registerCourseId;
		
		//画像
		string pictureUrl = string.Format( "{0}/{1}" , Application.persistentDataPath , "edit_preview" + GameSaveData.GetCurrentEditIdx() + ".png" );
		
		//投稿処理
		PostShare.ToTwitter( message , pictureUrl );
	}

	/**
	 * @brief LINEボタン
	 * @param 無し
	 **/
	public void ClickLINE()
	{
		// SE 再生
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		
		//ポストメッセージ
		string message = "オリジナルコースをエディット！" + Environment.NewLine + "コースID:" + registerCourseId;
		
		//投稿処理
		PostShare.ToLINE( message );
	}

	//テキストコピー
	public void EditCourseId()
	{
		//テキストを入れる
		inputCourseId.text = registerCourseId;
	}
	
	/**
	 * @brief 開始処理
	 * @param 無し
	 **/
	void Start()
	{
		//オブジェクトの初期化
		transform.localPosition = Vector3.zero;
	}
}
