using UnityEngine;
using System.Collections;

//**---------------------------------------------
//** Scene_Online.cs
//** オンライン対戦シーンクラス
//** サーバー確認の後、メイン・ランキング・プロフィール・ペン選択の画面を切り替える
//**---------------------------------------------

public class Scene_Online : MonoBehaviour
{
	//** 列挙型の宣言
	//***********************************************
	public enum STATE_TYPE {
		MAIN,				//メイン画面
		RANKING,			//ランキング画面
		SELECT,				//ペン選択画面
	}

	//** public変数宣言
	//***********************************************
	public STATE_TYPE StateType;						//今の画面
	public STATE_TYPE StateTypeBefore;					//前の画面

	public OnlineUserData myData;						//自分のデータ
	public OnlineUserData rivalData;					//対戦相手のデータ

	public OnlineAccessDialog accessDialog;				//通信中ダイアログ
	public OnlineAccessFailedDialog accessFailedDialog;	//通信失敗ダイアログ
	public OnlineBattleDialog battleDialog;				//対戦結果ダイアログ
	public OnlineHelpDialog helpDialog;					//ヘルプダイアログ
	public OnlineEditableDialog editableDialog;			//プロフィール編集の確認ダイアログ
	public OnlinePointDialog pointDialog;				//ポイントを使って対戦するダイアログ

	[SerializeField]
	OnlineServerDialog serverDialog;					//サーバーのお知らせダイアログ

	[SerializeField]
	OnlineMain onlineMain;								//メイン画面

	[SerializeField]
	OnlineRanking onlineRanking;						//ランキング画面

	[SerializeField]
	OnlineProfile onlineProfile;						//プロフィール画面

	[SerializeField]
	OnlineSelect onlineSelect;							//ペン選択画面

	bool mBattleStartFlg;								//対戦演出を始めたか

	/// <summary>
	/// Only missing records are added. Inspector references are kept.
	/// </summary>
	void Awake ()
	{
		// Without inspector data the two user records live on this object.
		if( myData == null ){
			myData = gameObject.AddComponent<OnlineUserData>();
		}
		if( rivalData == null ){
			rivalData = gameObject.AddComponent<OnlineUserData>();
		}
	}

	void Start ()
	{
		StateType = STATE_TYPE.MAIN;
		StateTypeBefore = STATE_TYPE.MAIN;
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack( LayerEnd );

		//最初から選択可の称号を開く
		OnlineUserData.DefaultOpenAchieve();

		//サーバーの状態を確認
		accessDialog.Show( false );
		// The screens open only on SUCCESS (through ToStart). Every other result leaves a dialog
		// up.
		SingletonCustom<NiftyNetwork>.Instance.CallTime( CallbackTime );
	}

	void Update ()
	{
		// The versus production starts once the rival has been found and the map has moved to
		// the rival's address (0.3 s wait plus the 1 s move in OnlineJapan.SetAddress).
		if( !mBattleStartFlg && onlineMain.IsEndFindRival() ){
			mBattleStartFlg = true;
			Invoke( "PlayFase1", 1.5f );
		}
	}

	void PlayFase1()
	{
		onlineMain.PlayFase1();
	}

	//サーバー時刻とステータスの取得結果
	void CallbackTime( NiftyNetwork.ReturnData _data )
	{
		accessDialog.Hide();
		switch( _data.result ){
		case NiftyNetwork.RESULT.SUCCESS:
			ToStart();
			break;
		case NiftyNetwork.RESULT.OLD_VERSION:
			serverDialog.Show( OnlineServerDialog.DIALOG_TYPE.SERVER_VERSION );
			break;
		case NiftyNetwork.RESULT.SERVER_INFO:
			serverDialog.Show( OnlineServerDialog.DIALOG_TYPE.SERVER_MESSAGE, _data.serverData.message );
			break;
		case NiftyNetwork.RESULT.SERVER_STOP:
			serverDialog.Show( OnlineServerDialog.DIALOG_TYPE.SERVER_ERROR, _data.serverData.message );
			break;
		default:
			// Any other result, including a failed call, shows the failure dialog.
			accessFailedDialog.Show( OnlineAccessFailedDialog.FAILED_TYPE.TITLE );
			break;
		}
	}

	//戻るキー
	void LayerEnd( SceneManager.LayerCloseType _closeType )
	{
		// Back is ignored while a request is running or once the versus production has started, so
		// the scene is not left partway through.
		if( SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg() || mBattleStartFlg ){
			return;
		}
		ToTitle();
	}

	//オンライン開始（未登録ならプロフィール登録から）
	public void ToStart()
	{
		// A sign-up flag of 0, or no flag at all, sends the player to profile registration first.
		if( PlayerPrefs.GetInt( NiftyNetwork.DEFINE_SIGN_UP, 0 ) == 0 ){
			onlineProfile.Show();
		}
		else{
			onlineMain.Show();
		}
	}

	//対戦へ
	public void ToBattle()
	{
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.MAIN, LoadingManager.FADE_TYPE.OUT );
	}

	//タイトルへ
	public void ToTitle()
	{
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT );
	}

	//メイン画面へ
	public void ToMain( float _delay )
	{
		// The current screen hides over _delay and the next one shows after the same delay, so the
		// two do not overlap.
		HideNow( _delay );
		Invoke( "ShowMain", _delay );
	}

	//プロフィール画面へ
	public void ToProfile( float _delay )
	{
		HideNow( _delay );
		Invoke( "ShowProfile", _delay );
	}

	//ランキング画面へ
	public void ToRanking( float _delay )
	{
		HideNow( _delay );
		Invoke( "ShowRanking", _delay );
	}

	//ペン選択画面へ
	public void ToSelect( float _delay )
	{
		// Only the profile screen is hidden, so this expects to be called from the profile screen.
		onlineProfile.Hide( _delay );
		Invoke( "ShowSelect", _delay );
	}

	// Hides whichever screen is up: the profile (shown over any state) or the current state's.
	void HideNow( float _delay )
	{
		// HideNow does not change StateType. Callers that switch state set it themselves.
		if( onlineProfile.IsActive() ){
			onlineProfile.Hide( _delay );
			return;
		}
		switch( StateType ){
		case STATE_TYPE.MAIN:
			onlineMain.Hide( _delay );
			break;
		case STATE_TYPE.RANKING:
			onlineRanking.Hide( _delay );
			break;
		case STATE_TYPE.SELECT:
			onlineSelect.Hide( _delay );
			break;
		}
	}

	void ShowMain()
	{
		onlineMain.Show();
	}

	void ShowProfile()
	{
		onlineProfile.Show();
	}

	void ShowRanking()
	{
		onlineRanking.Show();
	}

	void ShowSelect()
	{
		onlineSelect.Show();
	}
}
