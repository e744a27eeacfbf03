/*
 * Keeps the golf game's settings, per-hole scores, match and ranking results, unlocks, points,
 * course-edit values and gacha preview data in Unity PlayerPrefs, through static getters and
 * setters. Each accessor builds its key from a fixed prefix plus, where needed, an area, hole,
 * player, slot or label. Most setters take a _save flag so callers can batch writes and flush
 * once. The play-break pair copies the current selection and hole scores under separate PB_ keys
 * and restores them later. Hole numbers wrap modulo GameDataParams.MAX_HOLE_NUM, and match winners
 * stored per hole by SetMatchPlayWin feed GetMatchPlayResult, GetMatchPlayWinNum and
 * DecideBattleRanking.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every shown member is static and touches only PlayerPrefs and static fields, so the accessors
/// are called on the class and need no instance of this component in a scene.
/// </summary>
public class GameSaveData : MonoBehaviour
{
	/// <summary>セーブデータのキー: ゲームモード</summary>
	static readonly string SELECT_GAME_MODE = "SELECT_GAME_MODE";
	/// <summary>セーブデータのキー: コース種類</summary>
	static readonly string PLAY_COURSE_KIND = "PLAY_COURSE_KIND";
	/// <summary>セーブデータのキー: プレイエリア番号</summary>
	static readonly string SELECT_AREA_NO = "SELECT_AREA_NO";
	/// <summary>セーブデータのキー: プレイHOLE番号</summary>
	static readonly string PLAY_HOLE_NO = "PLAY_HOLE_NO";
	/// <summary>セーブデータのキー: クラブ番号</summary>
	static readonly string SELECT_CLUB_NO = "SELECT_CLUB_NO";
	/// <summary>セーブデータのキー: プレイモード</summary>
	static readonly string SELECT_PLAY_MODE = "SELECT_PLAY_MODE";
	/// <summary>セーブデータのキー: CPU強さ</summary>
	static readonly string CPU_STRENGTH = "CPU_STRENGTH";
	/// <summary>セーブデータのキー: 選択HOLE数</summary>
	static readonly string SELECT_HOLE_NUM = "SELECT_HOLE_NUM";
	/// <summary>セーブデータのキー: プレイ開始HOLE番号</summary>
	static readonly string START_HOLE_NO = "START_HOLE_NO";
	/// <summary>セーブデータのキー: 保有ポイント</summary>
	static readonly string HAVE_POINT = "HAVE_POINT";
	/// <summary>セーブデータのキー: エリアクリア状態</summary>
	static readonly string CLEAR_AREA_DATA = "CLEAR_AREA_DATA";
	/// <summary>セーブデータのキー: エリアオープン状態</summary>
	static readonly string OPEN_AREA_DATA = "OPEN_AREA_DATA";
	/// <summary>セーブデータのキー: プレイ人数</summary>
	static readonly string MEMBER_NUM = "MEMBER_NUM";
	/// <summary>セーブデータのキー: プレイヤー人数</summary>
	static readonly string PLAYER_NUM = "PLAYER_NUM";
	/// <summary>セーブデータのキー: CPU人数</summary>
	static readonly string CPU_NUM = "CPU_NUM";
	/// <summary>セーブデータのキー: IS_PLAYER_CPU</summary>
	static readonly string IS_PLAYER_CPU = "IS_PLAYER_CPU";
	/// <summary>セーブデータのキー: ドライバー選択権打順</summary>
	static readonly string DRIVER_BATTING_ORDER = "DRIVER_BATTING_ORDER";
	/// <summary>セーブデータのキー: クラブ解禁フラグ</summary>
	static readonly string IS_CLUB_UNLOCK = "IS_CLUB_UNLOCK";
	/// <summary>セーブデータのキー: プレイ成績</summary>
	static readonly string PLAY_SCORE = "PLAY_SCORE";
	/// <summary>セーブデータのキー: 自己記録</summary>
	static readonly string RECORD_SCORE = "RECORD_SCORE";
	/// <summary>セーブデータのキー: 比較用記録</summary>
	static readonly string RECORD_SCORE_COMPARE = "RECORD_SCORE_COMPARE";
	/// <summary>セーブデータのキー: マッチプレイ勝者</summary>
	static readonly string MATCH_PLAY_WIN = "MATCH_PLAY_WIN";
	/// <summary>セーブデータのキー: バトル順位</summary>
	static readonly string BATTLE_RANKING = "BATTLE_RANKING";
	/// <summary>セーブデータのキー: インパクトゲージポジション</summary>
	/// <remarks>複数人で開始したがシングルでプレイする場合のエラー防止の為、全員分保存</remarks>
	static readonly string IMPACT_GAUGE_POS = "IMPACT_GAUGE_POS";

	/// <summary>コースエディット: ユーザデータ</summary>
	static readonly string COURSE_EDIT_DATA = "COURSE_EDIT_DATA";
	/// <summary>コースエディット: ユーザ名</summary>
	static readonly string COURSE_EDIT_NAME = "COURSE_EDIT_NAME";
	/// <summary>コースエディット: アップロード</summary>
	static readonly string COURSE_EDIT_UPLOAD = "COURSE_EDIT_UPLOAD";
	/// <summary>コースエディット: スロットロック</summary>
	static readonly string COURSE_EDIT_SLOT_LOCK = "COURSE_EDIT_SLOT_LOCK";
	/// <summary>コースエディット: マイリストカレントインデックス</summary>
	static readonly string CURRENT_MYLIST_IDX = "CURRENT_MYLIST_IDX";
	/// <summary>コースエディット: コースエディットカレントインデックス</summary>
	static readonly string CURRENT_EDIT_IDX = "CURRENT_EDIT_IDX";
	/// <summary>コースエディット: コースエディットカレントページ</summary>
	static readonly string CURRENT_EDIT_PAGE = "CURRENT_EDIT_PAGE";

	/// <summary>コースエディット プレイコース</summary>
	static readonly string COURSE_EDIT_PLAY = "COURSE_EDIT_PLAY";
	/// <summary>選択したプレイコースのコースID</summary>
	static readonly string COURSE_EDIT_SELECT_ID = "COURSE_EDIT_SELECT_ID";
	/// <summary>選択したプレイコースのコース名</summary>
	static readonly string COURSE_EDIT_SELECT_NAME = "COURSE_EDIT_SELECT_NAME";
	/// <summary>コースエディット: チャレンジモードハイスコア</summary>
	static readonly string COURSE_EDIT_CHALLENGE_HISCORE = "COURSE_EDIT_CHALLENGE_HISCORE";
	/// <summary>コースエディット: チャレンジモードハイスコア日時</summary>
	static readonly string COURSE_EDIT_CHALLENGE_DATE = "COURSE_EDIT_CHALLENGE_DATE";
	/// <summary>コースエディット: ランキング受信フラグ</summary>
	static readonly string COURSE_EDIT_READ_RANKING = "COURSE_EDIT_READ_RANKING";
	/// <summary>コースエディット: チャレンジモードプレイスタミナ</summary>
	static readonly string COURSE_EDIT_CHALLENGE_STAMINA = "COURSE_EDIT_CHALLENGE_STAMINA";
	/// <summary>コースエディット: チャレンジモードスタミナ回復日時</summary>
	static readonly string COURSE_EDIT_CHALLENGE_REWARD_DATE = "COURSE_EDIT_CHALLENGE_REWARD_DATE";
	/// <summary>コースエディット: 1ホール目のプレイ状況</summary>
	static readonly string COURSE_EDIT_CHALLENGE_FIRST_HOLE_PLAY = "COURSE_EDIT_CHALLENGE_FIRST_HOLE_PLAY";
	/// <summary>コースエディット: 1ホール目の打数</summary>
	static readonly string COURSE_EDIT_CHALLENGE_FIRST_HOLE_BATS = "COURSE_EDIT_CHALLENGE_FIRST_HOLE_BATS";
	/// <summary>コースエディット: 1ホール目のパー</summary>
	static readonly string COURSE_EDIT_CHALLENGE_FIRST_HOLE_PAR = "COURSE_EDIT_CHALLENGE_FIRST_HOLE_PAR";
	/// <summary>コースエディット: 1ホール目のスコア</summary>
	static readonly string COURSE_EDIT_CHALLENGE_FIRST_HOLE_SCORE = "COURSE_EDIT_CHALLENGE_FIRST_HOLE_SCORE";
	/// <summary>コースエディット: マイリスト登録インデックス</summary>
	static readonly string COURSE_EDIT_MYLIST_IDX = "COURSE_EDIT_MYLIST_IDX";
	/// <summary>コースエディット: チュートリアルダイアログ</summary>
	static readonly string COURSE_EDIT_HELP_DIALOG = "COURSE_EDIT_HELP_DIALOG";

	/// <summary>選択キャディ</summary>
	static readonly string CADDIE_SELECT_NO = "CADDIE_SELECT_NO";

	/// <summary>ガチャプレビュー</summary>
	static readonly string GACHA_PREVIEW = "GACHA_PREVIEW";

	/// <summary> ゲームモード </summary>
	public enum GameMode
	{
		/// <summary>
		/// These numbers are what PlayerPrefs stores under SELECT_GAME_MODE, and an unset key reads
		/// back as 0, which is SINGLE. Renumbering would change how saved selections are read.
		/// </summary>
		SINGLE			= 0,	/// <summary>シングルプレイ</summary>
		MULTI			= 1,	/// <summary>マルチプレイ</summary>
		NETWORK_PLAY	= 2,	/// <summary>ネットワークプレイ</summary>
		TEST_PLAY		= 3,	/// <summary>テストプレイ</summary>
		EDIT_PLAY		= 4,	/// <summary>コースエディットプレイ</summary>
		CHALLENGE_PLAY	= 5,	/// <summary>マイリストからのチャレンジプレイ</summary>
	}

	/// <summary> プレイコース種類 </summary>
	public enum CourseKind
	{
		/// <summary>
		/// Stored as an int under PLAY_COURSE_KIND. An unset key reads as 0, which is Theme.
		/// </summary>
		Theme			= 0,	/// <summary>シングルプレイ</summary>
		Edit			= 1,	/// <summary>コースエディットプレイ</summary>
		MyList			= 2,	/// <summary>マイリストからのチャレンジプレイ</summary>
	}

	/// <summary> プレイモード </summary>
	public enum PlayMode
	{
		/// <summary>
		/// Stored as an int under SELECT_PLAY_MODE, which defaults to STROKE. DecideBattleRanking
		/// ranks by stroke totals for STROKE and by hole win balance for anything else.
		/// </summary>
		STROKE			= 0,	/// <summary>ストロークプレイ</summary>
		MATCH			= 1,	/// <summary>マッチプレイ</summary>
	}

	/// <summary> CPU強さ </summary>
	public enum CpuStrength
	{
		/// <summary>
		/// Stored as an int under CPU_STRENGTH. When the key is unset, GetCpuStrength and
		/// CheckCpuStrength fall back to WEAK.
		/// </summary>
		WEAK	 		= 0,	/// <summary>弱い</summary>
		NORMAL			= 1,	/// <summary>普通</summary>
		STRONG			= 2,	/// <summary>強い</summary>
	}

	/// <summary> クラブ色タイプ </summary>
	public enum CLUB_COLOR_TYPE
	{
		/// <summary>
		/// The color is written as the second field of the "no,color" club string and is part of
		/// each unlock key. MAX equals the number of real colors before it.
		/// </summary>
		COLOR_0		 = 0,		/// <summary>青 サーモンピンク</summary>
		COLOR_1		 = 1,		/// <summary>白 グリーン</summary>
		MAX			 = 2,
	}

	/// <summary> クラブ情報 </summary>
	public enum CLUB_DATA_IDX
	{
		/// <summary>
		/// These are the positions of the club number and the color in the comma-separated club
		/// string; GetSelectClubNo reads index 0 and GetSelectClubColor reads index 1.
		/// </summary>
		NO		= 0,
		COLOR	= 1,
	}

	/// <summary>
	/// Scratch string reused by both SetImpactGaugePos overloads instead of a local. Its value only
	/// matters during the call that writes it.
	/// </summary>
	static string stringTemp;
	/// <summary>
	/// Scratch array that holds the split parts of a gauge position string while GetImpactGaugePos
	/// parses it.
	/// </summary>
	static string[] stringListTemp;
	/// <summary>
	/// Scratch vector that GetImpactGaugePos fills and returns. Vector3 is a struct, so each caller
	/// receives its own copy.
	/// </summary>
	static Vector3 vec3Temp;

	/// <summary>
	/// One entry per player in GetMatchPlayResult, where playerNo is set to the array index.
	/// </summary>
	struct MatchPlayData
	{
		public int playerNo;
		public int winNum;
	}

	/// <summary>
	/// Pairs a player index with the value DecideBattleRanking sorts on. That value is the stroke
	/// total, or the negated match win balance.
	/// </summary>
	public struct RankingData
	{
		public int playerNo;
		public int score;
	}
	/// <summary>
	/// Rebuilt by each DecideBattleRanking call, with one entry per member from GetMemberNum.
	/// </summary>
	static RankingData[] rankingData;
	/// <summary>
	/// Holds one entry while two neighbours are swapped during the sort.
	/// </summary>
	static RankingData rankingDataTemp;


	#region PlayBreakData

	/// <summary>プレイ中断防止用データ</summary>
	/// <remarks>2015/12/17 再挑戦機能削除によりNOT_PLAY_SCOREは実プレイ不可の値とす</remarks>
	public static int NOT_PLAY_SCORE = 999;

	/// <summary>
	/// Set to 1 by SavePlayBreakData and to 0 by LoadPlayBreakData and ResetPlayBreakFlg.
	/// IsPlayBreak checks for exactly 1.
	/// </summary>
	static readonly string IS_PLAY_BREAK			 = "IS_PLAY_BREAK";
	static readonly string PB_AREA_NO				 = "PB_AREA_NO";
	static readonly string PB_START_HOLE_NO			 = "PB_START_HOLE_NO";
	static readonly string PB_PLAY_HOLE_NUM			 = "PB_PLAY_HOLE_NUM";
	static readonly string PB_PLAY_HOLE_NO			 = "PB_PLAY_HOLE_NO";
	static readonly string PB_SELE_CLUB_NO			 = "PB_SELE_CLUB_NO";
	static readonly string PB_SELE_CLUB_COL			 = "PB_SELE_CLUB_COL";
	/// <summary>
	/// Used as a prefix with the hole number appended, giving one key per hole, such as
	/// "PB_PLAY_SCORE3". The player number is not part of the key, so only player 0's scores are
	/// copied.
	/// </summary>
	static readonly string PB_PLAY_SCORE			 = "PB_PLAY_SCORE";

	/// <summary>プレイ中断防止用データを保存する</summary>
	public static void SavePlayBreakData( bool _pause = true )
	{
		// All of these writes stay pending until the single PlayerPrefs.Save at the end of the
		// method.
		PlayerPrefs.SetInt( IS_PLAY_BREAK, 1 );
		PlayerPrefs.SetInt( PB_AREA_NO, GetSelectAreaNo() );
		PlayerPrefs.SetInt( PB_START_HOLE_NO, GetStartHoleNo() );
		// Passing true stores the raw selection rather than the converted hole count, so
		// LoadPlayBreakData can hand it straight back to SetSelectHoleNum.
		PlayerPrefs.SetInt( PB_PLAY_HOLE_NUM, GetSelectHoleNum( true ) );
		// With _pause true, the current hole is stored so play resumes on it. With false, the next
		// hole is stored and wraps: if MAX_HOLE_NUM were 9, finishing hole 8 stores 0.
		if( _pause == true ) {
			// ポーズ、目標スコア更新
			PlayerPrefs.SetInt( PB_PLAY_HOLE_NO, GetPlayHoleNo() );
		} else {
			// ホール結果、目標スコア更新
			PlayerPrefs.SetInt( PB_PLAY_HOLE_NO, ( GetPlayHoleNo() + 1 ) % GameDataParams.MAX_HOLE_NUM );
		}
		// クラブ累積
		PlayerPrefs.SetInt( PB_SELE_CLUB_NO, GetSelectClubNo() );
		// The enum is stored as its int value and cast back to CLUB_COLOR_TYPE on load.
		PlayerPrefs.SetInt( PB_SELE_CLUB_COL, (int)GetSelectClubColor() );
		// プレイ済みスコアのみ保存
		for( int i = 0; i < GetSelectHoleNum(); i ++ ) {
			// The loop count is the converted count from GetSelectHoleNum(), which is 1 in network
			// play. Example with start 7, count 4 and MAX_HOLE_NUM 9: holes 7, 8, 0 and 1 are
			// copied.
			PlayerPrefs.SetInt( PB_PLAY_SCORE + ( ( GetStartHoleNo() + i ) % GameDataParams.MAX_HOLE_NUM ), GetPlayScore( ( GetStartHoleNo() + i ) % GameDataParams.MAX_HOLE_NUM ) );
		}

		// A single flush here persists the flag and every PB_ value written above together.
		PlayerPrefs.Save();
	}

	/// <summary>シングルプレイ中断防止用データを読み込む</summary>
	public static void LoadPlayBreakData()
	{
		// Clearing the flag first makes IsPlayBreak return false after a load, so the saved run is
		// offered only once. The flag change is persisted by the Save at the end.
		PlayerPrefs.SetInt( IS_PLAY_BREAK, 0 );
		// The false arguments defer each write to the single Save below.
		SetSelectAreaNo( PlayerPrefs.GetInt( PB_AREA_NO, 0 ), false );
		SetStartHoleNo( PlayerPrefs.GetInt( PB_START_HOLE_NO, 0 ), false );
		SetSelectHoleNum( PlayerPrefs.GetInt ( PB_PLAY_HOLE_NUM, 0 ), false );
		// If no current hole was stored, the saved start hole is used, and 0 is used if that is
		// missing too.
		SetPlayHoleNo( PlayerPrefs.GetInt( PB_PLAY_HOLE_NO, PlayerPrefs.GetInt( PB_START_HOLE_NO, 0 ) ), false );
		// Player number -1 writes the shared, unsuffixed club key rather than any per-player key.
		SetSelectClubNo( PlayerPrefs.GetInt( PB_SELE_CLUB_NO, 0 ), (CLUB_COLOR_TYPE)PlayerPrefs.GetInt( PB_SELE_CLUB_COL, 0 ), -1, false );
		// The start hole and hole selection restored above must already be set, because this loop
		// reads them back through GetStartHoleNo and GetSelectHoleNum.
		for( int i = 0; i < GetSelectHoleNum(); i ++ ) {
			// A hole with no saved PB_ score is restored as NOT_PLAY_SCORE, not as 0. The restored
			// scores all go to player 0.
			SetPlayScore( ( GetStartHoleNo() + i ) % GameDataParams.MAX_HOLE_NUM, PlayerPrefs.GetInt ( PB_PLAY_SCORE + ( ( GetStartHoleNo() + i ) % GameDataParams.MAX_HOLE_NUM ), NOT_PLAY_SCORE ), 0, false );
		}

		PlayerPrefs.Save();
	}

	/// <summary>プレイ中断防止用データを保存したかを返す</summary>
	/// <return>true:保存したあり</return>
	public static bool IsPlayBreak()
	{
		// Only a stored value of exactly 1 counts; an unset key reads as 0.
		return ( PlayerPrefs.GetInt ( IS_PLAY_BREAK, 0 ) == 1 );
	}

	/// <summary>プレイ中断防止用データの保存フラグを戻す</summary>
	public static void ResetPlayBreakFlg()
	{
		// Only the flag is reset. The PB_ values stay in storage, but LoadPlayBreakData is the
		// only shown reader of them.
		PlayerPrefs.SetInt ( IS_PLAY_BREAK, 0 );
		PlayerPrefs.Save();
	}
	#endregion

	#region GameData

	/// <summary>選択中のゲームモード設定</summary>
	public static void SetSelectGameMode( int _no, bool _save = true )
	{
		// This int overload stores any number. GetSelectGameMode casts the stored value back
		// without checking that it is a defined GameMode.
		PlayerPrefs.SetInt( SELECT_GAME_MODE, _no );
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>選択中のゲームモード設定</summary>
	public static void SetSelectGameMode( GameMode _mode, bool _save = true )
	{
		PlayerPrefs.SetInt( SELECT_GAME_MODE, (int)_mode );
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>選択中のゲームモードを返す</summary>
	/// <returns>ゲームモード</returns>
	public static GameMode GetSelectGameMode()
	{
		// An unset key reads as SINGLE.
		return (GameMode)PlayerPrefs.GetInt( SELECT_GAME_MODE, 0 );
	}

	/// <summary>シングルモードか返す</summary>
	/// <returns>true:シングルモード</returns>
	public static bool IsSingleMode()
	{
		// Checks the game mode setting, unlike IsSinglePlay, which checks the member count.
		return ( PlayerPrefs.GetInt( SELECT_GAME_MODE, 0 ) == (int)GameMode.SINGLE );
	}

	/// <summary>ゲームモードを選択しているか返す</summary>
	/// <param name="_mode">選択中か確認するモード</param>
	/// <returns>true:指定したモードを選択している</returns>
	public static bool CheckSelectGameMode( GameMode _mode )
	{
		return ( PlayerPrefs.GetInt( SELECT_GAME_MODE, 0 ) == (int)_mode );
	}

	/// <summary>シングルプレイか返す</summary>
	/// <returns>true:シングルプレイ</returns>
	public static bool IsSinglePlay()
	{
		// True when exactly one member plays, whatever the game mode. Because GetMemberNum
		// defaults to 1, this is true when nothing has been stored.
		return ( GetMemberNum() == 1 );
	}

	/// <summary>シングルエリアを選択設定</summary>
	public static void SetSelectAreaNo( int _no, bool _save = true )
	{
		PlayerPrefs.SetInt( SELECT_AREA_NO, _no );
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>シングルエリアを返す</summary>
	/// <returns>選択エリア番号</returns>
	public static int GetSelectAreaNo()
	{
		return PlayerPrefs.GetInt( SELECT_AREA_NO, 0 );
	}

	/// <summary>テーマを選択しているか返す</summary>
	/// <param name="_theme">確認するテーマ</param>
	/// <returns>true:指定したテーマを選択している</returns>
	public static bool CheckSelectAreaNo( GameDataParams.AreaTheme _theme )
	{
		// Compares the stored area number with the int value of the theme, so area numbers and
		// AreaTheme values share one numbering.
		return ( PlayerPrefs.GetInt( SELECT_AREA_NO, 0 ) == (int)_theme );
	}

	/// <summary>プレイするコース種類を選択設定</summary>
	public static void SetPlayCourseKind( CourseKind _kind, bool _save = true )
	{
		// Stored as an int. GetPlayCourseKind and CheckPlayCourseKind read it back with Theme as
		// the default.
		PlayerPrefs.SetInt( PLAY_COURSE_KIND, (int)_kind );
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>プレイするコース種類を返す</summary>
	/// <returns>プレイするコース種類</returns>
	public static CourseKind GetPlayCourseKind()
	{
		return (CourseKind)PlayerPrefs.GetInt( PLAY_COURSE_KIND, 0 );
	}

	/// <summary>プレイするコース種類か確認する</summary>
	/// <param name="_kind">確認するコース種類</param>
	/// <returns>true:指定したコース種類</returns>
	public static bool CheckPlayCourseKind( CourseKind _kind )
	{
		return ( PlayerPrefs.GetInt( PLAY_COURSE_KIND, 0 ) == (int)_kind );
	}

	/// <summary>プレイ中のホール番号設定</summary>
	public static void SetPlayHoleNo( int _no, bool _save = true )
	{
		// Plain hole index. Callers that advance it wrap with MAX_HOLE_NUM, as SavePlayBreakData
		// does.
		PlayerPrefs.SetInt( PLAY_HOLE_NO, _no );
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>プレイ中のホール番号を返す</summary>
	/// <returns>プレイ中のホール番号</returns>
	public static int GetPlayHoleNo()
	{
		return PlayerPrefs.GetInt ( PLAY_HOLE_NO, 0 );
	}

	/// <summary>選択中のクラブ番号と色を設定</summary>
	public static void SetSelectClubNo( int _no, CLUB_COLOR_TYPE _color, int _playerNo = -1, bool _save = true )
	{
		// Stored as the string "no,color". The key gets the player number as a suffix unless it is
		// -1; for example, player 2 with club 5 in COLOR_1 writes "5,1" under "SELECT_CLUB_NO2".
		// The shared key and the per-player keys are separate entries.
		PlayerPrefs.SetString ( SELECT_CLUB_NO + ( _playerNo != -1 ? _playerNo.ToString() : "" ), _no + "," + (int)_color );
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>選択中のクラブ番号を返す</summary>
	/// <returns>選択中のクラブ番号</returns>
	public static int GetSelectClubNo( int _playerNo = -1 )
	{
		// An unset key reads as "0,0". A stored value that is not comma-separated integers makes
		// int.Parse throw.
		string str = PlayerPrefs.GetString( SELECT_CLUB_NO + ( _playerNo != -1 ? _playerNo.ToString() : "" ), "0,0" );
		return int.Parse( str.Split(',')[0] );
	}

	/// <summary>選択中のクラブ色を返す</summary>
	/// <returns>選択中のクラブ色</returns>
	public static CLUB_COLOR_TYPE GetSelectClubColor( int _playerNo = -1 )
	{
		string str = PlayerPrefs.GetString( SELECT_CLUB_NO + ( _playerNo != -1 ? _playerNo.ToString() : "" ), "0,0" );
		// Reads the second field of the same string and casts it to the color enum without a range
		// check.
		return (CLUB_COLOR_TYPE)int.Parse( str.Split(',')[1] );
	}

	/// <summary>プレイモード設定</summary>
	public static void SetSelectPlayMode( PlayMode _no, bool _save = true )
	{
		PlayerPrefs.SetInt ( SELECT_PLAY_MODE, (int)_no );
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>プレイモード設定</summary>
	public static void SetSelectPlayMode( int _no, bool _save = true )
	{
		// This int overload accepts values outside PlayMode. GetSelectPlayMode returns the raw
		// int.
		PlayerPrefs.SetInt ( SELECT_PLAY_MODE, _no );
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>プレイモードを返す</summary>
	/// <returns>プレイモード</returns>
	public static int GetSelectPlayMode()
	{
		// Returns an int rather than the enum, so callers compare against (int)PlayMode values.
		// Unset reads as STROKE.
		return PlayerPrefs.GetInt ( SELECT_PLAY_MODE, (int)PlayMode.STROKE );
	}

	/// <summary>指定したプレイモードを選択しているか返す</summary>
	/// <returns>true:指定したプレイモードを選択している</returns>
	public static bool CheckSelectPlayMode( PlayMode _mode )
	{
		return ( PlayerPrefs.GetInt ( SELECT_PLAY_MODE, (int)PlayMode.STROKE ) == (int)_mode );
	}

	/// <summary>プレイするCPUの強さを設定</summary>
	public static void SetCpuStrength( int _no, bool _save = true )
	{
		// The int overload stores any number. GetCpuStrength returns it uncast.
		PlayerPrefs.SetInt ( CPU_STRENGTH, _no );
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>プレイするCPUの強さを設定</summary>
	public static void SetCpuStrength( CpuStrength _cpustrength, bool _save = true )
	{
		PlayerPrefs.SetInt ( CPU_STRENGTH, (int)_cpustrength );
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>CPU強さを返す</summary>
	/// <returns>CPU強さ</returns>
	public static int GetCpuStrength()
	{
		// Unset reads as WEAK.
		return PlayerPrefs.GetInt ( CPU_STRENGTH, (int)CpuStrength.WEAK );
	}

	/// <summary>CPUの強さを選択しているか返す</summary>
	/// <returns>true:指定したCPUの強さを選択している</returns>
	public static bool CheckCpuStrength( CpuStrength _cpustrength )
	{
		return ( PlayerPrefs.GetInt ( CPU_STRENGTH, (int)CpuStrength.WEAK ) == (int)_cpustrength );
	}

	/// <summary>選択HOLE数を選択設定</summary>
	public static void SetSelectHoleNum( int _no, bool _save = true )
	{
		// Stores the raw selection. GetSelectHoleNum converts it unless called with true.
		PlayerPrefs.SetInt ( SELECT_HOLE_NUM, _no );
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>選択HOLE数を返す</summary>
	/// <param name="_offset">補正計算フラグ true:補正計算なし</param>
	/// <returns>選択HOLE数</returns>
	public static int GetSelectHoleNum( bool _offset = false )
	{
		if( _offset == true ) {
			// true returns exactly what SetSelectHoleNum stored, as SavePlayBreakData needs.
			return PlayerPrefs.GetInt ( SELECT_HOLE_NUM, 0 );
		} else {
			// ネットワークプレイは１ラウンドのみのため、補正は必要ない
			if( CheckSelectGameMode( GameMode.NETWORK_PLAY ) == true ) {
				// Network play always counts as one hole, whatever is stored.
				return 1;
			}
			// Otherwise the stored selection is passed through GameDataParams.GetPlayHoleNum. The
			// loops over played holes, GetEndHoleNo and GetMatchPlayWinNum all use this converted
			// value.
			return GameDataParams.GetPlayHoleNum ( PlayerPrefs.GetInt ( SELECT_HOLE_NUM, 0 ) );
		}
	}

	/// <summary>選択キャディ番号を保存する</summary>
	public static void SetCaddieSelectNo( int _no, bool _save = true )
	{
		// Caddie number stored as a plain int; unset reads as 0.
		PlayerPrefs.SetInt( CADDIE_SELECT_NO, _no );
		if( _save == true ) {
			PlayerPrefs.Save();
		}
	}

	/// <summary>選択キャディ番号を取得する</summary>
	/// <returns>選択中のキャディ番号</returns>
	public static int GetCaddieSelectNo() {
		return PlayerPrefs.GetInt( CADDIE_SELECT_NO, 0);
	}

	/// <summary>プレイ開始HOLE番号設定</summary>
	public static void SetStartHoleNo( int _no, bool _save = true )
	{
		// Hole index from which play begins. Hole ranges here run forward from it and wrap.
		PlayerPrefs.SetInt ( START_HOLE_NO, _no );
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>プレイ開始HOLE番号を返す</summary>
	/// <returns>プレイ開始HOLE番号</returns>
	public static int GetStartHoleNo()
	{
		return PlayerPrefs.GetInt ( START_HOLE_NO, 0 );
	}

	/// <summary>プレイ終了HOLE番号を返す</summary>
	/// <returns>プレイ終了HOLE番号</returns>
	public static int GetEndHoleNo()
	{
		// The last hole is the start plus the count minus 1, wrapped. Example with start 7, count
		// 4 and MAX_HOLE_NUM 9: (7 + 4 - 1) % 9 = 1.
		return (GetStartHoleNo() + GetSelectHoleNum() - 1) % GameDataParams.MAX_HOLE_NUM;
	}

	/// <summary>プレイ人数を設定</summary>
	public static void SetMemberNum( int _num, bool _save = true )
	{
		// The number of participants, which sizes the ranking and win arrays and decides
		// IsSinglePlay.
		PlayerPrefs.SetInt ( MEMBER_NUM, _num );
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>プレイ人数を返す</summary>
	/// <returns>プレイ人数</returns>
	public static int GetMemberNum()
	{
		// Default 1, so an unset game reads as a single player.
		return PlayerPrefs.GetInt ( MEMBER_NUM, 1 );
	}

	/// <summary>プレイヤー人数を設定</summary>
	public static void SetPlayerNum( int _num, bool _save = true )
	{
		PlayerPrefs.SetInt ( PLAYER_NUM, _num );
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>プレイヤー人数を返す</summary>
	/// <param name="_offset">補正計算フラグ true:+1なし</param>
	/// <returns>プレイヤー人数</returns>
	public static int GetPlayerNum( bool _offset = false )
	{
		if( _offset == true ) {
			// true subtracts 1 from the stored count; with nothing stored, that is 2 - 1 = 1.
			return PlayerPrefs.GetInt ( PLAYER_NUM, 2 ) - 1;
		}
		return PlayerPrefs.GetInt ( PLAYER_NUM, 2 );
	}

	/// <summary>CPU人数を設定</summary>
	public static void SetCpuNum( int _num, bool _save = true )
	{
		PlayerPrefs.SetInt ( CPU_NUM, _num );
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>CPU人数を返す</summary>
	/// <returns>CPU人数</returns>
	public static int GetCpuNum()
	{
		// Unset reads as 1.
		return PlayerPrefs.GetInt ( CPU_NUM, 1 );
	}

	/// <summary>CPUプレイヤーのフラグ設定</summary>
	public static void SetIsPlayerCpu( int _no, bool _flg, bool _save = true )
	{
		// One key per player index, such as "IS_PLAYER_CPU3", holding 1 or 0.
		PlayerPrefs.SetInt ( IS_PLAYER_CPU + _no, _flg ? 1 : 0 );
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>CPUプレイヤーか返す</summary>
	public static bool IsPlayerCpu( int _no )
	{
		return PlayerPrefs.GetInt ( IS_PLAYER_CPU + _no, 0 ) == 1;
	}

	/// <summary>プレイ成績を設定</summary>
	public static void SetPlayScore( int _holeNo, int _score, int _no = 0, bool _save = true )
	{
		// The key combines hole and player, so hole 4 for player 1 is "PLAY_SCORE4_1". An unset
		// score reads as 0 in GetPlayScore and GetPlayScoreTotal.
		PlayerPrefs.SetInt ( PLAY_SCORE + _holeNo + "_" + _no, _score );
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>プレイ成績を返す</summary>
	/// <param name="_holeNo">ホール番号</param>
	/// <param name="_no">プレイヤー番号</param>
	public static int GetPlayScore(int _holeNo, int _no = 0)
	{
		return PlayerPrefs.GetInt ( PLAY_SCORE + _holeNo + "_" + _no, 0 );
	}

	/// <summary>プレイ成績を合計する</summary>
	/// <param name="_startHoleNo">プレイ開始HOLE番号</param>
	/// <param name="_playHoleNo">プレイ終了HOLE番号</param>
	/// <param name="_no">プレイヤー番号</param>
	public static int GetPlayScoreTotal(int _startHoleNo, int _playHoleNo, int _no = 0)
	{
		// Walks forward from the start hole, wrapping, and includes the end hole. Example with
		// start 7, end 1 and MAX_HOLE_NUM 9: holes 7, 8, 0 and 1 are summed. The end must lie in 0
		// to MAX_HOLE_NUM - 1 for the loop to stop.
		int total = 0;
		int holeNo = _startHoleNo;
		while( true ) {
			total += PlayerPrefs.GetInt ( PLAY_SCORE + holeNo + "_" + _no, 0 );

			// The check comes after adding, so start equal to end sums exactly one hole.
			if( holeNo == _playHoleNo ) {
				break;
			}
			holeNo = ( holeNo + 1 ) % GameDataParams.MAX_HOLE_NUM;
		}

		return total;
	}

	/// <summary>ドライバー選択の打順 < 0:先行、0:選択済、0 < :後行 > を設定する</summary>
	/// <param name="_playerNo">プレイヤー番号</param>
	/// <param name="_battingOrder">打順</param>
	/// <param name="_save">true:すぐ保存</param>
	public static void SetDriverBattingOrder( int _playerNo, int _battingOrder, bool _save = true )
	{
		// One key per player. The sign meaning follows the summary above, and an unset key reads
		// as 0.
		PlayerPrefs.SetInt ( DRIVER_BATTING_ORDER + _playerNo, _battingOrder );
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>ドライバー選択の打順 < 0:先行、0:選択済、0 < :後行 > を返す</summary>
	/// <param name="_playerNo">プレイヤー番号</param>
	public static int GetDriverBattingOrder( int _playerNo )
	{
		return PlayerPrefs.GetInt ( DRIVER_BATTING_ORDER + _playerNo, 0 );
	}

	/// <summary>プレイ結果よりバトルの順位を確定する</summary>
	/// <param name="_mode">プレイモード</param>
	public static void DecideBattleRanking( PlayMode _mode )
	{
		// 合計スコアでランキングをとる
		rankingData = new RankingData[GetMemberNum()];

		// Stroke mode ranks by total strokes. Match mode ranks by the negated win/loss balance, so
		// more hole wins give a smaller value and sort first.
		for( int i = 0; i < rankingData.Length; i ++ )
		{
			rankingData[i].playerNo = i;

			// ストローク
			if( _mode == PlayMode.STROKE ) {
				rankingData[i].score = GetPlayScoreTotal( GetStartHoleNo(), GetEndHoleNo(), i );
			} else { // マッチ
				// The whole result array is recomputed for each player, but only element i is
				// used.
				rankingData[i].score = - GetMatchPlayResult( GetMemberNum(), GetStartHoleNo(), GetEndHoleNo() ) [i];
			}
		}

		// スコアの小さい順にソートする
		for( int i = 0; i < rankingData.Length; i ++ )
		{
			// This bubble sort runs in ascending order. Neighbours swap only when strictly
			// smaller, so tied players keep their index order.
			for( int j = rankingData.Length - 1; j > i; j -- ) {
				if( rankingData[j].score < rankingData[j - 1].score ) {
					rankingDataTemp = rankingData[j];
					rankingData[j] = rankingData[j - 1];
					rankingData[j - 1] = rankingDataTemp;
				}
			}
		}

		// 同率も同じ順位になるようにセットしていく
		for( int i = 0; i < rankingData.Length; i ++ )
		{
			// 自分の順位をセット
			SetBattleRanking( rankingData[i].playerNo, i + 1, false );

			// 同率のプレイヤーの順位をセット
			int tempRanking = i;
			// Tied players get the same rank, and the next distinct score skips ahead. Example
			// with sorted totals 70, 70 and 72: the first two get rank 1, then the outer loop
			// reaches index 2, which gets rank 3. With three 70s, all get rank 1.
			for( int j = i + 1; j < rankingData.Length; j ++ ) {
				if( rankingData[i].score == rankingData[j].score ) {
					SetBattleRanking( rankingData[j].playerNo, tempRanking + 1, false );
					// Advancing i past each tied entry makes the outer loop resume at the first
					// player with a different score. The comparison stays valid because every
					// skipped entry has the same score.
					i ++;
				}
			}
		}

		// 後で保存する場合、ここで保存しておく
		PlayerPrefs.Save();
	}

	/// <summary>バトルの順位を設定</summary>
	public static void SetBattleRanking( int _playerNo, int _ranking, bool _save = true )
	{
		// One key per player, such as "BATTLE_RANKING2". DecideBattleRanking writes these with
		// saving deferred and then flushes once.
		PlayerPrefs.SetInt ( BATTLE_RANKING + _playerNo, _ranking );
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>バトルの順位を返す</summary>
	/// <param name="_playerNo">プレイヤー番号</param>
	/// <returns>順位</returns>
	public static int GetBattleRanking( int _playerNo )
	{
		// Unset reads as rank 1.
		return PlayerPrefs.GetInt ( BATTLE_RANKING + _playerNo, 1 );
	}

	/// <summary>全プレイヤーの順位を返す</summary>
	/// <returns>順位リスト</returns>
	public static int[] GetBattleRanking()
	{
		// Covers players 0 to GetMemberNum() - 1, with unset entries reading as 1.
		int[] rankList = new int[GetMemberNum()];

		for( int i = 0; i < rankList.Length; i ++ ) {
			rankList[i] = PlayerPrefs.GetInt ( BATTLE_RANKING + i, 1 );
		}

		return rankList;
	}

	/// <summary>バトルが引き分けか返す</summary>
	/// <returns>true:引き分け</returns>
	public static bool IsDrawBattleRanking()
	{
		// Counts the players ranked 1. The battle is a draw only if every member has rank 1, which
		// includes a lone member ranked 1.
		int drawNum = 0;

		foreach( int i in GetBattleRanking() ) {
			if( i == 1 ) {
				drawNum ++;
			}
		}

		return drawNum == GetMemberNum();
	}

	/// <summary>マッチプレイ勝者を設定</summary>
	/// <param name="_holeNo">ホール番号</param>
	/// <param name="_memberNum">プレイヤー人数</param>
	public static void SetMatchPlayWin( int _holeNo, int _memberNum, bool _save = true )
	{
		// Reads this hole's score for players 0 to _memberNum - 1 from the PLAY_SCORE keys.
		int[] scoreList = new int[_memberNum];
		for( int i = 0; i < _memberNum; i ++ ) {
			scoreList[i] = GetPlayScore( _holeNo, i );
		}

		List<int> winnerList = new List<int>();
		// Player 0 starts as the leader. A lower score replaces the list, and an equal score joins
		// it. Example with scores 4, 3 and 3: the list becomes [1], then [1, 2], stored as "1,2".
		winnerList.Add( 0 );

		for( int i = 1; i < scoreList.Length; i ++ ) {
			if( scoreList[i] == scoreList[winnerList[0]] ) {
				winnerList.Add( i );
			} else if( scoreList[i] < scoreList[winnerList[0]] ) {
				winnerList.Clear();
				winnerList.Add( i );
			}
		}

		// 全員同じ時なし
		if( winnerList.Count == _memberNum ) {
			// When every player ties, an empty string is stored, which GetMatchPlayWin returns as
			// null, meaning no winner. With one member, this branch is always taken.
			PlayerPrefs.SetString ( MATCH_PLAY_WIN + _holeNo, "" );
		} else {
			string str = "";
			// Joins the winner indices with commas and no trailing comma, the form GetMatchPlayWin
			// splits.
			for( int i = 0; i < winnerList.Count; i ++ ) {
				str += winnerList[i];
				if( i == winnerList.Count -1 ) {
					break;
				}
				str += ",";
			}
			PlayerPrefs.SetString ( MATCH_PLAY_WIN + _holeNo, str );
		}

		if( _save ) {
			PlayerPrefs.Save();
		}
	}

	/// <summary>マッチプレイ勝者を返す</summary>
	/// <param name="_holeNo">ホール番号</param>
	/// <returns>勝者</returns>
	public static int[] GetMatchPlayWin( int _holeNo )
	{
		string str = PlayerPrefs.GetString ( MATCH_PLAY_WIN + _holeNo, "" );

		if( str == "" ) {
			// null means no winner: either all players tied or nothing was stored for the hole.
			return null;
		}
		string[] strList = str.Split(',');
		int[] intList = new int[strList.Length];
		for( int i = 0; i < intList.Length; i ++ ) {
			// Each field is parsed as a player index; a non-numeric field makes int.Parse throw.
			intList[i] = int.Parse( strList[i] );
		}
		return intList;
	}

	/// <summary>マッチプレイの結果を返す</summary>
	/// <param name="_memberNum">プレイヤー人数</param>
	/// <param name="_startHoleNo">プレイ開始HOLE番号</param>
	/// <param name="_playHoleNo">プレイ終了HOLE番号</param>
	/// <returns>各プレイヤーの結果</returns>
	public static int[] GetMatchPlayResult( int _memberNum, int _startHoleNo, int _playHoleNo )
	{
		// For each hole with a winner, every winner gains 1 and every other player loses 1; holes
		// with no winner change nothing. Example with three players and winners "1,2": player 0
		// gets -1, and players 1 and 2 get +1.
		int[] resultList = new int[_memberNum];
		bool isResult = false;

		// マッチプレイ勝敗用
		MatchPlayData[] matchData = new MatchPlayData[_memberNum];
		for( int i = 0; i < matchData.Length; i ++ ) {
			matchData[i].playerNo = i;
		}

		int holeNo = _startHoleNo;

		// 勝敗のカウント
		while( true ) {

			int[] winner = GetMatchPlayWin( holeNo );
			if( winner != null ) {
				for( int i = 0; i < resultList.Length; i ++ ) {
					// Reset per player: it starts true and is cleared if the player appears among
					// the hole's winners, which leaves a loss to be counted.
					isResult = true;
					for( int j = 0; j < winner.Length; j ++ ) {
						if( winner[j] == i ) {
							resultList[i] ++;
							isResult = false;
						}
					}
					if( isResult ) {
						resultList[i] --;
					}
				}
			}

			if( holeNo == _playHoleNo ) {
				break;
			}
			// The hole walk wraps like GetPlayScoreTotal and stops after processing _playHoleNo.
			holeNo = ( holeNo + 1 ) % GameDataParams.MAX_HOLE_NUM;
		}

		return resultList;
	}

	/// <summary>マッチプレイの結果を返す</summary>
	/// <param name="_playerNo">プレイヤー番号（シングルプレイでも0ではなくプレイヤー人数）</param>
	/// <param name="_holeNo">ホール番号</param>
	/// <returns>1:勝ち、0:引き分け、-1:負け</returns>
	public static int GetMatchPlayResult( int _playerNo, int _holeNo )
	{
		// Returns 1 if the player is among the hole's winners, -1 if others won, and 0 if no
		// winner is stored.
		int[] winList = GetMatchPlayWin( _holeNo );
		if( winList != null ) {
			for( int i = 0; i < winList.Length; i ++ ) {
				if( winList[i] == _playerNo ) {
					return 1;
				}
			}
			// 負け
			return -1;
		}
		return 0;
	}

	/// <summary>マッチプレイの勝数を返す</summary>
	/// <param name="_holeNo">ホール番号（未設定なら-1）</param>
	/// <returns>各プレイヤーの勝数配列</returns>
	public static int[] GetMatchPlayWinNum( int _holeNo = -1)
	{
		int setHoleNum = 0;
		// Any value other than -1 selects the in-progress branch, and that branch takes the
		// current hole from GetPlayHoleNo, not from _holeNo.
		if( _holeNo == -1 ) {	// プレイ終了済であれば選択ホール数を
			setHoleNum = GetSelectHoleNum();
		} else {				// プレイ中であれば現在のホールＮＯにて終端値を算出
			// Counts the holes from the start through the current hole, wrapping. Example with
			// start 7, current hole 1 and MAX_HOLE_NUM 9: ((1 + (9 - 7)) % 9) + 1 = 4, covering
			// holes 7, 8, 0 and 1.
			setHoleNum = ((GetPlayHoleNo() + ( GameDataParams.MAX_HOLE_NUM - GetStartHoleNo() )) % GameDataParams.MAX_HOLE_NUM) + 1;
		}
		
		// One counter per member. Tied holes stay at null and add nothing; several co-winners each
		// get a win.
		int[] WinNumList = new int[GetMemberNum()];

		for( int i = 0; i < setHoleNum; i ++ ) {
			int[] matchResult = GetMatchPlayWin( ( GetStartHoleNo() + i ) % GameDataParams.MAX_HOLE_NUM );
			for( int j = 0; j < WinNumList.Length; j ++ ) {
				if( matchResult != null ) {
					for( int k = 0; k < matchResult.Length; k ++ ) {
						if( matchResult[k] == j ) {
							WinNumList[j] ++;
						}
					}
				}
			}
		}

		return WinNumList;
	}
	#endregion

	#region SaveData

	/// <summary>保有POINTを設定</summary>
	public static void SetHavePoint( int _point, bool _save = true )
	{
		// Only the upper bound is enforced here; a value above MAX_HOLE_POINT is stored as
		// GameDataParams.MAX_HAVE_POINT.
		PlayerPrefs.SetInt ( HAVE_POINT, _point <= GameDataParams.MAX_HAVE_POINT ? _point : GameDataParams.MAX_HAVE_POINT);
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>指定したPOINTを加算</summary>
	public static void AddHavePoint( int _point, bool _save = true )
	{
		// Adds to the stored total and caps it at MAX_HAVE_POINT. A negative _point lowers the
		// total, with no floor in this method.
		int point = PlayerPrefs.GetInt( HAVE_POINT, 0) + _point;
		PlayerPrefs.SetInt ( HAVE_POINT, point <= GameDataParams.MAX_HAVE_POINT ? point : GameDataParams.MAX_HAVE_POINT);
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>指定したPOINTを減算</summary>
	public static void ReduceHavePoint( int _point, bool _save = true )
	{
		// Subtracts from the stored total and floors the result at 0; for example, 30 minus 50
		// stores 0.
		int point = PlayerPrefs.GetInt( HAVE_POINT, 0) - _point;
		PlayerPrefs.SetInt ( HAVE_POINT, point >= 0 ? point : 0);
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>保有POINTを返す</summary>
	/// <returns>保有POINT</returns>
	public static int GetHavePoint()
	{
		return PlayerPrefs.GetInt ( HAVE_POINT, 0 );
	}

	/// <summary>エリアのクリア状態を設定</summary>
	public static void SetClearAreaData( int _no, int _data, bool _save = true )
	{
		// One int per area number, stored as given; unset reads as 0.
		PlayerPrefs.SetInt ( CLEAR_AREA_DATA + _no, _data );
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>エリアのクリア状態を返す</summary>
	/// <param name="_no">エリア番号</param>
	/// <returns>クリア状態</returns>
	public static int GetClearAreaData( int _no )
	{
		return PlayerPrefs.GetInt ( CLEAR_AREA_DATA + _no, 0 );
	}

	/// <summary>指定したエリアが全てプレイ済みか返す</summary>
	/// <param name="_areaNo">エリア番号</param>
	/// <returns>true:全てプレイ済み</returns>
	public static bool IsPlayAreaAllHole( int _areaNo )
	{
		// Any hole whose record still reads NOT_PLAY_SCORE makes the area incomplete.
		for( int i = 0; i < GameDataParams.MAX_HOLE_NUM; i ++ ) {
			if( GetRecordScore( _areaNo, i ) == NOT_PLAY_SCORE ) {
				return false;
			}
		}
		return true;
	}

	/// <summary>エリアが開放されているか設定</summary>
	public static void SetOpenAreaData( int _no, bool _flg, bool _save = true )
	{
		int value = 0;
		if( _flg ) {
			value = 1;
		}
		// Stored as 1 or 0 per area number.
		PlayerPrefs.SetInt ( OPEN_AREA_DATA + _no, value );
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>エリアが開放されているか返す</summary>
	/// <param name="_no">エリア番号</param>
	/// <returns>true:開放されている</returns>
	public static bool GetOpenAreaData( int _no )
	{
		bool result = true;
		// An unset key or a stored 0 means closed; any other value means open.
		if( PlayerPrefs.GetInt ( OPEN_AREA_DATA + _no, 0 ) == 0 ) {
			result = false;
		}
		return result;
	}

	/// <summary>自己記録を設定</summary>
	public static void SetRecordScore( int _areaNo, int _holeNo, int _score, bool _save = true )
	{
		// The key combines area and hole, for example "RECORD_SCORE2_5".
		PlayerPrefs.SetInt( RECORD_SCORE + _areaNo + "_" + _holeNo, _score );
		if( _save == true ) {
			PlayerPrefs.Save();
		}
	}

	/// <summary>自己記録を返す</summary>
	/// <param name="_areaNo">エリア番号</param>
	/// <param name="_holeNo">ホール番号</param>
	/// <returns>記録</returns>
	public static int GetRecordScore( int _areaNo, int _holeNo )
	{
		// An unset record reads as NOT_PLAY_SCORE, which the play checks test for.
		return PlayerPrefs.GetInt( RECORD_SCORE + _areaNo + "_" + _holeNo, NOT_PLAY_SCORE );
	}

	/// <summary>プレイ成績と比較して自己記録を更新する</summary>
	/// <param name="_areaNo">エリア番号</param>
	/// <param name="_holeNo">ホール番号</param>
	/// <param name="_score">比較するスコア</param>
	/// <returns>更新したか</returns>
	public static bool UpdateRecordScore( int _areaNo, int _holeNo, int _score, bool _save = true )
	{
		// 更新
		if ( _score < GetRecordScore( _areaNo, _holeNo ) ) {
			// 初記録
			if( GetRecordScore( _areaNo, _holeNo ) == NOT_PLAY_SCORE ) {
				// Lower scores are better, and an equal score is not stored. A first record is
				// saved but reported as false, so true means an existing record was beaten.
				// Example: record 2 with score 1 is saved and returns true; record 999 with score
				// 3 is saved and returns false.
				SetRecordScore( _areaNo, _holeNo, _score, _save );
				return false;
			}
			SetRecordScore( _areaNo, _holeNo, _score, _save );
			return true;
		}
		return false;
	}

	/// <summary>エリアの自己記録(各ホールの記録の合計. 記録はパーとの差)を返す</summary>
	/// <returns>全ホールプレイ済みでなければNOT_PLAY_SCORE</returns>
	public static int GetAreaRecordScore( int _areaNo )
	{
		if( !IsPlayAreaAllHole( _areaNo ) ) {
			// An incomplete area returns the marker instead of a partial sum, so callers never see
			// a total that mixes in 999s.
			return NOT_PLAY_SCORE;
		}
		int score = 0;
		// Sums the records of holes 0 to MAX_HOLE_NUM - 1 of the area.
		for( int i = 0; i < GameDataParams.MAX_HOLE_NUM; i ++ ) {
			score += GetRecordScore( _areaNo, i );
		}
		return score;
	}

	/// <summary>プレイ終了時の結果画面用自己記録を保持する</summary>
	/// <param name="_areaNo">エリア番号</param>
	/// <param name="_startHoleNo">スタートHOLE番号</param>
	/// <param name="_playHoleNum">プレイHOLE数</param>
	public static void SetRecordScoreCompare( int _areaNo, int _startHoleNo, int _playHoleNum, bool _save = true )
	{
		for( int i = 0; i < _playHoleNum; i ++ ) {
			// Copies each played hole's current record, with wrapping hole numbers, into keys such
			// as "RECORD_SCORE_COMPARE_3". The area is not part of the key, so a later snapshot
			// overwrites earlier ones for the same holes.
			PlayerPrefs.SetInt( RECORD_SCORE_COMPARE + "_" + ( ( _startHoleNo + i ) % GameDataParams.MAX_HOLE_NUM ), GetRecordScore( _areaNo, ( _startHoleNo + i ) % GameDataParams.MAX_HOLE_NUM ) );
		}
		if( _save == true ) {
			PlayerPrefs.Save();
		}
	}

	/// <summary>プレイ終了時の結果画面用自己記録を返す</summary>
	/// <param name="_holeNo">ホール番号</param>
	/// <returns>記録</returns>
	public static int GetRecordScoreCompare( int _holeNo )
	{
		// An unset hole reads as NOT_PLAY_SCORE.
		return PlayerPrefs.GetInt( RECORD_SCORE_COMPARE + "_" + _holeNo, NOT_PLAY_SCORE );
	}

	/// <summary>クラブ解禁フラグを設定</summary>
	public static void SetIsClubUnlock( int _no, bool _flg, bool _save = true, CLUB_COLOR_TYPE _color = CLUB_COLOR_TYPE.COLOR_0 )
	{
		// The color enum joins the key by its name, so club 3 in COLOR_1 uses the key
		// "IS_CLUB_UNLOCK3_COLOR_1".
		PlayerPrefs.SetInt( IS_CLUB_UNLOCK + _no + "_" + _color, _flg ? 1 : 0 );
		if( _save == true ) {
			PlayerPrefs.Save();
		}
	}

	/// <summary>クラブ解禁フラグを返す</summary>
	/// <param name="_no">クラブ番号</param>
	/// <returns>true:解禁済</returns>
	public static bool IsClubUnlock( int _no, CLUB_COLOR_TYPE _color = CLUB_COLOR_TYPE.COLOR_0 )
	{
		if( _color == CLUB_COLOR_TYPE.COLOR_0 ) {
			// When nothing is stored, club 0 in COLOR_0 counts as unlocked and every other club in
			// COLOR_0 counts as locked.
			return ( PlayerPrefs.GetInt( IS_CLUB_UNLOCK + _no + "_" + _color, ( _no != 0 ) ? 0 : 1 ) == 1 );
		}
		// Any other color is locked until a 1 is stored.
		return ( PlayerPrefs.GetInt( IS_CLUB_UNLOCK + _no + "_" + _color, 0 ) == 1 );
	}

	/// <summary>解禁してるクラブ本数を返す</summary>
	/// <returns>解禁したクラブ本数</returns>
	public static int GetNumUnlockClub() {

		int unlockNum = 0;

		// Checks both colors for each club index below CLUB_PEN_NUM, so with nothing stored the
		// count is 1, from club 0 in COLOR_0.
		for( int i = 0; i < GameDataParams.CLUB_PEN_NUM; i ++ ) {
			// 青
			if( IsClubUnlock( i, CLUB_COLOR_TYPE.COLOR_0 ) == true ) {
				unlockNum ++;
			}
			// 白
			if( IsClubUnlock( i, CLUB_COLOR_TYPE.COLOR_1 ) == true ) {
				unlockNum ++;
			}
		}
		return unlockNum;
	}

	/// <summary>インパクトゲージポジションを設定</summary>
	public static void SetImpactGaugePos( int _no, Vector3 _pos, bool _save = true )
	{
		// Stored as "x,y,z" under a key suffixed with the player number, which GetImpactGaugePos
		// reads in multi-member play.
		stringTemp = _pos.x +"," + _pos.y + "," + _pos.z;
		PlayerPrefs.SetString ( IMPACT_GAUGE_POS + _no, stringTemp );
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>インパクトゲージポジションを設定</summary>
	public static void SetImpactGaugePos( Vector3 _pos, bool _save = true )
	{
		stringTemp = _pos.x +"," + _pos.y + "," + _pos.z;
		// The unsuffixed key is the one GetImpactGaugePos reads when only one member plays.
		PlayerPrefs.SetString ( IMPACT_GAUGE_POS, stringTemp );
		if( _save )
			PlayerPrefs.Save();
	}

	/// <summary>インパクトゲージの位置をリセットする</summary>
	public static void ResetImpactGaugePos( bool _save = true )
	{
		// Resets the suffixed keys for players 0 to 3 to the same default string that
		// GetImpactGaugePos falls back to. The unsuffixed single-play key is not touched.
		for( int i = 0; i < 4; i ++ ) {
			PlayerPrefs.SetString( IMPACT_GAUGE_POS + i, "-317,76,40" );
		}
		if( _save ) {
			PlayerPrefs.Save();
		}
	}

	/// <summary>インパクトゲージポジションを返す</summary>
	/// <param name="_no">プレイヤーNO</param>
	/// <returns>ポジション</returns>
	public static Vector3 GetImpactGaugePos( int _no = -1 )
	{
		
		// In single play the unsuffixed key is read and _no is ignored. Otherwise the key takes
		// _no as a suffix, so the default -1 in multi play reads "IMPACT_GAUGE_POS-1".
		if( IsSinglePlay() == true ) {
			stringListTemp = PlayerPrefs.GetString ( IMPACT_GAUGE_POS, "-317,76,40" ).Split(',');
		} else {
			stringListTemp = PlayerPrefs.GetString ( IMPACT_GAUGE_POS + _no, "-317,76,40" ).Split(',');
		}
		// Each part is parsed with float.Parse, so a stored string with fewer than three parts, or
		// a non-numeric part, throws.
		vec3Temp.x = float.Parse( stringListTemp[0]);
		vec3Temp.y = float.Parse( stringListTemp[1]);
		vec3Temp.z = float.Parse( stringListTemp[2]);

		return vec3Temp;
	}
	#endregion

	#region Course Edit

	/// <summary>コースエディットユーザデータ設定</summary>
	public static void SetCourseEditData( int _no, string _data)
	{
		// Stored per slot number and flushed at once; the course edit setters take no _save flag.
		PlayerPrefs.SetString ( COURSE_EDIT_DATA + _no, _data );
		PlayerPrefs.Save();
	}

	/// <summary>コースエディットユーザデータ取得</summary>
	public static string GetCourseEditData( int _no )
	{
		// An empty slot reads as an empty string.
		return PlayerPrefs.GetString ( COURSE_EDIT_DATA + _no, System.String.Empty );
	}

	/// <summary>コースエディットユーザ名設定</summary>
	public static void SetCourseEditName( int _no, string _name)
	{
		PlayerPrefs.SetString ( COURSE_EDIT_NAME + _no, _name );
		PlayerPrefs.Save();
	}

	/// <summary>コースエディット名取得</summary>
	public static string GetCourseEditName( int _no )
	{
		return PlayerPrefs.GetString ( COURSE_EDIT_NAME + _no, System.String.Empty );
	}

	/// <summary>コースエディットアップロード設定</summary>
	public static void SetCourseEditUpload( int _no, bool _is_upload )
	{
		// Upload state per slot, stored as 1 or 0.
		PlayerPrefs.SetInt( COURSE_EDIT_UPLOAD + _no, _is_upload ? 1 : 0 );
		PlayerPrefs.Save();
	}

	/// <summary>コースエディットアップロード取得</summary>
	public static bool GetCourseEditUpload( int _no )
	{
		return PlayerPrefs.GetInt( COURSE_EDIT_UPLOAD + _no, 0 ) == 1;
	}

	/// <summary>コースエディットスロットロック設定</summary>
	public static void SetCourseEditSlotLock( int _no, bool _is_lock ) {
		PlayerPrefs.SetInt( COURSE_EDIT_SLOT_LOCK + _no, _is_lock ? 1 : 0 );
		PlayerPrefs.Save();
	}

	/// <summary>コースエディットスロットロック取得</summary>
	public static bool GetCourseEditSlotLock( int _no ) {
		// Defaults to 1, so a slot with nothing stored counts as locked.
		return PlayerPrefs.GetInt( COURSE_EDIT_SLOT_LOCK + _no, 1 ) == 1;
	}

	/// <summary>コースエディットカレントインデックス設定</summary>
	public static void SetCurrentEditIdx( int _idx ) {
		// Stored and flushed immediately, like the page index below.
		PlayerPrefs.SetInt( CURRENT_EDIT_IDX, _idx );
		PlayerPrefs.Save();
	}

	/// <summary>コースエディットカレントインデックス取得</summary>
	public static int GetCurrentEditIdx() {
		return PlayerPrefs.GetInt( CURRENT_EDIT_IDX, 0 );
	}

	/// <summary>コースエディットカレントページ設定</summary>
	public static void SetCurrentEditPage( int _pageIdx ) {
		PlayerPrefs.SetInt( CURRENT_EDIT_PAGE, _pageIdx );
		PlayerPrefs.Save();
	}

	/// <summary>コースエディットカレントページ取得</summary>
	public static int GetCurrentEditPage() {
		return PlayerPrefs.GetInt( CURRENT_EDIT_PAGE, 0 );
	}

	/// <summary>コースエディットプレイコースデータ設定</summary>
	public static void SetSelectEditPlayCourseData( string _data ) {
		// The selected course's data string is stored as given, with one value shared by all
		// slots.
		PlayerPrefs.SetString( COURSE_EDIT_PLAY, _data );
		PlayerPrefs.Save();
	}

	/// <summary>コースエディットプレイコースデータ取得</summary>
	public static string GetSelectEditPlayCourseData() {
		return PlayerPrefs.GetString( COURSE_EDIT_PLAY, System.String.Empty );
	}

	/// <summary>コースエディットプレイコースィントID設定</summary>
	public static void SetSelectEditPlayCourseId( string _id ) {
		// The ID is kept as a string; unset reads as empty.
		PlayerPrefs.SetString( COURSE_EDIT_SELECT_ID, _id );
		PlayerPrefs.Save();
	}

	/// <summary>コースエディットプレイコースIDデータ取得</summary>
	public static string GetSelectEditPlayCourseId() {
		return PlayerPrefs.GetString( COURSE_EDIT_SELECT_ID, System.String.Empty );
	}

	/// <summary>コースエディット: 選択したコース名をセットする</summary>
	public static void SetSelectCourseName(string _name) {
		PlayerPrefs.SetString( COURSE_EDIT_SELECT_NAME, _name );
		PlayerPrefs.Save();
	}

	/// <summary>コースエディット: 選択したコース名をゲットする</summary>
	public static string GetSelectCourseName() {
		return PlayerPrefs.GetString( COURSE_EDIT_SELECT_NAME, System.String.Empty );
	}

	/// <summary>コースエディット: ハイスコアセット</summary>
	public static void SetChallengeHiscore(int _strokes) {
		// Stored as given, with no comparison against the existing value.
		PlayerPrefs.SetInt(COURSE_EDIT_CHALLENGE_HISCORE, _strokes);
		PlayerPrefs.Save();
	}

	/// <summary>コースエディット: ハイスコアゲット</summary>
	public static int GetChallengeHiscore() {
		// Unset reads as 99.
		return PlayerPrefs.GetInt(COURSE_EDIT_CHALLENGE_HISCORE, 99);
	}

	/// <summary>コースエディット: 日付セット</summary>
	public static void SetChallengeDate(string _date) {
		// The date string is stored in whatever format the caller passes.
		PlayerPrefs.SetString(COURSE_EDIT_CHALLENGE_DATE, _date);
		PlayerPrefs.Save();
	}

	/// <summary>コースエディット: 日付ゲット</summary>
	public static string GetChallengeDate() {
		return PlayerPrefs.GetString(COURSE_EDIT_CHALLENGE_DATE, System.String.Empty);
	}

	/// <summary>コースエディット: マイリスト一覧から送信したコースに対してランキング取得済み</summary>
	public static void SetEditReadRanking(int _flg) {
		// Takes an int, but GetEditReadRanking treats only a stored 1 as true.
		PlayerPrefs.SetInt(COURSE_EDIT_READ_RANKING, _flg);
		PlayerPrefs.Save();
	}

	/// <summary>コースエディット: マイリスト一覧から送信したコースに対してランキング取得済み</summary>
	public static bool GetEditReadRanking() {
		return PlayerPrefs.GetInt(COURSE_EDIT_READ_RANKING, 0) == 1;
	}

	/// <summary>コースエディット: スタミナセット</summary>
	public static void SetChallengeStamina(int _stamina) {
		// Stored as given, with no bounds check here.
		PlayerPrefs.SetInt(COURSE_EDIT_CHALLENGE_STAMINA, _stamina);
		PlayerPrefs.Save();
	}

	/// <summary>コースエディット: スタミナゲット</summary>
	public static int GetChallengeStamina() {
		// Unset reads as 5.
		return PlayerPrefs.GetInt(COURSE_EDIT_CHALLENGE_STAMINA, 5);
	}

	/// <summary>コースエディット: スタミナ回復日時セット</summary>
	public static void SetChallengeRewardDate(string _date) {
		// Stored as a caller-formatted string; unset reads as empty.
		PlayerPrefs.SetString(COURSE_EDIT_CHALLENGE_REWARD_DATE, _date);
		PlayerPrefs.Save();
	}

	/// <summary>コースエディット: スタミナ回復日時ゲット</summary>
	public static string GetChallengeRewardDate() {
		return PlayerPrefs.GetString(COURSE_EDIT_CHALLENGE_REWARD_DATE, System.String.Empty);
	}

	/// <summary>コースエディット: 1ホール目プレイ状況セット</summary>
	public static void SetChallengeFirstHolePlay(bool _is_play) {
		// The flag is stored as 1 or 0; unset reads as false.
		PlayerPrefs.SetInt(COURSE_EDIT_CHALLENGE_FIRST_HOLE_PLAY, _is_play ? 1 : 0);
		PlayerPrefs.Save();
	}

	/// <summary>コースエディット: 1ホール目プレイ状況ゲット</summary>
	public static bool GetChallengeFirstHolePlay() {
		return PlayerPrefs.GetInt(COURSE_EDIT_CHALLENGE_FIRST_HOLE_PLAY, 0) == 1;
	}

	/// <summary>コースエディット: 1ホール目打数セット</summary>
	public static void SetChallengeFirstHoleBats(int _bats) {
		// The first hole's stroke count; unset reads as 0.
		PlayerPrefs.SetInt(COURSE_EDIT_CHALLENGE_FIRST_HOLE_BATS, _bats);
		PlayerPrefs.Save();
	}

	/// <summary>コースエディット: 1ホール目打数ゲット</summary>
	public static int GetChallengeFirstHoleBats() {
		return PlayerPrefs.GetInt(COURSE_EDIT_CHALLENGE_FIRST_HOLE_BATS, 0);
	}

	/// <summary>コースエディット: 1ホール目パーセット</summary>
	public static void SetChallengeFirstHolePar(int _par) {
		// The first hole's par; unset reads as 0.
		PlayerPrefs.SetInt(COURSE_EDIT_CHALLENGE_FIRST_HOLE_PAR, _par);
		PlayerPrefs.Save();
	}

	/// <summary>コースエディット: 1ホール目パーゲット</summary>
	public static int GetChallengeFirstHolePar() {
		return PlayerPrefs.GetInt(COURSE_EDIT_CHALLENGE_FIRST_HOLE_PAR, 0);
	}

	/// <summary>コースエディット: 1ホール目スコアセット</summary>
	public static void SetChallengeFirstHoleScore(int _score) {
		// The first hole's score; unset reads as 0.
		PlayerPrefs.SetInt(COURSE_EDIT_CHALLENGE_FIRST_HOLE_SCORE, _score);
		PlayerPrefs.Save();
	}

	/// <summary>コースエディット: 1ホール目スコアゲット</summary>
	public static int GetChallengeFirstHoleScore() {
		return PlayerPrefs.GetInt(COURSE_EDIT_CHALLENGE_FIRST_HOLE_SCORE, 0);
	}

	/// <summary>コースエディット: マイリスト登録インデックスセット</summary>
	public static void SetMyListIdx(int _idx) {
		// Uses COURSE_EDIT_MYLIST_IDX, which is separate from the CURRENT_MYLIST_IDX key behind
		// SetSelectMyListStartCourseId.
		PlayerPrefs.SetInt( COURSE_EDIT_MYLIST_IDX, _idx );
		PlayerPrefs.Save();
	}

	/// <summary>コースエディット: マイリスト登録インデックスゲット</summary>
	public static int GetMyListIdx() {
		return PlayerPrefs.GetInt( COURSE_EDIT_MYLIST_IDX, 0 );
	}

	/// <summary>コースエディット: マイリスト⇒スタート チャレンジコースインデックスセット</summary>
	public static void SetSelectMyListStartCourseId(int _idx) {
		// Despite the method name, this stores an int index under CURRENT_MYLIST_IDX; unset reads
		// as 0.
		PlayerPrefs.SetInt(CURRENT_MYLIST_IDX, _idx);
		PlayerPrefs.Save();
	}

	/// <summary>コースエディット: マイリスト⇒スタート チャレンジコースインデックスゲット</summary>
	public static int GetSelectMyListStartCourseId() {
		return PlayerPrefs.GetInt(CURRENT_MYLIST_IDX, 0);
	}

	/// <summary>コースエディット: チュートリアルダイアログセット</summary>
	public static void SetEditHelpDialog(string _label, bool _enable) {
		// One key per label, such as COURSE_EDIT_HELP_DIALOG followed by the label text, holding 1
		// or 0.
		PlayerPrefs.SetInt(COURSE_EDIT_HELP_DIALOG + _label, _enable ? 1 : 0);
		PlayerPrefs.Save();
	}

	/// <summary>コースエディット: チュートリアルダイアログゲット</summary>
	public static bool GetEditHelpDialog(string _label) {
		// A label that was never set reads as false.
		return PlayerPrefs.GetInt(COURSE_EDIT_HELP_DIALOG + _label, 0) == 1;
	}
	#endregion

	#region Gacha
	/// <summary>ガチャプレビュー: ガチャプレビューデータ設定</summary>
	public static void SetGachaPreview( string _data)
	{
		// The preview data string is stored as given and flushed at once; unset reads as empty.
		PlayerPrefs.SetString ( GACHA_PREVIEW, _data );
		PlayerPrefs.Save();
	}

	/// <summary>ガチャプレビュー: ガチャプレビューデータ取得</summary>
	public static string GetGachaPreview()
	{
		return PlayerPrefs.GetString ( GACHA_PREVIEW, System.String.Empty );
	}
	#endregion
}
