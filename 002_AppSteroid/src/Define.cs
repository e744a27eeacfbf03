using UnityEngine;

/// <summary>
/// ゲーム共通の定義.
/// </summary>
public static class Define
{
	/// <summary>英語用テクスチャ名の末尾 (tk2dSpriteController: 元の名前 + これ) (仮の値)</summary>
	public const string TEXTURE_ENGLISH_NAME = "_en";

	/// <summary>コースカメラの基準の視野角. 矢印の大きさは fieldOfView / これ で割る (Unity のカメラの既定値 60)</summary>
	public const float CAMERA_DEF_SIZE = 60.0f;

	/// <summary>
	/// 英語で表示するか.
	/// The engine stand-in offers no system language, so the game shows its Japanese texts, like
	/// AdManager.IsEnglishLanguage.
	/// </summary>
	public static bool IsEnglishLanguage()
	{
		return false;
	}
}
