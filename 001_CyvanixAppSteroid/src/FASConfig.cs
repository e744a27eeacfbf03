/*
 * Lazily builds one shared settings object: the first read of Instance parses the JSON text asset
 * and copies each matching key onto a public field by reflection, and later reads return that same
 * object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Cyvanix.AppSteroid
{
	/// <summary>
	/// The SDK's settings. They load once from the settings file that ships with the SDK
	/// (Resources/FASConfig.json); the fields the file leaves out keep the defaults below. A run
	/// may change a field before FAS.Init(), e.g. provisioningEndPoint to reach a local server.
	/// </summary>
	public class FASConfig
	{
		private static readonly string SettingsFile = "FASConfig";

		private static FASConfig instance;

		/// <summary>
		/// Load never returns null, so after the first read the file is not read again, even if it
		/// was missing.
		/// </summary>
		public static FASConfig Instance {
			get {
				if (instance == null) {
					instance = Load ();
				}
				return instance;
			}
		}

		public string appId = string.Empty;
		public string secretKey = string.Empty;
		public FAS.ProvisioningEnvironment environment = FAS.ProvisioningEnvironment.Production;
		public string provisioningEndPoint = FAS.ProvisioningEndPoint;
		public string appName = string.Empty;
		public string playerSettingsAppVersion = string.Empty;
		public string defaultUserName = string.Empty;
		public string gcmProjectNumber = string.Empty;
		public string gcmApiKey = string.Empty;
		public FAS.LogLevels logLevel = FAS.LogLevels.Warning;

		public ScreenOrientation orientation = ScreenOrientation.Unknown;
		public bool portrait;
		public bool portraitUpsideDown;
		public bool landscapeLeft;
		public bool landscapeRight;

		public Font lightFont;
		public Font regularFont;
		public Font semiboldFont;
		public Font boldFont;
		public Font extraboldFont;

		public bool videoEnable;
		public bool autoInitializeVideoRecording;
		public bool videoRecordingWithAudio;
		public bool registerPushRequestOnStart;
		public bool reloginOnResume;

		private static FASConfig Load ()
		{
			FASConfig config = new FASConfig ();
			TextAsset settings = Resources.Load<TextAsset> (SettingsFile);
			// Deserialize gives null for invalid JSON, and the cast gives null when the top level
			// is an array or a scalar. Both cases reach the error branch with an all-default
			// config.
			IDictionary<string, object> json = settings != null ? Json.Deserialize (settings.text) as IDictionary<string, object> : null;
			if (json == null) {
				Debug.LogError ("FASConfig: settings file Resources/" + SettingsFile + " is missing or not JSON.");
				return config;
			}
			foreach (KeyValuePair<string, object> setting in json) {
				// Keys must match public field names exactly, including case, for example "appId".
				// Unknown keys and JSON nulls are skipped.
				System.Reflection.FieldInfo field = typeof(FASConfig).GetField (setting.Key);
				if (field == null || setting.Value == null) {
					continue;
				}
				// Enum fields take the value's text, for example "Production", or a number's
				// digits.
				if (field.FieldType.IsEnum) {
					field.SetValue (config, Enum.Parse (field.FieldType, setting.Value.ToString ()));
				} else if (field.FieldType == typeof(string) || field.FieldType == typeof(bool)) {
					field.SetValue (config, setting.Value);
				}
			}
			return config;
		}
	}
}
