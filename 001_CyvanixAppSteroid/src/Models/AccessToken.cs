using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Cyvanix.AppSteroid.Models
{
	/// <summary>
	/// The session token that log-in gives. It lives in PlayerPrefs ("AccessToken", "ExpiresAt"),
	/// so it survives a restart and deleting those keys (as FAS does on an environment change)
	/// ends the session.
	/// </summary>
	public class AccessToken
	{
		private static readonly string TokenKey = "AccessToken";
		private static readonly string ExpiresAtKey = "ExpiresAt";

		public string Token {
			get {
				return PlayerPrefs.GetString(TokenKey, string.Empty);
			}
		}

		public DateTime ExpiresAt {
			get {
				DateTime expiresAt;
				if (DateTime.TryParse(PlayerPrefs.GetString(ExpiresAtKey, string.Empty), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out expiresAt)) {
					return expiresAt;
				}
				return DateTime.MinValue;
			}
		}

		// false once expired
		public bool IsValid()
		{
			return !string.IsNullOrEmpty(Token) && DateTime.UtcNow < ExpiresAt;
		}

		public void Set(string token, int expiresInSeconds)
		{
			PlayerPrefs.SetString(TokenKey, token);
			PlayerPrefs.SetString(ExpiresAtKey, DateTime.UtcNow.AddSeconds(expiresInSeconds).ToString("o", CultureInfo.InvariantCulture));
		}

		public static void Clear()
		{
			PlayerPrefs.DeleteKey(TokenKey);
			PlayerPrefs.DeleteKey(ExpiresAtKey);
		}
	}
}
