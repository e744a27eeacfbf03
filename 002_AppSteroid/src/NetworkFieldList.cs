//**---------------------------------------------
//** NetworkFieldList.cs
//** プロフィールランキング（NCMBのProfileRanking）のフィールド表
//** 行は OnlineUserData の出身地・好きな教科・部活の順、列は表示名とフィールド名
//**---------------------------------------------

public static class NetworkFieldList
{
	public const int NAME = 0;			//表示名
	public const int FIELD = 1;			//ProfileRankingのフィールド名（OnlineRankingFieldのキー）

	/// <summary>
	/// Built when the class is first used; row i pairs display name i with field name i of the
	/// matching list.
	/// </summary>
	public static readonly string[,] AddressList = Make( OnlineUserData.AddressList, OnlineRankingField.AddressList );
	public static readonly string[,] SubjectList = Make( OnlineUserData.SubjectList, OnlineRankingField.SubjectList );
	public static readonly string[,] ClubList = Make( OnlineUserData.ClubList, OnlineRankingField.ClubList );

	//表示名とフィールド名を並べる
	static string[,] Make( string[] _names, string[] _fields )
	{
		// Row count follows _names.Length, so _fields needs at least that many entries. For
		// example, 3 names give a 3×2 table, and list[1, FIELD] holds _fields[1].
		string[,] list = new string[_names.Length, 2];
		for( int i = 0; i < _names.Length; i++ ){
			list[i, NAME] = _names[i];
			list[i, FIELD] = _fields[i];
		}
		return list;
	}
}
