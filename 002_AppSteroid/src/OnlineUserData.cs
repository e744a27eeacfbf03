/*
 * Keeps a player's online profile as integer indexes into fixed Japanese label tables, and tracks
 * which titles are unlocked, storing everything in PlayerPrefs. Titles are the (title, condition)
 * rows of AchiveList, and AchiveTag0 to AchiveTag4 hold the same rows split into consecutive
 * slices. Each row's unlock flag is stored under "ACHIEVE_OPEN" plus its row number, and rows
 * unlocked during play also go into newAchieveList, which is saved and loaded separately as a
 * comma-separated string. Per-category progress counters are stored under "ACHIEVE_INT" plus the
 * ACHIEVE_TYPE ordinal. Type-based calls first run CheckIndexBase, which writes the shared static
 * IndexBase that the caller then reads.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Instance fields hold one player's profile, while the static tables and methods are shared by all
/// instances and work without one.
/// </summary>
public class OnlineUserData : MonoBehaviour
{
	/// <summary>
	/// Each member is mapped by CheckIndexBase to the AchiveList row of its first title. Its
	/// ordinal (OPEN_CLUB = 0 … BUNKER = 15) also forms the counter key used by SetAchieveInt,
	/// PlusAchieveInt and GetAchieveInt, so reordering members moves stored counters to other keys.
	/// </summary>
	public enum ACHIEVE_TYPE
	{
		OPEN_CLUB,
		ONLINE_BATTLE_NUM,
		MINIGAME_300_POINT_10,
		MINIGAME_300_POINT_20,
		SINGLE_AREA_CLEAR,
		ONLINE_BATTLE_WIN,
		ONLINE_BATTLE_LOSE,
		HOLE_IN_ONE,
		CONDOR,
		ALBATROSS,
		EAGLE,
		BIRDIE,
		PAR,
		BOGEY,
		WATER_HAZARD,
		BUNKER,
	}

	public string name
		;
	public int      penColor
		;
	public int      kindPen
		;
	public string   editEraser
		;
	public int      gender
		;                  // 性別.
	public int      age
		;                     // 年齢.
	public int      subject
		;                 // 得意科目.
	public int      club
		;                    // 部活.
	public int      address
		;                 // 出身地.
	public int      win
		;                    // 勝利数.
	public int      lose
		;                   // 敗北数.
	public int      draw
		;                   // 引き分け数.
	public int      tactics
		;               // 攻め方.
	public int      achieve1
		;              // アチーブ1
	public int      achieve2
		;              // アチーブ2.
	public int      achieveLink
		;          // アチーブ連結.

	/// <summary>
	/// GenderList, SubjectList, ClubList, AddressList and TacticsList are looked up by the matching
	/// int field above, so each field must stay within 0 and its list's Length - 1.
	/// </summary>
	public static string[] GenderList = { "男", "女" };
	public static string[] SubjectList = { "国語", "数学", "社会", "英語", "理科", "音楽", "美術", "体育", "技術", "家庭", "道徳" };
	public static string[] ClubList = { "野球部", "サッカー部", "テニス部", "卓球部", "陸上部", "柔道部", "水泳部", "バレー部", "バスケ部", "吹奏楽部", "美術部", "演劇部", "書道部", "帰宅部", "生徒会執行部", "漫画アニメ部", "情報処理部", "軽音部", "剣道部" };

	/// <summary>
	/// Contains the same 19 names as ClubList in a different order, so a position in one list does
	/// not refer to the same club in the other.
	/// </summary>
	public static string[] ClubListSort = { "野球部", "サッカー部", "テニス部", "卓球部", "陸上部", "柔道部", "剣道部", "水泳部", "バレー部", "バスケ部", "吹奏楽部", "軽音部", "美術部", "演劇部", "書道部", "情報処理部", "漫画アニメ部", "帰宅部", "生徒会執行部" };

	/// <summary>
	/// Has 48 entries in the same order as the first 48 rows of AchiveTag3, so AddressList[i] has
	/// the same title as AchiveTag3[i, 0].
	/// </summary>
	public static string[] AddressList = { "北海道", "青森", "岩手", "宮城", "秋田", "山形", "福島", "茨城", "栃木", "群馬", "埼玉", "千葉", "東京", "神奈川", "新潟", "富山", "石川", "福井", "山梨", "長野", "岐阜", "静岡", "愛知", "三重", "滋賀", "京都", "大阪", "兵庫", "奈良", "和歌山", "鳥取", "島根", "岡山", "広島", "山口", "徳島", "香川", "愛媛", "高知", "福岡", "佐賀", "長崎", "熊本", "大分", "宮崎", "鹿児島", "沖縄", "海外" };

	public static string[] TacticsList = { "バランスよく戦おう！", "ガンガン攻めよう！", "慎重に対処！" };

	/// <summary>
	/// Each row is {title, unlock condition}, and the row number is the id used by every unlock
	/// method. The table has 198 rows, so AchiveList.Length / 2 == 198. Row ranges: 0–28 free,
	/// 29–33 clubs unlocked, 34–42 battles played, 43–44 minigame, 45–51 free, 52–63 areas, 64–74
	/// wins, 75–81 losses, 82–90 score and hazard counts, 91–109 free, 110–157 prefectures, 158–167
	/// free, 168–197 subjects and clubs. Inserting a row shifts every id after it.
	/// </summary>
	public static string[,] AchiveList = { { "", "[最初から選択可]" },
		{ "初心者", "[最初から選択可]" }, { "小学生", "[最初から選択可]" }, { "中学生", "[最初から選択可]" }, { "高校生", "[最初から選択可]" }, { "大学生", "[最初から選択可]" }, { "社会人", "[最初から選択可]" }, { "無職", "[最初から選択可]" }, { "青年", "[最初から選択可]" }, { "中年", "[最初から選択可]" }, { "老人", "[最初から選択可]" }, { "少年", "[最初から選択可]" }, { "少女", "[最初から選択可]" }, { "男", "[最初から選択可]" }, { "女", "[最初から選択可]" }, { "お兄さん", "[最初から選択可]" }, { "お姉さん", "[最初から選択可]" }, { "おじさん", "[最初から選択可]" }, { "おばさん", "[最初から選択可]" }, { "紳士", "[最初から選択可]" }, { "淑女", "[最初から選択可]" }, { "王", "[最初から選択可]" }, { "姫", "[最初から選択可]" }, { "ヒーロー", "[最初から選択可]" }, { "ヒロイン", "[最初から選択可]" }, { "アイドル", "[最初から選択可]" }, { "友達", "[最初から選択可]" }, { "ライバル", "[最初から選択可]" }, { "精霊", "[最初から選択可]" }, 
		{ "かけだし", "[クラブを5種類解放]" }, { "ガキ大将", "[クラブを10種類解放]" }, { "コレクター", "[クラブを20種類解放]" }, { "マニア", "[クラブを30種類解放]" }, { "博士", "[クラブを40種類解放]" }, 
		{ "見習い", "[ネット対戦を10回行う]" }, { "戦士", "[ネット対戦を50回行う]" }, { "隊長", "[ネット対戦を100回行う]" }, { "将軍", "[ネット対戦を200回行う]" }, { "勇者", "[ネット対戦を500回行う]" }, { "英雄", "[ネット対戦を1000回行う]" }, { "伝説", "[ネット対戦を3000回行う]" }, { "神", "[ネット対戦を5000回行う]" }, { "最高神", "[ネット対戦を10000回行う]" }, 
		{ "アマチュア", "[お楽しみで10回300ポイントを獲得]" }, { "プロ", "[お楽しみで20回300ポイントを獲得]" },
		{ "平凡", "[最初から選択可]" }, 
		{ "修行中", "[最初から選択可]" }, 
		{ "自称", "[最初から選択可]" }, 
		{ "化身", "[最初から選択可]" }, 
		{ "奇跡", "[最初から選択可]" }, 
		{ "魔法", "[最初から選択可]" }, 
		{ "永遠", "[最初から選択可]" }, 
		{ "普通", "[一人用の普通エリアを全ホールプレイ]" }, 
		{ "空港", "[一人用の空港エリアを全ホールプレイ]" }, 
		{ "海洋", "[一人用の海洋エリアを全ホールプレイ]" }, 
		{ "溶岩", "[一人用の溶岩エリアを全ホールプレイ]" }, 
		{ "砂漠", "[一人用の砂漠エリアを全ホールプレイ]" }, 
		{ "恐竜", "[一人用の恐竜エリアを全ホールプレイ]" }, 
		{ "理科", "[一人用の理科エリアを全ホールプレイ]" }, 
		{ "市街", "[一人用の市街エリアを全ホールプレイ]" }, 
		{ "幽霊", "[一人用の幽霊エリアを全ホールプレイ]" }, 
		{ "図工", "[一人用の図工エリアを全ホールプレイ]" }, 
		{ "南国", "[一人用の南国エリアを全ホールプレイ]" }, 
		{ "氷山", "[一人用の氷山エリアを全ホールプレイ]" }, 
		{ "努力", "[ネット対戦で10勝]" }, 
		{ "常連", "[ネット対戦で30勝]" }, 
		{ "手練れ", "[ネット対戦で60勝]" }, 
		{ "百戦錬磨", "[ネット対戦で100勝]" }, 
		{ "豪傑", "[ネット対戦で300勝]" }, 
		{ "最強", "[ネット対戦で600勝]" }, 
		{ "ラッキー", "[ネット対戦で777勝]" }, 
		{ "一騎当千", "[ネット対戦で1000勝]" }, 
		{ "無敵", "[ネット対戦で3000勝]" }, 
		{ "天下無双", "[ネット対戦で5000勝]" }, 
		{ "古今万勝", "[ネット対戦で10000勝]" }, 
		{ "逆境", "[ネット対戦で10敗]" }, 
		{ "不屈", "[ネット対戦で30敗]" }, 
		{ "闇", "[ネット対戦で60敗]" }, 
		{ "修羅", "[ネット対戦で100敗]" }, 
		{ "不死", "[ネット対戦で300敗]" }, 
		{ "ゾンビ", "[ネット対戦で600敗]" }, 
		{ "死神", "[ネット対戦で1000敗]" }, 
		{ "エース", "[ホールインワンを50回達成]" }, 
		{ "コンドル", "[コンドルを20回達成]" }, 
		{ "アホウドリ", "[アルバトロスを30回達成]" }, 
		{ "鷹", "[イーグルを70回達成]" }, 
		{ "小鳥", "[バーディを100回達成]" }, 
		{ "パー", "[パーを100回達成]" }, 
		{ "お化け", "[ボギーを100回達成]" }, 
		{ "水浴び", "[50回ウォーターハザードになる]" }, 
		{ "砂遊び", "[50回バンカーになる]" },
		{ "強い", "[最初から選択可]" },
		{ "弱い", "[最初から選択可]" },
		{ "やさしい", "[最初から選択可]" },
		{ "怖い", "[最初から選択可]" },
		{ "かっこいい", "[最初から選択可]" },
		{ "可愛い", "[最初から選択可]" },
		{ "良い", "[最初から選択可]" },
		{ "悪い", "[最初から選択可]" },
		{ "速い", "[最初から選択可]" },
		{ "遅い", "[最初から選択可]" },
		{ "明るい", "[最初から選択可]" },
		{ "暗い", "[最初から選択可]" },
		{ "好き", "[最初から選択可]" },
		{ "楽しい", "[最初から選択可]" },
		{ "すごい", "[最初から選択可]" },
		{ "めずらしい", "[最初から選択可]" },
		{ "危ない", "[最初から選択可]" },
		{ "怪しい", "[最初から選択可]" },
		{ "恐ろしい", "[最初から選択可]" },
		{ "北海道", "[北海道を選択]" },
		{ "青森", "[青森を選択]" },
		{ "岩手", "[岩手を選択]" },
		{ "宮城", "[宮城を選択]" },
		{ "秋田", "[秋田を選択]" },
		{ "山形", "[山形を選択]" },
		{ "福島", "[福島を選択]" },
		{ "茨城", "[茨城を選択]" },
		{ "栃木", "[栃木を選択]" },
		{ "群馬", "[群馬を選択]" },
		{ "埼玉", "[埼玉を選択]" },
		{ "千葉", "[千葉を選択]" },
		{ "東京", "[東京を選択]" },
		{ "神奈川", "[神奈川を選択]" },
		{ "新潟", "[新潟を選択]" },
		{ "富山", "[富山を選択]" },
		{ "石川", "[石川を選択]" },
		{ "福井", "[福井を選択]" },
		{ "山梨", "[山梨を選択]" },
		{ "長野", "[長野を選択]" },
		{ "岐阜", "[岐阜を選択]" },
		{ "静岡", "[静岡を選択]" },
		{ "愛知", "[愛知を選択]" },
		{ "三重", "[三重を選択]" },
		{ "滋賀", "[滋賀を選択]" },
		{ "京都", "[京都を選択]" },
		{ "大阪", "[大阪を選択]" },
		{ "兵庫", "[兵庫を選択]" },
		{ "奈良", "[奈良を選択]" },
		{ "和歌山", "[和歌山を選択]" },
		{ "鳥取", "[鳥取を選択]" },
		{ "島根", "[島根を選択]" },
		{ "岡山", "[岡山を選択]" },
		{ "広島", "[広島を選択]" },
		{ "山口", "[山口を選択]" },
		{ "徳島", "[徳島を選択]" },
		{ "香川", "[香川を選択]" },
		{ "愛媛", "[愛媛を選択]" },
		{ "高知", "[高知を選択]" },
		{ "福岡", "[福岡を選択]" },
		{ "佐賀", "[佐賀を選択]" },
		{ "長崎", "[長崎を選択]" },
		{ "熊本", "[熊本を選択]" },
		{ "大分", "[大分を選択]" },
		{ "宮崎", "[宮崎を選択]" },
		{ "鹿児島", "[鹿児島を選択]" },
		{ "沖縄", "[沖縄を選択]" },
		{ "海外", "[海外を選択]" },
		{ "日本", "[最初から選択可]" },
		{ "世界", "[最初から選択可]" },
		{ "魔界", "[最初から選択可]" },
		{ "異世界", "[最初から選択可]" },
		{ "地上", "[最初から選択可]" },
		{ "海", "[最初から選択可]" },
		{ "空", "[最初から選択可]" },
		{ "山", "[最初から選択可]" },
		{ "森", "[最初から選択可]" },
		{ "町", "[最初から選択可]" },
		{ "国語", "[国語を選択]" },
		{ "数学", "[数学を選択]" },
		{ "社会", "[社会を選択]" },
		{ "英語", "[英語を選択]" },
		{ "理科", "[理科を選択]" },
		{ "音楽", "[音楽を選択]" },
		{ "美術", "[美術を選択または、美術部に所属]" },
		{ "体育", "[体育を選択]" },
		{ "技術", "[技術を選択]" },
		{ "家庭", "[家庭を選択]" },
		{ "道徳", "[道徳を選択]" },
		{ "野球", "[野球部に所属]" },
		{ "サッカー", "[サッカー部に所属]" },
		{ "テニス", "[テニス部に所属]" },
		{ "卓球", "[卓球部に所属]" },
		{ "陸上", "[陸上部に所属]" },
		{ "柔道", "[柔道部に所属]" },
		{ "水泳", "[水泳部に所属]" },
		{ "バレー", "[バレー部に所属]" },
		{ "バスケ", "[バスケ部に所属]" },
		{ "吹奏楽", "[吹奏楽部に所属]" },
		{ "演劇", "[演劇部に所属]" },
		{ "書道", "[書道部に所属]" },
		{ "帰宅", "[帰宅部に所属]" },
		{ "生徒会", "[生徒会執行部に所属]" },
		{ "漫画", "[漫画アニメ部に所属]" },
		{ "アニメ", "[漫画アニメ部に所属]" },
		{ "情報", "[情報処理部に所属]" },
		{ "軽音", "[軽音部に所属]" },
		{ "剣道", "[剣道部に所属]" },
	};

	/// <summary>
	/// Rows 0–44 of AchiveList. Add 0 to a row here to get its AchiveList id.
	/// </summary>
	public static string[,] AchiveTag0 = { { "", "[最初から選択可]" },
		{ "初心者", "[最初から選択可]" }, { "小学生", "[最初から選択可]" }, { "中学生", "[最初から選択可]" }, { "高校生", "[最初から選択可]" }, { "大学生", "[最初から選択可]" }, { "社会人", "[最初から選択可]" }, { "無職", "[最初から選択可]" }, { "青年", "[最初から選択可]" }, { "中年", "[最初から選択可]" }, { "老人", "[最初から選択可]" }, { "少年", "[最初から選択可]" }, { "少女", "[最初から選択可]" }, { "男", "[最初から選択可]" }, { "女", "[最初から選択可]" }, { "お兄さん", "[最初から選択可]" }, { "お姉さん", "[最初から選択可]" }, { "おじさん", "[最初から選択可]" }, { "おばさん", "[最初から選択可]" }, { "紳士", "[最初から選択可]" }, { "淑女", "[最初から選択可]" }, { "王", "[最初から選択可]" }, { "姫", "[最初から選択可]" }, { "ヒーロー", "[最初から選択可]" }, { "ヒロイン", "[最初から選択可]" }, { "アイドル", "[最初から選択可]" }, { "友達", "[最初から選択可]" }, { "ライバル", "[最初から選択可]" }, { "精霊", "[最初から選択可]" }, 
		{ "かけだし", "[クラブを5種類解放]" }, { "ガキ大将", "[クラブを10種類解放]" }, { "コレクター", "[クラブを20種類解放]" }, { "マニア", "[クラブを30種類解放]" }, { "博士", "[クラブを40種類解放]" }, 
		{ "見習い", "[ネット対戦を10回行う]" }, { "戦士", "[ネット対戦を50回行う]" }, { "隊長", "[ネット対戦を100回行う]" }, { "将軍", "[ネット対戦を200回行う]" }, { "勇者", "[ネット対戦を500回行う]" }, { "英雄", "[ネット対戦を1000回行う]" }, { "伝説", "[ネット対戦を3000回行う]" }, { "神", "[ネット対戦を5000回行う]" }, { "最高神", "[ネット対戦を10000回行う]" }, 
		{ "アマチュア", "[お楽しみで10回300ポイントを獲得]" }, { "プロ", "[お楽しみで20回300ポイントを獲得]" }
	};

	/// <summary>
	/// Rows 45–90 of AchiveList. A row here plus 45 gives its AchiveList id, for example row 7
	/// ("普通") is id 52.
	/// </summary>
	public static string[,] AchiveTag1 = { 
		{ "平凡", "[最初から選択可]" }, 
		{ "修行中", "[最初から選択可]" }, 
		{ "自称", "[最初から選択可]" }, 
		{ "化身", "[最初から選択可]" }, 
		{ "奇跡", "[最初から選択可]" }, 
		{ "魔法", "[最初から選択可]" }, 
		{ "永遠", "[最初から選択可]" }, 
		{ "普通", "[一人用の普通エリアを全ホールプレイ]" }, 
		{ "空港", "[一人用の空港エリアを全ホールプレイ]" }, 
		{ "海洋", "[一人用の海洋エリアを全ホールプレイ]" }, 
		{ "溶岩", "[一人用の溶岩エリアを全ホールプレイ]" }, 
		{ "砂漠", "[一人用の砂漠エリアを全ホールプレイ]" }, 
		{ "恐竜", "[一人用の恐竜エリアを全ホールプレイ]" }, 
		{ "理科", "[一人用の理科エリアを全ホールプレイ]" }, 
		{ "市街", "[一人用の市街エリアを全ホールプレイ]" }, 
		{ "幽霊", "[一人用の幽霊エリアを全ホールプレイ]" }, 
		{ "図工", "[一人用の図工エリアを全ホールプレイ]" }, 
		{ "南国", "[一人用の南国エリアを全ホールプレイ]" }, 
		{ "氷山", "[一人用の氷山エリアを全ホールプレイ]" }, 
		{ "努力", "[ネット対戦で10勝]" }, 
		{ "常連", "[ネット対戦で30勝]" }, 
		{ "手練れ", "[ネット対戦で60勝]" }, 
		{ "百戦錬磨", "[ネット対戦で100勝]" }, 
		{ "豪傑", "[ネット対戦で300勝]" }, 
		{ "最強", "[ネット対戦で600勝]" }, 
		{ "ラッキー", "[ネット対戦で777勝]" }, 
		{ "一騎当千", "[ネット対戦で1000勝]" }, 
		{ "無敵", "[ネット対戦で3000勝]" }, 
		{ "天下無双", "[ネット対戦で5000勝]" }, 
		{ "古今万勝", "[ネット対戦で10000勝]" }, 
		{ "逆境", "[ネット対戦で10敗]" }, 
		{ "不屈", "[ネット対戦で30敗]" }, 
		{ "闇", "[ネット対戦で60敗]" }, 
		{ "修羅", "[ネット対戦で100敗]" }, 
		{ "不死", "[ネット対戦で300敗]" }, 
		{ "ゾンビ", "[ネット対戦で600敗]" }, 
		{ "死神", "[ネット対戦で1000敗]" }, 
		{ "エース", "[ホールインワンを50回達成]" }, 
		{ "コンドル", "[コンドルを20回達成]" }, 
		{ "アホウドリ", "[アルバトロスを30回達成]" }, 
		{ "鷹", "[イーグルを70回達成]" }, 
		{ "小鳥", "[バーディを100回達成]" }, 
		{ "パー", "[パーを100回達成]" }, 
		{ "お化け", "[ボギーを100回達成]" }, 
		{ "水浴び", "[50回ウォーターハザードになる]" }, 
		{ "砂遊び", "[50回バンカーになる]" }
	};

	/// <summary>
	/// Rows 91–109 of AchiveList. Add 91 to a row here to get its id.
	/// </summary>
	public static string[,] AchiveTag2 = { { "強い", "[最初から選択可]" },
		{ "弱い", "[最初から選択可]" },
		{ "やさしい", "[最初から選択可]" },
		{ "怖い", "[最初から選択可]" },
		{ "かっこいい", "[最初から選択可]" },
		{ "可愛い", "[最初から選択可]" },
		{ "良い", "[最初から選択可]" },
		{ "悪い", "[最初から選択可]" },
		{ "速い", "[最初から選択可]" },
		{ "遅い", "[最初から選択可]" },
		{ "明るい", "[最初から選択可]" },
		{ "暗い", "[最初から選択可]" },
		{ "好き", "[最初から選択可]" },
		{ "楽しい", "[最初から選択可]" },
		{ "すごい", "[最初から選択可]" },
		{ "めずらしい", "[最初から選択可]" },
		{ "危ない", "[最初から選択可]" },
		{ "怪しい", "[最初から選択可]" },
		{ "恐ろしい", "[最初から選択可]" }
	};

	/// <summary>
	/// Rows 110–167 of AchiveList. Add 110 to a row here to get its id.
	/// </summary>
	public static string[,] AchiveTag3 = { 
		{ "北海道", "[北海道を選択]" },
		{ "青森", "[青森を選択]" },
		{ "岩手", "[岩手を選択]" },
		{ "宮城", "[宮城を選択]" },
		{ "秋田", "[秋田を選択]" },
		{ "山形", "[山形を選択]" },
		{ "福島", "[福島を選択]" },
		{ "茨城", "[茨城を選択]" },
		{ "栃木", "[栃木を選択]" },
		{ "群馬", "[群馬を選択]" },
		{ "埼玉", "[埼玉を選択]" },
		{ "千葉", "[千葉を選択]" },
		{ "東京", "[東京を選択]" },
		{ "神奈川", "[神奈川を選択]" },
		{ "新潟", "[新潟を選択]" },
		{ "富山", "[富山を選択]" },
		{ "石川", "[石川を選択]" },
		{ "福井", "[福井を選択]" },
		{ "山梨", "[山梨を選択]" },
		{ "長野", "[長野を選択]" },
		{ "岐阜", "[岐阜を選択]" },
		{ "静岡", "[静岡を選択]" },
		{ "愛知", "[愛知を選択]" },
		{ "三重", "[三重を選択]" },
		{ "滋賀", "[滋賀を選択]" },
		{ "京都", "[京都を選択]" },
		{ "大阪", "[大阪を選択]" },
		{ "兵庫", "[兵庫を選択]" },
		{ "奈良", "[奈良を選択]" },
		{ "和歌山", "[和歌山を選択]" },
		{ "鳥取", "[鳥取を選択]" },
		{ "島根", "[島根を選択]" },
		{ "岡山", "[岡山を選択]" },
		{ "広島", "[広島を選択]" },
		{ "山口", "[山口を選択]" },
		{ "徳島", "[徳島を選択]" },
		{ "香川", "[香川を選択]" },
		{ "愛媛", "[愛媛を選択]" },
		{ "高知", "[高知を選択]" },
		{ "福岡", "[福岡を選択]" },
		{ "佐賀", "[佐賀を選択]" },
		{ "長崎", "[長崎を選択]" },
		{ "熊本", "[熊本を選択]" },
		{ "大分", "[大分を選択]" },
		{ "宮崎", "[宮崎を選択]" },
		{ "鹿児島", "[鹿児島を選択]" },
		{ "沖縄", "[沖縄を選択]" },
		{ "海外", "[海外を選択]" },
		{ "日本", "[最初から選択可]" },
		{ "世界", "[最初から選択可]" },
		{ "魔界", "[最初から選択可]" },
		{ "異世界", "[最初から選択可]" },
		{ "地上", "[最初から選択可]" },
		{ "海", "[最初から選択可]" },
		{ "空", "[最初から選択可]" },
		{ "山", "[最初から選択可]" },
		{ "森", "[最初から選択可]" },
		{ "町", "[最初から選択可]" }
	};

	/// <summary>
	/// Rows 168–197 of AchiveList. Add 168 to a row here to get its id.
	/// </summary>
	public static string[,] AchiveTag4 = { 
		{ "国語", "[国語を選択]" },
		{ "数学", "[数学を選択]" },
		{ "社会", "[社会を選択]" },
		{ "英語", "[英語を選択]" },
		{ "理科", "[理科を選択]" },
		{ "音楽", "[音楽を選択]" },
		{ "美術", "[美術を選択または、美術部に所属]" },
		{ "体育", "[体育を選択]" },
		{ "技術", "[技術を選択]" },
		{ "家庭", "[家庭を選択]" },
		{ "道徳", "[道徳を選択]" },
		{ "野球", "[野球部に所属]" },
		{ "サッカー", "[サッカー部に所属]" },
		{ "テニス", "[テニス部に所属]" },
		{ "卓球", "[卓球部に所属]" },
		{ "陸上", "[陸上部に所属]" },
		{ "柔道", "[柔道部に所属]" },
		{ "水泳", "[水泳部に所属]" },
		{ "バレー", "[バレー部に所属]" },
		{ "バスケ", "[バスケ部に所属]" },
		{ "吹奏楽", "[吹奏楽部に所属]" },
		{ "演劇", "[演劇部に所属]" },
		{ "書道", "[書道部に所属]" },
		{ "帰宅", "[帰宅部に所属]" },
		{ "生徒会", "[生徒会執行部に所属]" },
		{ "漫画", "[漫画アニメ部に所属]" },
		{ "アニメ", "[漫画アニメ部に所属]" },
		{ "情報", "[情報処理部に所属]" },
		{ "軽音", "[軽音部に所属]" },
		{ "剣道", "[剣道部に所属]" },
	};

	/// <summary>
	/// Joining strings selected by achieveLink. Index 0 is empty, so two titles placed side by side
	/// get no joining text between them.
	/// </summary>
	public static string[] AchiveLinkList = { "", "か", "が", "で", "と", "な", "に", "の", "は", "も", "や", "を", "から", "ほど", "より", "&" };

	/// <summary>
	/// Prefix for the 0/1 unlock flag of one AchiveList row, for example "ACHIEVE_OPEN29".
	/// </summary>
	private static string ACHIEVE_OPEN = "ACHIEVE_OPEN";
	/// <summary>
	/// Prefix for a progress counter, followed by the ACHIEVE_TYPE ordinal, for example
	/// "ACHIEVE_INT5" for ONLINE_BATTLE_WIN.
	/// </summary>
	private static string ACHIEVE_INT = "ACHIEVE_INT";

	/// <summary>
	/// Scratch value shared by all type-based methods. It is valid only right after CheckIndexBase
	/// runs.
	/// </summary>
	private static int IndexBase = 0;

	/// <summary>
	/// Ids unlocked during play that have not been cleared yet. This list lives in memory and
	/// reaches PlayerPrefs only through SaveNewAchieve.
	/// </summary>
	public static List<int> newAchieveList = new List<int>();

	/// <summary>
	/// Sets IndexBase to the AchiveList row of the type's first title. Each value is the start of
	/// that type's range in the AchiveList row map, for example ONLINE_BATTLE_WIN starts at row 64
	/// ("努力").
	/// </summary>
	private static void CheckIndexBase(ACHIEVE_TYPE type)
	{
		switch (type)
		{
		case ACHIEVE_TYPE.OPEN_CLUB:
			IndexBase = 29;
			break;
		case ACHIEVE_TYPE.ONLINE_BATTLE_NUM:
			IndexBase = 34;
			break;
		case ACHIEVE_TYPE.MINIGAME_300_POINT_10:
			IndexBase = 43;
			break;
		case ACHIEVE_TYPE.MINIGAME_300_POINT_20:
			IndexBase = 44;
			break;
		case ACHIEVE_TYPE.SINGLE_AREA_CLEAR:
			IndexBase = 52;
			break;
		case ACHIEVE_TYPE.ONLINE_BATTLE_WIN:
			IndexBase = 64;
			break;
		case ACHIEVE_TYPE.ONLINE_BATTLE_LOSE:
			IndexBase = 75;
			break;
		case ACHIEVE_TYPE.HOLE_IN_ONE:
			IndexBase = 82;
			break;
		case ACHIEVE_TYPE.CONDOR:
			IndexBase = 83;
			break;
		case ACHIEVE_TYPE.ALBATROSS:
			IndexBase = 84;
			break;
		case ACHIEVE_TYPE.EAGLE:
			IndexBase = 85;
			break;
		case ACHIEVE_TYPE.BIRDIE:
			IndexBase = 86;
			break;
		case ACHIEVE_TYPE.PAR:
			IndexBase = 87;
			break;
		case ACHIEVE_TYPE.BOGEY:
			IndexBase = 88;
			break;
		case ACHIEVE_TYPE.WATER_HAZARD:
			IndexBase = 89;
			break;
		case ACHIEVE_TYPE.BUNKER:
			IndexBase = 90;
			break;
		}
	}

	/// <summary>
	/// Returns true when at least one id is waiting in newAchieveList.
	/// </summary>
	public static bool CheckNewAchieve()
	{
		bool ret = false;
		if (newAchieveList.Count > 0)
		{
			ret = true;
		}
		return ret;
	}
	
	/// <summary>
	/// Turns the id list into a comma-separated string, for example [31, 55] becomes "31,55". An
	/// empty list produces "", which LoadNewAchieve reads back as an empty list.
	/// </summary>
	public static void SaveNewAchieve()
	{
		int[] array = newAchieveList.ToArray();
		string[] strArray = new string[array.Length];
		for (int i = 0; i < array.Length; i++){
			strArray[i] = array[i].ToString();
		}
	
		string saveStr = string.Join(",", strArray);
		PlayerPrefs.SetString("NEW_ACHIEVE_FLG", saveStr);
	}

	/// <summary>
	/// Replaces newAchieveList with the saved ids and discards any ids added since the last save.
	/// </summary>
	public static void LoadNewAchieve()
	{
		string saveStr = PlayerPrefs.GetString("NEW_ACHIEVE_FLG", string.Empty);
		// The stored value is either missing or "" after DeleteNewAchieve, and both cases give an
		// empty list.
		if (saveStr == string.Empty) {
			newAchieveList = new List<int> ();
		} else {
			string[] saveStrArray = saveStr.Split(',');


			int[] outInt = new int[saveStrArray.Length];
			for (int i = 0; i < outInt.Length; i++){
				// int.Parse throws if any part of the stored string is not an integer.
				outInt[i] = int.Parse(saveStrArray[i]);
			}

			newAchieveList = new List<int>(outInt);
		}
	}

	/// <summary>
	/// Clears both the in-memory list and the stored string, so a later LoadNewAchieve also returns
	/// an empty list.
	/// </summary>
	public static void DeleteNewAchieve()
	{
		newAchieveList = new List<int>();
		PlayerPrefs.SetString("NEW_ACHIEVE_FLG", string.Empty);
	}

	/// <summary>
	/// Unlocks one AchiveList row by id. Only the first unlock changes anything: an already set
	/// flag is left alone, and the id is not added to the list a second time.
	/// </summary>
	public static void OpenAchieve(int index, bool defaultFlg = false)
	{
		if (PlayerPrefs.GetInt(ACHIEVE_OPEN + index, 0) == 0)
		{
			PlayerPrefs.SetInt(ACHIEVE_OPEN + index, 1);
			// When defaultFlg is true the row is unlocked quietly, without being reported as new.
			if (!defaultFlg){
				newAchieveList.Add (index);
			}
		}
	}

	/// <summary>
	/// Returns true only if the flag is exactly 1, so an id that was never set reads as locked.
	/// </summary>
	public static bool CheckOpenAchieve(int index)
	{
		bool ret = false;
		if (PlayerPrefs.GetInt(ACHIEVE_OPEN + index, 0) == 1)
		{
			ret = true;
		}
		return ret;
	}

	/// <summary>
	/// Quietly unlocks every row whose condition is "[最初から選択可]": ids 0–28, 45–51, 91–109 and
	/// 158–167.
	/// </summary>
	public static void DefaultOpenAchieve(){
		// Row 0 is the first row this method unlocks, so once it is open the method returns early
		// on every later call.
		if (CheckOpenAchieve (0)) {
			return;
		}
		
		for (int i = 0; i < 29; i++)
		{
			OpenAchieve (i, true);
		}
		
		for (int i = 45; i < 52; i++)
		{
			OpenAchieve (i, true);
		}
		
		for (int i = 91; i < 110; i++)
		{
			OpenAchieve (i, true);
		}

		for (int i = 158; i < 168; i++)
		{
			OpenAchieve (i, true);
		}
	}

	public static void AllOpenAchieve()
	{
		// Goes through every one of the 198 rows and reports each row that was still locked as
		// new.
		for (int i = 0; i < AchiveList.Length / 2; i++)
		{
			OpenAchieve (i, false);
		}
	}

	/// <summary>
	/// Unlocks a title given by category and position within that category. For example, OPEN_CLUB
	/// with index 2 becomes 29 + 2 = 31, and SINGLE_AREA_CLEAR with index 3 becomes 52 + 3 = 55.
	/// </summary>
	public static void OpenAchieveType(ACHIEVE_TYPE type, int index = 0)
	{
		CheckIndexBase(type);
		// The index is not range-checked, so a position past the end of the category unlocks the
		// next category's row.
		index += IndexBase;

		// Same first-time-only check as OpenAchieve. This path always adds the id to
		// newAchieveList and does not call PlayerPrefs.Save.
		if (PlayerPrefs.GetInt(ACHIEVE_OPEN + index, 0) == 0)
		{
			PlayerPrefs.SetInt(ACHIEVE_OPEN + index, 1);
			newAchieveList.Add (index);
		}
	}
	
	/// <summary>
	/// Converts the category position to a row id the same way as OpenAchieveType, then reads that
	/// row's unlock flag.
	/// </summary>
	public static bool CheckOpenAchieveType(ACHIEVE_TYPE type, int index = 0)
	{
		CheckIndexBase(type);
		index += IndexBase;

		bool ret = false;
		if (PlayerPrefs.GetInt(ACHIEVE_OPEN + index, 0) == 1)
		{
			ret = true;
		}
		return ret;
	}

	/// <summary>
	/// Overwrites the stored counter for the type and writes PlayerPrefs to disk right away.
	/// </summary>
	public static void SetAchieveInt(ACHIEVE_TYPE type, int num)
	{
		CheckIndexBase(type);

		// The key uses the enum ordinal, not IndexBase, so each type has exactly one counter.
		PlayerPrefs.SetInt(ACHIEVE_INT + ((int)type), num);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Reads the counter (a missing key counts as 0), adds num, stores the result and saves. For
	/// example, a stored 9 plus the default 1 becomes 10.
	/// </summary>
	public static void PlusAchieveInt(ACHIEVE_TYPE type, int num = 1)
	{
		CheckIndexBase(type);

		int i = PlayerPrefs.GetInt(ACHIEVE_INT + ((int)type), 0);
		i += num;
		PlayerPrefs.SetInt(ACHIEVE_INT + ((int)type), i);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Returns 0 for a type whose counter was never set.
	/// </summary>
	public static int GetAchieveInt(ACHIEVE_TYPE type)
	{
		CheckIndexBase(type);

		return PlayerPrefs.GetInt(ACHIEVE_INT + ((int)type), 0);
	}

	/// <summary>
	/// Maps a win count to the AchiveList id of the highest win title it reaches, counting from the
	/// win base of 64. For example, 800 wins fails the 1000 check and passes the 600 check, giving
	/// 64 + 5 = 69 ("最強").
	/// </summary>
	public static int CheckDefaultAchieveWinNum(int win)
	{
		// With fewer than 10 wins the result stays at row 1 ("初心者").
		int retNum = 1;
		CheckIndexBase(ACHIEVE_TYPE.ONLINE_BATTLE_WIN);
	
		// The checks run from the highest threshold down, so the first one that matches is the
		// largest title reached.
		if ( win >= 10000 )
		{
			retNum = IndexBase + 10;
		}
		else if ( win >= 5000 )
		{
			retNum = IndexBase + 9;
		}
		else if ( win >= 3000 )
		{
			retNum = IndexBase + 8;
		}
		else if ( win >= 1000 )
		{
			retNum = IndexBase + 7;
		}
		else if ( win >= 600 )
		{
			retNum = IndexBase + 5;
		}
		else if ( win >= 300 )
		{
			retNum = IndexBase + 4;
		}
		else if ( win >= 100 )
		{
			retNum = IndexBase + 3;
		}
		else if ( win >= 60 )
		{
			retNum = IndexBase + 2;
		}
		else if ( win >= 30 )
		{
			retNum = IndexBase + 1;
		}
		else if ( win >= 10 )
		{
			retNum = IndexBase;
		}
		
		return retNum;
	}
}
