using UnityEngine;

/// <summary>
/// コースエディットのデータ
/// </summary>
public class CourseEditData
{
	/// <summary>
	/// データインデックス
	/// </summary>
	public enum DataIdx
	{
        /// <summary>
        /// Slot layout of a course: slot 0 holds the par setting, slots 1 to 30 hold objects, and
        /// the floor comes after them at 31.
        /// </summary>
        PAR_SETTING = 0,

        OBJ_DATA_START,

		OBJ_DATA_END = 30,

		FLOOR_IDX
	}

    /// <summary>
    /// オブジェクトデータ
    /// </summary>
    public enum ObjData
    {
        /// <summary>
        /// Field order within one object's data; SCALE_IDX is the last field, at 8.
        /// </summary>
        KIND = 0,

        TYPE,

        POS_X,

        POS_Y,

        POS_Z,

        ROT_X,

        ROT_Y,

        ROT_Z,

        SCALE_IDX
    }

	/// <summary>
	/// エディットオブジェクトの種類
	/// </summary>
	public enum Kind
	{
        /// <summary>
        /// These values index ScalingHeight and are compared with object indices in
        /// EditButtonManager, so new kinds must go at the end and ScalingHeight must get a matching
        /// entry.
        /// </summary>
        DESK = 0,				//机
		TEA_GROUND,		//ティーグラウンド
		GREEN,			//グリーン
		FLAG,			//ピン
		FAIRWAY,		//フェアウェイ
		TRIANGLE_RULER0,//三角定規１
        POND,			//池
        TRIANGLE_RULER1,//三角定規２
        BUNKER,			//バンカー
        RULER,			//定規
        ERASER,			//消しゴム１
        PROTRACTOR,		//分度器
        ERASER_BIG,		//消しゴム２
        PENCIL,			//鉛筆
        ERASER_HEXAGON,	//消しゴム３
        PEN_CASE,		//ペンケース
        CAR,			//車
        DUCK,			//アヒル
        CAKE,			//ケーキ
        NOTE,			//ノート
        SOCCER_BALL,	//サッカーボール
        COMPASS,		//コンパス
        GLUE_STICK,		//のり
        SCISSOR,		//はさみ
        DESKPAD,			//デスクパッド
        TAPE,
        // 以下はEditPartsDrawerの配置判定だけが参照する種類 (パーツなし、ScalingHeightの範囲外)
        BLOCK,			//ブロック
        CARPET,			//カーペット
        BOOK			//本
	}

	/// <summary>
	/// スケール調整がいるかどうかの変数
	/// </summary>
	public static bool[] ScalingHeight = 
	{ 
		false,	//机
		false,	//ティーグラウンド
		false,	//グリーン
		false,	//ピン
		false,	//フェアウェイ
		false,//三角定規１
		false,	//池
		false,//三角定規２
		false,	//バンカー
		false,	//定規
		true,//消しゴム１
		false,	//分度器
		true,//消しゴム２
		true, //鉛筆
		true,//消しゴム３
		true,//ペンケース
		true,//車
		true, //アヒル
		true,//ケーキ
		false,//ノート
		true,//サッカーボール
		true,//コンパス
		true,//のり
		true,//はさみ
		false,//デスクパッド
		true//テープ
	};
}
