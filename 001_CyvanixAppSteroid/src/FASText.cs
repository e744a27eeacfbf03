using System;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid
{
	/// <summary>
	/// The SDK's own UI texts, and the NG word lists that WordFilter reads (Resources paths
	/// without extension: [0] whole-word matches, [1] matches anywhere in a text).
	/// </summary>
	public class FASText
	{
		public static readonly string[] NgWordListFiles = { "NgWords/FASNgWordMatching", "NgWords/FASNgWordIncluding" };

		private static readonly Dictionary<string, string> texts = new Dictionary<string, string> {
			{ "OK", "OK" },
			{ "Cancel", "Cancel" },
			{ "Close", "Close" },
			{ "MicrophoneNotPermissionTitle", "Microphone" },
			{ "MicrophoneNotPermissionMsg", "Please allow %AppName to use the microphone in the settings." },
			{ "VideoInvalidDuration", "The video is too short to share." },
		};

		// An unknown key is returned as it is.
		public static string Get(string key)
		{
			string text;
			return texts.TryGetValue(key, out text) ? text : key;
		}
	}
}
