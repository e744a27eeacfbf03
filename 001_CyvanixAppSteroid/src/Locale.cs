using System;
using System.Globalization;

namespace Cyvanix.AppSteroid
{
	/// <summary>
	/// The device's language tag (e.g. "ja-JP"), DefaultLocale when the device names none.
	/// </summary>
	public class Locale
	{
		public static readonly string DefaultLocale = "en-US";

		public static string GetLanguageTag()
		{
			string name = CultureInfo.CurrentUICulture.Name;
			return string.IsNullOrEmpty(name) ? DefaultLocale : name;
		}
	}
}
