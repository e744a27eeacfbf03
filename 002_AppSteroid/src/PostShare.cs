/*
 * Builds a fixed promotional message with an optional extra line and a store link, then shares it
 * to LINE through an encoded share link or to Twitter through Twitter.Post.
 */
using UnityEngine;
using System;

public class PostShare
{
	#region  ===メソッド===
	public static void ToLINE(string _addText = "")
	{
		string text = string.Empty;

		// Only non-empty extra text gets a newline, so an empty value adds no blank line.
		if (_addText != string.Empty)
		{
			_addText += Environment.NewLine;
		}

		text =
			"[新作アプリ]机でGOLF" + Environment.NewLine +
			"懐かしの遊びがアプリで登場！机の上でゴルフ勝負だ！！" + Environment.NewLine +
			_addText +
			"market://details?id=jp.co.dravito.lormerio.golfondesk";

		// The text is escaped as UTF-8 so its Japanese characters and line breaks survive in the
		// query string.
		Application.OpenURL("http://line.naver.jp/R/msg/text/?" + WWW.EscapeURL(text, System.Text.Encoding.UTF8));
	}

	public static void ToTwitter(string _addText = "", string _img_path = "")
	{
		string text = string.Empty;

		if (_addText != string.Empty)
		{
			_addText += Environment.NewLine;
		}

		text =
			"[新作アプリ]机でGOLF" + Environment.NewLine +
			"懐かしの遊びがアプリで登場！机の上でゴルフ勝負だ！！" + Environment.NewLine +
			_addText +
			"market://details?id=jp.co.dravito.lormerio.golfondesk" + Environment.NewLine +
			"#机でGOLF";

		Twitter.Post(text, string.Empty, _img_path);
	}
	#endregion
}
