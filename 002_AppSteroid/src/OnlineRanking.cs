/*
 * Drives the ranking screen. Show places the panels off-screen, clears the three pie charts and,
 * 0.5 seconds later, slides the panels in and calls GetRanking, which fetches profile rankings
 * from NiftyNetwork and hands the same result to the address, club and subject charts.
 * GetDairyRanking fetches the daily ranking and creates an OnlineDailyRanking panel under
 * dailyParent. Requests are skipped while NiftyNetwork reports a pending access, and the button
 * and daily requests also while updateInterval is above zero; a successful profile fetch sets that
 * interval to 1.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineRanking : MonoBehaviour {

	public Color[] RankingColor;

	[SerializeField]
	private Scene_Online	sceneOnline;
	[SerializeField]
	private GameObject		Frame;

	[SerializeField]
	private OnlineChart		addressChart;
	[SerializeField]
	private OnlineChart		clubChart;
	[SerializeField]
	private OnlineChart		subjectChart;

	[SerializeField]
	private GameObject		textFrame;
	[SerializeField]
	private GameObject		addressFrame;
	[SerializeField]
	private GameObject		clubFrame;
	[SerializeField]
	private GameObject		subjectFrame;
	[SerializeField]
	private GameObject		buttonFrame;

	[SerializeField]
	private OnlineDailyRanking	DailyRanking;
	private OnlineDailyRanking	onlineDailyRanking;
	private bool			dailyAccess					= false;

	[SerializeField]
	private GameObject		dailyParent;

	/// <summary>
	/// Starts at 1, so requests that check it are blocked for the first second; Update counts it
	/// down and then holds it at 0.
	/// </summary>
	private float				updateInterval		= 1f;
	[SerializeField]
	private GameObject			privacyPolicyButton;			//プライバシーボタン

	/// <summary>
	/// Passed to both daily ranking requests and to OnlineDailyRanking.Show; ClickGetDairyRanking
	/// sets it to true before fetching.
	/// </summary>
	public bool				toDayFlg				= true;

	void Update () 
	{
		//サーバーにアクセスして更新するまでのインターバル
		if ( updateInterval > 0f )
		{
			updateInterval		-= Time.deltaTime;
		}
		else
		{
			updateInterval		= 0;
		}
	}
	/// <summary>
	/// ランキング送信のクリック
	/// </summary>
	private void ClickSetRanking()
	{
	}
	/// <summary>
	/// ランキング取得のクリック
	/// </summary>
	private void ClickGetRanking()
	{
		SingletonCustom<AudioManager>.Instance.SePlay ( AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f );
		//ネットワーク通信の結果が返ってきていない場合は処理を通さない
		if ( SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg() )
		{
			return;
		}
		//ランキング更新のインターバルが残っている場合は処理を通さない
		if ( updateInterval > 0 )
		{
			return;
		}
		GetRanking();
	}
	/// <summary>
	/// 日替わりランキング取得のクリック
	/// </summary>
	public void ClickGetDairyRanking()
	{
		SingletonCustom<AudioManager>.Instance.SePlay ( AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f );
		toDayFlg							= true;
		GetDairyRanking ();
	}
	/// <summary>
	/// 日替わりランキング取得
	/// </summary>
	public void GetDairyRanking()
	{
		//ネットワーク通信の結果が返ってきていない場合は処理を通さない
		if ( SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg() )
		{
			return;
		}
		//ランキング更新のインターバルが残っている場合は処理を通さない
		if ( updateInterval > 0 )
		{
			return;
		}
		// An open daily panel is hidden before a new one is requested, since this field only keeps
		// the latest panel.
		if ( onlineDailyRanking != null )
		{
			onlineDailyRanking.Hide ();
		}
		
		//日替わりランキング取得
		SingletonCustom<NiftyNetwork>.Instance.CallGetDailyRanking ( toDayFlg, ( NiftyNetwork.ReturnData _data ) => {
			//ネットワーク通信に失敗していれば次に進まない
			if ( _data.result == NiftyNetwork.RESULT.FALSE )
			{
				sceneOnline.accessDialog.Hide ();
				sceneOnline.accessFailedDialog.Show ( OnlineAccessFailedDialog.FAILED_TYPE.NONE );
				return;
			}
			SingletonCustom<NiftyNetwork>.Instance.CallGetDailyRanking ( toDayFlg, ( NiftyNetwork.ReturnData _dailyRankData ) => {
				sceneOnline.accessDialog.Hide ();
				//ネットワーク通信に失敗していれば次に進まない
				if ( _dailyRankData.result == NiftyNetwork.RESULT.FALSE )
				{
					sceneOnline.accessDialog.Hide ();
					sceneOnline.accessFailedDialog.Show ( OnlineAccessFailedDialog.FAILED_TYPE.NONE );
					return;
				}

				dailyAccess						= true;

				// A fresh panel is instantiated for each successful fetch and given a reference to
				// this component.
				onlineDailyRanking				= Instantiate ( DailyRanking ) as OnlineDailyRanking;
				onlineDailyRanking.transform.parent						= dailyParent.transform;
				onlineDailyRanking.transform.localPosition				= Vector3.zero;
				onlineDailyRanking.onlineRanking	= GetComponent<OnlineRanking> ();
				onlineDailyRanking.Show ( toDayFlg, _dailyRankData.dailyRanking.rankArray );

			});
 		});
		// The waiting dialog opens right after the request is issued; each callback path hides it
		// again.
		sceneOnline.accessDialog.Show ( false );
	}
	/// <summary>
	/// ランキング取得
	/// </summary>
	private void GetRanking()
	{
		//ネットワーク通信の結果が返ってきていない場合は処理を通さない
		if ( SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg() )
		{
			return;
		}
		
		SingletonCustom<NiftyNetwork>.Instance.CallGetProfileRanking ( ( NiftyNetwork.ReturnData _data ) => {
			sceneOnline.accessDialog.Hide ();
			//ネットワーク通信に失敗していれば次に進まない
			if ( _data.result == NiftyNetwork.RESULT.FALSE )
			{
				sceneOnline.accessDialog.Hide ();
				sceneOnline.accessFailedDialog.Show ( OnlineAccessFailedDialog.FAILED_TYPE.NONE );
				// A failed profile fetch also leaves the ranking screen after 0.5 seconds, unlike
				// a failed daily fetch.
				sceneOnline.ToMain ( 0.5f );
				return;
			}

			addressChart.Show ( NiftyNetwork.RANKING_KIND.ADDRESS, _data.profileRanking );
			clubChart.Show ( NiftyNetwork.RANKING_KIND.CLUB, _data.profileRanking );
			subjectChart.Show ( NiftyNetwork.RANKING_KIND.SUBJECT, _data.profileRanking );

			// Blocks ClickGetRanking and GetDairyRanking for 1.5 seconds after each successful
			// fetch.
			updateInterval		= 1.5f;

			//ランキングの初回ヘルプフラグが0ならヘルプを表示し、フラグを1にする
			//初回のみ表示する
			if ( PlayerPrefs.GetInt ( "DEFINE_FIRST_HELP_RANKING" ,0 ) == 0 )
			{
				sceneOnline.helpDialog.Show ( OnlineHelpDialog.DIALOG_TYPE.HELP_RANKING );
				PlayerPrefs.SetInt ( "DEFINE_FIRST_HELP_RANKING", 1 );
			}
 		});
		sceneOnline.accessDialog.Show ( false );
	}
	/// <summary>
	/// ランキング画面を閉じる
	/// </summary>
	private void ClickReturn()
	{
		SingletonCustom<AudioManager>.Instance.SePlay ( AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f );
		//ネットワーク通信の結果が返ってきていない場合は処理を通さない
		if ( SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg() )
		{
			return;
		}
		sceneOnline.ToMain ( 0.5f );
	}
	/// <summary>
	/// 表示
	/// </summary>
	public void Show()
	{
		Frame.SetActive ( true );
		ShowInit ();
		DeletePieChart ();
		// The panels slide in and the profile ranking is fetched 0.5 seconds later, from
		// ShowInvoke.
		Invoke ( "ShowInvoke", 0.5f );
		// The previous state is saved before switching to RANKING.
		sceneOnline.StateTypeBefore			= sceneOnline.StateType;
		sceneOnline.StateType				= Scene_Online.STATE_TYPE.RANKING;
	}
	private void ShowInit()
	{
		// Off-screen start positions; Hide tweens every panel back to these same values.
		textFrame.transform.localPosition		= new Vector3 ( 0, 600, textFrame.transform.localPosition.z );
		addressFrame.transform.localPosition	= new Vector3 ( 0, 600, addressFrame.transform.localPosition.z );
		clubFrame.transform.localPosition		= new Vector3 ( 0, -1000, clubFrame.transform.localPosition.z );
		subjectFrame.transform.localPosition	= new Vector3 ( 0, -1000, subjectFrame.transform.localPosition.z );
		buttonFrame.transform.localPosition		= new Vector3 ( 0, -300, buttonFrame.transform.localPosition.z );
		privacyPolicyButton.transform.localPosition		= new Vector3 ( 258.8f, +1108.9f, textFrame.transform.localPosition.z );

	}
	private void ShowInvoke()
	{
		iTween.MoveTo ( textFrame, iTween.Hash ( "x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		iTween.MoveTo ( addressFrame, iTween.Hash ( "x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		iTween.MoveTo ( clubFrame, iTween.Hash ( "x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		iTween.MoveTo ( subjectFrame, iTween.Hash ( "x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		iTween.MoveTo ( buttonFrame, iTween.Hash ( "x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		// The privacy button ends 600 units below its start, 1108.9 to 508.9, matching the 600
		// unit drop of the top panels.
		iTween.MoveTo ( privacyPolicyButton, iTween.Hash ( "x", 258.8f, "y", 508.9f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		GetRanking ();
	}
	/// <summary>
	/// 消去
	/// </summary>
	/// <param name="time">Time.</param>
	public void Hide( float time )
	{
		iTween.MoveTo ( textFrame, iTween.Hash ( "x", 0, "y", 600f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		iTween.MoveTo ( addressFrame, iTween.Hash ( "x", 0, "y", 600f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		iTween.MoveTo ( clubFrame, iTween.Hash ( "x", 0, "y", -1000f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		iTween.MoveTo ( subjectFrame, iTween.Hash ( "x", 0, "y", -1000f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		iTween.MoveTo ( buttonFrame, iTween.Hash ( "x", 0, "y", -300f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		iTween.MoveTo ( privacyPolicyButton, iTween.Hash ( "x", 258.8f, "y", 1108.9f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		// Frame is deactivated after time seconds; with less than the 0.4 second tween the slide
		// is cut short.
		Invoke ( "HideInvoke", time );
	}
	private void HideInvoke()
	{
		Frame.SetActive ( false );
	}
	private void DeletePieChart()
	{
		addressChart.Delete ();
		clubChart.Delete ();
		subjectChart.Delete ();
	}
	public void ClickPrivacyPolicy()
	{
		SingletonCustom<AudioManager>.Instance.SePlay ( AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f );
		//ネットワーク通信の結果が返ってきていない場合は処理を通さない
		if ( SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg() )
		{
			return;
		}
		Application.OpenURL ( "https://mb.api.cloud.nifty.com/2013-09-01/applications/YOUR_APPLICATION_ID/publicFiles/agreement_all.html" );
	}
	/// <summary>
	/// ランキングが表示されているかどうか
	/// </summary>
	public bool IsActive()
	{
		return Frame.activeSelf;
	}
	/// <summary>
	/// 日替わりランキングが表示されているかどうか
	/// </summary>
	public bool IsActiveDailyRanking()
	{
		// True while dailyParent has any child, as the daily panels are parented there.
		return ( dailyParent.transform.childCount > 0 );
	}
	/// <summary>
	/// 日替わりランキングを非表示
	/// </summary>
	public void CloseDailyRanking()
	{
		if ( onlineDailyRanking != null )
		{
			onlineDailyRanking.Hide ();
		}
	}
}
