/*
 * Holds the game's fixed tables (clubs, course physics, par, points, display names) and the static
 * lookups over them. Club queries go through GameSaveData: a player number becomes a save number
 * (-1 in single play), which yields the selected club number and a color index into that club's
 * ability and colorNo arrays. The ability chosen that way can cancel the rough and bunker
 * penalties on power and gauge width. Score helpers turn strokes and par into a CupInType whose
 * ordinal indexes the points and names arrays, so enum order and array order must match. Most
 * lookups index arrays directly; GetPlayHoleNum, GetPleasureGetPoint and GetGaugeColor clamp or
 * guard, and GetCoursePhysic falls back to Fairway.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ゲーム全体で使う定数・データテーブル・ルール.
/// Values that no caller states are marked "仮の値" (chosen); the rules (cup-in types, points,
/// score signs, par, club abilities) are what ResultManager, PlayerManager, NearPinManager and
/// GameSaveData read.
/// </summary>
public static class GameDataParams
{
	//===========================================================================
	// 定数
	//===========================================================================
	/// <summary>1エリアのホール数 (Scene_Main, GameSaveData のコメント: "MAX_HOLE_NUM 18")</summary>
	public const int MAX_HOLE_NUM = 18;
	/// <summary>最大プレイ人数 (PleaseChoiceClub の PLAYER_COLOR が4色, PlayerType が PLAYER_1〜4)</summary>
	public const int MAX_PLAYER_NUM = 4;
	/// <summary>エリア数 (Scene_AreaSelect.MAX_AREA_NUM と OnlineUserData のエリア実績 12件)</summary>
	public const int AREA_NUM = 12;
	/// <summary>クラブ(ペン)の本数. 22〜27番は GolfBallAfterEffect の特別クラブなので 28本 (仮の値)</summary>
	public const int CLUB_PEN_NUM = 28;
	/// <summary>保有ポイントの上限 (仮の値)</summary>
	public const int MAX_HAVE_POINT = 99999;
	/// <summary>BGM の音量 (仮の値)</summary>
	public const float BGM_VOLUME = 0.5f;
	/// <summary>インパクトゲージのバー速度の範囲 (仮の値)</summary>
	public const float MIN_BAR_SPEED = 0.5f;
	/// <summary>
	/// Upper end of the range that GetBarSpeed(true) maps onto 0..1; it must stay above
	/// MIN_BAR_SPEED, because their difference is the divisor.
	/// </summary>
	public const float MAX_BAR_SPEED = 2.0f;
	/// <summary>弾道(打ち出し角度, 度)の範囲. PlayerManager のコメントでは基準が 15°</summary>
	public const float MIN_TRAJECTORY = 5.0f;
	/// <summary>
	/// Upper end of the range that GetTrajectory(true) maps onto 0..1; as with the bar speed, MAX
	/// minus MIN is the divisor, so the two must differ.
	/// </summary>
	public const float MAX_TRAJECTORY = 45.0f;
	/// <summary>サウンドボタンのテクスチャ名 (仮の値)</summary>
	public const string SOUND_ON_TEX_NAME = "btn_sound_on";
	public const string SOUND_OFF_TEX_NAME = "btn_sound_off";

	/// <summary>プレイヤーごとの色 (仮の値: 赤・青・黄・緑)</summary>
	public static readonly Color[] PLAYER_COLOR = {
		new Color( 1.0f, 0.2f, 0.2f, 1.0f ),
		new Color( 0.2f, 0.4f, 1.0f, 1.0f ),
		new Color( 1.0f, 0.9f, 0.1f, 1.0f ),
		new Color( 0.2f, 0.9f, 0.3f, 1.0f ),
	};

	/// <summary>ClubPenEffectColor ごとの軌跡の色 ((int)ClubPenEffectColor で引く. THREE と RAINBOW は専用マテリアルを使うので白)</summary>
	public static readonly Color[] CLUB_PEN_EFFECT_COLOR = {
		new Color( 1.0f, 0.2f, 0.2f, 1.0f ),	// RED
		new Color( 0.2f, 0.4f, 1.0f, 1.0f ),	// BLUE
		new Color( 1.0f, 0.9f, 0.1f, 1.0f ),	// YELLOW
		new Color( 0.2f, 0.9f, 0.3f, 1.0f ),	// GREEN
		new Color( 1.0f, 0.6f, 0.6f, 1.0f ),	// PINK (サーモンピンク)
		new Color( 1.0f, 0.5f, 0.0f, 1.0f ),	// ORANGE
		new Color( 0.6f, 0.3f, 0.9f, 1.0f ),	// PURPLE
		new Color( 1.0f, 1.0f, 1.0f, 1.0f ),	// WHITE
		new Color( 0.2f, 0.2f, 0.2f, 1.0f ),	// BLACK
		new Color( 1.0f, 1.0f, 1.0f, 1.0f ),	// THREE
		new Color( 1.0f, 1.0f, 1.0f, 1.0f ),	// RAINBOW
	};

	/// <summary>エディットコースで流すエリアBGM(エリア番号). 空にしないこと (仮の値: 普通・理科・幽霊・図工)</summary>
	public static readonly int[] editCourseUseBgm = { 0, 6, 8, 9 };

	/// <summary>
	/// 特別な方法で解禁するクラブ. キーの順番に意味がある (GolfBallAfterEffect: 先頭3本が優勝カップ、次の3本がトロフィーの軌跡).
	/// 値は解禁方法の説明 (文言が無いため空).
	/// </summary>
	public static readonly Dictionary<int, string> CLUB_UNLOCK_DESC = new Dictionary<int, string> {
		{ 22, "" },
		{ 23, "" },
		{ 24, "" },
		{ 25, "" },
		{ 26, "" },
		{ 27, "" },
	};

	//===========================================================================
	// 列挙型
	//===========================================================================
	/// <summary>ボールが止まった場所 (PlaceEffectManager の配列の添字にもなる)</summary>
	public enum StopPlaceType
	{
		/// <summary>
		/// The ordinal indexes PLACE_POWER_DOWN and PLACE_IMPACT_NARROW, which have eight entries
		/// each in this order. Adding, removing or reordering a member needs the same change in
		/// both arrays. Example: ROUGH is index 1, so its power rate is 0.8.
		/// </summary>
		FAIRWAY,
		ROUGH,
		BUNKER,
		GREEN,
		OB,
		POND,
		WATER_HAZARD,
		LAVA_POND,
	}

	/// <summary>カップインの種類 (CupInProduction のエフェクト配列の添字)</summary>
	public enum CupInType
	{
		/// <summary>
		/// The ordinal indexes SCORE_GET_POINT and CUP_IN_NAME, ten entries each. GetCupInType
		/// computes PAR (5) plus the difference from par, so ALBATROSS through TRIPLE_BOGEY must
		/// stay consecutive on both sides of PAR.
		/// </summary>
		HOLE_IN_ONE,
		CONDOR,
		ALBATROSS,
		EAGLE,
		BIRDIE,
		PAR,
		BOGEY,
		DOUBLE_BOGEY,
		TRIPLE_BOGEY,
		FOUR_MORE_OVER,
	}

	/// <summary>エディットコースの遊び方 (Scene_EditModeSelect のボタン番号)</summary>
	public enum EDIT_PLAY_TYPE
	{
		NEW,
		POPULAR,
		EASY,
		DIFFICULT,
		RANDOM,
		MY_LIST,
		CHALLENGE,
		SEARCH,
	}

	/// <summary>テーマエリア. 値はエリア番号 (OnlineUserData のエリア実績: 6 理科, 8 幽霊, 9 図工)</summary>
	public enum AreaTheme
	{
		/// <summary>
		/// The explicit values are area numbers, not positions, so the enum can be compared with
		/// area indices such as the 6, 8 and 9 in editCourseUseBgm.
		/// </summary>
		SCIENCE = 6,
		GHOST = 8,
		ARTS_AND_CRAFTS = 9,
	}

	/// <summary>クラブの効果</summary>
	public enum ClubAbility
	{
		/// <summary>
		/// The ordinal indexes CLUB_ABILITY_NAME, CLUB_ABILITY_DESC and CLUB_ABILITY_VALUE, ten
		/// entries each. A new member needs an entry at the same position in all three arrays.
		/// </summary>
		NONE,						// なし
		ADD_POINT_MAG,				// 獲得ポイント倍増
		BALL_SHAKE,					// 玉ぶれ
		TRAJECTORY_HIGH,			// 高弾道
		TRAJECTORY_LOW,				// 低弾道
		HARD_ROLLING,				// よく転がる
		OB_PLUS_INVALID,			// OBの1打罰なし
		WATER_PLUS_INVALID,			// ウォーターハザードの1打罰なし
		ROUGH_INVALID,				// ラフの影響なし
		BUNKER_INVALID,				// バンカーの影響なし
	}

	/// <summary>クラブの軌跡エフェクトの色 (CLUB_PEN_EFFECT_COLOR の添字)</summary>
	public enum ClubPenEffectColor
	{
		/// <summary>
		/// The ordinal indexes CLUB_PEN_EFFECT_COLOR, which has eleven entries in this order.
		/// </summary>
		RED,
		BLUE,
		YELLOW,
		GREEN,
		PINK,
		ORANGE,
		PURPLE,
		WHITE,
		BLACK,
		THREE,		// 3色
		RAINBOW,	// 虹色
	}

	//===========================================================================
	// データ型
	//===========================================================================
	/// <summary>インパクトゲージの幅 (ゲージ全体に対する割合)</summary>
	public class ImpactGaugeData
	{
		public float niceRange;		// ナイスショットの幅
		public float badRange;		// ミスショットの幅
		public float duffRange;		// ダフりの幅 (残り)

		public ImpactGaugeData( float _nice, float _bad )
		{
			niceRange = _nice;
			badRange = _bad;
			// Duff takes whatever the nice and bad ranges leave. Club 0 has nice 0.20 and bad
			// 0.30, so duff is 0.50. The sum of nice and bad must stay at or below 1, or duffRange
			// goes negative.
			duffRange = 1.0f - _nice - _bad;
		}
	}

	/// <summary>クラブのデータ</summary>
	public class ClubData
	{
		public float power;							// 飛ばす力 (PlayerManager: power 200 で基準の飛距離)
		public int price;							// 解禁に必要なポイント
		public Vector3 eulerAngles;					// モデルの向き
		public Vector3 buttonOffset;				// ボタン上のモデルの位置
		public Vector3 buttonSize;					// ボタン上のモデルの大きさ
		/// <summary>
		/// Two entries, one per color. GetPlayerClubDataAtAbility indexes this array with the saved
		/// color cast to int, so that value must be 0 or 1.
		/// </summary>
		public ClubAbility[] ability;				// 色(CLUB_COLOR_TYPE)ごとの効果
		public ClubPenEffectColor[] colorNo;		// 色(CLUB_COLOR_TYPE)ごとの軌跡の色
		public ImpactGaugeData impactGauge;			// インパクトゲージ
		/// <summary>
		/// Private, so callers read the bar speed and the trajectory through GetBarSpeed and
		/// GetTrajectory, either raw or normalized.
		/// </summary>
		float barSpeed;								// インパクトゲージのバー速度
		float trajectory;							// 打ち出し角度(度)

		public ClubData( float _power, float _barSpeed, float _trajectory, float _nice, float _bad, int _price,
			ClubAbility _ability0, ClubAbility _ability1, ClubPenEffectColor _color0, ClubPenEffectColor _color1 )
		{
			power = _power;
			barSpeed = _barSpeed;
			trajectory = _trajectory;
			impactGauge = new ImpactGaugeData( _nice, _bad );
			price = _price;
			// Argument order decides the slot: the first ability and the first color go to index
			// 0, the second ones to index 1.
			ability = new ClubAbility[] { _ability0, _ability1 };
			colorNo = new ClubPenEffectColor[] { _color0, _color1 };
			// 向きと表示位置は全クラブ共通 (仮の値)
			eulerAngles = new Vector3( 0.0f, 0.0f, 45.0f );
			buttonOffset = new Vector3( 0.0f, 0.0f, -10.0f );
			buttonSize = new Vector3( 60.0f, 60.0f, 60.0f );
		}

		/// <summary>バー速度. _rate が true なら MIN〜MAX を 0〜1 にした値 (ParamGauge 用)</summary>
		public float GetBarSpeed( bool _rate = false )
		{
			if( _rate ) {
				// Linear map of MIN..MAX onto 0..1, then clamped. With a bar speed of 1.0: (1.0 -
				// 0.5) / (2.0 - 0.5) = 0.333. Any value outside the range is clamped to 0 or 1.
				return Mathf.Clamp01( ( barSpeed - MIN_BAR_SPEED ) / ( MAX_BAR_SPEED - MIN_BAR_SPEED ) );
			}
			return barSpeed;
		}

		/// <summary>打ち出し角度(度). _rate が true なら MIN〜MAX を 0〜1 にした値 (ParamGauge 用)</summary>
		public float GetTrajectory( bool _rate = false )
		{
			if( _rate ) {
				// Same mapping for the angle. With a trajectory of 15: (15 - 5) / (45 - 5) = 0.25;
				// a value of 50 would clamp to 1.
				return Mathf.Clamp01( ( trajectory - MIN_TRAJECTORY ) / ( MAX_TRAJECTORY - MIN_TRAJECTORY ) );
			}
			return trajectory;
		}
	}

	/// <summary>コースの物理 (tag ごと)</summary>
	public class CoursePhysic
	{
		public float dynamicFriction;	// 転がり中の減速率 (GolfBallScript: 速度 ×(1 - 値))
		public float staticFriction;
		public float bounceCombine;		// 着地で上向き速度が (1 - 値) になる

		public CoursePhysic( float _dynamic, float _static, float _bounce )
		{
			dynamicFriction = _dynamic;
			staticFriction = _static;
			bounceCombine = _bounce;
		}
	}

	//===========================================================================
	// テーブル (仮の値)
	//===========================================================================
	/// <summary>クラブ一覧. 番号 = 配列の添字. 0番は最初から解禁されている (GameSaveData.IsClubUnlock)</summary>
	static readonly ClubData[] CLUB_DATA = {
		//             power  bar   traj  nice  bad   price  COLOR_0の効果                    COLOR_1の効果                      COLOR_0の色                     COLOR_1の色
		new ClubData( 200f, 1.0f, 15f, 0.20f, 0.30f,    0, ClubAbility.NONE,               ClubAbility.ADD_POINT_MAG,       ClubPenEffectColor.BLUE,   ClubPenEffectColor.WHITE ),
		new ClubData( 210f, 1.1f, 15f, 0.18f, 0.30f,  300, ClubAbility.NONE,               ClubAbility.HARD_ROLLING,        ClubPenEffectColor.PINK,   ClubPenEffectColor.GREEN ),
		new ClubData( 190f, 0.9f, 18f, 0.22f, 0.30f,  300, ClubAbility.NONE,               ClubAbility.TRAJECTORY_HIGH,     ClubPenEffectColor.RED,    ClubPenEffectColor.WHITE ),
		new ClubData( 220f, 1.2f, 13f, 0.16f, 0.28f,  500, ClubAbility.NONE,               ClubAbility.TRAJECTORY_LOW,      ClubPenEffectColor.YELLOW, ClubPenEffectColor.BLACK ),
		new ClubData( 200f, 1.0f, 15f, 0.20f, 0.30f,  500, ClubAbility.OB_PLUS_INVALID,    ClubAbility.WATER_PLUS_INVALID,  ClubPenEffectColor.GREEN,  ClubPenEffectColor.ORANGE ),
		new ClubData( 230f, 1.3f, 14f, 0.15f, 0.27f,  800, ClubAbility.BALL_SHAKE,         ClubAbility.NONE,                ClubPenEffectColor.PURPLE, ClubPenEffectColor.WHITE ),
		new ClubData( 180f, 0.8f, 20f, 0.25f, 0.30f,  500, ClubAbility.ROUGH_INVALID,      ClubAbility.BUNKER_INVALID,      ClubPenEffectColor.ORANGE, ClubPenEffectColor.BLUE ),
		new ClubData( 240f, 1.4f, 12f, 0.14f, 0.26f, 1000, ClubAbility.NONE,               ClubAbility.ADD_POINT_MAG,       ClubPenEffectColor.BLACK,  ClubPenEffectColor.RED ),
		new ClubData( 205f, 1.0f, 16f, 0.20f, 0.30f,  500, ClubAbility.HARD_ROLLING,       ClubAbility.NONE,                ClubPenEffectColor.WHITE,  ClubPenEffectColor.PINK ),
		new ClubData( 215f, 1.1f, 22f, 0.19f, 0.29f,  800, ClubAbility.TRAJECTORY_HIGH,    ClubAbility.OB_PLUS_INVALID,     ClubPenEffectColor.RED,    ClubPenEffectColor.YELLOW ),
		new ClubData( 195f, 0.9f, 10f, 0.21f, 0.30f,  800, ClubAbility.TRAJECTORY_LOW,     ClubAbility.WATER_PLUS_INVALID,  ClubPenEffectColor.BLUE,   ClubPenEffectColor.GREEN ),
		new ClubData( 250f, 1.5f, 14f, 0.13f, 0.25f, 1500, ClubAbility.BALL_SHAKE,         ClubAbility.ADD_POINT_MAG,       ClubPenEffectColor.YELLOW, ClubPenEffectColor.PURPLE ),
		new ClubData( 200f, 0.9f, 15f, 0.24f, 0.30f, 1000, ClubAbility.BUNKER_INVALID,     ClubAbility.ROUGH_INVALID,       ClubPenEffectColor.GREEN,  ClubPenEffectColor.WHITE ),
		new ClubData( 225f, 1.2f, 17f, 0.17f, 0.28f, 1000, ClubAbility.NONE,               ClubAbility.HARD_ROLLING,        ClubPenEffectColor.PINK,   ClubPenEffectColor.BLACK ),
		new ClubData( 210f, 1.0f, 15f, 0.20f, 0.30f, 1000, ClubAbility.ADD_POINT_MAG,      ClubAbility.NONE,                ClubPenEffectColor.ORANGE, ClubPenEffectColor.BLUE ),
		new ClubData( 235f, 1.3f, 13f, 0.15f, 0.27f, 1500, ClubAbility.OB_PLUS_INVALID,    ClubAbility.BALL_SHAKE,          ClubPenEffectColor.PURPLE, ClubPenEffectColor.YELLOW ),
		new ClubData( 185f, 0.8f, 19f, 0.26f, 0.30f, 1000, ClubAbility.WATER_PLUS_INVALID, ClubAbility.TRAJECTORY_HIGH,     ClubPenEffectColor.WHITE,  ClubPenEffectColor.RED ),
		new ClubData( 245f, 1.4f, 11f, 0.14f, 0.26f, 2000, ClubAbility.TRAJECTORY_LOW,     ClubAbility.ADD_POINT_MAG,       ClubPenEffectColor.BLACK,  ClubPenEffectColor.GREEN ),
		new ClubData( 215f, 1.1f, 16f, 0.19f, 0.29f, 1500, ClubAbility.ROUGH_INVALID,      ClubAbility.HARD_ROLLING,        ClubPenEffectColor.RED,    ClubPenEffectColor.PINK ),
		new ClubData( 220f, 1.2f, 15f, 0.18f, 0.28f, 1500, ClubAbility.BUNKER_INVALID,     ClubAbility.OB_PLUS_INVALID,     ClubPenEffectColor.BLUE,   ClubPenEffectColor.ORANGE ),
		new ClubData( 260f, 1.6f, 14f, 0.12f, 0.24f, 3000, ClubAbility.BALL_SHAKE,         ClubAbility.NONE,                ClubPenEffectColor.THREE,  ClubPenEffectColor.WHITE ),
		new ClubData( 230f, 1.2f, 16f, 0.18f, 0.28f, 3000, ClubAbility.ADD_POINT_MAG,      ClubAbility.HARD_ROLLING,        ClubPenEffectColor.RAINBOW, ClubPenEffectColor.THREE ),
		// 22〜27: 特別クラブ (CLUB_UNLOCK_DESC)
		new ClubData( 240f, 1.3f, 15f, 0.18f, 0.28f, 5000, ClubAbility.ADD_POINT_MAG,      ClubAbility.OB_PLUS_INVALID,     ClubPenEffectColor.RED,    ClubPenEffectColor.RED ),
		new ClubData( 240f, 1.3f, 15f, 0.18f, 0.28f, 5000, ClubAbility.ADD_POINT_MAG,      ClubAbility.WATER_PLUS_INVALID,  ClubPenEffectColor.WHITE,  ClubPenEffectColor.WHITE ),
		new ClubData( 240f, 1.3f, 15f, 0.18f, 0.28f, 5000, ClubAbility.ADD_POINT_MAG,      ClubAbility.HARD_ROLLING,        ClubPenEffectColor.YELLOW, ClubPenEffectColor.YELLOW ),
		new ClubData( 220f, 1.1f, 17f, 0.22f, 0.30f, 5000, ClubAbility.ROUGH_INVALID,      ClubAbility.OB_PLUS_INVALID,     ClubPenEffectColor.RED,    ClubPenEffectColor.RED ),
		new ClubData( 220f, 1.1f, 17f, 0.22f, 0.30f, 5000, ClubAbility.BUNKER_INVALID,     ClubAbility.WATER_PLUS_INVALID,  ClubPenEffectColor.WHITE,  ClubPenEffectColor.WHITE ),
		new ClubData( 220f, 1.1f, 17f, 0.22f, 0.30f, 5000, ClubAbility.TRAJECTORY_HIGH,    ClubAbility.HARD_ROLLING,        ClubPenEffectColor.YELLOW, ClubPenEffectColor.YELLOW ),
	};

	/// <summary>コースの物理 (tag 別). 登録のない tag は Fairway と同じ (GolfBallScript: 不明な tag はフェアウェイ扱い)</summary>
	static readonly Dictionary<string, CoursePhysic> COURSE_PHYSIC = new Dictionary<string, CoursePhysic> {
		//                               dynamic static bounce
		{ "Fairway",	new CoursePhysic( 0.15f, 0.30f, 0.60f ) },
		{ "Rough",		new CoursePhysic( 0.35f, 0.50f, 0.75f ) },
		{ "Green",		new CoursePhysic( 0.10f, 0.20f, 0.80f ) },
		{ "Bunker",		new CoursePhysic( 0.60f, 0.80f, 0.95f ) },
		{ "Water",		new CoursePhysic( 0.90f, 0.90f, 1.00f ) },
		{ "Pond",		new CoursePhysic( 0.90f, 0.90f, 1.00f ) },
		{ "LavaPond",	new CoursePhysic( 0.90f, 0.90f, 1.00f ) },
		{ "IcePond",	new CoursePhysic( 0.02f, 0.02f, 0.70f ) },
	};

	/// <summary>パー数 [エリア番号][ホール番号]. 各エリア パー72</summary>
	static readonly int[][] HOLE_PAR = {
		new int[] { 4, 4, 3, 5, 4, 4, 3, 4, 5,   4, 3, 4, 5, 4, 4, 3, 5, 4 },	// 0 普通
		new int[] { 4, 5, 3, 4, 4, 3, 5, 4, 4,   5, 4, 3, 4, 4, 5, 3, 4, 4 },	// 1 空港
		new int[] { 4, 3, 5, 4, 4, 5, 3, 4, 4,   4, 4, 3, 5, 4, 3, 4, 5, 4 },	// 2 海洋
		new int[] { 5, 4, 3, 4, 4, 3, 4, 5, 4,   4, 5, 4, 3, 4, 4, 5, 3, 4 },	// 3 溶岩
		new int[] { 4, 4, 5, 3, 4, 4, 5, 3, 4,   3, 4, 5, 4, 4, 3, 4, 4, 5 },	// 4 砂漠
		new int[] { 3, 4, 4, 5, 4, 3, 4, 4, 5,   4, 4, 5, 3, 4, 5, 4, 3, 4 },	// 5 恐竜
		new int[] { 4, 4, 3, 4, 5, 4, 3, 5, 4,   4, 3, 4, 4, 5, 4, 4, 3, 5 },	// 6 理科
		new int[] { 5, 3, 4, 4, 4, 5, 4, 3, 4,   4, 5, 3, 4, 4, 3, 5, 4, 4 },	// 7 市街
		new int[] { 4, 5, 4, 3, 4, 4, 3, 5, 4,   5, 4, 4, 3, 4, 4, 5, 3, 4 },	// 8 幽霊
		new int[] { 4, 3, 4, 5, 3, 4, 5, 4, 4,   4, 4, 5, 4, 3, 5, 3, 4, 4 },	// 9 図工
		new int[] { 3, 5, 4, 4, 4, 3, 4, 4, 5,   4, 3, 5, 4, 4, 4, 5, 4, 3 },	// 10 南国
		new int[] { 4, 4, 5, 4, 3, 4, 4, 3, 5,   3, 5, 4, 4, 5, 4, 4, 3, 4 },	// 11 氷山
	};

	/// <summary>選択HOLE数(ボタン番号 0,1,2)ごとのホール数. チュートリアルは 0番 = 3ホール (TutorialManager の文言)</summary>
	static readonly int[] PLAY_HOLE_NUM = { 3, 9, MAX_HOLE_NUM };

	/// <summary>カップインの種類ごとの獲得ポイント (CupInType 順, 仮の値)</summary>
	static readonly int[] SCORE_GET_POINT = { 500, 300, 200, 100, 50, 30, 20, 10, 5, 0 };

	/// <summary>カップインの種類ごとの名前 (CupInType 順). FOUR_MORE_OVER は数字 + "オーバー"</summary>
	static readonly string[] CUP_IN_NAME = { "ホールインワン", "コンドル", "アルバトロス", "イーグル", "バーディー", "パー", "ボギー", "ダブルボギー", "トリプルボギー", "オーバー" };

	/// <summary>
	/// お楽しみモード(ニアピン)のポイント. 添字はピンからの距離 / 1帯の幅 (NearPinManager).
	/// 300,100,50,0 は Pleasure_ResultManager が演出を分けている値. それより遠いと 0.
	/// </summary>
	static readonly int[] PLEASURE_GET_POINT = { 300, 100, 50, 30, 10 };

	/// <summary>インパクトゲージの色 0:ナイス 1:ミス 2:ダフり (仮の値)</summary>
	static readonly Color32[] GAUGE_COLOR = {
		new Color32( 255, 220, 0, 255 ),
		new Color32( 255, 130, 0, 255 ),
		new Color32( 230, 40, 40, 255 ),
	};

	/// <summary>場所ごとの飛距離の倍率 (StopPlaceType 順, 仮の値)</summary>
	static readonly float[] PLACE_POWER_DOWN = { 1.0f, 0.8f, 0.6f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f };
	/// <summary>場所ごとのインパクトゲージの狭まり (StopPlaceType 順, 仮の値)</summary>
	static readonly float[] PLACE_IMPACT_NARROW = { 1.0f, 0.8f, 0.6f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f };

	/// <summary>効果の名前 (ClubAbility 順). "なし" は効果なし (ClubSelectManager がボタンを隠す)</summary>
	static readonly string[] CLUB_ABILITY_NAME = {
		"なし", "獲得ポイント倍増", "玉ぶれ", "高弾道", "低弾道", "よく転がる",
		"OB無効", "ウォーターハザード無効", "ラフ無効", "バンカー無効",
	};
	/// <summary>効果の説明 (ClubAbility 順)</summary>
	static readonly string[] CLUB_ABILITY_DESC = {
		"効果はありません",
		"ホールで獲得するポイントが1.5倍になります",
		"ショットの向きが左右に少しぶれます",
		"高い弾道で打ち出します",
		"低い弾道で打ち出します",
		"ボールがよく転がります",
		"OBになっても1打罰がつきません",
		"ウォーターハザードに入っても1打罰がつきません",
		"ラフから打っても飛距離とゲージが落ちません",
		"バンカーから打っても飛距離とゲージが落ちません",
	};
	/// <summary>
	/// 効果の値 (ClubAbility 順). 倍率(ADD_POINT_MAG, ResultManager のコメントの例 1.5)、
	/// ぶれ幅の角度(BALL_SHAKE)、打ち出し角度(TRAJECTORY_*)、ボールの動摩擦(HARD_ROLLING). 他は 0.
	/// </summary>
	static readonly float[] CLUB_ABILITY_VALUE = { 0.0f, 1.5f, 5.0f, 30.0f, 8.0f, 0.05f, 0.0f, 0.0f, 0.0f, 0.0f };

	//===========================================================================
	// クラブ
	//===========================================================================
	/// <summary>クラブ番号のデータ</summary>
	public static ClubData GetClubData( int _clubNo )
	{
		// No bounds check. Valid numbers are 0..27, which matches the 28 rows of CLUB_DATA and
		// CLUB_PEN_NUM.
		return CLUB_DATA[ _clubNo ];
	}

	/// <summary>プレイヤーが選んでいるクラブ. 一人プレイは番号なしのキー (ClubAnimation と同じ)</summary>
	public static ClubData GetPlayerClubData( int _playerNo )
	{
		// The player number becomes a save key, GameSaveData returns the club selected under that
		// key, and that club number selects the row in CLUB_DATA.
		return GetClubData( GameSaveData.GetSelectClubNo( GetClubSaveNo( _playerNo ) ) );
	}

	/// <summary>プレイヤーが選んでいるクラブと色の効果</summary>
	public static ClubAbility GetPlayerClubDataAtAbility( int _playerNo )
	{
		// Picks the ability for the color saved under the same key, so club and color always come
		// from one save slot.
		return GetPlayerClubData( _playerNo ).ability[ (int)GameSaveData.GetSelectClubColor( GetClubSaveNo( _playerNo ) ) ];
	}

	/// <summary>プレイヤーが選んでいるクラブと色の軌跡の色</summary>
	public static ClubPenEffectColor GetPlayerClubDataAtColor( int _playerNo )
	{
		return GetPlayerClubData( _playerNo ).colorNo[ (int)GameSaveData.GetSelectClubColor( GetClubSaveNo( _playerNo ) ) ];
	}

	// 一人プレイ(-1)か各プレイヤーのセーブ番号
	static int GetClubSaveNo( int _playerNo )
	{
		// In single play every player number resolves to the shared key -1; otherwise each player
		// keeps its own key.
		return GameSaveData.IsSinglePlay() ? -1 : _playerNo;
	}

	/// <summary>獲得ポイントに倍率がかかる効果か</summary>
	public static bool CheckClubAbilityAddPointMag( ClubAbility _ability )
	{
		return _ability == ClubAbility.ADD_POINT_MAG;
	}

	/// <summary>ショットがぶれる効果か (値はぶれ幅の角度)</summary>
	public static bool CheckClubAbilityBallShake( ClubAbility _ability )
	{
		return _ability == ClubAbility.BALL_SHAKE;
	}

	/// <summary>打ち出し角度が変わる効果か (値は角度)</summary>
	public static bool CheckClubAbilityChangeTrajectory( ClubAbility _ability )
	{
		// HIGH and LOW share one check, because the value itself carries the angle (30 for HIGH, 8
		// for LOW in CLUB_ABILITY_VALUE).
		return _ability == ClubAbility.TRAJECTORY_HIGH || _ability == ClubAbility.TRAJECTORY_LOW;
	}

	/// <summary>よく転がる効果か (値はボールの動摩擦)</summary>
	public static bool CheckClubAbilityHardRolling( ClubAbility _ability )
	{
		return _ability == ClubAbility.HARD_ROLLING;
	}

	/// <summary>効果の値</summary>
	public static float GetValueClubAbility( ClubAbility _ability )
	{
		// Looked up by ordinal. For example, ADD_POINT_MAG gives 1.5 and HARD_ROLLING gives 0.05;
		// abilities without a value give 0.
		return CLUB_ABILITY_VALUE[ (int)_ability ];
	}

	/// <summary>効果の名前</summary>
	public static string GetClubAbilityName( ClubAbility _ability )
	{
		return CLUB_ABILITY_NAME[ (int)_ability ];
	}

	/// <summary>効果の説明</summary>
	public static string GetClubAbilityDesc( ClubAbility _ability )
	{
		return CLUB_ABILITY_DESC[ (int)_ability ];
	}

	//===========================================================================
	// コース
	//===========================================================================
	/// <summary>tag のコースの物理</summary>
	public static CoursePhysic GetCoursePhysic( string _tag )
	{
		CoursePhysic physic;
		// The null test comes first because Dictionary.TryGetValue throws on a null key. A null
		// tag, or a tag missing from the table such as "Sand", gets the Fairway physics.
		if( _tag != null && COURSE_PHYSIC.TryGetValue( _tag, out physic ) ) {
			return physic;
		}
		return COURSE_PHYSIC[ "Fairway" ];
	}

	/// <summary>
	/// 場所による飛距離の倍率. _playerNo は -1 で一人プレイ.
	/// ラフ・バンカーはクラブの効果(ROUGH_INVALID / BUNKER_INVALID)で打ち消せる.
	/// </summary>
	public static float GetPlacePowerDown( int _playerNo, StopPlaceType _place )
	{
		// The penalty check runs before the table lookup. A ROUGH lie with a ROUGH_INVALID club
		// returns 1.0 instead of 0.8.
		if( IsPlacePenaltyInvalid( _playerNo, _place ) ) {
			return 1.0f;
		}
		return PLACE_POWER_DOWN[ (int)_place ];
	}

	/// <summary>場所によるインパクトゲージの狭まり (ImpactGauge.SetGaugeData の narrow). 効果の扱いは GetPlacePowerDown と同じ</summary>
	public static float GetPlaceImpactNarrow( int _playerNo, StopPlaceType _place )
	{
		// Same cancellation as GetPlacePowerDown. A BUNKER lie with BUNKER_INVALID gives 1.0
		// instead of 0.6.
		if( IsPlacePenaltyInvalid( _playerNo, _place ) ) {
			return 1.0f;
		}
		return PLACE_IMPACT_NARROW[ (int)_place ];
	}

	// クラブの効果で場所の影響がなくなるか
	static bool IsPlacePenaltyInvalid( int _playerNo, StopPlaceType _place )
	{
		// A negative player number is replaced by 0 before the lookup. In single play,
		// GetClubSaveNo then turns any number into -1. Only ROUGH and BUNKER can be cancelled;
		// every other place keeps its table value.
		ClubAbility ability = GetPlayerClubDataAtAbility( _playerNo < 0 ? 0 : _playerNo );
		return ( _place == StopPlaceType.ROUGH && ability == ClubAbility.ROUGH_INVALID )
			|| ( _place == StopPlaceType.BUNKER && ability == ClubAbility.BUNKER_INVALID );
	}

	/// <summary>エリアとホールのパー数</summary>
	public static int GetHoleParNum( int _areaNo, int _holeNo )
	{
		// No bounds check. The area must be 0..11 and the hole 0..17. Each row holds 18 holes that
		// add up to 72.
		return HOLE_PAR[ _areaNo ][ _holeNo ];
	}

	/// <summary>選択HOLE数(保存値 0,1,2)からホール数. 範囲外は近い方に丸める</summary>
	public static int GetPlayHoleNum( int _select )
	{
		// Example: 1 gives 9 holes; 5 is clamped to 2 and gives 18; -1 is clamped to 0 and gives
		// 3.
		return PLAY_HOLE_NUM[ Mathf.Clamp( _select, 0, PLAY_HOLE_NUM.Length - 1 ) ];
	}

	//===========================================================================
	// スコア
	//===========================================================================
	/// <summary>打数とパーからカップインの種類. 1打ならパーに関係なくホールインワン</summary>
	public static CupInType GetCupInType( int _bats, int _par )
	{
		// One stroke is tested before the difference, so a par 3 in one stroke is HOLE_IN_ONE, not
		// ALBATROSS.
		if( _bats == 1 ) {
			return CupInType.HOLE_IN_ONE;
		}
		// Worked cases: 6 strokes on par 4 gives diff +2, and PAR (5) + 2 = 7 is DOUBLE_BOGEY. 2
		// strokes on par 5 gives -3, and 5 - 3 = 2 is ALBATROSS.
		int diff = _bats - _par;
		// Anything four or more under par collapses to CONDOR, which keeps the cast below from
		// landing under index 0.
		if( diff <= -4 ) return CupInType.CONDOR;
		// Four or more over par collapses to one type, which keeps the cast from going past the
		// last member.
		if( diff >= 4 ) return CupInType.FOUR_MORE_OVER;
		// -3:アルバトロス 〜 +3:トリプルボギー
		return (CupInType)( (int)CupInType.PAR + diff );
	}

	/// <summary>パーとの差(スコア)とパーからカップインの種類</summary>
	public static CupInType GetCupInTypeByScore( int _score, int _par )
	{
		// Adds par back to get strokes. A score of -1 on par 4 gives 3 strokes, which is BIRDIE.
		return GetCupInType( _score + _par, _par );
	}

	/// <summary>カップインの種類の獲得ポイント</summary>
	public static int GetScoreGetPoint( CupInType _type )
	{
		// Indexed by ordinal, for example BIRDIE gives 50 and FOUR_MORE_OVER gives 0.
		return SCORE_GET_POINT[ (int)_type ];
	}

	/// <summary>お楽しみモードのポイント. _border はピンからの距離が何帯目か</summary>
	public static int GetPleasureGetPoint( int _border )
	{
		// Any band outside the table scores 0. For example, 2 gives 50, while 5 or -1 give 0.
		if( _border < 0 || _border >= PLEASURE_GET_POINT.Length ) {
			return 0;
		}
		return PLEASURE_GET_POINT[ _border ];
	}

	/// <summary>
	/// カップインの名前を TextMesh に設定. _score はパーとの差
	/// (HoleDataPreview の記録、ChallengeResultDialog の PlayerManager.GetScoreCount).
	/// </summary>
	public static void GetCupInName( TextMesh _target, int _score, int _par )
	{
		// The TextMesh parameter picks this overload. It turns the par difference back into
		// strokes and writes the name into the mesh's text.
		_target.text = GetCupInName( _score + _par, _par );
	}

	/// <summary>カップインの名前. _bats は打数 (EditPlayResultDialog の PlayerManager.GetBatsNum)</summary>
	public static string GetCupInName( int _bats, int _par )
	{
		CupInType type = GetCupInType( _bats, _par );
		if( type == CupInType.FOUR_MORE_OVER ) {
			// The name is prefixed with the number of strokes over par; 9 strokes on par 4 gives
			// "5オーバー".
			return ( _bats - _par ) + CUP_IN_NAME[ (int)type ];
		}
		return CUP_IN_NAME[ (int)type ];
	}

	/// <summary>符号つきスコアの文字列. 0 は "±0" (HoleDataPreview, ResultDataSingle と同じ書き方), 例 "+2", "-1"</summary>
	public static string ConverScoreSigned( int _score )
	{
		// Zero is the only value with a special sign. A negative score already prints its own
		// minus through int-to-string, so -1 becomes "-1".
		if( _score == 0 ) {
			return "±0";
		}
		return ( _score > 0 ? "+" : "" ) + _score;
	}

	/// <summary>スコア表の数字スプライト用の符号つきスコア. 例 "+2", "-1", "0"</summary>
	public static string GetScoreSigned( int _score )
	{
		// Same sign rule as ConverScoreSigned, except that zero stays a plain "0".
		return ( _score > 0 ? "+" : "" ) + _score;
	}

	//===========================================================================
	// 表示
	//===========================================================================
	/// <summary>インパクトゲージの色 0:ナイス 1:ミス 2:ダフり</summary>
	public static Color32 GetGaugeColor( int _no )
	{
		// Out-of-range numbers are clamped to the nearest entry; 7 gives the duff color at index
		// 2.
		return GAUGE_COLOR[ Mathf.Clamp( _no, 0, GAUGE_COLOR.Length - 1 ) ];
	}

	/// <summary>
	/// プレイヤー番号のテクスチャ名の末尾 ("text_win_", "text_turn_", "tex_mark_" の後ろ).
	/// 人のプレイヤーは番号 ("0"〜), CPU は CPU の中の番号 ("cpu_0"〜). PlayerManager.IsCPU と同じ区切り.
	/// </summary>
	public static string GetPlayerRelaTexName( int _playerNo )
	{
		int playerNum = GameSaveData.GetPlayerNum();
		// Human players take the first numbers and CPUs follow them. With 2 human players, player
		// 1 gives "1" and player 3 gives "cpu_1".
		if( _playerNo < playerNum ) {
			return _playerNo.ToString();
		}
		return "cpu_" + ( _playerNo - playerNum );
	}
}
