/// <summary>
/// ガチャ設定
/// EraserTable is indexed by the club (pen) number that Scene_Gacha draws, so it has one entry per
/// club (GameDataParams.CLUB_PEN_NUM). Rare_0..Rare_3 list the club numbers of each rarity, Rare_3
/// the rarest; together they hold every club once and none may be empty. Names and comments are
/// placeholders.
/// </summary>
public static class GachaSetting
{
	/// <summary>景品の表示データ</summary>
	public class EraserData
	{
		public string name;		//名前
		public string comment;	//説明

		public EraserData( string _name, string _comment )
		{
			name = _name;
			comment = _comment;
		}
	}

	/// <summary>クラブ番号ごとの表示データ</summary>
	public static readonly EraserData[] EraserTable =
	{
		new EraserData( "クラブペン1", "ふつうのクラブペン" ),	// 0
		new EraserData( "クラブペン2", "ふつうのクラブペン" ),	// 1
		new EraserData( "クラブペン3", "ふつうのクラブペン" ),	// 2
		new EraserData( "クラブペン4", "ふつうのクラブペン" ),	// 3
		new EraserData( "クラブペン5", "ふつうのクラブペン" ),	// 4
		new EraserData( "クラブペン6", "ふつうのクラブペン" ),	// 5
		new EraserData( "クラブペン7", "ふつうのクラブペン" ),	// 6
		new EraserData( "クラブペン8", "ふつうのクラブペン" ),	// 7
		new EraserData( "クラブペン9", "ふつうのクラブペン" ),	// 8
		new EraserData( "クラブペン10", "ふつうのクラブペン" ),	// 9
		new EraserData( "クラブペン11", "ふつうのクラブペン" ),	// 10
		new EraserData( "クラブペン12", "ふつうのクラブペン" ),	// 11
		new EraserData( "クラブペン13", "ちょっとめずらしいクラブペン" ),	// 12
		new EraserData( "クラブペン14", "ちょっとめずらしいクラブペン" ),	// 13
		new EraserData( "クラブペン15", "ちょっとめずらしいクラブペン" ),	// 14
		new EraserData( "クラブペン16", "ちょっとめずらしいクラブペン" ),	// 15
		new EraserData( "クラブペン17", "ちょっとめずらしいクラブペン" ),	// 16
		new EraserData( "クラブペン18", "めずらしいクラブペン" ),	// 17
		new EraserData( "クラブペン19", "めずらしいクラブペン" ),	// 18
		new EraserData( "クラブペン20", "めずらしいクラブペン" ),	// 19
		new EraserData( "クラブペン21", "めずらしいクラブペン" ),	// 20
		new EraserData( "クラブペン22", "めずらしいクラブペン" ),	// 21
		new EraserData( "クラブペン23", "とくべつなクラブペン" ),	// 22
		new EraserData( "クラブペン24", "とくべつなクラブペン" ),	// 23
		new EraserData( "クラブペン25", "とくべつなクラブペン" ),	// 24
		new EraserData( "クラブペン26", "とくべつなクラブペン" ),	// 25
		new EraserData( "クラブペン27", "とくべつなクラブペン" ),	// 26
		new EraserData( "クラブペン28", "とくべつなクラブペン" ),	// 27
	};

	/// <summary>ノーマル (60%)</summary>
	public static readonly int[] Rare_0 = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
	/// <summary>レア (20%)</summary>
	public static readonly int[] Rare_1 = { 12, 13, 14, 15, 16 };
	/// <summary>スーパーレア (10%)</summary>
	public static readonly int[] Rare_2 = { 17, 18, 19, 20, 21 };
	/// <summary>特別クラブ (10%, GolfBallAfterEffect の特別クラブ 22〜27)</summary>
	public static readonly int[] Rare_3 = { 22, 23, 24, 25, 26, 27 };
}
