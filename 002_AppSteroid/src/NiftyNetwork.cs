/*
 * Wraps the NCMB cloud backend for a game: sign-up, login, account takeover, rival matching,
 * battle results, profile/daily/challenge rankings and user-made stages. Each public Call* method
 * stores its arguments and callback. AccessEnqueue then turns the request kind into a queue of
 * single server steps, and AccessStart runs the step at the head of AccessQueue. Every step
 * finishes in AccessEnd, which on success dequeues and starts the next step. On failure, not-found
 * or a server stop it hands returnData to the callback, padded to at least one second. The fetched
 * NCMBObjects, a server-derived clock and PlayerPrefs-persisted lists are shared across steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

using UnityEngine;
using UnityEngine.UI;
using NCMB;

/// <summary>
/// A single instance is reached through SingletonCustom. The queue, argData, returnData and
/// callbackData are single shared fields. A second Call* made before the first chain finishes
/// replaces the callback and appends its steps to the same queue.
/// </summary>
public class NiftyNetwork : SingletonCustom<NiftyNetwork> {

	//----通信に関する列挙子------------------------------------
	public enum ACCESS_KIND{
		TIME,												
		SIGN_UP,
		LOGIN,
		TAKE_OVER,
		UPDATE_USER_DATA,
		FIND_RIVAL,
		BATTLE_WIN,
		BATTLE_LOSE,
		BATTLE_MY_RESULT,
		BATTLE_RIVAL_RESULT,
		SEND_PROFILE_RANKING,
		GET_PROFILE_RANKING,
		SEND_MY_DAILY_RANKING,
		SEND_RIVAL_DAILY_RANKING,
		GET_DAILY_RANKING,
		GET_STAGE_DATA,
		SEND_STAGE_DATA,
		FIND_STAGE_DATA,
		FAVORITE_STAGE_DATA,
		DELETE_FAVORITE_STAGE_DATA,
		CHOOSE_STAGE_DATA,
		RESULT_STAGE,
		CHALLENGE_STAGE,
		SEND_CHALLENGE_RANKING,
		GET_CHALLENGE_RANKING,													                //チャレンジランキング（更新していない）
		GET_CHALLENGE_YESTERDAY_NUM,
		TEST
	}
	/// <summary>
	/// One caller-level request each. NetworkKind keeps the last one passed to AccessEnqueue, and
	/// one request can expand to several ACCESS_KIND steps; for example, SIGN_UP becomes TIME
	/// followed by SIGN_UP.
	/// </summary>
	public enum NETWORK_KIND{
		NONE,
		TIME,												
		SIGN_UP,
		LOGIN,
		TAKE_OVER,
		UPDATE_USER_DATA,
		FIND_RIVAL,
		BATTLE_RESULT,
		GET_PROFILE_RANKING,
		GET_DAILY_RANKING,
		GET_STAGE_DATA,
		SEND_STAGE_DATA,
		FIND_STAGE_DATA,
		FAVORITE_STAGE_DATA,
		DELETE_FAVORITE_STAGE_DATA,
		CHOOSE_STAGE_DATA,
		RESULT_STAGE,
		CHALLENGE_STAGE,
		SEND_CHALLENGE_RANKING,
		GET_CHALLENGE_RANKING,
		GET_CHALLENGE_YESTERDAY_NUM,
		TEST
	}
	/// <summary>
	/// Chooses the query filter in FindStageDataAsync. FAVORITE is routed to FavoriteStageDataAsync
	/// instead, and CHOOSE_ID is set by CallChooseStageData. CHALLENGE, FAVORITE and CHOOSE_ID add
	/// no filter in FindStageDataAsync's branch chain.
	/// </summary>
	public enum FIND_MODE{
		RANDOM,
		RECOMMEND,
		EASY,
		HARD,
		NEW,
		FAVORITE,
		CHALLENGE,
		CHOOSE_ID
	}
	/// <summary>
	/// Stored on the server as its int value in the platform column. Awake sets myData.platform
	/// from the running Unity platform.
	/// </summary>
	public enum PLATFORM{
		ANDROID,
		iOS,
		OTHER
	}

	/// <summary>
	/// Parsed from the ServerData record's per-platform status column in TimeAsync. OLD is never
	/// read from the server here; TimeAsync assigns it locally when the server version exceeds
	/// NETWORK_VERSION.
	/// </summary>
	public enum SERVER_STATUS{
		NORMAL,																				//正常
		INFO,																				//お知らせ
		STOP,																				//停止
		OLD																				    //古いバージョン
	}
	/// <summary>
	/// Stages whose status equals BAN are excluded from the find, favorite, choose and
	/// challenge-pool queries. GetStageDataAsync, which loads the player's own stages, does not
	/// filter on it.
	/// </summary>
	public enum STAGE_STATUS{
		NONE,																	//なし
		BAN																		//不適切なのでバン
	}
	/// <summary>
	/// SignUpAsync writes 0 (NONE) for new users. Nothing in this class's queries filters on the
	/// value.
	/// </summary>
	public enum USER_STATUS{
		NONE,															//なし
		NO_BATTLE,														//参加ができないユーザー
		BAN												          		//運営によるBAN
	}

	public enum BATTLE_RESULT{
		WIN,
		LOSE,
		DRAW
	}
	/// <summary>
	/// AccessEnd branches on this. SUCCESS and SERVER_INFO advance the queue. FALSE and NOT_FOUND
	/// clear it and call back. OLD_VERSION and SERVER_STOP call back directly, because TimeAsync
	/// has already emptied the queue.
	/// </summary>
	public enum RESULT{
		FALSE,
		SUCCESS,
		OLD_VERSION,
		SERVER_INFO,
		SERVER_STOP,
		NOT_FOUND
	}

	public enum RANKING_KIND{
		ADDRESS,
		SUBJECT,
		CLUB
	}

	/// <summary>
	/// CalcBattlePoint gives 3 points per win, 1 per draw and 0 per loss. The same two values are
	/// the per-battle increments for the daily and profile rankings.
	/// </summary>
	const int WIN_POINT = 3;
	const int DRAW_POINT = 1;
	/// <summary>
	/// FindRivalAsync only picks users challenged fewer than 20 times. BattleRivalResultAsync adds
	/// 1 to the rival's count, and LoginAsync and TakeOverAsync reset the player's own count to 0.
	/// </summary>
	public const int CHALLENGED_MAX = 20;											//１日の挑戦者最大数
	/// <summary>
	/// ReturnData is a struct, so the callback receives a copy of returnData taken at the moment
	/// _CallbackData invokes it.
	/// </summary>
	public delegate void CallBackData( ReturnData value );

	//----NCMBアクセス用の文字列---------------------------------

	public const string DEFINE_SIGN_UP = "DEFINE_SIGN_UP";
	/// <summary>
	/// These are PlayerPrefs keys for local persistence. The per-day challenge strokes use a
	/// separate key built from the literal prefix "DEFINE_MY_RANK_DATA_" plus a date string in
	/// SaveMyRankData and GetMyRankData.
	/// </summary>
	public const string DEFINE_USER_ID = "DEFINE_USER_ID";
	public const string DEFINE_CREATOR_ID = "DEFINE_CREATOR_ID";
	public const string DEFINE_TAKEOVER_ID = "DEFINE_TAKEOVER_ID";
	public const string DEFINE_STAGE_ID_LIST = "DEFINE_STAGE_ID_LIST";
	public const string DEFINE_USER_NAME = "DEFINE_USER_NAME";
	public const string DEFINE_USER_ADDRESS = "DEFINE_USER_ADDRESS";
	public const string DEFINE_START_HEAL_TIME = "DEFINE_START_HEAL_TIME";
	public const string DEFINE_BATTLE_ID_LIST = "DEFINE_BATTLE_ID_LIST";
	public const string DEFINE_BATTLE_TIME_LIST = "DEFINE_BATTLE_TIME_LIST";
	public const string DEFINE_FAVORITE_ID_LIST = "DEFINE_FAVORITE_ID_LIST";
	public const string DEFINE_MY_RANK_DATA = "DEFINE_MY_RANK_DATA";

	/// <summary>
	/// Column names on the NCMB classes used below: UserData, StageList, DailyRanking,
	/// ProfileRanking and ChallengeRanking. objectId is NCMB's built-in record ID, so queries on it
	/// select a single record.
	/// </summary>
	public const string FIELD_OBJECT_ID = "objectId";
	public const string FIELD_USER_ID = "userId";
	public const string FIELD_CREATOR_ID = "creatorId";
	public const string FIELD_USER_NAME = "userName";
	public const string FIELD_TAKEOVER_ID = "takeoverId";
	public const string FIELD_USER_STATUS = "userStatus";
	public const string FIELD_KIND_PEN = "kindPen";
	public const string FIELD_COLOR = "penColor";
	public const string FIELD_GENDER = "gender";
	public const string FIELD_AGE = "age";
	public const string FIELD_SUBJECT = "subject";
	public const string FIELD_CLUB = "club";
	public const string FIELD_ADDRESS = "address";
	public const string FIELD_TACTICS = "tactics";
	public const string FIELD_ACHIEVE1 = "achieve1";
	public const string FIELD_ACHIEVE2 = "achieve2";
	public const string FIELD_ACHIEVE_LINK = "achieveLink";
	public const string FIELD_BATTLE_WIN = "battleWin";
	public const string FIELD_BATTLE_LOSE = "battleLose";
	public const string FIELD_BATTLE_DRAW = "battleDraw";
	public const string FIELD_BATTLE_POINT = "battlePoint";
	public const string FIELD_BATTLE_CHALLENGED = "battleChallenged";
	public const string FIELD_EDITABLE_TIME = "editableTime";
	public const string FIELD_LOGIN_TIME = "loginTime";
	public const string FIELD_PLATFORM = "platform";
	public const string FIELD_STAGE_NAME = "stageName";
	public const string FIELD_STAGE_STATUS = "stageStatus";
	public const string FIELD_STAGE_INDEX = "stageIndex";
	public const string FIELD_PLAY_NUM = "playNum";
	public const string FIELD_PER_BREAK_NUM = "perBreakNum";
	public const string FIELD_PER_BREAK_RATE = "perBreakRate";
	public const string FIELD_STAGE_DATA = "stageData";
	public const string FIELD_FAVORITE = "favorite";
	public const string FIELD_GIMMICK = "gimmick";
	public const string FIELD_CREATE_TIME = "createTime";
	public const string FIELD_GEO_POINT = "geoPoint";
    public const string FIELD_DAY = "day";
	public const string FIELD_MONTH = "month";
    public const string FIELD_COUNTRY = "country";

	/// <summary>
	/// The number of stage slots per creator. It sizes MyStageData.stageList, sets the padding
	/// length of stageIdList in Awake and is the query limit in GetStageDataAsync.
	/// </summary>
	const int MY_STAGE_MAX = 20;
	/// <summary>
	/// Filler for unused slots in stageIdList. SendStageDataAsync creates a new StageList record
	/// whenever the lookup by the slot's stored ID returns nothing, as it does for this filler.
	/// </summary>
	private const string DEFAULT_USER_ID = "none";
	private const string CHARS = "123456789abcdefghijkmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ";

	[SerializeField]
	bool debugError;

	[SerializeField]
	int debugAddHour;
	/// <summary>
	/// TimeAsync returns OLD_VERSION when the server reports a version greater than this. For
	/// example, a server version of 2 against 1 stops sign-up and login.
	/// </summary>
	const int NETWORK_VERSION = 1;
	/// <summary>
	/// Written into every uploaded stage. The stage queries only return stages whose gimmick value
	/// is less than or equal to this.
	/// </summary>
	const int GIMMICK_VERSION = 1;

	//----構造体--------------------------------------------
	///---引数格納用
	private struct ArgData{ //引数格納用
		/// <summary>
		/// Argument slots for the pending request. Each Call* resets and fills its own slot before
		/// enqueuing, and the matching *Async step reads the slot when it runs, which may be after
		/// a TIME step.
		/// </summary>
		public SignUp signUp;												//サインアップ
		public TakeOver takeOver;											//引き続き
		public UpdateUser updateUser;										//ユーザー情報更新
		public GetDailyRanking getDailyRanking;								//デイリーランキング
		public SendStageData sendStageData;									//ステージデータ	
		public ChooseStageData chooseStageData;
		public ResultStage resultStage;										//結果
		public SendChallengeRanking sendChallengeRanking;					//チャレンジランキング送信
		public GetChallengeRanking getChallengeRanking;
		public DeleteFavoriteStageData deleteFavoriteStageData;				//お気に入りの削除
		

		/// <summary>
		/// Only four slots are reset here. The remaining slots are reset by their Call* methods
		/// right before they are filled.
		/// </summary>
		public void Init(){
			signUp.Init();
			getDailyRanking.Init();
			updateUser.Init();
			getChallengeRanking.Init();

        }
		///サインアップ用
		public struct SignUp{ 
			public string userName;
			public int kindPen;
			public int color;
			public int gender;
			public int age;
			public int subject;
			public int club;
			public int address;
			public int tactics;
			public int achieve1;
			public int achieve2;
			public int achieveLink;
			public bool provisionalFlg;
			public void Init() {
				userName = string.Empty;
				kindPen = 0;
				color = 0;
				gender = 0;
				age = 0;
				subject  = 0;
				club = 0;
				address = 0;
				tactics = 0;
				achieve1 = 0;
				achieve2 = 0;
				achieveLink = 0;
				color = 0;
			}
        }
        ///おひきつぎ
		public struct TakeOver{ 
			public string takeOverId;
			public void Init() {
				takeOverId = string.Empty;
			}
		}
		///ユーザー情報更新用
		public struct UpdateUser{ 
			/// <summary>
			/// When true, UpdateUserDataAsync moves editableTime to the server time minus 9 hours
			/// plus 7 days. When false, the stored value is left unchanged.
			/// </summary>
			public bool editableTimeFlg;
			public void Init() {
				editableTimeFlg = true;
			}
		}
		///デイリーランキング表示用
		public struct GetDailyRanking{ 
			/// <summary>
			/// False makes GetDailyRankingAsync read yesterday's day column. On the first day of a
			/// month, that also means reading the previous month's record.
			/// </summary>
			public bool today;
			public void Init() {
				today = true;
			}
		}
		///ステージ情報送信
		public struct SendStageData{ 
			/// <summary>
			/// Slot number from 0 to MY_STAGE_MAX-1. It indexes both stageIdList and
			/// myStageData.stageList in SendStageDataAsync.
			/// </summary>
			public int myStageIndex;
			public string stageName;
            public string stageData;
       
			public void Init() {
				myStageIndex = 0;
				stageName = string.Empty;
				stageData = string.Empty;
			}
		}
		public struct ChooseStageData {
			public string stageId;
			
			public void Init() {
				stageId = string.Empty;
			}
		}
		///ステージ結果
		public struct ResultStage{ 
			/// <summary>
			/// perBreakFlg counts the play as a clear, and favorite is the desired favorite state
			/// after the play. If next is true, AccessEnqueue also queues FIND_STAGE_DATA right
			/// after RESULT_STAGE.
			/// </summary>
			public bool perBreakFlg;
			public bool favorite;
			public bool next;
			public void Init() {
				perBreakFlg = false;
				favorite = false;
				next = false;
			}
		}

		///チャレンジランキング送信
		public struct SendChallengeRanking{
			public string userName;
			public int country;
			/// <summary>
			/// Lower is better: GetChallengeRankingAsync sorts ascending and treats 100 or more as
			/// no entry for that day.
			/// </summary>
			public int stroke;
			public int kindPen;
			public int color;

			public void Init() {
				userName = string.Empty;
				country = 0;
				stroke = 0;
				kindPen = 0;
				color = 0;
			}
		}
		///チャレンジランキング
		public struct GetChallengeRanking{ 
			/// <summary>
			/// False shifts the read to yesterday's day column and month, as MonthToString and
			/// DayToString do.
			/// </summary>
			public bool today;
			public void Init() {
				today = true;
			}
		}
		///お気に入りの削除
		public struct DeleteFavoriteStageData{ 
			public string stageId;
			public void Init() {
				stageId = string.Empty;
			}
		}
        
    }

	///---ユーザーデータを収納しておく
	public struct UserData{					//ユーザーの情報
		public string userId;					//オブジェクトID
		public string userName;					//ユーザー名
		public USER_STATUS userStatus;			//ユーザーのステータス
		public int kindPen;						//Penの種類
		public int color;						//Penの色
		public int gender;						//性別
		public int age;							//年齢
		public int subject;						//学部
		public int club;						//サークル
		public int address;						//都道府県
		public int tactics;						//戦局
		public int achieve1;					//今まで達成した事
		public int achieve2;					//今まで達成した事
		public int achieveLink;					//達成した時にもらえるリンク番号
		public int battleWin;					//対戦の勝利数
		public int battleLose;					//敗北数
		public int battleDraw;					//引き分け数
		public int battlePoint;					//勝利ポイント
		public int battleChallenged;			//挑まれた回数
		public DateTime editableTime;			//編集可能になみ時刻
		public DateTime loginTime;				//ログインしたジコク
		public PLATFORM platform;				//プラットフォーム

		/// <summary>
		/// Copies a UserData record into this struct, taking the ID from the record's objectId. Any
		/// column the record lacks leaves that field with whatever value it held before.
		/// </summary>
		public void Init( NCMBObject user ) {
			userId = user.ObjectId;
			if( user.ContainsKey(FIELD_USER_NAME) ){
				userName = Convert.ToString( user[FIELD_USER_NAME] );
			}
			if( user.ContainsKey(FIELD_USER_STATUS) ){
				// The int is cast straight to the enum without a range check, so an unknown number
				// becomes an unnamed USER_STATUS value.
				userStatus = (USER_STATUS)( Convert.ToInt32( user[FIELD_USER_STATUS] )  );
			}
			if( user.ContainsKey(FIELD_KIND_PEN) ){
				kindPen = Convert.ToInt32( user[FIELD_KIND_PEN]  );
			}
			if( user.ContainsKey(FIELD_COLOR) ){
				color = Convert.ToInt32( user[FIELD_COLOR] ) ;
			}
			if( user.ContainsKey(FIELD_GENDER) ){
				gender = Convert.ToInt32( user[FIELD_GENDER] );
			}
			if( user.ContainsKey(FIELD_AGE) ){
				age = Convert.ToInt32( user[FIELD_AGE] );
			}
			if( user.ContainsKey(FIELD_SUBJECT) ){
				subject = Convert.ToInt32( user[FIELD_SUBJECT] );
			}
			if( user.ContainsKey(FIELD_CLUB) ){
				club = Convert.ToInt32( user[FIELD_CLUB] );
			}
			if( user.ContainsKey(FIELD_ADDRESS) ){
				address = Convert.ToInt32( user[FIELD_ADDRESS] );
			}
			if( user.ContainsKey(FIELD_TACTICS) ){
				tactics = Convert.ToInt32( user[FIELD_TACTICS] );
			}
			if( user.ContainsKey(FIELD_ACHIEVE1) ){
				achieve1 = Convert.ToInt32( user[FIELD_ACHIEVE1] );
			}
			if( user.ContainsKey(FIELD_ACHIEVE2) ){
				achieve2 = Convert.ToInt32( user[FIELD_ACHIEVE2] );
			}
			if( user.ContainsKey(FIELD_ACHIEVE_LINK) ){
				achieveLink = Convert.ToInt32( user[FIELD_ACHIEVE_LINK] );
			}
			if( user.ContainsKey(FIELD_BATTLE_WIN) ){
				battleWin = Convert.ToInt32( user[FIELD_BATTLE_WIN] );
			}
			if( user.ContainsKey(FIELD_BATTLE_LOSE) ){
				battleLose = Convert.ToInt32( user[FIELD_BATTLE_LOSE] );
			}
			if( user.ContainsKey(FIELD_BATTLE_DRAW) ){
				battleDraw = Convert.ToInt32( user[FIELD_BATTLE_DRAW] );
			}
			if( user.ContainsKey(FIELD_BATTLE_POINT) ){
				battlePoint = Convert.ToInt32( user[FIELD_BATTLE_POINT] );
			}
			if( user.ContainsKey(FIELD_BATTLE_CHALLENGED) ){
				battleChallenged = Convert.ToInt32( user[FIELD_BATTLE_CHALLENGED] );
			}
			if( user.ContainsKey(FIELD_EDITABLE_TIME) ){
				editableTime = Convert.ToDateTime( user[FIELD_EDITABLE_TIME] );
			}
			if( user.ContainsKey(FIELD_LOGIN_TIME) ){
				loginTime = Convert.ToDateTime( user[FIELD_LOGIN_TIME] );
			}
			if( user.ContainsKey(FIELD_PLATFORM) ){
				platform = (PLATFORM)( Convert.ToInt32( user[FIELD_PLATFORM] )  );
			}
			if( user.ContainsKey(FIELD_COLOR) ){
				color = Convert.ToInt32( user[FIELD_COLOR] )  ;
			}
		}
		/// <summary>
		/// Reads a DailyRanking record rather than a UserData record. The ID comes from the userId
		/// column, because the ranking record's own objectId is not the user's ID. Missing columns
		/// keep their prior values.
		/// </summary>
		public void InitRanking( NCMBObject user ) {
			if( user.ContainsKey(FIELD_USER_ID) ){
				userId = Convert.ToString( user[FIELD_USER_ID] );
			}
			if( user.ContainsKey(FIELD_USER_NAME) ){
				userName = Convert.ToString( user[FIELD_USER_NAME] );
			}
			if( user.ContainsKey(FIELD_USER_STATUS) ){
				userStatus = (USER_STATUS)( Convert.ToInt32( user[FIELD_USER_STATUS] )  );
			}
			if( user.ContainsKey(FIELD_KIND_PEN) ){
				kindPen = Convert.ToInt32( user[FIELD_KIND_PEN]  );
			}
			if( user.ContainsKey(FIELD_COLOR) ){
				color = Convert.ToInt32( user[FIELD_COLOR] ) ;
			}
			if( user.ContainsKey(FIELD_GENDER) ){
				gender = Convert.ToInt32( user[FIELD_GENDER] );
			}
			if( user.ContainsKey(FIELD_AGE) ){
				age = Convert.ToInt32( user[FIELD_AGE] );
			}
			if( user.ContainsKey(FIELD_SUBJECT) ){
				subject = Convert.ToInt32( user[FIELD_SUBJECT] );
			}
			if( user.ContainsKey(FIELD_CLUB) ){
				club = Convert.ToInt32( user[FIELD_CLUB] );
			}
			if( user.ContainsKey(FIELD_ADDRESS) ){
				address = Convert.ToInt32( user[FIELD_ADDRESS] );
			}
			if( user.ContainsKey(FIELD_TACTICS) ){
				tactics = Convert.ToInt32( user[FIELD_TACTICS] );
			}
			if( user.ContainsKey(FIELD_ACHIEVE1) ){
				achieve1 = Convert.ToInt32( user[FIELD_ACHIEVE1] );
			}
			if( user.ContainsKey(FIELD_ACHIEVE2) ){
				achieve2 = Convert.ToInt32( user[FIELD_ACHIEVE2] );
			}
			if( user.ContainsKey(FIELD_ACHIEVE_LINK) ){
				achieveLink = Convert.ToInt32( user[FIELD_ACHIEVE_LINK] );
			}
			if( user.ContainsKey(FIELD_BATTLE_WIN) ){
				battleWin = Convert.ToInt32( user[FIELD_BATTLE_WIN] );
			}
			if( user.ContainsKey(FIELD_BATTLE_LOSE) ){
				battleLose = Convert.ToInt32( user[FIELD_BATTLE_LOSE] );
			}
			if( user.ContainsKey(FIELD_BATTLE_DRAW) ){
				battleDraw = Convert.ToInt32( user[FIELD_BATTLE_DRAW] );
			}
			if( user.ContainsKey(FIELD_BATTLE_POINT) ){
				battlePoint = Convert.ToInt32( user[FIELD_BATTLE_POINT] );
			}
			if( user.ContainsKey(FIELD_BATTLE_CHALLENGED) ){
				battleChallenged = Convert.ToInt32( user[FIELD_BATTLE_CHALLENGED] );
			}
			if( user.ContainsKey(FIELD_EDITABLE_TIME) ){
				editableTime = Convert.ToDateTime( user[FIELD_EDITABLE_TIME] );
			}
			if( user.ContainsKey(FIELD_LOGIN_TIME) ){
				loginTime = Convert.ToDateTime( user[FIELD_LOGIN_TIME] );
			}
			if( user.ContainsKey(FIELD_PLATFORM) ){
				platform = (PLATFORM)( Convert.ToInt32( user[FIELD_PLATFORM] )  );
			}
		}
	}
	/// <summary>
	/// A stage is either an empty local slot (Init with an index) or a copy of a StageList record
	/// (Init with an NCMBObject). emptyFlg tells the two cases apart.
	/// </summary>
	public struct StageData{				//ステージの情報
		public string creatorId;				//作者のID
		public string stageId;					//ステージのID
		public string stageName;				//ステージ名
		public STAGE_STATUS stageState;			//ステージのステータス
		public int stageIndex;						//自分のindex
		public long playNum;					//プレイした数
		public long perBreakNum;				//クリアした数
		public double perBreakRate;				//クリアレート
		public string stageData;				//ステージの情報
		public long favorite;					//お気に入りの数
		public DateTime createTime;				//ステージの作成時刻
		public bool emptyFlg;					//空ですか

		/// <summary>
		/// Marks the slot as empty. stageIndex is the slot position, and createTime is set to the
		/// device's local time rather than the server clock.
		/// </summary>
		public void Init( int _index ) {
			creatorId = string.Empty;
			stageId = string.Empty;
			stageName = string.Empty;
			stageState = STAGE_STATUS.NONE;
			stageIndex = _index;
			playNum = 0;
			perBreakNum = 0;
			perBreakRate = 0;
			stageData = string.Empty;
			favorite = 0;
			createTime = DateTime.Now;
			emptyFlg = true;
		}

		/// <summary>
		/// Fills the struct from a StageList record. Columns the record lacks keep their previous
		/// values, and emptyFlg becomes false.
		/// </summary>
		public void Init( NCMBObject stage ) {
			stageId = stage.ObjectId;
			if( stage.ContainsKey(FIELD_CREATOR_ID) ){
				creatorId = Convert.ToString( stage[FIELD_CREATOR_ID] );
			}
			if( stage.ContainsKey(FIELD_STAGE_NAME) ){
				stageName = Convert.ToString( stage[FIELD_STAGE_NAME] );
			}
			if( stage.ContainsKey(FIELD_STAGE_STATUS) ){
				stageState = (STAGE_STATUS)( Convert.ToInt32( stage[FIELD_STAGE_STATUS] )  );
			}
			if( stage.ContainsKey(FIELD_STAGE_INDEX) ){
				stageIndex = Convert.ToInt32( stage[FIELD_STAGE_INDEX] );
			}
			if( stage.ContainsKey(FIELD_PLAY_NUM) ){

				playNum = Convert.ToInt64( stage[FIELD_PLAY_NUM] );
				
			}
			if( stage.ContainsKey(FIELD_PER_BREAK_NUM) ){
				perBreakNum = Convert.ToInt64( stage[FIELD_PER_BREAK_NUM] );
			}
			if( stage.ContainsKey(FIELD_PER_BREAK_RATE) ){
				perBreakRate = Convert.ToDouble( stage[FIELD_PER_BREAK_RATE] );
			}
			if( stage.ContainsKey(FIELD_STAGE_DATA) ){
				stageData = Convert.ToString( stage[FIELD_STAGE_DATA] );
			}
			if( stage.ContainsKey(FIELD_FAVORITE) ){
				favorite = Convert.ToInt64( stage[FIELD_FAVORITE]);
			}
			// The favorite count can go below zero through the -1 increments in ResultStageAsync
			// and DeleteFavoriteStageDataAsync. The local copy shows such values as 0; for
			// example, a server value of -2 becomes 0.
			if( favorite < 0 ){
				favorite = 0;
			}
			if( stage.ContainsKey(FIELD_CREATE_TIME) ){
				createTime = Convert.ToDateTime( stage[FIELD_CREATE_TIME] );
			}
			emptyFlg = false;
		}
        /// <summary>
        /// Reads one of the two stages stored in a ChallengeStage2 record: num 1 reads
        /// stageId1/stageData1, and any other value reads stageId2/stageData2. The name and
        /// counters are not touched, so they keep their values from the last Init.
        /// </summary>
        public void InitChallenge( NCMBObject stage ,int num) {
            if (num == 1)
            {
                if (stage.ContainsKey("stageId1"))
                {
                    stageId = Convert.ToString(stage["stageId1"]);
                }
                if (stage.ContainsKey("stageData1"))
                {
                    stageData = Convert.ToString(stage["stageData1"]);
                }
            }
            else
            {
                if (stage.ContainsKey("stageId2"))
                {
                    stageId = Convert.ToString(stage["stageId2"]);
                }
                if (stage.ContainsKey("stageData2"))
                {
                    stageData = Convert.ToString(stage["stageData2"]);
                }
            }
            emptyFlg = false;
		}

	}
	/// <summary>
	/// One row of the challenge ranking, built from a ChallengeRanking record by
	/// GetChallengeRankingAsync.
	/// </summary>
	public struct ChallengeUserData{				//チャレンジしたユーザー情報
		public string creatorId;
		public string userName;
		public int stroke;
		public int country;
		public int kindPen;
		public int color;
		public int num;

		/// <summary>
		/// num 999 is a placeholder rank. The _index argument is not read.
		/// </summary>
		public void Init( int _index ) {
			creatorId = string.Empty;
			userName = string.Empty;
			stroke = 0;
			country = 0;
			kindPen = 0;
			color = 0;
			num = 999;
		}

		/// <summary>
		/// stroke comes from the column named after the day of the month, e.g. days 7 reads
		/// "7days". Missing columns leave their fields unchanged.
		/// </summary>
		public void Init( NCMBObject stage ,int days) {
			if( stage.ContainsKey(FIELD_CREATOR_ID) ){
				creatorId = Convert.ToString( stage[FIELD_CREATOR_ID] );
			}
			if( stage.ContainsKey(FIELD_USER_NAME) ){
				userName = Convert.ToString( stage[FIELD_USER_NAME] );
			}
			if( stage.ContainsKey(days+"days") ){
				stroke = Convert.ToInt32( stage[days+"days"] );
			}
			if( stage.ContainsKey(FIELD_COUNTRY) ){
				country = Convert.ToInt32( stage[FIELD_COUNTRY] );
			}
			if( stage.ContainsKey(FIELD_KIND_PEN) ){
				kindPen = Convert.ToInt32( stage[FIELD_KIND_PEN] );
			}
			if( stage.ContainsKey(FIELD_COLOR) ){
				color = Convert.ToInt32( stage[FIELD_COLOR] );
			}
		}
	}

	//---マイステージを収納しておく
	public struct MyStageData{				//クリエイターの情報
		/// <summary>
		/// Always MY_STAGE_MAX entries after Init. GetStageDataAsync overwrites the slots whose
		/// stageIndex matches a fetched record.
		/// </summary>
		public StageData[] stageList;			//自分の作ったステージリスト

		public void Init() {
			stageList = new StageData [MY_STAGE_MAX];
			for (int i = 0; i < MY_STAGE_MAX; i++) {
				stageList[i].Init( i );
			}
		}
    }

	///---ランキング時の比較用データ

	public struct ProfileData{
		/// <summary>
		/// index is the row in the matching NetworkFieldList table, and count is the points for
		/// that row. Keeping index lets the caller identify entries after the array is sorted by
		/// count.
		/// </summary>
		public int index;
		public int count;

		public void Init( int _index ,int _count){
			index = _index;
			count = _count;
		}
	}

	///---戻すデータの収納
	public struct ReturnData{
		public RESULT result;
		public ServerData serverData;
		public ProfileRanking profileRanking;
		public DailyRanking dailyRanking;
		public ChallengeRanking challengeRanking;
		public ChallngeYesterdayNum challngeYesterdayNum;
		/// <summary>
		/// Resets only result, serverData and the yesterday rank. The ranking arrays are rebuilt by
		/// the step that fills them, so they still hold the last request's data until that step
		/// runs again.
		/// </summary>
		public void Init(){
			result = RESULT.FALSE;
			serverData.Init();
			challngeYesterdayNum.Init();
        }

		//サーバーのステータス
		public struct ServerData{
			public int version;
			public string message;
			public SERVER_STATUS status;

			public void Init(){
				version = 1;
				message = string.Empty;
				status = SERVER_STATUS.NORMAL;
			}
		}

		//プロフィールランキング
		public struct ProfileRanking{
			public ProfileData[] addressRankArray;
			public ProfileData[] subjectRankArray;
			public ProfileData[] clubRankArray;
			public int addressRankAll;
			public int subjectRankAll;
			public int clubRankAll;

			public void Init(){
				// One entry per row of each NetworkFieldList table. GetProfileRankingAsync fills
				// and sorts these arrays.
				addressRankArray = new ProfileData[ NetworkFieldList.AddressList.GetLength(0) ];
				subjectRankArray = new ProfileData[ NetworkFieldList.SubjectList.GetLength(0) ];
				clubRankArray = new ProfileData[ NetworkFieldList.ClubList.GetLength(0) ];
				addressRankAll = 0;
				subjectRankAll = 0;
				clubRankAll = 0;
			}
		}
		///---デイリーランキング
		public struct DailyRanking{
			public UserData[] rankArray;

			/// <summary>
			/// Sized exactly to the number of records the query returned.
			/// </summary>
			public void Init( int _count ){
				rankArray = new UserData[_count];
			}
		}
		//---チャレンジランキング
		public struct ChallengeRanking {
			public ChallengeUserData[] rankArray;

			public void Init(int _count) {
                rankArray = new ChallengeUserData[_count];
            }
		}

		//---チャレンジランキング
		public struct ChallngeYesterdayNum {
			public int num;

			public void Init() {
				// 1000 is the value returned when the device has no stored stroke for yesterday.
				// Otherwise it is replaced by the count from the server.
				num = 1000;
			}
		}
	}

	//---時間を管理しておくよ
	public struct Clock{
		/// <summary>
		/// Set by StartClock: clockTime is recomputed in FixedUpdate from startClockTime plus the
		/// real seconds elapsed since startRealTime.
		/// </summary>
		public bool startClockFlg;							//時刻の更新を始めるか
		public DateTime clockTime;							//時刻
		public DateTime startClockTime;						//時刻進める初め
		public float startRealTime;							//ゲーム開始時のリアルタイム
		
		public StaminaClock staminaClock;

		/// <summary>
		/// Until StartClock runs, startClockFlg stays false and clockTime stays at the device's
		/// local time taken here.
		/// </summary>
		public void Init() {
			startClockFlg = false;
			clockTime = DateTime.Now;
			startClockTime = new DateTime();
			startRealTime = 0;
			staminaClock.Init();
		}

		//---スタミナの日時を管理
		public struct StaminaClock{
			public TimeSpan healTimeSpan;							//時間差
			public DateTime startHealTime;							//回復が始まった時刻
			public bool startHealFlg;								//回復を始めているか

			public void Init(){
				// One stamina point every 10 minutes. StaminaHeal, StaminaHealed and
				// StaminaWaitingTime all divide or offset by this span.
				healTimeSpan =  new TimeSpan( 0, 10, 0 );			//10分ごとに回復
				startHealTime = new DateTime();
				startHealFlg = false;
			}
		}
	}

	//---複数キーでの比較
	private class MultiKeyComp<T> : IComparer<T> {
		private Comparison<T>[] comps;

		public MultiKeyComp( params Comparison<T>[] c ) {
			comps = c;
		}

		/// <summary>
		/// Tries each comparison in order and returns the first non-zero result, or 0 if all
		/// comparisons tie. With count descending then index ascending, entries {idx0:5, idx1:7,
		/// idx2:5} sort as idx1, idx0, idx2.
		/// </summary>
		public int Compare( T x, T y ) {
			int result = 0;
			foreach( Comparison<T> comp in comps ){
				if( ( result = comp( x, y ) ) != 0 ){
					break;
				}
			}
			return result;
		}
	}


	//---通信に使う変数宣言
	public NETWORK_KIND NetworkKind;

	/// <summary>
	/// The mode of the last find request. CallFindStageData discards the cached stage pool when the
	/// mode changes, so stages from one mode's query are not served for another.
	/// </summary>
	private FIND_MODE findMode;
	private ArgData argData;														//引数のデータ群
	public UserData myData;                                                         //自分のデータ
	public UserData rivalData;														//戦う対象者のデータ
	/// <summary>
	/// Filled step by step as the queue runs and handed to the callback by _CallbackData.
	/// </summary>
	private ReturnData returnData;													//アクセスが終わった時にForeGround側に渡すデータ

	public MyStageData myStageData;													//自分のステージデータ
	/// <summary>
	/// The objectId of this player's UserData record. It is loaded from PlayerPrefs, set by
	/// SignUpAsync and ChangeId, and looked up by LoginAsync.
	/// </summary>
	private string userId = string.Empty;												//ユーザーID
	/// <summary>
	/// Generated locally on first run. It tags the player's stages and challenge ranking rows and
	/// excludes them from stage searches.
	/// </summary>
	private string creatorId = string.Empty;											//ステージごとに振り分けられる
	/// <summary>
	/// Short code stored on the user record. Entering it on another device finds the account in
	/// TakeOverAsync.
	/// </summary>
	private string takeoverId = string.Empty;											//引き継ぎID

	public StageData findStageData;													//探し出したステージデータ
	/// <summary>
	/// Filled only by FavoriteStageDataAsync, in the same order as findStageObjectList.
	/// </summary>
	public List<StageData> findStageDataList;

	/// <summary>
	/// Set only by StartClock. Sign-up, login and takeover write it as timestamps, and TimeAsync
	/// uses it to prune old battles.
	/// </summary>
	private DateTime serverTime = new DateTime();									//サーバー上の時刻
	private Clock clock;															//アクセスを始めた時刻

	private CallBackData callbackData;												//デリゲートで外部への返却
	
	/// <summary>
	/// The head is the step currently running. AccessEnd removes it only on SUCCESS or SERVER_INFO.
	/// </summary>
	public Queue<ACCESS_KIND> AccessQueue = new Queue<ACCESS_KIND>();				//アクセス用

	private BATTLE_RESULT battleResult = BATTLE_RESULT.DRAW;
	/// <summary>
	/// Parallel to battleTimeList: the same index is the same battle. Both lists are persisted,
	/// pruned in TimeAsync after a day, and used to exclude recent opponents in FindRivalAsync.
	/// </summary>
	private List<string> battleIdList = new List<string>();							//対戦した相手のIDリスト
	private List<DateTime> battleTimeList = new List<DateTime>();					//対戦した時刻リスト

	public List<string> stageIdList;													//作ったステージリスト
	/// <summary>
	/// Stage IDs the player marked as favorite. ResultStageAsync and DeleteFavoriteStageDataAsync
	/// persist it after each change.
	/// </summary>
	public List<string> favoriteStageList = new List<string>();								//気に入ったステージリスト

	/// <summary>
	/// Seconds since AccessInit, advanced in FixedUpdate while accessFlg is set. _CallbackData uses
	/// it to pad each request to one second.
	/// </summary>
	private float accessWaitTime;													//アクセス時にかかった時間
	/// <summary>
	/// Set by every Call* method. Only CallFindRival sets it to false; Awake and every other entry
	/// point set it to true.
	/// </summary>
	public bool popNaiveAd;

	//---NCMBObject
	private NCMBObject myObject;
	private NCMBObject rivalObject;
	private NCMBObject findStageObject;
	/// <summary>
	/// Shuffled pool from the last stage query, consumed from the front by FindStageDataAsync. In
	/// favorite mode it holds the whole favorite list for PlayFavoriteIndex.
	/// </summary>
	public List<NCMBObject> findStageObjectList;
	/// <summary>
	/// The ChallengeStage2 record whose two stages are read by InitChallenge. SetNextChallengeStage
	/// switches to its second stage.
	/// </summary>
	private NCMBObject challengeStageObject;

    /// <summary>
    /// True from AccessInit until the callback fires. GetAccessFlg exposes it.
    /// </summary>
    private bool accessFlg;
	public bool showAcceccDialogFlg;

	/// <summary>
	/// Filled by TestAsync with the takeOverData column of each fetched record.
	/// </summary>
	public string[] takeOverData;

	//--------------------------------------------------------------------

	// Use this for initialization
	new public void Awake() {
		popNaiveAd = true;
		// creatorId and takeoverId are generated only when no creator ID is stored, then
		// persisted, so they stay fixed across launches.
		if( PlayerPrefs.GetString( DEFINE_CREATOR_ID,string.Empty ) == string.Empty ){
			creatorId = GenerateId( 20 );
			takeoverId = GenerateId( 10 );
			PlayerPrefs.SetString( DEFINE_CREATOR_ID,creatorId );
			PlayerPrefs.SetString( DEFINE_TAKEOVER_ID,takeoverId );
			PlayerPrefs.Save();
		}
		userId = PlayerPrefs.GetString( DEFINE_USER_ID,string.Empty );
		creatorId = PlayerPrefs.GetString( DEFINE_CREATOR_ID,string.Empty );
		takeoverId = PlayerPrefs.GetString( DEFINE_TAKEOVER_ID,string.Empty );
		stageIdList = PlayerPrefsUtility.LoadList<string>( DEFINE_STAGE_ID_LIST );
		// Pads the stored stage ID list to MY_STAGE_MAX entries with the filler ID. For example, 3
		// stored IDs give slots 3 to 19 set to "none". A list already at the maximum length is
		// left as is.
		if( stageIdList.Count < MY_STAGE_MAX ){
			string[] list = new string[ MY_STAGE_MAX ];
			for( int i=0; i<stageIdList.Count; i++ ){
				list[i] = stageIdList[i];
			}
			for( int i=stageIdList.Count; i<MY_STAGE_MAX; i++ ){
				if( list[i] == string.Empty || list[i] == null ){
					list[i] = DEFAULT_USER_ID;
				}
			}
			stageIdList = new List<string>( list );
			PlayerPrefsUtility.SaveList<string>( DEFINE_STAGE_ID_LIST,stageIdList );
		}

		myData = new UserData();
		rivalData = new UserData();

		myObject = null;
		rivalObject = null;
		findStageObject = null;
		findStageObjectList = new List<NCMBObject>();
		if( Application.platform == RuntimePlatform.Android ){
			myData.platform = PLATFORM.ANDROID;
		}
		else if( Application.platform == RuntimePlatform.IPhonePlayer ){
			myData.platform = PLATFORM.iOS;
		}
		else{
			myData.platform = PLATFORM.OTHER;
		}

		// The argument, return, clock and stage structs start in their reset states before any
		// request runs.
		argData.Init();
		returnData.Init();
		clock.Init();
		myStageData.Init();					
		findStageData.Init( 0 );
		findStageDataList = new List<StageData>();

		// The recent opponents and favorites are restored from PlayerPrefs, so exclusions and
		// favorite flags survive a restart.
		battleIdList = PlayerPrefsUtility.LoadList<string>( DEFINE_BATTLE_ID_LIST );
		battleTimeList = PlayerPrefsUtility.LoadList<DateTime>( DEFINE_BATTLE_TIME_LIST );
		favoriteStageList = PlayerPrefsUtility.LoadList<string>( DEFINE_FAVORITE_ID_LIST );
	}
	//------------------------------
	///---ユーザー情報リセット
	public void DataReset(){
		// Stores the default DateTime string as the stamina start, which StaminaDown reads as "no
		// start saved". It then stores a freshly generated 20-character user ID and leaves the
		// sign-up flag at 1.
		PlayerPrefs.SetInt( DEFINE_SIGN_UP, 0 );
		PlayerPrefs.SetString( DEFINE_START_HEAL_TIME,new DateTime().ToString() );
		userId = GenerateId( 20 );
        
		PlayerPrefs.SetString( DEFINE_USER_ID, userId );
		PlayerPrefs.SetInt( DEFINE_SIGN_UP, 1 );
		PlayerPrefs.Save();
	}
    //------------------------------
    ///---常にアクセス中
    void FixedUpdate(){
		//時刻をすすめる
		if( clock.startClockFlg ) {
			// Advances the game clock by real time since sync. For example, a sync at server
			// 12:00:00 with Time.time 5 gives 12:01:00 once Time.time reaches 65.
			clock.clockTime = clock.startClockTime.AddSeconds( Time.time - clock.startRealTime );
		}
		//アクセスにかかった時間を計測
		if( accessFlg ){
			// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so this adds one
			// physics step per call.
			accessWaitTime += Time.deltaTime;
		}
    }

	//アクセスEnqueue
	private void AccessEnqueue( NETWORK_KIND kind) {
		// Steps are appended to whatever is already queued; nothing here clears the queue first.
		NetworkKind = kind;
		switch( NetworkKind ){
			case NETWORK_KIND.TIME:
				AccessQueue.Enqueue( ACCESS_KIND.TIME );
				break;
			case NETWORK_KIND.SIGN_UP:
				// Every request that starts with TIME checks the server version and status and
				// syncs the clock before its own step runs.
				AccessQueue.Enqueue( ACCESS_KIND.TIME );
				AccessQueue.Enqueue( ACCESS_KIND.SIGN_UP );
				break;
			case NETWORK_KIND.LOGIN:
				AccessQueue.Enqueue( ACCESS_KIND.TIME );
				AccessQueue.Enqueue( ACCESS_KIND.LOGIN );
				break;
			case NETWORK_KIND.TAKE_OVER:
				AccessQueue.Enqueue( ACCESS_KIND.TIME );
				AccessQueue.Enqueue( ACCESS_KIND.TAKE_OVER );
				break;
			case NETWORK_KIND.UPDATE_USER_DATA:
				AccessQueue.Enqueue( ACCESS_KIND.TIME );
				AccessQueue.Enqueue( ACCESS_KIND.UPDATE_USER_DATA );
				break;
			case NETWORK_KIND.FIND_RIVAL:
				AccessQueue.Enqueue( ACCESS_KIND.FIND_RIVAL );
				break;
			case NETWORK_KIND.BATTLE_RESULT:
				// A battle result runs five or six steps: own record, rival record, daily ranking
				// for whoever scored, then the profile ranking.
				AccessQueue.Enqueue( ACCESS_KIND.BATTLE_MY_RESULT );
				AccessQueue.Enqueue( ACCESS_KIND.BATTLE_RIVAL_RESULT );
				// Only the side that earned points gets a daily ranking update: a win updates the
				// player, a loss the rival, and a draw both.
				if (battleResult == BATTLE_RESULT.WIN){//myDailyRanking
                    AccessQueue.Enqueue(ACCESS_KIND.SEND_MY_DAILY_RANKING);
                }
                else if (battleResult == BATTLE_RESULT.LOSE){//rivalDailyRanking
                    AccessQueue.Enqueue(ACCESS_KIND.SEND_RIVAL_DAILY_RANKING);
                }
                else if (battleResult == BATTLE_RESULT.DRAW)
                {
                    AccessQueue.Enqueue(ACCESS_KIND.SEND_MY_DAILY_RANKING);
                    AccessQueue.Enqueue(ACCESS_KIND.SEND_RIVAL_DAILY_RANKING);
                }
				AccessQueue.Enqueue( ACCESS_KIND.SEND_PROFILE_RANKING );
				break;
			case NETWORK_KIND.GET_PROFILE_RANKING:
				AccessQueue.Enqueue( ACCESS_KIND.GET_PROFILE_RANKING );
				break;
			case NETWORK_KIND.GET_DAILY_RANKING:
				
				AccessQueue.Enqueue( ACCESS_KIND.GET_DAILY_RANKING );
				break;
			case NETWORK_KIND.GET_STAGE_DATA:
				AccessQueue.Enqueue( ACCESS_KIND.GET_STAGE_DATA );
				break;
			case NETWORK_KIND.SEND_STAGE_DATA:
				AccessQueue.Enqueue( ACCESS_KIND.SEND_STAGE_DATA );
				break;
			case NETWORK_KIND.FIND_STAGE_DATA:
				AccessQueue.Enqueue( ACCESS_KIND.FIND_STAGE_DATA );
				break;
			case NETWORK_KIND.FAVORITE_STAGE_DATA:
				AccessQueue.Enqueue( ACCESS_KIND.FAVORITE_STAGE_DATA );
				break;
			case NETWORK_KIND.DELETE_FAVORITE_STAGE_DATA:
				AccessQueue.Enqueue( ACCESS_KIND.DELETE_FAVORITE_STAGE_DATA );
				break;
			case NETWORK_KIND.CHOOSE_STAGE_DATA:
				AccessQueue.Enqueue( ACCESS_KIND.CHOOSE_STAGE_DATA );
				break;
			case NETWORK_KIND.RESULT_STAGE:
				AccessQueue.Enqueue( ACCESS_KIND.RESULT_STAGE );
				// With next set, the stage result is saved first and then the next stage is pulled
				// from the find pool in the same chain.
				if( argData.resultStage.next ){
					AccessQueue.Enqueue( ACCESS_KIND.FIND_STAGE_DATA );
				}
				break;
			case NETWORK_KIND.CHALLENGE_STAGE:
				AccessQueue.Enqueue( ACCESS_KIND.TIME );
				AccessQueue.Enqueue( ACCESS_KIND.CHALLENGE_STAGE );
                break;
            case NETWORK_KIND.SEND_CHALLENGE_RANKING:
                AccessQueue.Enqueue(ACCESS_KIND.SEND_CHALLENGE_RANKING);
                
				break;
			case NETWORK_KIND.GET_CHALLENGE_RANKING:
				AccessQueue.Enqueue( ACCESS_KIND.TIME );
				AccessQueue.Enqueue( ACCESS_KIND.GET_CHALLENGE_RANKING );
				break;
			case NETWORK_KIND.GET_CHALLENGE_YESTERDAY_NUM:
				AccessQueue.Enqueue( ACCESS_KIND.GET_CHALLENGE_YESTERDAY_NUM );
				
				break;
			case NETWORK_KIND.TEST:
				AccessQueue.Enqueue( ACCESS_KIND.TEST );
				
				break;
		}
		// Logs the queued steps, one per line, for debugging.
		ACCESS_KIND[] kindList = AccessQueue.ToArray();
		string msg = string.Empty;
		for( int i=0;i<AccessQueue.Count;i++ ){
			msg += kindList[i] + "\n";
		}
		UnityEngine.Debug.Log( msg );
	}
	//--------------------------------------------------------

	IEnumerator _DebugError() {
		// Stands in for a network call when debugError is on: it waits one second, then fails the
		// request.
		yield return new WaitForSeconds( 1.0f );
		//--アクセス終了---
		AccessEnd( RESULT.FALSE );
	}
	//アクセス開始
	private void AccessStart() {
		if( debugError ){
			StartCoroutine( _DebugError() );
			return;
		}
		StartAccess();
	}
	//実際にアクセス始める
	private void StartAccess() {
		// Peeks without dequeuing. The step stays at the head until AccessEnd removes it, so Retry
		// re-runs the same head step.
		switch( AccessPeek() ) {
			case ACCESS_KIND.TIME:
				TimeAsync();
				break;
			case ACCESS_KIND.SIGN_UP:
				SignUpAsync();
				break;
			case ACCESS_KIND.LOGIN:
				LoginAsync();
				break;
			case ACCESS_KIND.TAKE_OVER:
				TakeOverAsync();
				break;
			case ACCESS_KIND.UPDATE_USER_DATA:
				UpdateUserDataAsync();
				break;
			case ACCESS_KIND.FIND_RIVAL:
				FindRivalAsync();
				break;
			case ACCESS_KIND.BATTLE_MY_RESULT:
				BattleMyResultAsync();
				break;
			case ACCESS_KIND.BATTLE_RIVAL_RESULT:
				BattleRivalResultAsync();
				break;
			case ACCESS_KIND.SEND_PROFILE_RANKING:
				SendProfileRankingAsync();
				break;
			case ACCESS_KIND.GET_PROFILE_RANKING:
				GetProfileRankingAsync();
				break;
			case ACCESS_KIND.SEND_MY_DAILY_RANKING:
				SendMyDailyRankingAsync();
				break;
			case ACCESS_KIND.SEND_RIVAL_DAILY_RANKING:
				SendRivalDailyRankingAsync();
				break;
			case ACCESS_KIND.GET_DAILY_RANKING:
				GetDailyRankingAsync();
				break;
			case ACCESS_KIND.GET_STAGE_DATA:
				GetStageDataAsync();
				break;
			case ACCESS_KIND.SEND_STAGE_DATA:
				SendStageDataAsync();
				break;
			case ACCESS_KIND.FIND_STAGE_DATA:
				FindStageDataAsync();
				break;
			case ACCESS_KIND.CHOOSE_STAGE_DATA:
				ChooseStageDataAsync();
				break;
			case ACCESS_KIND.FAVORITE_STAGE_DATA:
				FavoriteStageDataAsync();
				break;
			case ACCESS_KIND.DELETE_FAVORITE_STAGE_DATA:

				DeleteFavoriteStageDataAsync();
				break;
			case ACCESS_KIND.RESULT_STAGE:
				ResultStageAsync();
				break;
			case ACCESS_KIND.CHALLENGE_STAGE:
				ChallengeStageAsync();
				break;
			case ACCESS_KIND.SEND_CHALLENGE_RANKING:
				SendChallengeRankingAsync();
				break;
			case ACCESS_KIND.GET_CHALLENGE_RANKING:
				GetChallengeRankingAsync();
				break;
			case ACCESS_KIND.GET_CHALLENGE_YESTERDAY_NUM:
				GetChallengeYesterdayNumAsync();
				break;
			case ACCESS_KIND.TEST:
				TestAsync();
				break;
		}
	}
    //--通信に失敗したら再度アクセス
    public void Retry()
	{
		
			// Restarts whatever step is now at the head of the queue.
			AccessStart();
		
    }
    //--初回アクセス
    public void AccessInit( CallBackData _callback ){
		// Resets the timing for the one-second padding and stores the callback that ends this
		// request.
		callbackData = _callback;
		accessFlg = true;
		accessWaitTime = 0;
    }
    //--アクセスのpeek
    public ACCESS_KIND AccessPeek() {
        // Queue.Peek throws InvalidOperationException on an empty queue, so a step must be queued
        // before this is called.
        return AccessQueue.Peek();
    }
    //--アクセスを停止する
    public void AccessSuspend() {
        // Replaces the queue with an empty one, so no further steps of the chain run.
        AccessQueue = new Queue<ACCESS_KIND>();
    }
    //--アクセスの終了 此処を通る時に通信が終わる
    public void AccessEnd( RESULT _result ) {
		// The result is stored before branching, so the callback always sees the last step's
		// result.
		returnData.result = _result;
		if( _result == RESULT.OLD_VERSION ){		//バージョンが古い場合
			// Reached from TimeAsync after AccessSuspend, so the queue is already empty.
			CallbackData();
		}
		if( _result == RESULT.SERVER_INFO ){			//お知らせがくる場合
			// When reached from TimeAsync the queue was already cleared, so this falls through to
			// the callback with SERVER_INFO.
			if( AccessQueue.Count > 0 ) {
				AccessQueue.Dequeue();
			}
			if( AccessQueue.Count > 0 )
			{
				AccessStart();
			}
			else
			{
				CallbackData();
			}
		}
		if( _result == RESULT.SERVER_STOP ){			//サーバーが停止中
			CallbackData();
		}
		if( _result == RESULT.NOT_FOUND ){				//指定したデータがない
			// NOT_FOUND ends the whole chain. Any remaining steps, such as a FIND_STAGE_DATA after
			// RESULT_STAGE, are dropped.
			AccessQueue = new Queue<ACCESS_KIND>();
			CallbackData();
		}
		if( _result == RESULT.FALSE ){					//失敗した時
			AccessQueue = new Queue<ACCESS_KIND>();
			CallbackData();
		}

		if( _result == RESULT.SUCCESS ){				//成功した時
			// Removes the finished step and either starts the next one or, when none remain,
			// reports SUCCESS.
			if( AccessQueue.Count > 0 ) {
				AccessQueue.Dequeue();
			}
			if( AccessQueue.Count > 0 )
			{
				AccessStart();
			}
			else
			{
				CallbackData();
			}
		}	
    }
    //--アクセス後 値を返す
	public void CallbackData(){
		StartCoroutine( _CallbackData() );
	}
	//-------------値を返す直前の処理
	IEnumerator _CallbackData() {
		// Pads the response so it arrives at least one second after AccessInit. For example, a 0.3
		// s request waits another 0.7 s; a 1.5 s request calls back at once.
		float waitTime = 1 - accessWaitTime;
		if( waitTime >0 ){
			yield return new WaitForSeconds( waitTime );
		}
		accessFlg = false;
		// accessFlg is cleared before the callback, so a Call* made from inside the callback
		// starts cleanly.
		callbackData( returnData );
	}
    ///--初回アクセス時にサーバー時間を取得
	public void CallTime( CallBackData _callback ) {
		// Every Call* follows the same order: AccessInit, store arguments, AccessEnqueue,
		// AccessStart.
		AccessInit( _callback );
		popNaiveAd = true;
		AccessEnqueue( NETWORK_KIND.TIME);
		AccessStart();
	}
	///--地標選択後のデータ送信
	public void CallSignUp( string _user_name, int _kind_pen, int _color ,int _gender,int _age, int _subject,int _club,int _address,int _tactics,int _achieve1,int _achieve2,int _achieveLink,CallBackData _callback ) {
		// The arguments go into argData.signUp and are read by SignUpAsync after the TIME step
		// finishes.
		AccessInit( _callback );
		popNaiveAd = true;
		argData.signUp.Init();
		argData.signUp.userName = _user_name;
		argData.signUp.kindPen = _kind_pen;
		argData.signUp.color = _color;
		argData.signUp.gender =_gender;
		argData.signUp.age = _age;
		argData.signUp.subject = _subject;
		argData.signUp.club = _club;
		argData.signUp.address = _address;
		argData.signUp.tactics = _tactics;
		argData.signUp.achieve1 = _achieve1;
		argData.signUp.achieve2 = _achieve2;
		argData.signUp.achieveLink = _achieveLink;
		AccessEnqueue( NETWORK_KIND.SIGN_UP);
		AccessStart();
	}
	///--ログイン
	public void CallLogin( CallBackData _callback ) {
		AccessInit( _callback );
		popNaiveAd = true;
		AccessEnqueue( NETWORK_KIND.LOGIN);
		AccessStart();
	}
	///--引き継ぎ
	public void CallTakeOver( string _take_over_id,CallBackData _callback ) {
		AccessInit( _callback );
		popNaiveAd = true;
		argData.takeOver.Init();
		argData.takeOver.takeOverId = _take_over_id;
		AccessEnqueue( NETWORK_KIND.TAKE_OVER );
		AccessStart();
	}
	///--ユーザーデータ変更
	public void CallUpdateUserData( bool _editableTimeFlg,CallBackData _callback ) {
		AccessInit( _callback );
		popNaiveAd = true;
		argData.updateUser.Init();
		argData.updateUser.editableTimeFlg = _editableTimeFlg;
		AccessEnqueue( NETWORK_KIND.UPDATE_USER_DATA );
		AccessStart();
	}
	///--対戦相手探す
	public void CallFindRival( CallBackData _callback ) {
		AccessInit( _callback );
		// The only entry point that sets popNaiveAd to false.
		popNaiveAd = false;
        AccessEnqueue( NETWORK_KIND.FIND_RIVAL);
		AccessStart();
	}
	///--対戦結果
	public void CallBattleResult( BATTLE_RESULT _battle_result ,CallBackData _callback ) {
		AccessInit( _callback );
		popNaiveAd = true;
		battleResult = _battle_result;
		AccessEnqueue( NETWORK_KIND.BATTLE_RESULT );
		AccessStart();
	}
	///--プロフィールランキング取得
	public void CallGetProfileRanking( CallBackData _callback ) {
		AccessInit( _callback );
		popNaiveAd = true;
		AccessEnqueue( NETWORK_KIND.GET_PROFILE_RANKING);
		AccessStart();
	}
	///--デイリーランキング取得
	public void CallGetDailyRanking( bool _today,CallBackData _callback ) {
		AccessInit( _callback );
		popNaiveAd = true;
		argData.getDailyRanking.Init();
		argData.getDailyRanking.today = _today;
		AccessEnqueue( NETWORK_KIND.GET_DAILY_RANKING );
		AccessStart();
	}
	///--ステージリスト取得
	public void CallGetStageData( CallBackData _callback ) {
		AccessInit( _callback );
		popNaiveAd = true;
		AccessEnqueue( NETWORK_KIND.GET_STAGE_DATA );
		AccessStart();
	}
	///--作成したステージ送信
	public void CallSendStageData( int _my_stage_index,string _name,string _data ,CallBackData _callback ) {
		AccessInit( _callback );
		popNaiveAd = true;
		argData.sendStageData.Init();
		argData.sendStageData.myStageIndex = _my_stage_index;
		argData.sendStageData.stageName = _name;
        
        argData.sendStageData.stageData = _data;
		AccessEnqueue( NETWORK_KIND.SEND_STAGE_DATA );
		AccessStart();
	}
	///--対戦ステージ取得
	public void CallFindStageData( FIND_MODE _find_mode, CallBackData _callback ) {
		AccessInit( _callback );
		popNaiveAd = true;
		// The cached pool from the previous mode is dropped only on a mode change. Repeated calls
		// in the same mode keep drawing from the existing shuffled pool.
		if( findMode != _find_mode ){
			findStageObjectList = new List<NCMBObject>();
		}
		findMode = _find_mode;
		// FAVORITE queries the favorite list instead of the general stage search.
		if( findMode == FIND_MODE.FAVORITE ){
			AccessEnqueue( NETWORK_KIND.FAVORITE_STAGE_DATA );
		}
		else{
			AccessEnqueue( NETWORK_KIND.FIND_STAGE_DATA );
		}
		
		AccessStart();
	}
	///--お気に入りの削除
	public void CallDeleteFavoriteStageData( string _id, CallBackData _callback ) {
		AccessInit( _callback );
		popNaiveAd = true;
		argData.deleteFavoriteStageData.Init();
		argData.deleteFavoriteStageData.stageId = _id;
		AccessEnqueue( NETWORK_KIND.DELETE_FAVORITE_STAGE_DATA );
		AccessStart();
	}
	///--IDでステージデータを選ぶ
	public void CallChooseStageData( string _id, CallBackData _callback ) {
		AccessInit( _callback );
		popNaiveAd = true;
		// Clears the pool, so a later FIND_STAGE_DATA runs a new query instead of serving stages
		// cached from another mode.
		findStageObjectList = new List<NCMBObject>();
		findMode = FIND_MODE.CHOOSE_ID;
		argData.chooseStageData.Init();
		argData.chooseStageData.stageId = _id;
		AccessEnqueue( NETWORK_KIND.CHOOSE_STAGE_DATA );
		AccessStart();
	}
	///--ステージ結果
	public void CallResultStage( bool _per_break, bool _favorite, bool _next ,CallBackData _callback ) {
		AccessInit( _callback );
		popNaiveAd = true;
		argData.resultStage.Init();
		argData.resultStage.perBreakFlg = _per_break;
		argData.resultStage.favorite = _favorite;
		argData.resultStage.next = _next;
		AccessEnqueue( NETWORK_KIND.RESULT_STAGE );
		AccessStart();
	}
	//チャレンジステージ取得
	public void CallChallengeStage( CallBackData _callback ) {
		AccessInit( _callback );
		popNaiveAd = true;
		// The challenge step fills findStageObjectList with its own candidate pool, so any cached
		// search results are discarded first.
		findStageObjectList = new List<NCMBObject>();
		AccessEnqueue( NETWORK_KIND.CHALLENGE_STAGE );
		AccessStart();
	}
	///--チャレンジランキング送信
	public void CallSendChallengeRanking( string _user_name, int _country, int _stroke,int _kind_pen, int _color,CallBackData _callback ) {
		AccessInit( _callback );
		popNaiveAd = true;
		argData.sendChallengeRanking.Init();
		argData.sendChallengeRanking.userName = _user_name;
		argData.sendChallengeRanking.country = _country;
		argData.sendChallengeRanking.stroke = _stroke;
		argData.sendChallengeRanking.kindPen = _kind_pen;
		argData.sendChallengeRanking.color = _color;
		AccessEnqueue( NETWORK_KIND.SEND_CHALLENGE_RANKING );
		AccessStart();
	}
	///--チャレンジランキング取得
	public void CallGetChallengeRanking( bool _today ,CallBackData _callback ) {
		AccessInit( _callback );
		popNaiveAd = true;
		argData.getChallengeRanking.Init();
		argData.getChallengeRanking.today = _today;
		AccessEnqueue( NETWORK_KIND.GET_CHALLENGE_RANKING );
		AccessStart();
	}
	///---昨日のランキング上位レベル
	public void CallGetChallengeYesterdayNum( CallBackData _callback ) {
		AccessInit( _callback );
		popNaiveAd = true;
		AccessEnqueue( NETWORK_KIND.GET_CHALLENGE_YESTERDAY_NUM );
		AccessStart();
	}
	///--テスト
	public void CallTest( CallBackData _callback ) {
		AccessInit( _callback );
		popNaiveAd = true;
		AccessEnqueue( NETWORK_KIND.TEST );
		AccessStart();
	}
    //--------------------通信（通信するデータは別ファイルにまとめた）----------------------------
    //サーバー時間を取得
    private void TimeAsync() {
		// With no connectivity at all, the request fails at once without a server call.
		if( Application.internetReachability == NetworkReachability.NotReachable ){
			AccessEnd( RESULT.FALSE );
			return;
		}

		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(  "ServerData" );
		// Only the first ServerData record is read; it carries the versions, messages and statuses
		// for each platform.
		query.Limit = 1;
		query.FindAsync( ( List<NCMBObject> objectList ,NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			else{
				returnData.serverData.Init();
				// Android and iOS read their own columns; any other platform, such as the editor,
				// reads the Android columns.
				if( Application.platform == RuntimePlatform.Android ){
					returnData.serverData.version = Convert.ToInt32( objectList[0]["android_version"] );
					returnData.serverData.message = Convert.ToString( objectList[0]["android_message"] );
					returnData.serverData.status = (SERVER_STATUS)Enum.ToObject( typeof( SERVER_STATUS ), Convert.ToInt32( objectList[0]["android_status"] ) );
				}
				else if( Application.platform == RuntimePlatform.IPhonePlayer ){
					returnData.serverData.version = Convert.ToInt32( objectList[0]["iOS_version"] );
					returnData.serverData.message = Convert.ToString( objectList[0]["iOS_message"] );
					returnData.serverData.status = (SERVER_STATUS)Enum.ToObject( typeof( SERVER_STATUS ), Convert.ToInt32( objectList[0]["iOS_status"] ) );
				}
				else{
					returnData.serverData.version = Convert.ToInt32( objectList[0]["android_version"] );
					returnData.serverData.message = Convert.ToString( objectList[0]["android_message"] );
					returnData.serverData.status = (SERVER_STATUS)Enum.ToObject( typeof( SERVER_STATUS ), Convert.ToInt32( objectList[0]["android_status"] ) );
				}
				// TIME is at the head of the queue whenever this runs from StartAccess, so the
				// version and status gate applies to every queued TIME step.
				if( AccessQueue.Contains( ACCESS_KIND.TIME ) ||
					AccessQueue.Contains( ACCESS_KIND.SIGN_UP ) ||
					AccessQueue.Contains( ACCESS_KIND.LOGIN ) ) {
					// A server version above NETWORK_VERSION, e.g. 2 against 1, ends the chain
					// with OLD_VERSION before any save.
					if( returnData.serverData.version > NETWORK_VERSION ){
						returnData.serverData.status = SERVER_STATUS.OLD;
						AccessSuspend();
						AccessEnd( RESULT.OLD_VERSION );
						return;
					}
					//---お知らせ（時刻だけの通信で終わる。登録・ログインはそのまま続ける）
					if( returnData.serverData.status == SERVER_STATUS.INFO && AccessQueue.Count == 1 ){
						AccessSuspend();
						AccessEnd( RESULT.SERVER_INFO );
						return;
					}
					//停止中
					if( returnData.serverData.status == SERVER_STATUS.STOP ){
						AccessSuspend();
						AccessEnd( RESULT.SERVER_STOP );
						return;
					}
				}
				// Writing a field and saving makes the server stamp a fresh UpdateDate, which
				// StartClock reads below as the current server time.
				objectList[0]["field"] = 0;
				objectList[0].SaveAsync( ( NCMBException e2 ) => {
					if( e2 != null ){
						AccessEnd( RESULT.FALSE );
					}
					else{
						// StartClock runs first because the pruning below compares against
						// serverTime, which StartClock sets.
						StartClock( objectList[0] );
						bool saveFlg = false;
						if( battleTimeList.Count > 0 ){
							for( int i=0;i<battleTimeList.Count;i++ ){
								// Drops battles more than a day old from both parallel lists. The
								// i-- re-checks the index after RemoveAt shifts later entries
								// down.
								if( battleTimeList[i] < serverTime.AddDays( -1 ) ){
									battleIdList.RemoveAt(i);
									battleTimeList.RemoveAt(i);
									saveFlg = true;
									i--;
								}
							}
						}
						if( saveFlg ){
							PlayerPrefsUtility.SaveList<string>( DEFINE_BATTLE_ID_LIST ,battleIdList );
							PlayerPrefsUtility.SaveList<DateTime>( DEFINE_BATTLE_TIME_LIST ,battleTimeList );
						}

						AccessEnd( RESULT.SUCCESS );
					}
				} );
			}
		} );
	}
    //--新規登録のデータ送信
    private void SignUpAsync() {
		// Creates the UserData record with zeroed battle stats. creatorId and takeoverId come from
		// Awake.
		NCMBObject user = new NCMBObject( "UserData" );
		user[FIELD_USER_NAME] = argData.signUp.userName;
		user[FIELD_CREATOR_ID] = creatorId;
		user[FIELD_TAKEOVER_ID] = takeoverId;
		user[FIELD_USER_STATUS] = 0;
		user[FIELD_KIND_PEN] = argData.signUp.kindPen;
		user[FIELD_COLOR] = argData.signUp.color;
		user[FIELD_GENDER] = argData.signUp.gender;
		user[FIELD_AGE] = argData.signUp.age;
		user[FIELD_SUBJECT] = argData.signUp.subject;
		user[FIELD_CLUB] = argData.signUp.club;
		user[FIELD_ADDRESS] = argData.signUp.address;
		user[FIELD_TACTICS] = argData.signUp.tactics;
		user[FIELD_ACHIEVE1] = argData.signUp.achieve1;
		user[FIELD_ACHIEVE2] = argData.signUp.achieve2;
		user[FIELD_ACHIEVE_LINK] = argData.signUp.achieveLink;
		user[FIELD_BATTLE_WIN] = 0;
		user[FIELD_BATTLE_LOSE] = 0;
		user[FIELD_BATTLE_DRAW] = 0;
		user[FIELD_BATTLE_POINT] = 0;
		user[FIELD_BATTLE_CHALLENGED] = 0;
		// serverTime carries StartClock's +9 hour shift. Subtracting 9 undoes it, and editing
		// becomes possible 7 days later.
		user[FIELD_EDITABLE_TIME] = serverTime.AddHours( -9 ).AddDays( 7 );
		user[FIELD_LOGIN_TIME] = serverTime.AddHours( -9 );
		user[FIELD_PLATFORM] = (int)myData.platform;
		//NCMBのサーバーにアクセス
        
		user.SaveAsync( ( NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			else{
				// NCMB assigns the objectId on save. Storing it as userId lets LoginAsync find
				// this record on later launches.
				userId = user.ObjectId;
				PlayerPrefs.SetString( DEFINE_USER_ID, userId );
				PlayerPrefs.SetInt( DEFINE_SIGN_UP, 1 );
				PlayerPrefs.SetString( DEFINE_USER_NAME, argData.signUp.userName );
				PlayerPrefs.SetInt( DEFINE_USER_ADDRESS, argData.signUp.address );
				PlayerPrefs.Save();
				myObject = user;
				myData.Init( myObject );
				AccessEnd( RESULT.SUCCESS );
			}
		} );
	}
	//ログイン
	private void LoginAsync() {
		//1-1.ユーザー情報を取得
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>( "UserData" );
		query.Limit = 1;
		// Looks up the player's own record by objectId. No match counts as a failure rather than
		// NOT_FOUND.
		query.WhereEqualTo( FIELD_OBJECT_ID, userId );
		query.FindAsync( ( List<NCMBObject> objectList ,NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			else if( objectList.Count == 0 ) {
				AccessEnd( RESULT.FALSE );
			}
			else{
				// Login resets the player's challenged counter to 0, so FindRivalAsync can offer
				// the player as a rival again.
				objectList[0][FIELD_BATTLE_CHALLENGED] = 0;
				objectList[0][FIELD_LOGIN_TIME] = serverTime;
				objectList[0].SaveAsync( ( NCMBException e2 ) => {
					if( e2 != null ){
						AccessEnd( RESULT.FALSE );
					}
					else{
						myObject = objectList[0];
						myData.Init( myObject );
						AccessEnd( RESULT.SUCCESS );
					}
				} );
			}
		} );
	}
	//おひきつぎ
	private void TakeOverAsync() {
		//1-1.ユーザー情報を取得
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>( "UserData" );
		query.Limit = 1;
		// Finds the account by the takeover code typed on this device. No match returns NOT_FOUND
		// so the caller can tell a wrong code from a network error.
		query.WhereEqualTo( FIELD_TAKEOVER_ID, argData.takeOver.takeOverId );
		query.FindAsync( ( List<NCMBObject> objectList ,NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			else if( objectList.Count == 0 ) {
				AccessEnd( RESULT.NOT_FOUND );
			}
			else{
				objectList[0][FIELD_BATTLE_CHALLENGED] = 0;
				objectList[0][FIELD_LOGIN_TIME] = serverTime;
				// A new takeover code is written on success, so the old code no longer matches
				// this record.
				objectList[0][FIELD_TAKEOVER_ID] = GenerateId( 10 );
				objectList[0].SaveAsync( ( NCMBException e2 ) => {
					if( e2 != null ){
						AccessEnd( RESULT.FALSE );
					}
					else{
						myObject = objectList[0];
						myData.Init( myObject );
						// ChangeId reads the new takeover code from myObject and persists it
						// together with the account ID.
						ChangeId( myData.userId );
						AccessEnd( RESULT.SUCCESS );
					}
				} );
			}
		} );
	}
	//ユーザーデータ更新
	private void UpdateUserDataAsync() {
		// Pushes the fields of myData, edited elsewhere, onto myObject. myObject must already be
		// loaded by a sign-up, login or takeover.
		myObject[FIELD_USER_NAME] = myData.userName;
		myObject[FIELD_KIND_PEN] = myData.kindPen;
		myObject[FIELD_COLOR] = myData.color;
		myObject[FIELD_GENDER] = myData.gender;
		myObject[FIELD_AGE] = myData.age;
		myObject[FIELD_SUBJECT] = myData.subject;
		myObject[FIELD_CLUB] = myData.club;
		myObject[FIELD_ADDRESS] = myData.address;
		myObject[FIELD_TACTICS] = myData.tactics;
		myObject[FIELD_ACHIEVE1] = myData.achieve1;
		myObject[FIELD_ACHIEVE2] = myData.achieve2;
		myObject[FIELD_ACHIEVE_LINK] = myData.achieveLink;
		if( argData.updateUser.editableTimeFlg ){
			myObject[FIELD_EDITABLE_TIME] = serverTime.AddHours( -9 ).AddDays( 7 );
		}
		myObject.SaveAsync( ( NCMBException e2 ) => {
			if( e2 != null ){
				AccessEnd( RESULT.FALSE );
			}
			else{
				// Reads editableTime back from myObject, so myData matches what was saved whether
				// or not the flag changed it.
				myData.editableTime = Convert.ToDateTime( myObject[FIELD_EDITABLE_TIME] );
				PlayerPrefs.SetString( DEFINE_USER_NAME, myData.userName );
				PlayerPrefs.SetInt( DEFINE_USER_ADDRESS, myData.address );
				PlayerPrefs.Save();
				AccessEnd( RESULT.SUCCESS );
			}
		} );
	}
	//対戦相手探す
	private void FindRivalAsync() {
		// Excludes the player and everyone fought within the last day, as kept in battleIdList.
		List<string> findString = new List<string>();
		findString.Add( userId );
		if( battleIdList != null && battleIdList.Count > 0 ){
			findString.AddRange( battleIdList );
		}
		//2-1.自分より下位ランカーから候補を探す
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>( "UserData" );
		query.WhereNotContainedIn( FIELD_OBJECT_ID, findString.ToArray() );
		// Candidates are users challenged fewer than CHALLENGED_MAX times, taking the 50 most
		// recently logged in.
		query.WhereLessThan( FIELD_BATTLE_CHALLENGED,CHALLENGED_MAX );
		query.OrderByDescending( FIELD_LOGIN_TIME );
		query.Limit = 50;
		query.FindAsync( ( List<NCMBObject> rivalList ,NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			else if( rivalList.Count == 0 ) {
				AccessEnd( RESULT.FALSE );
			}
			else{
				// Random.Range with int bounds excludes the upper bound, so the index is always
				// within the list.
				rivalObject = rivalList[UnityEngine.Random.Range( 0, rivalList.Count )];
				rivalData.Init( rivalObject );
				AccessEnd( RESULT.SUCCESS );
			}
		} );
	}
	//対戦結果（自分）更新
	private void BattleMyResultAsync() {
		//3-1.対戦結果 ＋ 
		if( battleResult == BATTLE_RESULT.WIN ){
			// Exactly one of the three counters is incremented, chosen by battleResult.
			myObject.Increment( FIELD_BATTLE_WIN, 1 );
		}
		else if( battleResult == BATTLE_RESULT.LOSE ){
			myObject.Increment( FIELD_BATTLE_LOSE, 1 );
		}
		else if( battleResult == BATTLE_RESULT.DRAW ){
			myObject.Increment( FIELD_BATTLE_DRAW, 1 );
		}
		// Battle points are recomputed from totals, e.g. 5 wins and 2 draws give 5*3 + 2*1 = 17.
		myObject[FIELD_BATTLE_POINT] = CalcBattlePoint( Convert.ToInt32(myObject[FIELD_BATTLE_WIN]), Convert.ToInt32(myObject[FIELD_BATTLE_DRAW]) ) ;
		//3-2.保存
		myObject.SaveAsync( ( NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			else{
				// Re-syncs the clock from this record's new UpdateDate, so the daily and profile
				// ranking steps that follow use a current day.
				StartClock( myObject );
				// Records the rival and battle time so FindRivalAsync skips this rival until
				// TimeAsync prunes the entry a day later.
				battleIdList.Add( rivalData.userId );
				battleTimeList.Add( clock.clockTime );
				PlayerPrefsUtility.SaveList<string>( DEFINE_BATTLE_ID_LIST ,battleIdList );
				PlayerPrefsUtility.SaveList<DateTime>( DEFINE_BATTLE_TIME_LIST ,battleTimeList );
				myData.battleWin = Convert.ToInt32( myObject[FIELD_BATTLE_WIN] );
				myData.battleLose = Convert.ToInt32( myObject[FIELD_BATTLE_LOSE] );
				myData.battleDraw = Convert.ToInt32( myObject[FIELD_BATTLE_DRAW] );
				myData.battlePoint = Convert.ToInt32( myObject[FIELD_BATTLE_POINT] );
				AccessEnd( RESULT.SUCCESS );
			}
		} );
	}
	//対戦結果（相手）更新
	private void BattleRivalResultAsync() {
		//3-3.対戦結果 ＋ 
		if( battleResult == BATTLE_RESULT.WIN ){
			// Mirrors the player's result: the player's win is the rival's loss.
			rivalObject.Increment( FIELD_BATTLE_LOSE, 1 );
		}
		else if( battleResult == BATTLE_RESULT.LOSE ){
			rivalObject.Increment( FIELD_BATTLE_WIN, 1 );
		}
		else if( battleResult == BATTLE_RESULT.DRAW ){
			rivalObject.Increment( FIELD_BATTLE_DRAW, 1 );
		}
		// Counts every battle against this rival toward CHALLENGED_MAX, whatever the outcome.
		rivalObject.Increment( FIELD_BATTLE_CHALLENGED, 1 );
		rivalObject[FIELD_BATTLE_POINT] = CalcBattlePoint( Convert.ToInt32(rivalObject[FIELD_BATTLE_WIN]), Convert.ToInt32(rivalObject[FIELD_BATTLE_DRAW]) );
		//3-4.保存
		rivalObject.SaveAsync( ( NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			else{
				StartClock( rivalObject );
				rivalData.battleWin = Convert.ToInt32( rivalObject[FIELD_BATTLE_WIN] );
				rivalData.battleLose = Convert.ToInt32( rivalObject[FIELD_BATTLE_LOSE] );
				rivalData.battleDraw = Convert.ToInt32( rivalObject[FIELD_BATTLE_DRAW] );
				rivalData.battlePoint = Convert.ToInt32( rivalObject[FIELD_BATTLE_POINT] );
				rivalData.battleChallenged = Convert.ToInt32( rivalObject[FIELD_BATTLE_CHALLENGED] );
				AccessEnd( RESULT.SUCCESS );
			}
		} );
	}
	//プロフィールランキング更新
	private void SendProfileRankingAsync() {
		// The record for today's date holds points per address, subject and club across all
		// players.
		string dateString = DateToString(clock.clockTime);
		int plusPoint = WIN_POINT;
		List<UserData> userDataList = new List<UserData>();
		if( battleResult == BATTLE_RESULT.WIN ){
			userDataList.Add( myData );
		}
		else if( battleResult == BATTLE_RESULT.LOSE ){
			userDataList.Add( rivalData );
		}
		else if( battleResult == BATTLE_RESULT.DRAW ){
			userDataList.Add( myData );
			userDataList.Add( rivalData );
			// A draw credits both players with DRAW_POINT; otherwise only the winner gets
			// WIN_POINT.
			plusPoint = DRAW_POINT;
		}
		//5-1.今日のレコードを探す
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>( "ProfileRanking" );
		query.WhereEqualTo( FIELD_DAY, dateString );
		query.OrderByAscending( "createDate" );
		query.Limit = 1;
		query.FindAsync( ( List<NCMBObject> objectList ,NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			else{
				// An existing record is incremented only for indices inside each NetworkFieldList
				// table.
				if( objectList.Count != 0 ){
					for( int i = 0; i < userDataList.Count; i++ ){
						if( NetworkFieldList.AddressList.GetLength( 0 ) > userDataList[i].address ){
							objectList[0].Increment( NetworkFieldList.AddressList[userDataList[i].address,NetworkFieldList.FIELD], plusPoint );
						}
						if( NetworkFieldList.SubjectList.GetLength( 0 ) > userDataList[i].subject ){
							objectList[0].Increment( NetworkFieldList.SubjectList[userDataList[i].subject,NetworkFieldList.FIELD], plusPoint );
						}
						if( NetworkFieldList.ClubList.GetLength( 0 ) > userDataList[i].club ){
							objectList[0].Increment( NetworkFieldList.ClubList[userDataList[i].club,NetworkFieldList.FIELD], plusPoint );
						}
					}
					objectList[0].SaveAsync( ( NCMBException e2 ) => {
						if( e2 != null ){
							AccessEnd( RESULT.FALSE );
						}
						else{
							AccessEnd( RESULT.SUCCESS );
						}
					} );
				}
				//5-2.新規作成
				else{
					NCMBObject obj = new NCMBObject( "ProfileRanking" );
					obj[FIELD_DAY] = dateString;
					// A new record is created with every column set to 0 on the first pass (i ==
					// 0). The player's row gets the points, and the second pass adds to what the
					// first wrote. For example, a draw between two players with address 4 gives 1
					// + 1 = 2.
					for( int i = 0; i < userDataList.Count; i++ ){
						for( int a = 0; a < NetworkFieldList.AddressList.GetLength( 0 ); a++ ){
							if( userDataList[i].address == a ){
								obj[NetworkFieldList.AddressList[a,NetworkFieldList.FIELD]] = ( i == 0 ? 0 : Convert.ToInt32( obj[NetworkFieldList.AddressList[a,NetworkFieldList.FIELD]] ) ) + plusPoint;
							}
							else if( i == 0 ){
								obj[NetworkFieldList.AddressList[a,NetworkFieldList.FIELD]] = 0;
							}
						}
						for( int a = 0; a < NetworkFieldList.SubjectList.GetLength( 0 ); a++ ){
							if( userDataList[i].subject == a ){
								obj[NetworkFieldList.SubjectList[a,NetworkFieldList.FIELD]] = ( i == 0 ? 0 : Convert.ToInt32( obj[NetworkFieldList.SubjectList[a,NetworkFieldList.FIELD]] ) ) + plusPoint;
							}
							else if( i == 0 ){
								obj[NetworkFieldList.SubjectList[a,NetworkFieldList.FIELD]] = 0;
							}
						}
						for( int a = 0; a < NetworkFieldList.ClubList.GetLength( 0 ); a++ ){
							if( userDataList[i].club == a ){
								obj[NetworkFieldList.ClubList[a,NetworkFieldList.FIELD]] = ( i == 0 ? 0 : Convert.ToInt32( obj[NetworkFieldList.ClubList[a,NetworkFieldList.FIELD]] ) ) + plusPoint;
							}
							else if( i == 0 ){
								obj[NetworkFieldList.ClubList[a,NetworkFieldList.FIELD]] = 0;
							}
						}
					}
					obj.SaveAsync( ( NCMBException e2 ) => {
						if( e2 != null ){
							AccessEnd( RESULT.FALSE );
						}
						else{
							AccessEnd( RESULT.SUCCESS );
						}
					} );
				}
			}
		} );
	}
	//プロフィールランキング取得
	private void GetProfileRankingAsync() {
		// Reads today's record only; there is no yesterday variant here.
		string dateString = DateToString( clock.clockTime, true );
		//6-1.今日のレコードを取得
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>( "ProfileRanking" );
		query.WhereEqualTo( FIELD_DAY, dateString );
		query.OrderByAscending( "createDate" );
		query.Limit = 1;
		query.FindAsync( ( List<NCMBObject> objectList ,NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			else{
				returnData.profileRanking.Init();
				ProfileData profileData = new ProfileData();
				// Each table is summed into its *RankAll total, then sorted by points descending
				// with ties broken by lower index.
				if( objectList.Count != 0 ){
					for( int i=0;i <NetworkFieldList.AddressList.GetLength(0); i++ ){
						profileData.Init( i, Convert.ToInt32( objectList[0][NetworkFieldList.AddressList[i,NetworkFieldList.FIELD]] ) );
						returnData.profileRanking.addressRankArray[i] = profileData;
						returnData.profileRanking.addressRankAll += returnData.profileRanking.addressRankArray[i].count;
					}
					for( int i=0;i <NetworkFieldList.SubjectList.GetLength(0); i++ ){
						profileData.Init( i, Convert.ToInt32( objectList[0][NetworkFieldList.SubjectList[i,NetworkFieldList.FIELD]] ) );
						returnData.profileRanking.subjectRankArray[i] = profileData;
						returnData.profileRanking.subjectRankAll += returnData.profileRanking.subjectRankArray[i].count;
					}
					for( int i=0;i <NetworkFieldList.ClubList.GetLength(0); i++ ){
						profileData.Init( i, Convert.ToInt32( objectList[0][NetworkFieldList.ClubList[i,NetworkFieldList.FIELD]] ) );
						returnData.profileRanking.clubRankArray[i] = profileData;
						returnData.profileRanking.clubRankAll += returnData.profileRanking.clubRankArray[i].count;
					}
					Array.Sort( returnData.profileRanking.addressRankArray ,new MultiKeyComp<ProfileData>(
						(x, y) => y.count - x.count,
						(x, y) => x.index - y.index
					) );
					Array.Sort( returnData.profileRanking.subjectRankArray ,new MultiKeyComp<ProfileData>(
						(x, y) => y.count - x.count,
						(x, y) => x.index - y.index
					) );
					Array.Sort( returnData.profileRanking.clubRankArray ,new MultiKeyComp<ProfileData>(
						(x, y) => y.count - x.count,
						(x, y) => x.index - y.index
					) );
				}
				else{
					// With no record today, every row gets 0 points in index order and the totals
					// stay 0.
					for( int i=0;i <NetworkFieldList.AddressList.GetLength(0); i++ ){
						profileData.Init(  i, 0 );
						returnData.profileRanking.addressRankArray[i] = profileData;
					}
					for( int i=0;i <NetworkFieldList.SubjectList.GetLength(0); i++ ){
						profileData.Init(  i, 0  );
						returnData.profileRanking.subjectRankArray[i] = profileData;
					}
					for( int i=0;i <NetworkFieldList.ClubList.GetLength(0); i++ ){
						profileData.Init(  i, 0  );
						returnData.profileRanking.clubRankArray[i] = profileData;
					}
				}
				AccessEnd( RESULT.SUCCESS );
			}
		} );
    }
    //デイリーランキング更新
    private void SendMyDailyRankingAsync() {
		// The record is per user per month, with one column per day, e.g. "15days" for the 15th.
		string monthString = MonthToString( clock.clockTime );
		int days = DayToString( clock.clockTime );
		// Defaults to WIN_POINT. AccessEnqueue queues this step only for a win or a draw, and a
		// draw lowers it to DRAW_POINT.
		int plusPoint = WIN_POINT;
		//7-1.
		if( battleResult == BATTLE_RESULT.WIN ){
			plusPoint = WIN_POINT;
		}
		else if( battleResult == BATTLE_RESULT.DRAW ){
			plusPoint = DRAW_POINT;
		}
		//7-2.自分のデータ
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>( "DailyRanking" );
		query.WhereEqualTo( FIELD_USER_ID, myData.userId );
		query.WhereEqualTo( FIELD_MONTH, monthString );
		query.Limit = 1;
		query.FindAsync( ( List<NCMBObject> objectList ,NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			else{
				NCMBObject dailyRanking;
				//新規登録
				if( objectList.Count != 0 ){
					dailyRanking = objectList[0];
				}
				else{
					dailyRanking = new NCMBObject( "DailyRanking" );
				}
				//7-3.数字格納
				dailyRanking[FIELD_USER_ID] = myData.userId;
				dailyRanking[FIELD_USER_NAME] = myData.userName;
				dailyRanking[FIELD_MONTH] = monthString;
				if( objectList.Count != 0 ){
					// An existing month record gets today's column incremented. A new record gets
					// all 31 day columns, with today's set to the points and the rest to 0.
					dailyRanking.Increment( days + "days", plusPoint );
				}else{
					for( int i = 1; i <= 31; i++ ){
						if( i== days ){
							dailyRanking[i + "days"] = plusPoint;
						}
						else{
							dailyRanking[i + "days"] = 0;
						}
					}
				}
				// The profile and total stats are overwritten with the current snapshot each time.
				dailyRanking[FIELD_BATTLE_WIN] = myData.battleWin;
				dailyRanking[FIELD_BATTLE_LOSE] = myData.battleLose;
				dailyRanking[FIELD_BATTLE_DRAW] = myData.battleDraw;
				dailyRanking[FIELD_BATTLE_POINT] = myData.battlePoint;
				dailyRanking[FIELD_KIND_PEN] = myData.kindPen;
				dailyRanking[FIELD_COLOR] = myData.color;
				dailyRanking[FIELD_GENDER] = myData.gender;
				dailyRanking[FIELD_AGE] = myData.age;
				dailyRanking[FIELD_SUBJECT] = myData.subject;
				dailyRanking[FIELD_CLUB] = myData.club;
				dailyRanking[FIELD_ADDRESS] = myData.address;
				dailyRanking[FIELD_TACTICS] = myData.tactics;
				dailyRanking[FIELD_ACHIEVE1] = myData.achieve1;
				dailyRanking[FIELD_ACHIEVE2] = myData.achieve2;
				dailyRanking[FIELD_ACHIEVE_LINK] = myData.achieveLink;
				//7-4.強制同期
				dailyRanking.SaveAsync( ( NCMBException e2 ) => {
					if( e2 != null ){
						AccessEnd( RESULT.FALSE );
					}
					else{
						AccessEnd( RESULT.SUCCESS );
					}
				} );
			}
		} );
	}
	//デイリーランキング更新
	private void SendRivalDailyRankingAsync() {
		string monthString = MonthToString( clock.clockTime );
		int days = DayToString( clock.clockTime );
		// Same as the player's update but for the rival. AccessEnqueue queues it only for a loss
		// (the rival won) or a draw.
		int plusPoint = WIN_POINT;
		//8-1.
		if( battleResult == BATTLE_RESULT.LOSE ){
			plusPoint = WIN_POINT;
		}
		else if( battleResult == BATTLE_RESULT.DRAW ){
			plusPoint = DRAW_POINT;
		}
		//8-2.相手のデータ
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>( "DailyRanking" );
		query.WhereEqualTo( FIELD_USER_ID, rivalData.userId );
		query.WhereEqualTo( FIELD_MONTH, monthString );
		query.Limit = 1;
		query.FindAsync( ( List<NCMBObject> objectList ,NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			else{
				NCMBObject dailyRanking;
				//新規登録
				if( objectList.Count != 0 ){
					dailyRanking = objectList[0];
				}
				else{
					dailyRanking = new NCMBObject( "DailyRanking" );
				}
				//8-3.数字格納
				dailyRanking[FIELD_USER_ID] = rivalData.userId;
				dailyRanking[FIELD_USER_NAME] = rivalData.userName;
				dailyRanking[FIELD_MONTH] = monthString;
				if( objectList.Count != 0 ){
					dailyRanking.Increment( days + "days", plusPoint );
				}else{
					for( int i = 1; i <= 31; i++ ){
						if( i== days ){
							dailyRanking[i + "days"] = plusPoint;
						}
						else{
							dailyRanking[i + "days"] = 0;
						}
					}
				}
				dailyRanking[FIELD_BATTLE_WIN] = rivalData.battleWin;
				dailyRanking[FIELD_BATTLE_LOSE] = rivalData.battleLose;
				dailyRanking[FIELD_BATTLE_DRAW] = rivalData.battleDraw;
				dailyRanking[FIELD_BATTLE_POINT] = rivalData.battlePoint;
				dailyRanking[FIELD_KIND_PEN] = rivalData.kindPen;
				dailyRanking[FIELD_COLOR] = rivalData.color;
				dailyRanking[FIELD_GENDER] = rivalData.gender;
				dailyRanking[FIELD_AGE] = rivalData.age;
				dailyRanking[FIELD_SUBJECT] = rivalData.subject;
				dailyRanking[FIELD_CLUB] = rivalData.club;
				dailyRanking[FIELD_ADDRESS] = rivalData.address;
				dailyRanking[FIELD_TACTICS] = rivalData.tactics;
				dailyRanking[FIELD_ACHIEVE1] = rivalData.achieve1;
				dailyRanking[FIELD_ACHIEVE2] = rivalData.achieve2;
				dailyRanking[FIELD_ACHIEVE_LINK] = rivalData.achieveLink;
				//8-4.強制同期
				dailyRanking.SaveAsync( ( NCMBException e2 ) => {
					if( e2 != null ){
						AccessEnd( RESULT.FALSE );
					}
					else{
						AccessEnd( RESULT.SUCCESS );
					}
				} );
			}
		} );
    }
    //デイリーランキング取得
    private void GetDailyRankingAsync() {
		// Picks the month and day column for today or yesterday from the game clock.
		string monthString = MonthToString( clock.clockTime, argData.getDailyRanking.today );
		int days = DayToString( clock.clockTime, argData.getDailyRanking.today );
		//9-1.デイリーランキングを取得
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>( "DailyRanking" );
		query.WhereEqualTo( FIELD_MONTH, monthString );
		// Only users who scored that day are returned, highest score first.
		query.WhereNotEqualTo( days + "days", 0 );
		query.OrderByDescending( days + "days" );
		query.FindAsync( ( List<NCMBObject> objectList ,NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			else{
				// The array is sized to the result count, so an empty result yields an empty array
				// with SUCCESS.
				returnData.dailyRanking.Init( objectList.Count );
				for( int i = 0; i < objectList.Count; i++ ){
					returnData.dailyRanking.rankArray[i].InitRanking( objectList[i] );
				}
				AccessEnd( RESULT.SUCCESS );
			}
		} );
    }
    //ステージデータ取得
    private void GetStageDataAsync() {
		//10-1.ステージを取得
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>( "StageList" );
		// Loads the player's own stages by creatorId, with no ban or gimmick filter.
		query.WhereEqualTo( FIELD_CREATOR_ID, creatorId );
		query.Limit = MY_STAGE_MAX;
		query.OrderByAscending( FIELD_STAGE_INDEX );
		query.FindAsync( ( List<NCMBObject> objectList ,NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			else{
				// Records are placed by their stageIndex column, not by result order. A record
				// whose index is outside 0–19 is ignored.
				for( int i = 0; i < myStageData.stageList.Length; i++ ){
					for( int j = 0; j < objectList.Count; j++ ){
						if( i == Convert.ToInt32( objectList[j][FIELD_STAGE_INDEX] ) ){
							myStageData.stageList[i].Init( objectList[j] );
						}
					}
				}
				AccessEnd( RESULT.SUCCESS );
			}
		} );
    }
    ///--ステージデータ送信
    private void SendStageDataAsync() {
		// Updates the stage in the given slot or creates it when the slot's stored ID finds
		// nothing.
		int myStageIndex = argData.sendStageData.myStageIndex;
		//11-1.自分の作ったステージのObjectIdをチェック（空か存在しているか）し
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>( "StageList" );
		query.WhereEqualTo( FIELD_OBJECT_ID, stageIdList[myStageIndex] );
		query.Limit = 1;
		query.FindAsync( ( List<NCMBObject> objectList ,NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			else{
				NCMBObject stageData;
				//11-2.なければ新規登録
				if( objectList.Count != 0 ) {
					stageData = objectList[0];
				}
				else{
					stageData = new NCMBObject( "StageList" );
				}
				stageData[FIELD_CREATOR_ID] = creatorId;
				stageData[FIELD_STAGE_NAME] = argData.sendStageData.stageName;
				// Status and index come from the local slot data, so a re-upload keeps the slot's
				// BAN state.
				stageData[FIELD_STAGE_STATUS] = (int)myStageData.stageList[myStageIndex].stageState;
				stageData[FIELD_STAGE_INDEX] = myStageData.stageList[myStageIndex].stageIndex;
				// Uploading replaces the stage and resets its play, clear and favorite counters.
				stageData[FIELD_PLAY_NUM] = 0;
				stageData[FIELD_PER_BREAK_NUM] = 0;
				stageData[FIELD_PER_BREAK_RATE] = 0.0f;
				stageData[FIELD_STAGE_DATA] = argData.sendStageData.stageData;
				stageData[FIELD_FAVORITE] = 0;
				stageData[FIELD_GIMMICK] = GIMMICK_VERSION;
				myStageData.stageList[myStageIndex].createTime = clock.clockTime;
				stageData[FIELD_CREATE_TIME] = myStageData.stageList[myStageIndex].createTime;
				//位置をランダム
				NCMBGeoPoint geoPoint = new NCMBGeoPoint();
				geoPoint.Latitude = UnityEngine.Random.Range( -90f, 90f );
				geoPoint.Longitude = UnityEngine.Random.Range( -180f, 180f );
				stageData[FIELD_GEO_POINT] = geoPoint;
				//11-3.強制同期
				stageData.SaveAsync( ( NCMBException e2 ) => {
					if( e2 != null ){
						AccessEnd( RESULT.FALSE );
					}
					else{
						// The new or existing objectId is saved into the slot, so the next upload
						// to this slot updates the same record.
						stageIdList[myStageIndex] = stageData.ObjectId;
						PlayerPrefsUtility.SaveList<string>( DEFINE_STAGE_ID_LIST,stageIdList );
						AccessEnd(RESULT.SUCCESS);
					}
				} );
			}
		} );
	}
	private void FindStageDataAsync() {
		// Serves the next stage from the cached shuffled pool without a server call while any
		// remain.
		if( findStageObjectList.Count > 0 ){
			findStageObject = findStageObjectList[0];
			findStageObjectList.RemoveAt( 0 );
			findStageData.Init( findStageObject );
			AccessEnd( RESULT.SUCCESS );
			return;
		}
		
        UnityEngine.Debug.Log("creatorId:" + creatorId);
        //12-1.ステージを取得
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>( "StageList" );
		query.WhereNotEqualTo( FIELD_STAGE_STATUS, (int)STAGE_STATUS.BAN );
		// Excludes banned stages, the player's own stages and stages needing a newer gimmick
		// version. At most 100 are returned.
		query.WhereNotEqualTo( FIELD_CREATOR_ID, creatorId );
		query.WhereLessThanOrEqualTo( FIELD_GIMMICK, GIMMICK_VERSION );			//←問題あるかも
		query.Limit = 100;
		// RANDOM sorts by distance from a random point. RECOMMEND sorts by favorites, NEW by
		// creation time, and EASY and HARD filter on clear rate.
		if( findMode == FIND_MODE.RANDOM ){
			NCMBGeoPoint geoPoint = new NCMBGeoPoint();
			geoPoint.Latitude = UnityEngine.Random.Range( -90f, 90f );
			geoPoint.Longitude = UnityEngine.Random.Range( -180f, 180f );
			query.WhereNearGeoPoint( FIELD_GEO_POINT ,geoPoint );
		}
		else if( findMode == FIND_MODE.RECOMMEND ){
			query.AddDescendingOrder( FIELD_FAVORITE );
		}
		else if( findMode == FIND_MODE.EASY ){
			// EASY keeps stages cleared at least 70% of the time; HARD keeps those at 30% or less.
			query.WhereGreaterThanOrEqualTo( FIELD_PER_BREAK_RATE, 0.7f );
		}
		else if( findMode == FIND_MODE.HARD ){
			query.WhereLessThanOrEqualTo( FIELD_PER_BREAK_RATE, 0.3f );
		}
		else if( findMode == FIND_MODE.NEW ){
			query.OrderByDescending( FIELD_CREATE_TIME );
		}

		query.FindAsync( ( List<NCMBObject> objectList ,NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			else{
				if( objectList.Count == 0 ){
					AccessEnd( RESULT.NOT_FOUND );
					return;
				}
				// Fisher–Yates shuffle: walking j down from the end, each slot swaps with a random
				// k in 0..j. For 3 items, j takes 2 then 1.
				findStageObjectList = new List<NCMBObject>( objectList );
				System.Random random1 = new System.Random();
				int j = findStageObjectList.Count;
				while (j > 1){
				    j--;
				    int k = random1.Next(j + 1);
				    NCMBObject tmp = findStageObjectList[k];
				    findStageObjectList[k] = findStageObjectList[j];
				    findStageObjectList[j] = tmp;
				}
				// The first stage is served now. The rest stay cached for later FIND_STAGE_DATA
				// calls in the same mode.
				findStageObject = findStageObjectList[0];
				findStageObjectList.RemoveAt( 0 );
				//12-2.全部のステージの中からランダム
				findStageData.Init( findStageObject );
				AccessEnd( RESULT.SUCCESS );
			}
		} );
	}
	//お気に入りステージ取得
	private void FavoriteStageDataAsync() {
		//15-1.ステージを取得
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>( "StageList" );
		query.WhereNotEqualTo( FIELD_STAGE_STATUS, (int)STAGE_STATUS.BAN );
		query.WhereNotEqualTo( FIELD_CREATOR_ID, creatorId );
		query.WhereLessThanOrEqualTo( FIELD_GIMMICK, GIMMICK_VERSION );
		// Fetches only stages whose IDs are in the local favorite list, up to that many.
		query.WhereContainedIn( FIELD_OBJECT_ID, favoriteStageList.ToArray() );
		query.Limit = favoriteStageList.Count;
		query.FindAsync( ( List<NCMBObject> objectList ,NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			else{
				if( objectList.Count == 0 ){
					AccessEnd( RESULT.NOT_FOUND );
					return;
				}
				findStageObjectList = new List<NCMBObject>( objectList );
				findStageDataList = new List<StageData>();
				// StageData is a struct, so each Add stores a separate copy even though one
				// variable is reused.
				StageData stageData = new StageData();
				for( int i=0;i<findStageObjectList.Count;i++ ){
					stageData.Init( findStageObjectList[i] );
					findStageDataList.Add( stageData );
				}
				// The pool is not consumed here; PlayFavoriteIndex later picks an entry by index.
				findStageObject = findStageObjectList[0];
				AccessEnd( RESULT.SUCCESS );
			}
		} );
	}
	//---お気に入りステージ削除
	private void DeleteFavoriteStageDataAsync() {
		// ステージ情報取得
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>( "StageList" );
		query.WhereEqualTo( FIELD_OBJECT_ID, argData.deleteFavoriteStageData.stageId );
		query.Limit = 1;
		query.FindAsync( ( List<NCMBObject> objectList ,NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			else{
				if( objectList.Count == 0 ){
					AccessEnd( RESULT.NOT_FOUND );
					return;
				}
				// The server count is lowered only if the stage was in the local list, so repeated
				// deletes do not keep decrementing.
				int myStageIndex = favoriteStageList.IndexOf( argData.deleteFavoriteStageData.stageId );
				if( myStageIndex != -1 ){
					favoriteStageList.RemoveAt( myStageIndex );
					objectList[0].Increment( FIELD_FAVORITE, -1 );
				}
				PlayerPrefsUtility.SaveList<string>( DEFINE_FAVORITE_ID_LIST, favoriteStageList );
				objectList[0].SaveAsync( ( NCMBException e2 ) => {
					if( e2 != null ){
						AccessEnd( RESULT.FALSE );
					}
					else{
						AccessEnd( RESULT.SUCCESS );
					}
				} );
			}
		} );
	}
	//ステージデータ取得
	private void ChooseStageDataAsync() {
		//12-3.ステージを取得
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>( "StageList" );
		// Applies the same ban, owner and gimmick filters as the general search, but to one stage
		// ID.
		query.WhereNotEqualTo( FIELD_STAGE_STATUS, (int)STAGE_STATUS.BAN );
		query.WhereNotEqualTo( FIELD_CREATOR_ID, creatorId );
		query.WhereLessThanOrEqualTo( FIELD_GIMMICK, GIMMICK_VERSION );
		query.WhereEqualTo( FIELD_OBJECT_ID, argData.chooseStageData.stageId );
		query.Limit = 1;
		query.FindAsync( ( List<NCMBObject> objectList ,NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			else{
				if( objectList.Count == 0 ){
					AccessEnd( RESULT.NOT_FOUND );
					return;
				}
				// Clears the pool so a following FIND_STAGE_DATA queries the server again.
				findStageObjectList = new List<NCMBObject>();
				findStageObject = objectList[0];
				findStageData.Init( findStageObject );
				AccessEnd( RESULT.SUCCESS );
			}
		} );
	}
	///--ステージ結果
		private void ResultStageAsync() {
		//13-2.対戦した数を記録 
		double playNumD = findStageData.playNum;
		// The new clear rate is computed from the cached counts plus this play. For example, 9
		// plays and 3 clears plus a clear gives 4/10 = 0.4.
		double perBreakNumD = findStageData.perBreakNum;
		playNumD = playNumD + 1;
		if( argData.resultStage.perBreakFlg ){
			perBreakNumD = perBreakNumD + 1; 
		}
		double perbreakRateD = perBreakNumD / playNumD;
		//13-3.対戦した数、クリアした数、クリアレートを更新
		  
		findStageObject.Increment( FIELD_PLAY_NUM, 1 );
		if( argData.resultStage.perBreakFlg ){
			findStageObject.Increment( FIELD_PER_BREAK_NUM, 1 );
		}
		findStageObject[FIELD_PER_BREAK_RATE] = perbreakRateD;						
		// Moves the stage to a new random position for RANDOM mode's nearest-point query.
		NCMBGeoPoint geoPoint = new NCMBGeoPoint();
		geoPoint.Latitude = UnityEngine.Random.Range( -90f, 90f );
		geoPoint.Longitude = UnityEngine.Random.Range( -180f, 180f );
		findStageObject[FIELD_GEO_POINT] = geoPoint;
		//favorite
		int myStageIndex = favoriteStageList.IndexOf( findStageData.stageId );
		if( argData.resultStage.favorite ){
			if( myStageIndex == -1 ){
				favoriteStageList.Add( findStageData.stageId );
				findStageObject.Increment( FIELD_FAVORITE, 1 );
			}
			
		}
		else if( myStageIndex != -1 ){
			favoriteStageList.RemoveAt( myStageIndex );
			findStageObject.Increment( FIELD_FAVORITE, -1 );
		}
		PlayerPrefsUtility.SaveList<string>( DEFINE_FAVORITE_ID_LIST ,favoriteStageList );
		//13-4.強制同期
		findStageObject.SaveAsync( ( NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			else{
				AccessEnd( RESULT.SUCCESS );
			}
		} );
	}
	//チャレンジステージ取得
	private void ChallengeStageAsync() {
		// Uses the ChallengeStage2 class, which holds one record per day with two stages each.
		string dayString = DateToString( clock.clockTime );
		DateTime challengeClock = clock.clockTime;
        //1-1.チャレンジステージを取得
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>( "ChallengeStage2" );
        // Zero-padded "yyyy/MM/dd" strings compare in date order, so this returns records dated
        // today or later.
        query.WhereGreaterThanOrEqualTo(FIELD_DAY, dayString);
		query.OrderByAscending( "createDate" );
		query.FindAsync( ( List<NCMBObject> objectList ,NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			// データなかったらランダムで作成
			else if( objectList.Count < 7 ) {
				// ステージ情報取得
				NCMBQuery<NCMBObject> queryTmp = new NCMBQuery<NCMBObject>( "StageList" );
				// With fewer than 7 such records, one new day is added per call, drawn from stages
				// with at least 5 plays and a clear rate of 60% or less.
				queryTmp.WhereNotEqualTo( FIELD_STAGE_STATUS, (int)STAGE_STATUS.BAN );
				queryTmp.WhereLessThanOrEqualTo( FIELD_GIMMICK, GIMMICK_VERSION );			//←問題あるかも
				queryTmp.WhereLessThanOrEqualTo( FIELD_PER_BREAK_RATE, 0.6f );
				queryTmp.WhereGreaterThanOrEqualTo( FIELD_PLAY_NUM, 5 );
				queryTmp.Limit = 100;
				NCMBGeoPoint geoPoint = new NCMBGeoPoint();
				geoPoint.Latitude = UnityEngine.Random.Range( -90f, 90f );
				geoPoint.Longitude = UnityEngine.Random.Range( -180f, 180f );
				queryTmp.WhereNearGeoPoint( FIELD_GEO_POINT ,geoPoint );
				queryTmp.FindAsync( ( List<NCMBObject> stageList ,NCMBException e2 ) => {
					if( e2 != null ){
						AccessEnd( RESULT.FALSE );
					}
					else{
                        
                    
						// Two distinct stages are needed for a day, so fewer than 2 candidates
						// gives NOT_FOUND.
						if( stageList.Count < 2 ){
							AccessEnd( RESULT.NOT_FOUND );
							return;
						}
						findStageObjectList = new List<NCMBObject>( stageList );

						System.Random random1 = new System.Random();
						int j = findStageObjectList.Count;
						while (j > 1){
						    j--;
						    int k = random1.Next(j + 1);
						    NCMBObject tmp = findStageObjectList[k];
						    findStageObjectList[k] = findStageObjectList[j];
						    findStageObjectList[j] = tmp;
						}
						findStageObject = findStageObjectList[0];
						//12-2.全部のステージの中からランダム
						findStageData.Init( findStageObject );

						NCMBObject tmpObject = new NCMBObject( "ChallengeStage2" );
						// The new record is dated after the existing ones. For example, with 3
						// records from today on, it is dated today + 3 days.
						challengeClock = challengeClock.AddDays(objectList.Count);
						string _dayString = DateToString( challengeClock );
						tmpObject[FIELD_DAY] = _dayString;
                        tmpObject["stageId1"] = findStageData.stageId;
						tmpObject["stageData1"] = findStageData.stageData;
						findStageObjectList.RemoveAt( 0 );
						findStageObject = findStageObjectList[0];
						findStageData.Init( findStageObject );
						tmpObject["stageId2"] = findStageData.stageId;
						tmpObject["stageData2"] = findStageData.stageData;

						tmpObject.SaveAsync( ( NCMBException e3 ) => {
							if( e3 != null ){
								AccessEnd( RESULT.FALSE );
							}
							else{
								// キューが空なら今作った今日の分
								challengeStageObject = objectList.Count > 0 ? objectList[0] : tmpObject;
								// Serves the earliest-created existing record when there is one,
								// otherwise the record just made. Its first stage is loaded into
								// findStageData.
								findStageData.InitChallenge( challengeStageObject ,1);
								AccessEnd( RESULT.SUCCESS );
							}
						} );
					}
				} );
			}
			else{
				// Enough days are already prepared, so the earliest-created record is served
				// directly.
				challengeStageObject = objectList[0];
				findStageData.InitChallenge( challengeStageObject ,1);
				AccessEnd( RESULT.SUCCESS );
			}
		} );
	}
	/// <summary>
	/// Switches findStageData to the second stage of the current challenge record.
	/// challengeStageObject must already be set by ChallengeStageAsync.
	/// </summary>
	public void SetNextChallengeStage(){
		findStageData.InitChallenge( challengeStageObject ,2 );
        UnityEngine.Debug.Log("findStageData:" + findStageData.stageId);
    }
	//チャレンジデータを送信　ロジックが結構違うから新規チャレンジデータを作成
	private void SendChallengeRankingAsync() {
		// The record is per creator per month, with one stroke column and one time column per day.
		string monthString = MonthToString( clock.clockTime );
		string dayString = DateToString( clock.clockTime );
		int days = DayToString( clock.clockTime );
		//11-1.自分の今月のチャレンジデータを探す
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>( "ChallengeRanking" );
		query.WhereEqualTo(FIELD_CREATOR_ID, creatorId );
		query.WhereEqualTo( FIELD_MONTH, monthString );
		query.Limit = 1;
		query.FindAsync( ( List<NCMBObject> objectList ,NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			else{
				NCMBObject stageData;
				//11-2.なければ新規登録
				if( objectList.Count != 0 ) {
					stageData = objectList[0];
				}
				else{
					stageData = new NCMBObject( "ChallengeRanking" );
				}
				
				stageData[FIELD_CREATOR_ID] = creatorId;
				stageData[FIELD_USER_NAME] = argData.sendChallengeRanking.userName;
				stageData[FIELD_COUNTRY] = argData.sendChallengeRanking.country;
				stageData[FIELD_KIND_PEN] = argData.sendChallengeRanking.kindPen;
				stageData[FIELD_COLOR] = argData.sendChallengeRanking.color;
				stageData[FIELD_MONTH] = monthString;
				// An existing record gets today's stroke overwritten, whether it is better or
				// worse than a value already stored.
				if( objectList.Count != 0 ){
					stageData[days + "days"] = argData.sendChallengeRanking.stroke;
					stageData[days + "time"] = clock.clockTime;
				}else{
					for( int i = 1; i <= 31; i++ ){
						if( i== days ){
							stageData[i + "days"] = argData.sendChallengeRanking.stroke;
							stageData[i + "time"] = clock.clockTime;
						}
						else{
							// On a new record the other days get 100, which the ranking queries
							// treat as no entry, and a default time.
							stageData[i + "days"] = 100;
							stageData[i + "time"] = new DateTime();
						}
					}
				}
				//11-3.強制同期
				stageData.SaveAsync( ( NCMBException e2 ) => {
					if( e2 != null ){
						AccessEnd( RESULT.FALSE );
					}
					else{
						// The stroke is also kept locally under today's date, for
						// GetChallengeYesterdayNumAsync.
						SaveMyRankData( dayString,argData.sendChallengeRanking.stroke );
						AccessEnd(RESULT.SUCCESS);
					}
				} );
			}
		} );
	}
	//---チャレンジランキング取得
	private void GetChallengeRankingAsync() {
		string monthString = MonthToString( clock.clockTime, argData.getChallengeRanking.today );
		int days = DayToString( clock.clockTime, argData.getChallengeRanking.today );
		//12-1.チャレンジランキングを取得
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>( "ChallengeRanking" );
		query.WhereEqualTo( FIELD_MONTH, monthString );
		// Strokes below 100 sort lowest first, and equal strokes are ordered by the time they were
		// submitted.
		query.WhereLessThan( days + "days", 100 );
		query.OrderByAscending( days + "days" );
		query.AddAscendingOrder( days + "time" );
		query.FindAsync( ( List<NCMBObject> objectList ,NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			else{
				returnData.challengeRanking.Init( objectList.Count );
				for( int i = 0; i < objectList.Count; i++ ){
					returnData.challengeRanking.rankArray[i].Init( objectList[i], days );
					// Equal strokes share a rank. Strokes 3, 3, 5 give ranks 1, 1, 3.
					returnData.challengeRanking.rankArray[i].num = i + 1;
					if( i != 0 && returnData.challengeRanking.rankArray[i].stroke ==  returnData.challengeRanking.rankArray[i - 1].stroke ){
						returnData.challengeRanking.rankArray[i].num = returnData.challengeRanking.rankArray[i - 1].num;
					}
				}
				AccessEnd( RESULT.SUCCESS );
			}
		} );
	}
	///---昨日のチャレンジランキングの順位取得
	private void GetChallengeYesterdayNumAsync(){
		// All three values point to yesterday, including the previous month's record on the first
		// of a month.
		string monthString = MonthToString(clock.clockTime,false);
		string dayString = DateToString( clock.clockTime,false );
		int days = DayToString( clock.clockTime,false );
		int oldNum = GetMyRankData( dayString );
		// 100 is GetMyRankData's default, meaning no stroke was saved here yesterday. The result
		// is then 1000 without a server call.
		if( oldNum == 100 ){
			returnData.challngeYesterdayNum.Init();
			AccessEnd( RESULT.SUCCESS );
			return;
		}

		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>( "ChallengeRanking" );
		query.WhereEqualTo( FIELD_MONTH, monthString );
		query.WhereLessThan( days + "days", 100 );
		query.OrderByAscending( days + "days" );
		query.AddAscendingOrder( days + "time" );
		// Counts players with a strictly better stroke yesterday. For example, an own stroke of 4
		// against others at 2, 3, 4 and 6 gives 2.
		query.WhereLessThan( days + "days", GetMyRankData( dayString ) );

		query.CountAsync( ( int count ,NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			else{
				UnityEngine.Debug.Log( "GetChallengeYesterdayNumAsync:"+count );
				returnData.challngeYesterdayNum.Init();
				returnData.challngeYesterdayNum.num = count;
				AccessEnd( RESULT.SUCCESS );
			}
		} );
	}

	//引き継ぎデータ取得（テスト）
	private void TestAsync() {
		// Fetches up to 100 TakeOverData records, newest first, with the user name as a second
		// ordering key.
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>( "TakeOverData" );
		query.OrderByDescending( "createDate" );
		query.AddDescendingOrder( FIELD_USER_NAME );
		query.Limit = 100;
		query.FindAsync( ( List<NCMBObject> objectList ,NCMBException e ) => {
			if( e != null ){
				AccessEnd( RESULT.FALSE );
			}
			else{
				if( objectList.Count == 0 ){
					AccessEnd( RESULT.FALSE );
					return;
				}
				takeOverData = new string[objectList.Count];
				for( int i=0;i<takeOverData.Length;i++ ){
					takeOverData[i] = Convert.ToString( objectList[i]["takeOverData"] );
				}
				AccessEnd( RESULT.SUCCESS );
			}
		} );
	}
    //------------------------------
    private void StartClock( NCMBObject obj ) {
		// The game clock is taken from the given record's server UpdateDate plus 9 hours and
		// debugAddHour, not from the device clock.
		serverTime = obj.UpdateDate.Value.AddHours( 9 );
		serverTime = serverTime.AddHours( debugAddHour );							//debugclock
		clock.startClockFlg = true;
		clock.startClockTime = serverTime;
		clock.clockTime = serverTime;
		clock.startRealTime = Time.time;
		// Every clock sync also starts stamina healing and restores the saved heal start time.
		StaminaDown();
    }
    //--スタミナの回復量
    public int StaminaHeal(){
		// Returns 0 until StaminaDown has run.
		if( !clock.staminaClock.startHealFlg ){
			return 0;
		}
		int result = 0;
		// Counts whole heal spans since the start. For example, 25 minutes elapsed with a
		// 10-minute span gives 2.5, truncated to 2. A start in the future gives 0.
		TimeSpan __test = clock.clockTime - clock.staminaClock.startHealTime;
		double __testDOUBLE = __test.TotalSeconds / clock.staminaClock.healTimeSpan.TotalSeconds;
		result = (int)__testDOUBLE;
		if(result <0 )result = 0;
		return result;
	}
	/// <summary>
	/// Advances the heal start by the spans just consumed, so partial progress carries over: from a
	/// start of 12:00, healing 2 gives 12:20. With _maxFlg set, healing stops and the default
	/// marker is stored instead.
	/// </summary>
	public void StaminaHealed( int _heal,bool _maxFlg ){
		if( !clock.staminaClock.startHealFlg ){
			return;
		}
		clock.staminaClock.startHealTime = clock.staminaClock.startHealTime.AddSeconds( clock.staminaClock.healTimeSpan.TotalSeconds * _heal );
		if( _maxFlg ){
			clock.staminaClock.startHealFlg = false;
			PlayerPrefs.SetString( DEFINE_START_HEAL_TIME,new DateTime().ToString() );
		}
		else{
			PlayerPrefs.SetString( DEFINE_START_HEAL_TIME,clock.staminaClock.startHealTime.ToString() );
		}
	}
	/// <summary>
	/// The default DateTime string means no start is saved, so healing starts now. Otherwise the
	/// saved start is parsed and reused.
	/// </summary>
	public void StaminaDown(){
		clock.staminaClock.startHealFlg = true;
		if( PlayerPrefs.GetString( DEFINE_START_HEAL_TIME,new DateTime().ToString() ) == new DateTime().ToString() ){
			clock.staminaClock.startHealTime = clock.clockTime;
			PlayerPrefs.SetString( DEFINE_START_HEAL_TIME, clock.staminaClock.startHealTime.ToString() );
		}
		else{
			clock.staminaClock.startHealTime = DateTime.Parse( PlayerPrefs.GetString( DEFINE_START_HEAL_TIME,new DateTime().ToString() ) );
		}
	}
	//スタミナが回復するまでの時間
	public string StaminaWaitingTime(){
		UnityEngine.Debug.Log("---StaminaWaitingTime:");
		// Time left in the current span. For example, a 12:20 start at clock 12:25 gives 10 - 5
		// minutes, "05:00". Before healing has started, "00:00" is returned.
		TimeSpan startHea = new TimeSpan();
		if( clock.staminaClock.startHealFlg ){
			startHea = clock.staminaClock.healTimeSpan - ( clock.clockTime - clock.staminaClock.startHealTime );
		}
		return string.Format( "{0:D2}:{1:D2}", startHea.Minutes, startHea.Seconds );
	}
    //--NCMBobjのIDを取得
    public string GetUserId(){
		return userId;
    }
    //--NCMBobjのIDを取得
    public string GetCreatorId(){
		return creatorId;
    }
	

	//--計算で獲得したポイントを計算に変更
	private int CalcBattlePoint( int _win,int _draw ){
		// Wins times WIN_POINT plus draws times DRAW_POINT; losses add nothing.
		int result =  _win * WIN_POINT + _draw * DRAW_POINT;
		return result;
	}
	//--IDを生成
	private static string GenerateId( int length ){
		// A new RandomNumberGenerator is created for each ID. Four random bytes pick each
		// character.
		StringBuilder sb = new StringBuilder( length );
		RandomNumberGenerator rng = RandomNumberGenerator.Create();
		byte[] buffer = new byte[4];
		for( int i = 0; i < length; i++ ) {
			rng.GetBytes( buffer );
			// The 32-bit value modulo the alphabet length gives an index inside CHARS.
			int index = (int)( BitConverter.ToUInt32( buffer, 0 ) % (uint)CHARS.Length );
			char c = CHARS[index];
			sb.Append( c );
		}
		return sb.ToString();
	}
	/// <summary>
	/// True while a request is in flight, from AccessInit until just before the callback.
	/// </summary>
	public bool GetAccessFlg() {
		return accessFlg;
	}
	/// <summary>
	/// Returns true when the current stage is not in the favorite list, and false when it is.
	/// </summary>
	public bool IsFavoriteStage(){
		bool result = false;
		if( favoriteStageList.IndexOf( findStageData.stageId ) == -1 ){
            result = true;
		}
		return result;
	}
	//------------取得系codeblock
	private string MonthToString( DateTime dateTime ,bool today = true) {
		// When today is false, the date moves back one day before formatting, so the first of a
		// month maps to the previous month.
		if( !today ){
			dateTime = dateTime.AddDays( -1 );
		}
		return dateTime.ToString( "yyyy/MM", System.Globalization.CultureInfo.InvariantCulture );
	}
	/// <summary>
	/// Returns the day of the month as a number from 1 to 31. It is used to build column names such
	/// as "15days".
	/// </summary>
	private int DayToString( DateTime dateTime ,bool today = true) {
		if( !today ){
			dateTime = dateTime.AddDays( -1 );
		}
		return dateTime.Day;
	}
	/// <summary>
	/// InvariantCulture keeps the "/" separators and digits fixed regardless of device locale, so
	/// the strings match across devices.
	/// </summary>
	private string DateToString( DateTime dateTime ,bool today = true) {
		if( !today ){
			dateTime = dateTime.AddDays( -1 );
		}
		return dateTime.ToString( "yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture );
	}
	/// <summary>
	/// Splits a comma-joined ID list. An empty string gives a single empty element.
	/// </summary>
	private string[] SplitString( string text ) {
		return text.Split( ',' );
	}
	private string JoinString( string[] array ) {
		return string.Join( ",", array );
	}
	/// <summary>
	/// Appends an ID to a comma-joined list: "" plus "a" gives "a", and "a" plus "b" gives "a,b".
	/// </summary>
	private string AddString( string text, string id ) {
		if( text == string.Empty ){
			text = id;
		}
		else{
			text = text + ',' + id;
		}
		return text;
	}
	/// <summary>
	/// Removes only the first matching ID and joins the rest back with commas; for example, "a,b,a"
	/// minus "a" gives "b,a".
	/// </summary>
	private string RemoveString( string text, string id ) {
		if( text == string.Empty ){
			text = string.Empty;
		}
		else{
			string[] array = SplitString( text );
			List<string> userList = new List<string>();
			userList.AddRange( array );
			userList.Remove( id );
			array = userList.ToArray();
			text = JoinString( array );
		}
		return text;
	}
	/// <summary>
	/// The server-derived game clock, or the local time taken in Awake if no sync has happened.
	/// </summary>
	public DateTime GetClock() {
		return clock.clockTime;
	}
	/// <summary>
	/// Reads the takeover code from myObject, so myObject must hold the user record before this is
	/// called.
	/// </summary>
	public void ChangeId( string _id ) {
		userId = _id;
		takeoverId = Convert.ToString( myObject[FIELD_TAKEOVER_ID] );
		PlayerPrefs.SetString( DEFINE_USER_ID, userId );
		PlayerPrefs.SetString( DEFINE_TAKEOVER_ID, takeoverId );
		PlayerPrefs.SetInt( DEFINE_SIGN_UP, 1 );
		PlayerPrefs.Save();
	}
	/// <summary>
	/// The index refers to findStageObjectList as built by FavoriteStageDataAsync, which has the
	/// same order as findStageDataList. Only findStageObject changes here, not findStageData.
	/// </summary>
	public void PlayFavoriteIndex( int _index ) {
		findStageObject = findStageObjectList[_index];
	}
	/// <summary>
	/// One key per date, with the "yyyy/MM/dd" string appended to the prefix. A later submission on
	/// the same date overwrites it.
	/// </summary>
	private void SaveMyRankData( string date, int stroke ) {
		PlayerPrefs.SetInt( "DEFINE_MY_RANK_DATA_" + date,stroke  );
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Returns 100 when nothing was saved for that date, which GetChallengeYesterdayNumAsync treats
	/// as no entry.
	/// </summary>
	private int GetMyRankData( string date ) {
		int result = PlayerPrefs.GetInt( "DEFINE_MY_RANK_DATA_" + date , 100 );
		return result;
	}

}
