/*
 * Counts Show calls in PlayerPrefs and opens a review request dialog on the third call and every
 * tenth, until the player chooses to rate. Rating opens the store page and stores a flag that
 * stops further counting. The second button has no callback, so declining keeps the count running.
 */
using UnityEngine;
using System;

//レビューダイアログ
public class ReviewDialog : MonoBehaviour
{

	private const string SAVE_REVIEW_FLG = "SAVE_REVIEW_FLG";
	private const string SAVE_REVIEW_COUNT = "SAVE_REVIEW_COUNT";

	private const string APPLI_NAME_JP = "机でGOLF";
	private const string APPLI_NAME_EN = "GOLF on Desk";

	//初回表示
	private const int FIRST_INTERVAL = 3;
	//2回目以降表示
	private const int SECOND_INTERVAL = 10;

	public static void Show()
	{
		//既に評価している場合は本処理はスキップ
		if (PlayerPrefs.GetInt(SAVE_REVIEW_FLG + 0, 0) == 0)
		{
			PlayerPrefs.SetInt(SAVE_REVIEW_COUNT + 0, PlayerPrefs.GetInt(SAVE_REVIEW_COUNT + 0) + 1);
			PlayerPrefs.Save();

			// The count is read after the save above, so the dialog opens at counts 3, 10, 20, 30
			// and so on.
			if (PlayerPrefs.GetInt(SAVE_REVIEW_COUNT + 0, 0) == FIRST_INTERVAL
			|| PlayerPrefs.GetInt(SAVE_REVIEW_COUNT + 0, 0) % SECOND_INTERVAL == 0)
			{
				ShowDialog();
			}
		}
	}
	private static void ShowDialog()
	{

		string message = "";
		string button1 = "";
		string button2 = "";

		if (Define.IsEnglishLanguage())
		{
			message =
				"If you enjoy playing GOLF on Desk," + Environment.NewLine +
				"please take a moment" + Environment.NewLine +
				"to rate the app." + Environment.NewLine +
				"Thank you for your support!";
			button1 = "Rate now";
			button2 = "Not now";
		}
		else
		{
			message =
					"<color=#FFFF00FF>机でGOLFをプレイしていただき" + Environment.NewLine +
					"ありがとうございます！</color>" + Environment.NewLine + Environment.NewLine +

					"アプリを楽しいと思って" + Environment.NewLine +
					"いただけましたら、" + Environment.NewLine +
					"評価にて☆5を付けて" + Environment.NewLine +
					"もらえると光栄です！";

			button1 = "今すぐ評価";
			button2 = "あとで";
		}

		// Buttons and callbacks pair by list position: the first label runs OpenStore, the second
		// just closes.
		SingletonCustom<DM>.Instance.OpenDialog(
			DM.PARAM_LIST.DIALOG_TEXT, message,
			DM.PARAM_LIST.CHAR_SIZE, 7.0f,
			DM.PARAM_LIST.BUTTON_TEXT, DM.List(
				button1,
				button2
			),
			DM.PARAM_LIST.CALL_BACK, DM.List(
				new System.Action(OpenStore),
				null
			),
			DM.PARAM_LIST.BUTTON_CHAR_SIZE, 6.0f,
			DM.PARAM_LIST.SHOW_BACK_FADE, true,
			DM.PARAM_LIST.DIALOG_SIZE_W, 630.0f,
			DM.PARAM_LIST.DIALOG_SIZE_H, 530.0f
			);
	}

	//ストア起動
	private static void OpenStore()
	{
		Application.OpenURL("market://details?id=jp.co.dravito.lormerio.golfondesk");

		//レビュー済みの保存を行う
		PlayerPrefs.SetInt(SAVE_REVIEW_FLG + 0, 1);
		PlayerPrefs.Save();
	}
}
