/*
 * Drives the online match menu: it shows the player's profile, enforces a daily battle limit
 * stored in PlayerPrefs, looks up a rival through the NiftyNetwork singleton, and plays the versus
 * sequence before handing off to battle. StateType works as a lock: each button handler acts only
 * in NONE and sets a new state before starting work, and the network callbacks put it back to
 * NONE. Show picks one of three paths from a PlayerPrefs flag and the scene's previous state, then
 * Login reloads the player's data, reports a finished battle and refreshes achievements. FindRival
 * fills the rival's data and starts Fase0; PlayFase1, called separately, runs the versus animation
 * and writes the PlayerPrefs keys that Show reads on return.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//**---------------------------------------------
//** OnlineMain.cs
//** オンライン対戦メイン画面クラス
//**---------------------------------------------

public class OnlineMain : MonoBehaviour
{				
	//** 列挙型の宣言
	//***********************************************
	public enum STATE_TYPE {
		/// <summary>
		/// Idle state. ClickReturn, ClickFind, ClickRanking and ClickProfile all return early
		/// unless StateType is NONE, so any other value blocks the menu buttons.
		/// </summary>
		NONE       = 0,
						
		WIN_CHECK  = 1,

		BATTLE_END = 2,
		
		POINT_DIALOG = 3,

		FIND_RIVAL = 4,

		APPEAR_RIVAL = 5,
		
		TITLE      = 6,
		RANKING    = 7,

		PROFILE = 8,
	}
	
	/// <summary>
	/// PlayerPrefs keys. DEFINE_BATTLE is set to 1 in Fase1 and reset to 0 by Show and Login, so a
	/// value of 1 at Show means the player is coming back from a battle. Login reads
	/// DEFINE_BATTLE_RESULT as 0 for a win, 1 for a loss and any other value for a draw.
	/// </summary>
	public const string DEFINE_BATTLE          = "DEFINE_BATTLE";
	public const string DEFINE_BATTLE_RESULT   = "DEFINE_BATTLE_RESULT";
	public const string DEFINE_BATTLE_AI       = "DEFINE_BATTLE_AI";
	public const string DEFINE_BEFORE_WIN       = "DEFINE_BEFORE_WIN";
	public const string DEFINE_BEFORE_LOSE        = "DEFINE_BEFORE_LOSE";
	public const string DEFINE_BEFORE_DRAW        = "DEFINE_BEFORE_DRAW";
	/// <summary>
	/// Names and achievement titles are written as strings in Fase1 just before the battle starts.
	/// </summary>
	public const string PREF_MY_NAME = "PREF_MY_NAME";
	public const string PREF_RIVAL_NAME = "PREF_RIVAL_NAME";

	public const string PREF_MY_ACHIEVE = "PREF_MY_ACHIEVE"; //アチーブメント表示用
	public const string PREF_RIVAL_ACHIEVE = "PREF_RIVAL_ACHIEVE";
	
	
	//** public変数宣言
	//***********************************************
	private int DailyBattleNum = 5;

	/// <summary>
	/// Current step of the menu flow. It is set by the Click handlers, Show, Login and FindRival,
	/// and checked by OnApplicationPause and IsEndFindRival.
	/// </summary>
	public STATE_TYPE StateType;

	[SerializeField]
	Scene_Online sceneOnline;

	[SerializeField]
	GameObject Frame;

	[SerializeField]
	OnlineUser myUser;

	[SerializeField]
	OnlineUser rivalUser;

	[SerializeField]
	GameObject vs;

	[SerializeField]
	OnlineJapan japan;

	[SerializeField]
	GameObject japanFrame;

	[SerializeField]
	GameObject rivalUserFrame;

	[SerializeField]
	GameObject myUserFrame;

	[SerializeField]
	GameObject buttonFrame;

	[SerializeField]
	TextMesh remainingText;

	[SerializeField]
	GameObject profileBt;

	[SerializeField]
	GameObject newAchieveIcon;

	[SerializeField]
	GameObject buttleNum;

	[SerializeField]
	GameObject helpBt;
        
        /// <summary>
        /// Latch for CheckAchieve. Once a call with firstFlg false has run, later calls return at
        /// once until this public field is cleared.
        /// </summary>
        public bool checkAchieveFlg;
	
	/// <summary>
	/// Hides the versus mark until Fase1 shows it. Starts an endless ping-pong scale tween on the
	/// new-achievement icon between its current scale and 1.1 every 0.35 seconds.
	/// </summary>
	void Start ()
	{
		vs.SetActive (false);

		iTween.ScaleTo (newAchieveIcon, iTween.Hash ("x", 1.1f, 
		                                             "y", 1.1f,
		                                             "time", 0.35f, 
		                                             "islocal", true,
		                                             "looptype", iTween.LoopType.pingPong,
		                                             "easetype", iTween.EaseType.linear
		                                             ));
	}
	
	void OnApplicationPause (bool pauseStatus)
	{

		// Acts only on resume. If the app comes back while the rival is shown and the intro may be
		// running, the disconnect dialog is shown.
		if( pauseStatus == true )
		{
			//一時停止処理
		}
		else
		{
			//一時停止から戻ってきた時の処理
			if( StateType == OnlineMain.STATE_TYPE.APPEAR_RIVAL )
			{
				sceneOnline.accessFailedDialog.Show( OnlineAccessFailedDialog.FAILED_TYPE.DISCONNECT );
			}
		}
	}

	/// <summary>
	/// First part of the intro, started by FindRival's success callback. It hides the access
	/// dialog, waits 0.3 seconds, then points the map at the rival's address, which that callback
	/// has already copied into rivalData.
	/// </summary>
	IEnumerator Fase0()
	{
		sceneOnline.accessDialog.Hide(); 	

		yield return new WaitForSeconds (0.3f);

		japan.SetAddress (sceneOnline.rivalData.address);
	}

	/// <summary>
	/// Starts Fase1 by name as a coroutine, so it runs on this MonoBehaviour and stops if the
	/// object is disabled.
	/// </summary>
	public void PlayFase1()
	{
		StartCoroutine ("Fase1");
	}

	/// <summary>
	/// Versus sequence and hand-off to battle. The waits add up to 6.5 seconds before the sound
	/// plays and the users slide in, plus 0.3, 1.5 and 2.5 seconds more, so the battle starts about
	/// 10.8 seconds after the call.
	/// </summary>
	IEnumerator Fase1()
	{
		japan.Zoom ();

		yield return new WaitForSeconds (1.0f);

		japan.StartTargetEffect();

		yield return new WaitForSeconds (2.0f);

		japan.StartFadeEffect ();

		yield return new WaitForSeconds (1.5f);

		// Moves the fade effect under the scene object before the map is deactivated, so the
		// effect stays active after japan.gameObject is switched off.
		japan.fadeEffect.transform.parent = sceneOnline.transform;
		japan.gameObject.SetActive (false);	

		yield return new WaitForSeconds (1.0f);

		// Puts the player's panel at x 800 so it can slide in from the right; the rival panel was
		// placed at x -900 in FindRival.
		myUser.transform.localPosition = new Vector3 (800, myUser.transform.localPosition.y, myUser.transform.localPosition.z);

		yield return new WaitForSeconds (1.0f);

		//演出開始
		japan.fadeEffect.Stop ();	

		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.ONLINE_VS);

		myUser.frame.gameObject.SetActive (true);

		// Both panels overshoot toward each other in 0.3 seconds (player to x 10, rival to x -10).
		// After that, 10-second easeOutQuad tweens slowly push them apart to -20 and 20.
		iTween.MoveTo (myUser.gameObject, iTween.Hash (	"x", 10, 
		                                              	"time", 0.3f, 
		                                              	"islocal", true,
		                                              	"easetype", iTween.EaseType.linear
		                                              	));

		iTween.MoveTo (rivalUser.gameObject, iTween.Hash (	"x", -10, 
		                                              		"time", 0.3f, 
		                                              		"islocal", true,
		                                              		"easetype", iTween.EaseType.linear
		                                              		));

		yield return new WaitForSeconds (0.3f);

		iTween.MoveTo (myUser.gameObject, iTween.Hash (	"x", -20, 
		                                              	"time", 10, 
		                                              	"islocal", true,
		                                              	"easetype", iTween.EaseType.easeOutQuad
		                                              	));

		iTween.MoveTo (rivalUser.gameObject, iTween.Hash (	"x", 20, 
		                                             		"time", 10, 
		                                             		"islocal", true,
		                                             		"easetype", iTween.EaseType.easeOutQuad
		                                             		));

		yield return new WaitForSeconds (1.5f);

		vs.SetActive (true);
		// Starts the versus mark at five times its size; the tweens below shrink it to 1 while
		// adding two full turns (720 degrees) in 0.35 seconds.
		vs.transform.localScale = new Vector3 (5.0f, 5.0f, vs.transform.localPosition.z);

		iTween.ScaleTo (vs, iTween.Hash ("x", 1, 
		                                             "y", 1,
		                                             "time", 0.35f, 
		                                             "islocal", true,
		                                             "easetype", iTween.EaseType.linear
		                                             ));

		iTween.RotateAdd (vs, iTween.Hash ("z", 720, 
		                                       "time", 0.35f, 
		                                       "islocal", true,
		                                       "easetype", iTween.EaseType.linear
		                                       ));

		yield return new WaitForSeconds (2.5f);

		// Marks a battle in progress so Show takes the BATTLE_END path on return. The result is
		// preset to 0, which Login reads as a win unless something overwrites it. The AI value is
		// the rival's tactics.
		PlayerPrefs.SetInt (DEFINE_BATTLE, 1);
		PlayerPrefs.SetInt (DEFINE_BATTLE_RESULT, 0);
		PlayerPrefs.SetInt (DEFINE_BATTLE_AI, sceneOnline.rivalData.tactics);

		//１日分を加算
		PlusDayBattleNum ();

		// The name and achievement strings below are written after ToBattle is called, in the same
		// step, and PlayerPrefs.Save then flushes them together with the ints above.
		sceneOnline.ToBattle ();

		PlayerPrefs.SetString (PREF_MY_NAME, sceneOnline.myData.name);
		PlayerPrefs.SetString (PREF_RIVAL_NAME, sceneOnline.rivalData.name);

		// Builds a title as column 0 of the first achievement, then the link text, then column 0
		// of the second achievement. A bad index in any of the three lookups throws.
		string myAchieve = OnlineUserData.AchiveList [sceneOnline.myData.achieve1, 0] +
				OnlineUserData.AchiveLinkList [sceneOnline.myData.achieveLink] +
				OnlineUserData.AchiveList [sceneOnline.myData.achieve2, 0];
		


		PlayerPrefs.SetString (PREF_MY_ACHIEVE, myAchieve);

		string rivalAchieve = OnlineUserData.AchiveList [sceneOnline.rivalData.achieve1, 0] +
				OnlineUserData.AchiveLinkList [sceneOnline.rivalData.achieveLink] +
				OnlineUserData.AchiveList [sceneOnline.rivalData.achieve2, 0];

		PlayerPrefs.SetString (PREF_RIVAL_ACHIEVE, rivalAchieve);
		PlayerPrefs.Save ();

		AdManager.Instance.ShowBanner (AdManager.BANNER_POS.BOTTOM, false);
	}
	
	/// <summary>
	/// Back button. The click sound plays first, but navigation is skipped while a request is
	/// running or the menu is busy.
	/// </summary>
	void ClickReturn()
	{
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_COMMON);

		if( SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg() )
		{
			return;
		}
		
		if( StateType != STATE_TYPE.NONE )
		{
			return;
		}

		StateType = OnlineMain.STATE_TYPE.TITLE;
		sceneOnline.ToTitle();
	}

	/// <summary>
	/// Battle button. When today's limit is reached it opens the points dialog instead of
	/// searching; otherwise FIND_RIVAL is set before FindRival runs.
	/// </summary>
	public void ClickFind ()
	{
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_COMMON);

		if (SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg ()) {
			return;
		}
		
		if (StateType != STATE_TYPE.NONE) {
			return;
		}

		if( CheckDayBattle() )
		{
			StateType = OnlineMain.STATE_TYPE.FIND_RIVAL;
			FindRival ();
		}
		else
		{
			StateType = OnlineMain.STATE_TYPE.POINT_DIALOG;
			sceneOnline.pointDialog.Show();
		}
	}

	/// <summary>
	/// Unlike ClickReturn and ClickFind, this checks the state before playing the click sound, so a
	/// busy menu gives no sound.
	/// </summary>
	void ClickRanking ()
	{
		if (StateType != STATE_TYPE.NONE) {
			return;
		}

		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_COMMON);

		if (SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg ()) {
			return;
		}


		StateType = OnlineMain.STATE_TYPE.RANKING;
		sceneOnline.ToRanking (0.5f);
	}

	/// <summary>
	/// Same guard order as ClickRanking; it sets PROFILE and moves to the profile screen after a
	/// 0.5-second delay.
	/// </summary>
	void ClickProfile ()
	{
		if (StateType != STATE_TYPE.NONE) {
			return;
		}

		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_COMMON);
		
		if (SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg ()) {
			return;
		}


		StateType = OnlineMain.STATE_TYPE.PROFILE;
		sceneOnline.ToProfile (0.5f);
	}

	/// <summary>
	/// Enters the menu. Starts the menu music only if it is not already playing, and resets panels
	/// off screen.
	/// </summary>
	public void Show ()
	{
		Frame.SetActive (true);

		if (!SingletonCustom<AudioManager>.Instance.IsBgmPlaying (AudioManager.BGM_INDEX.MENU)) {
			SingletonCustom<AudioManager>.Instance.BgmStop (AudioManager.BGM_INDEX.MAX_NUM, false);
			SingletonCustom<AudioManager>.Instance.BgmPlay (AudioManager.BGM_INDEX.MENU, true, 0.0f, GameDataParams.BGM_VOLUME);
		}

		japan.DefaultPos ();

		ShowInit();

		// StateTypeBefore is captured before StateType is overwritten with MAIN, so the else-if
		// below tests whether the scene was already on this menu.
		sceneOnline.StateTypeBefore = sceneOnline.StateType;
		sceneOnline.StateType = Scene_Online.STATE_TYPE.MAIN;

		rivalUser.gameObject.SetActive (false);

		//帰った時
		if (PlayerPrefs.GetInt (DEFINE_BATTLE, 0) == 1) {

			// Coming back from a battle. The battle dialog frame and access dialog stay up while
			// Login reloads the data and reports the stored result.
			StateType = OnlineMain.STATE_TYPE.BATTLE_END;

			sceneOnline.accessDialog.Show (false);
			sceneOnline.battleDialog.ShowFrame ();

			Login();

		} else if (sceneOnline.StateTypeBefore == Scene_Online.STATE_TYPE.MAIN) {
			
			// Re-entering from the menu itself: only a fresh login is done, and Login's callback
			// shows the BATTLE_LEFT dialog.
			StateType = OnlineMain.STATE_TYPE.WIN_CHECK;
			
			sceneOnline.accessDialog.Show (false);
			
			Login ();

		} else {
			
			// Plain entry with no network call. It draws the stored profile, checks achievements,
			// and slides panels in after 0.5 seconds. The help dialog appears only on the first
			// visit, tracked by its own PlayerPrefs flag.
			StateType = OnlineMain.STATE_TYPE.NONE;
			SetMyData ();

			CheckAchieve(false);

			if( OnlineUserData.CheckNewAchieve() )
			{
				newAchieveIcon.SetActive( true );
			}
			else
			{
				newAchieveIcon.SetActive( false );
			}

			Invoke ("ShowInvoke", 0.5f);

			if (PlayerPrefs.GetInt ("DEFINE_FIRST_HELP_MAIN", 0) == 0) {
				sceneOnline.helpDialog.Show (OnlineHelpDialog.DIALOG_TYPE.HELP_MAIN);

				PlayerPrefs.SetInt ("DEFINE_FIRST_HELP_MAIN", 1);
			}
		}

		//戦闘が終わった	
		PlayerPrefs.SetInt (DEFINE_BATTLE, 0);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Places the four panels at the same off-screen positions that Hide tweens them to, so
	/// ShowInvoke always slides in from the same points.
	/// </summary>
	void ShowInit()
	{
		japanFrame.transform.localPosition = new Vector3 (0, 660, japanFrame.transform.localPosition.z);
		rivalUserFrame.transform.localPosition = new Vector3 (0, 550, rivalUserFrame.transform.localPosition.z);
		myUserFrame.transform.localPosition = new Vector3 (0, -760, myUserFrame.transform.localPosition.z);
		buttonFrame.transform.localPosition = new Vector3 (0, -300, buttonFrame.transform.localPosition.z);
	}

	/// <summary>
	/// Slides all four panels to local (0,0) in 0.4 seconds; called by Invoke from Show and Login.
	/// </summary>
	void ShowInvoke()
	{
		iTween.MoveTo (japanFrame, iTween.Hash (	"x", 0, 
		                                             "y", 0,
		                                             "time", 0.4f, 
		                                             "islocal", true,
		                                             "easetype", iTween.EaseType.easeOutQuad
		                                             ));

		iTween.MoveTo (rivalUserFrame, iTween.Hash (	"x", 0, 
		                                             "y", 0,
		                                             "time", 0.4f, 
		                                             "islocal", true,
		                                             "easetype", iTween.EaseType.easeOutQuad
		                                            ));

		iTween.MoveTo (myUserFrame, iTween.Hash (	"x", 0, 
		                                            "y", 0,
		                                             "time", 0.4f, 
		                                             "islocal", true,
		                                             "easetype", iTween.EaseType.easeOutQuad
		                                            ));

		iTween.MoveTo (buttonFrame, iTween.Hash (	"x", 0, 
		                                            "y", 0,
		                                             "time", 0.4f, 
		                                             "islocal", true,
		                                             "easetype", iTween.EaseType.easeOutQuad
		                                         ));

	}

	/// <summary>
	/// Slides the panels back off screen in 0.4 seconds no matter what time is. time only sets when
	/// Frame is deactivated, so a time under 0.4 cuts the slide short. IsActive stays true until
	/// then.
	/// </summary>
	public void Hide(float time)
	{
		iTween.MoveTo (japanFrame, iTween.Hash (	"x", 0, 
		                                        	"y", 660,
		                                        	"time", 0.4f, 
		                                        	"islocal", true,
		                                        	"easetype", iTween.EaseType.easeOutQuad
		                                        	));
		
		iTween.MoveTo (rivalUserFrame, iTween.Hash (	"x", 0, 
		                                           		"y", 550,
		                                           		"time", 0.4f, 
		                                           		"islocal", true,
		                                           		"easetype", iTween.EaseType.easeOutQuad
		                                           		));
		
		iTween.MoveTo (myUserFrame, iTween.Hash (	"x", 0, 
		                                        	"y", -760,
		                                        	"time", 0.4f, 
		                                        	"islocal", true,
		                                        	"easetype", iTween.EaseType.easeOutQuad
		                                        	));
		
		iTween.MoveTo (buttonFrame, iTween.Hash (	"x", 0, 
		                                        	"y", -300,
		                                        	"time", 0.4f, 
		                                        	"islocal", true,
		                                        	"easetype", iTween.EaseType.easeOutQuad
		                                        	));

		Invoke ("HideInvoke", time);
	}

	void HideInvoke()
	{
		Frame.SetActive (false);
	}

	/// <summary>
	/// Reads the clamped count, so a stored 7 becomes 5 and is saved back as 6. The key includes
	/// the network clock's day in yyyy/MM/dd form, so each day starts again from 0 under a new key.
	/// </summary>
	private void PlusDayBattleNum()
	{
		int battleNum = GetDayBattleNum ();

		battleNum++;
		
		PlayerPrefs.SetInt ("DEFINE_BATTLE_NUM_" + SingletonCustom<NiftyNetwork>.Instance.GetClock ().ToString ("yyyy/MM/dd"), battleNum);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Gives one battle back, for example after spending points. It uses the same day key and
	/// clamp, so a stored 7 is read as 5 and written as 4.
	/// </summary>
	public void MinusDayBattleNum()
	{
		int battleNum = GetDayBattleNum ();
		
		battleNum--;
		
		PlayerPrefs.SetInt ("DEFINE_BATTLE_NUM_" + SingletonCustom<NiftyNetwork>.Instance.GetClock ().ToString ("yyyy/MM/dd"), battleNum);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Today's count clamped to DailyBattleNum (5), so the remaining count shown by SetBattleNum
	/// never goes below zero.
	/// </summary>
	int GetDayBattleNum()
	{
		int battleNum = PlayerPrefs.GetInt ("DEFINE_BATTLE_NUM_" + SingletonCustom<NiftyNetwork>.Instance.GetClock ().ToString ("yyyy/MM/dd"), 0);

		if (battleNum > DailyBattleNum) {
			battleNum = DailyBattleNum;
		}

		return battleNum;
	}

	/// <summary>
	/// Uses the raw stored value, not the clamped one: with 4 stored a battle is allowed, with 5 or
	/// more it is refused.
	/// </summary>
	bool CheckDayBattle()
	{
		bool check = true;
		
		int battleNum = PlayerPrefs.GetInt ("DEFINE_BATTLE_NUM_" + SingletonCustom<NiftyNetwork>.Instance.GetClock ().ToString ("yyyy/MM/dd"), 0);
		if (battleNum >= DailyBattleNum) {
			check = false;
		}
		
		return check;
	}

	void SetBattleNum()
	{
		DateTime clock = SingletonCustom<NiftyNetwork>.Instance.GetClock ();

		// Example: 3 battles used gives 5 - 3 = 2 remaining, shown highlighted; at 5 or more used,
		// num is 0 and the text about waiting for the next day or using 100P is shown instead.
		int num = DailyBattleNum - GetDayBattleNum ();

		if (num != 0) {

			remainingText.text = "今日は、あと<color=#FFFF00FF>" + num + "回</color>対戦できます。";

		} else {

			remainingText.text = "<color=#FF8282FF>日付が変わる</color>か、<color=#FF8282FF>100P</color>を使うと対戦出来ます。";

		}

	}

	/// <summary>
	/// Copies every field of sceneOnline.myData into the player's panel, refreshes the
	/// remaining-battles text, and applies the changes with Commit. Call it again after myData
	/// changes, as Login does.
	/// </summary>
	void SetMyData()
	{
		SetBattleNum();
		
		myUser.SetAchieve (	sceneOnline.myData.achieve1,
		                   	sceneOnline.myData.achieve2,
		                    sceneOnline.myData.achieveLink );

		myUser.SetName ( sceneOnline.myData.name );
		myUser.SetGender ( sceneOnline.myData.gender );
		myUser.SetAge ( sceneOnline.myData.age );
		myUser.SetSubject ( sceneOnline.myData.subject );
		myUser.SetClub ( sceneOnline.myData.club );
		myUser.SetAddrress ( sceneOnline.myData.address );
		myUser.SetBattle ( sceneOnline.myData.win, sceneOnline.myData.lose, sceneOnline.myData.draw );
		myUser.SetClubPen ( sceneOnline.myData.kindPen, sceneOnline.myData.penColor );
		myUser.SetTactics( sceneOnline.myData.tactics );

		myUser.Commit ();
	}

	/// <summary>
	/// Same as SetMyData but for the rival panel, from rivalData; FindRival calls it after filling
	/// rivalData.
	/// </summary>
	void SetRivalData()
	{
		rivalUser.SetAchieve (	sceneOnline.rivalData.achieve1,
		                      	sceneOnline.rivalData.achieve2,
		                      	sceneOnline.rivalData.achieveLink );

		rivalUser.SetName ( sceneOnline.rivalData.name );
		rivalUser.SetGender ( sceneOnline.rivalData.gender );
		rivalUser.SetAge ( sceneOnline.rivalData.age );
		rivalUser.SetSubject ( sceneOnline.rivalData.subject );
		rivalUser.SetClub ( sceneOnline.rivalData.club );
		rivalUser.SetAddrress ( sceneOnline.rivalData.address );
		rivalUser.SetBattle ( sceneOnline.rivalData.win, sceneOnline.rivalData.lose, sceneOnline.rivalData.draw );
		rivalUser.SetClubPen ( sceneOnline.rivalData.kindPen, sceneOnline.rivalData.penColor );
		rivalUser.SetTactics( sceneOnline.rivalData.tactics );
		
		rivalUser.Commit ();
	}

	//ログインしてアドレスなどを取得
	public void Login ()
	{
		// Does nothing while another request is running, so the access dialog and state are left
		// as they are.
		if (SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg ()) {
			return;
		}

		Debug.Log ("ユーザーデータ取得");

		//ニフティクラウド通信
		SingletonCustom<NiftyNetwork>.Instance.CallLogin (delegate(NiftyNetwork.ReturnData _data) {

			// Login failed: the failure dialog of type TITLE is shown and StateType is left
			// unchanged here.
			if (_data.result == NiftyNetwork.RESULT.FALSE) {

				sceneOnline.accessDialog.Hide ();

				//失敗ダイアログ
				sceneOnline.accessFailedDialog.Show (OnlineAccessFailedDialog.FAILED_TYPE.TITLE);

				return;
			}

			// In BATTLE_END the access dialog stays up because the battle-result request follows.
			if( StateType != STATE_TYPE.BATTLE_END )
			{
				sceneOnline.accessDialog.Hide ();
			}

			//データを格納
			sceneOnline.myData.name = SingletonCustom<NiftyNetwork>.Instance.myData.userName; 
			sceneOnline.myData.gender = SingletonCustom<NiftyNetwork>.Instance.myData.gender; 
			sceneOnline.myData.age = SingletonCustom<NiftyNetwork>.Instance.myData.age;
			sceneOnline.myData.subject = SingletonCustom<NiftyNetwork>.Instance.myData.subject; 
			sceneOnline.myData.club = SingletonCustom<NiftyNetwork>.Instance.myData.club; 
			sceneOnline.myData.address = SingletonCustom<NiftyNetwork>.Instance.myData.address; 
			sceneOnline.myData.kindPen = SingletonCustom<NiftyNetwork>.Instance.myData.kindPen; 
			sceneOnline.myData.penColor = SingletonCustom<NiftyNetwork>.Instance.myData.color; 
			sceneOnline.myData.win = SingletonCustom<NiftyNetwork>.Instance.myData.battleWin; 
			sceneOnline.myData.lose = SingletonCustom<NiftyNetwork>.Instance.myData.battleLose; 
			sceneOnline.myData.draw = SingletonCustom<NiftyNetwork>.Instance.myData.battleDraw;
			sceneOnline.myData.tactics = SingletonCustom<NiftyNetwork>.Instance.myData.tactics;
			sceneOnline.myData.achieve1 = SingletonCustom<NiftyNetwork>.Instance.myData.achieve1;
			sceneOnline.myData.achieve2 = SingletonCustom<NiftyNetwork>.Instance.myData.achieve2;
			sceneOnline.myData.achieveLink = SingletonCustom<NiftyNetwork>.Instance.myData.achieveLink;

			PlayerPrefs.SetInt (DEFINE_BATTLE, 0);

		
			if( StateType == OnlineMain.STATE_TYPE.BATTLE_END )
			{
				// Sends the stored result, cast from its int, to the server. On success the
				// refreshed win, lose and draw totals replace the local ones before the result
				// dialog is chosen.
				SingletonCustom<NiftyNetwork>.Instance.CallBattleResult( (NiftyNetwork.BATTLE_RESULT)PlayerPrefs.GetInt (DEFINE_BATTLE_RESULT, 0), delegate(NiftyNetwork.ReturnData _battleResultData) {
				
					if( _battleResultData.result == NiftyNetwork.RESULT.SUCCESS )
					{
						sceneOnline.myData.win = SingletonCustom<NiftyNetwork>.Instance.myData.battleWin; 
						sceneOnline.myData.lose = SingletonCustom<NiftyNetwork>.Instance.myData.battleLose; 
						sceneOnline.myData.draw = SingletonCustom<NiftyNetwork>.Instance.myData.battleDraw;
						
						sceneOnline.accessDialog.Hide ();
						
						SetMyData();
					}
					else
					{
						// Result upload failed: every dialog is closed, the state goes to NONE,
						// and the return skips the result dialog and the DEFINE_BEFORE_* writes.
						sceneOnline.accessDialog.Hide ();
						sceneOnline.battleDialog.Hide();

						StateType = OnlineMain.STATE_TYPE.NONE;

						SetMyData();

						sceneOnline.accessFailedDialog.Show( OnlineAccessFailedDialog.FAILED_TYPE.NONE );
						return;
					}

					sceneOnline.accessDialog.Hide ();
					
					//終了
					StateType = OnlineMain.STATE_TYPE.NONE;

					// Picks the dialog from the stored result: 0 shows a win, 1 a loss, anything
					// else a draw.
					if (PlayerPrefs.GetInt (DEFINE_BATTLE_RESULT, 0) == 0) {
						//勝利
						sceneOnline.battleDialog.Show (OnlineBattleDialog.DIALOG_TYPE.BATTLE_WIN);
					} else if (PlayerPrefs.GetInt (DEFINE_BATTLE_RESULT, 0) == 1) {
						//敗北
						sceneOnline.battleDialog.Show (OnlineBattleDialog.DIALOG_TYPE.BATTLE_LOSE);
					} else {
						//引き分け
						sceneOnline.battleDialog.Show (OnlineBattleDialog.DIALOG_TYPE.BATTLE_DRAW);
					}

					// Stores the totals shown after this battle under the DEFINE_BEFORE_* keys and
					// saves them.
					PlayerPrefs.SetInt (DEFINE_BEFORE_WIN, sceneOnline.myData.win);
					PlayerPrefs.SetInt (DEFINE_BEFORE_LOSE, sceneOnline.myData.lose);
					PlayerPrefs.SetInt (DEFINE_BEFORE_DRAW, sceneOnline.myData.draw);
					PlayerPrefs.Save();

				});

			}
			else
			{
				//アチーブメント初期化
				if (  sceneOnline.myData.achieve1 == 0 &&
				      sceneOnline.myData.achieve2 == 0 )
				{
					sceneOnline.myData.achieve1 = OnlineUserData.CheckDefaultAchieveWinNum( sceneOnline.myData.win );
					sceneOnline.myData.achieve2 = 0;
					sceneOnline.myData.achieveLink = 0;
				}
				
				SetMyData();
				sceneOnline.accessDialog.Hide ();
				sceneOnline.battleDialog.Show (OnlineBattleDialog.DIALOG_TYPE.BATTLE_LEFT);

				PlayerPrefs.SetInt (DEFINE_BEFORE_WIN, sceneOnline.myData.win);
				PlayerPrefs.SetInt (DEFINE_BEFORE_LOSE, sceneOnline.myData.lose);
				PlayerPrefs.SetInt (DEFINE_BEFORE_DRAW, sceneOnline.myData.draw);
			}

			// Shared tail of a successful login: refreshes achievements, toggles the
			// new-achievement icon, slides panels in after 0.3 seconds, unlocks the menu and shows
			// the first-visit help once.
			CheckAchieve(false);

			if( OnlineUserData.CheckNewAchieve() )
			{
				newAchieveIcon.SetActive( true );
			}
			else
			{
				newAchieveIcon.SetActive( false );
			}

			Invoke ("ShowInvoke", 0.3f);

			StateType = OnlineMain.STATE_TYPE.NONE;

			if( PlayerPrefs.GetInt ( "DEFINE_FIRST_HELP_MAIN", 0) == 0)
			{
				sceneOnline.helpDialog.Show ( OnlineHelpDialog.DIALOG_TYPE.HELP_MAIN );

				PlayerPrefs.SetInt ("DEFINE_FIRST_HELP_MAIN", 1);
			}
		});

		//ロード中の文章を出す
		sceneOnline.accessDialog.Show (false);
	}

	//対戦をスタート
	public void FindRival ()
	{
		//アクセス中は何もしない
		if (SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg ()) {
			return;
		}
		
		// FIND_RIVAL, which ClickFind sets just before calling here, is allowed; only a rival
		// already on screen blocks a second search.
		if( StateType == OnlineMain.STATE_TYPE.APPEAR_RIVAL )
		{
			return;
		}
		//日本ｸﾘｯｸ


		japan.RandomStart ();

		SingletonCustom<NiftyNetwork>.Instance.CallFindRival (delegate(NiftyNetwork.ReturnData _data) {

			//見つからない時
			if( _data.result == NiftyNetwork.RESULT.FALSE )
			{
				sceneOnline.accessDialog.Hide ();
				
				//失敗ダイアログ
				sceneOnline.accessFailedDialog.Show(OnlineAccessFailedDialog.FAILED_TYPE.NONE);

				japan.DefaultPos ();

				SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM, false);
				SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MENU, true, 0.0f, GameDataParams.BGM_VOLUME);
		
				StateType = OnlineMain.STATE_TYPE.NONE;
				
				return;
			}
			
			//データを格納
			sceneOnline.rivalData.name = SingletonCustom<NiftyNetwork>.Instance.rivalData.userName; 
			sceneOnline.rivalData.gender = SingletonCustom<NiftyNetwork>.Instance.rivalData.gender; 
			sceneOnline.rivalData.age = SingletonCustom<NiftyNetwork>.Instance.rivalData.age;
			sceneOnline.rivalData.subject = SingletonCustom<NiftyNetwork>.Instance.rivalData.subject; 
			sceneOnline.rivalData.club = SingletonCustom<NiftyNetwork>.Instance.rivalData.club; 
			sceneOnline.rivalData.address = SingletonCustom<NiftyNetwork>.Instance.rivalData.address; 
			sceneOnline.rivalData.kindPen = SingletonCustom<NiftyNetwork>.Instance.rivalData.kindPen; 
			sceneOnline.rivalData.penColor = SingletonCustom<NiftyNetwork>.Instance.rivalData.color; 
			sceneOnline.rivalData.win = SingletonCustom<NiftyNetwork>.Instance.rivalData.battleWin; 
			sceneOnline.rivalData.lose = SingletonCustom<NiftyNetwork>.Instance.rivalData.battleLose; 
			sceneOnline.rivalData.draw = SingletonCustom<NiftyNetwork>.Instance.rivalData.battleDraw;
			sceneOnline.rivalData.tactics = SingletonCustom<NiftyNetwork>.Instance.rivalData.tactics;
			sceneOnline.rivalData.achieve1 = SingletonCustom<NiftyNetwork>.Instance.rivalData.achieve1;
			sceneOnline.rivalData.achieve2 = SingletonCustom<NiftyNetwork>.Instance.rivalData.achieve2;
			sceneOnline.rivalData.achieveLink = SingletonCustom<NiftyNetwork>.Instance.rivalData.achieveLink;
			
			rivalUser.gameObject.SetActive (true);
			// Activates the rival panel at x -900, off to the left, so Fase1 can slide it in.
			rivalUser.transform.localPosition = new Vector3 (-900, rivalUser.transform.localPosition.y, rivalUser.transform.localPosition.z);
			
			SetRivalData ();
			
			//演出開始	
			StartCoroutine ("Fase0");

			// Slides the button panel down and moves the profile, battle-count and help elements
			// left by relative offsets. Because they are relative, they are added again on every
			// successful search.
			iTween.MoveTo (buttonFrame, iTween.Hash ("x", 0, 
		                                        	"y", -300,
		                                        	"time", 0.4f, 
		                                        	"islocal", true,
		                                        	"easetype", iTween.EaseType.easeOutQuad
		                                        	));

			iTween.MoveAdd(profileBt, iTween.Hash("x", -500,
			                                      "time", 0.4f, 
			                                      "islocal", true,
			                                      "easetype", iTween.EaseType.easeOutQuad
			                                      ));

			iTween.MoveAdd(buttleNum, iTween.Hash("x", -1000,
			                                      "time", 0.4f, 
			                                      "islocal", true,
			                                      "easetype", iTween.EaseType.easeOutQuad
			                                      ));

			iTween.MoveAdd(helpBt, iTween.Hash("x", -500,
			                                      "time", 0.4f, 
			                                      "islocal", true,
			                                      "easetype", iTween.EaseType.easeOutQuad
			                                      ));

			// Reported by IsEndFindRival; it also blocks further searches and makes a resume from
			// pause show the disconnect dialog.
			StateType = OnlineMain.STATE_TYPE.APPEAR_RIVAL;
		});

		// Switches to the search music and shows the access dialog after the request is sent; the
		// callback switches back to the menu music on failure.
		SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM, false);
		SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.ONLINE_MENU, true, 0.0f, GameDataParams.BGM_VOLUME);
		
		//ロード中の文章を出す
		sceneOnline.accessDialog.Show (true);
	}

	//アチーブが開放されているかを確認
	public void CheckAchieve ( bool firstFlg = false )
	{
		// Passing firstFlg true runs the checks without setting the latch and skips the
		// profile-based achievements at the end.
		if( checkAchieveFlg )
		{
			return;
		}

		if( !firstFlg )
		{
			checkAchieveFlg = true;
		}

		//new-埋める
		OnlineUserData.LoadNewAchieve ();
				                                                                                                                                                               

		//クラブで判定
		int openClub = GameSaveData.GetNumUnlockClub ();

		// The tiers are checked one by one, not as else-if, so every tier at or below the count
		// opens. For example 25 unlocked clubs opens tiers 2, 1 and 0.
		if (openClub >= 40) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.OPEN_CLUB, 4);
		}
		if (openClub >= 30) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.OPEN_CLUB, 3);
		}
		if (openClub >= 20) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.OPEN_CLUB, 2);
		}
		if (openClub >= 10) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.OPEN_CLUB, 1);
		}
		if (openClub >= 5) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.OPEN_CLUB, 0);
		}

		//エリアの完走で判定
		for (int i = 0; i < GameDataParams.AREA_NUM; i++) {
			if (GameSaveData.IsPlayAreaAllHole (i)) {
				OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.SINGLE_AREA_CLEAR, i);
			}
		}

		//オンラインの勝利回数でアチーブメント
		int winNum = sceneOnline.myData.win;
		// Same cumulative ladder: 120 wins opens indexes 3, 2, 1 and 0.
		if (winNum >= 10000) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 10);
		}
		if (winNum >= 5000) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 9);
		}
		if (winNum >= 3000) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 8);
		}
		if (winNum >= 1000) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 7);
		}
		if (winNum >= 777) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 6);
		}
		if (winNum >= 600) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 5);
		}
		if (winNum >= 300) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 4);
		}
		if (winNum >= 100) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 3);
		}
		if (winNum >= 60) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 2);
		}
		if (winNum >= 30) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 1);
		}
		if (winNum >= 10) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 0);
		}

		//オンラインの敗北回数
		int loseNum = sceneOnline.myData.lose;
		if (loseNum >= 1000) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_LOSE, 6);
		}
		if (loseNum >= 600) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_LOSE, 5);
		}
		if (loseNum >= 300) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_LOSE, 4);
		}
		if (loseNum >= 100) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_LOSE, 3);
		}
		if (loseNum >= 60) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_LOSE, 2);
		}
		if (loseNum >= 30) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_LOSE, 1);
		}
		if (loseNum >= 10) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_LOSE, 0);
		}

		//オンラインの戦った回数
		int battleNum = winNum + loseNum;
		if (battleNum >= 10000) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 8);
		}
		if (battleNum >= 5000) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 7);
		}
		if (battleNum >= 3000) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 6);
		}
		if (battleNum >= 1000) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 5);
		}
		if (battleNum >= 500) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 4);
		}
		if (battleNum >= 200) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 3);
		}
		if (battleNum >= 100) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 2);
		}
		if (battleNum >= 50) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 1);
		}
		if (battleNum >= 10) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 0);
		}

		//ミニゲームのスコアアチーブメント
		int savePoint = OnlineUserData.GetAchieveInt(OnlineUserData.ACHIEVE_TYPE.MINIGAME_300_POINT_10);
		// These checks use a strict greater-than: a stored 10 does not open the first mini-game
		// achievement, but 11 does.
		if (savePoint > 10) {
			//アチーブオープン
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.MINIGAME_300_POINT_10, 0);
		}

		savePoint = OnlineUserData.GetAchieveInt(OnlineUserData.ACHIEVE_TYPE.MINIGAME_300_POINT_20);
		if (savePoint > 20) {
			//アチーブオープン
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.MINIGAME_300_POINT_20, 0);
		}

		//あがり数アチーブメント
		int saveGoal = OnlineUserData.GetAchieveInt(OnlineUserData.ACHIEVE_TYPE.HOLE_IN_ONE);
		// Each score type is compared with its own threshold, again with a strict greater-than,
		// and opens index 0 of that type.
		if (saveGoal > 50) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.HOLE_IN_ONE, 0);
		}
		
		saveGoal = OnlineUserData.GetAchieveInt(OnlineUserData.ACHIEVE_TYPE.CONDOR);
		if (saveGoal > 20) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.CONDOR, 0);
		}
		
		saveGoal = OnlineUserData.GetAchieveInt(OnlineUserData.ACHIEVE_TYPE.ALBATROSS);
		if (saveGoal > 30) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.ALBATROSS, 0);
		}
		
		saveGoal = OnlineUserData.GetAchieveInt(OnlineUserData.ACHIEVE_TYPE.EAGLE);
		if (saveGoal > 70) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.EAGLE, 0);
		}
		
		saveGoal = OnlineUserData.GetAchieveInt(OnlineUserData.ACHIEVE_TYPE.BIRDIE);
		if (saveGoal > 100) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.BIRDIE, 0);
		}
		
		saveGoal = OnlineUserData.GetAchieveInt(OnlineUserData.ACHIEVE_TYPE.PAR);
		if (saveGoal > 100) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.PAR, 0);
		}
		
		saveGoal = OnlineUserData.GetAchieveInt(OnlineUserData.ACHIEVE_TYPE.BOGEY);
		if (saveGoal > 100) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.BOGEY, 0);
		}
		
		saveGoal = OnlineUserData.GetAchieveInt(OnlineUserData.ACHIEVE_TYPE.WATER_HAZARD);
		if (saveGoal > 50) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.WATER_HAZARD, 0);
		}

		saveGoal = OnlineUserData.GetAchieveInt(OnlineUserData.ACHIEVE_TYPE.BUNKER);
		if (saveGoal > 50) {
			OnlineUserData.OpenAchieveType (OnlineUserData.ACHIEVE_TYPE.BUNKER, 0);
		}
		
		//全員取得できるアチーブメント
		if( !firstFlg )
		{
			//出身地アチーブメント
			int address = sceneOnline.myData.address;
			// Opens the achievement id equal to the player's address plus 110; for example address
			// 3 opens id 113.
			int addressIndex = 110;
			for (int i = 0; i < OnlineUserData.AddressList.Length; i++) {
				//アチーブオープン
				OnlineUserData.OpenAchieve (address + addressIndex, false);
			}
			
			//好きなアチーブメント
			int subject = sceneOnline.myData.subject;
			// Opens the id equal to subject plus 168; for example subject 2 opens id 170.
			int subjectIndex = 168;
			for (int i = 0; i < OnlineUserData.SubjectList.Length; i++) {
				//アチーブオープン
				OnlineUserData.OpenAchieve (subject + subjectIndex, false);
			}
			
			//クラブアチーブメント
			int club = sceneOnline.myData.club;
			// Maps each club value from 0 to 18 to a fixed achievement id. Club 10 maps to 174,
			// club 15 opens two ids, and any value outside 0 to 18 opens nothing.
			switch (club) {
			case 0:
				OnlineUserData.OpenAchieve (179, false);
				break;
			case 1:
				OnlineUserData.OpenAchieve (180, false);
				break;
			case 2:
				OnlineUserData.OpenAchieve (181, false);
				break;
			case 3:
				OnlineUserData.OpenAchieve (182, false);
				break;
			case 4:
				OnlineUserData.OpenAchieve (183, false);
				break;
			case 5:
				OnlineUserData.OpenAchieve (184, false);
				break;
			case 6:
				OnlineUserData.OpenAchieve (185, false);
				break;
			case 7:
				OnlineUserData.OpenAchieve (186, false);
				break;
			case 8:
				OnlineUserData.OpenAchieve (187, false);
				break;
			case 9:
				OnlineUserData.OpenAchieve (188, false);
				break;
			case 10:
				OnlineUserData.OpenAchieve (174, false);
				break;
			case 11:
				OnlineUserData.OpenAchieve (189, false);
				break;
			case 12:
				OnlineUserData.OpenAchieve (190, false);
				break;
			case 13:
				OnlineUserData.OpenAchieve (191, false);
				break;
			case 14:
				OnlineUserData.OpenAchieve (192, false);
				break;
			case 15:
				OnlineUserData.OpenAchieve (193, false);
				OnlineUserData.OpenAchieve (194, false);
				break;
			case 16:
				OnlineUserData.OpenAchieve (195, false);
				break;
			case 17:
				OnlineUserData.OpenAchieve (196, false);
				break;
			case 18:
				OnlineUserData.OpenAchieve (197, false);
				break;
			}
		}

		OnlineUserData.SaveNewAchieve ();
	}

	/// <summary>
	/// Reports whether the menu frame is active; after Hide it stays true until the delayed
	/// HideInvoke runs.
	/// </summary>
	public bool IsActive()
	{
		return Frame.activeSelf;
	}

	/// <summary>
	/// True once FindRival's success callback has shown the rival, until the state is changed
	/// again.
	/// </summary>
	public bool IsEndFindRival()
	{
		return (StateType == OnlineMain.STATE_TYPE.APPEAR_RIVAL);
	}

}
