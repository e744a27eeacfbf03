/*
 * Holds three public static tables of string keys: subjects, clubs and addresses. Nothing in this
 * class reads them. For any code that turns a stored number into a key by position, both the order
 * of the entries and the length of each table matter.
 */
using UnityEngine;

public class OnlineRankingField : MonoBehaviour {
	/// <summary>
	/// 11 subject keys, at indexes 0 to 10.
	/// </summary>
	public static string[] SubjectList = new string[]
	{
		"subject_japanese",
		"subject_mathematics",
		"subject_socialStudies",
		"subject_english",
		"subject_science",
		"subject_music",
		"subject_art",
		"subject_physical",
		"subject_technical",
		"subject_homeEconomics",
		"subject_moral",
	};
	/// <summary>
	/// 19 club keys, at indexes 0 to 18.
	/// </summary>
	public static string[] ClubList = new string[]
	{
		"club_baseBall",
		"club_soccer",
		"club_tennis",
		"club_tableTennis",
		"club_athletics",
		"club_judo",
		"club_swimming",
		"club_valley",
		"club_basketBall",
		"club_windMusic",
		"club_art",
		"club_drama",
		"club_calligraphy",
		"club_goHome",
		"club_studentCouncil",
		"club_comic",
		"club_information",
		"club_band",
		"club_kendo",
	};
	/// <summary>
	/// 48 address keys. The first 47 are named places, at indexes 0 to 46, and "address_other" is
	/// last, at index 47.
	/// </summary>
	public static string[] AddressList = new string[]
	{
		"address_hokkaido",
		"address_aomori",
		"address_iwate",
		"address_miyagi",
		"address_akita",
		"address_yamagata",
		"address_fukushima",
		"address_ibaraki",
		"address_tochigi",
		"address_gunma",
		"address_saitama",
		"address_chiba",
		"address_tokyo",
		"address_kanagawa",
		"address_niigata",
		"address_toyama",
		"address_ishikawa",
		"address_fukui",
		"address_yamanashi",
		"address_nagano",
		"address_gifu",
		"address_shizuoka",
		"address_aichi",
		"address_mie",
		"address_shiga",
		"address_kyoto",
		"address_osaka",
		"address_hyogo",
		"address_nara",
		"address_wakayama",
		"address_tottori",
		"address_shimane",
		"address_okayama",
		"address_hiroshima",
		"address_yamaguchi",
		"address_tokushima",
		"address_kagawa",
		"address_ehime",
		"address_kochi",
		"address_fukuoka",
		"address_saga",
		"address_nagasaki",
		"address_kumamoto",
		"address_oita",
		"address_miyazaki",
		"address_kagoshima",
		"address_okinawa",
		"address_other",
	};
}
