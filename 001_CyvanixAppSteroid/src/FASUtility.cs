using Cyvanix.AppSteroid.Models;
using Cyvanix.AppSteroid.Services.Api;
using Cyvanix.AppSteroid.Util;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine.Networking;
using System.Text.RegularExpressions;
using Match = System.Text.RegularExpressions.Match;

namespace Cyvanix.AppSteroid {
	public class FASUtility : MonoBehaviour {

		private Action<bool> requestCameraPermissionResult;

		private static readonly string HostKey = "Cyvanix.AppSteroid.Host";

		// 削除されたリソースの一覧
		public static void GetDeletedResources(uint page, string resourceType, DateTime offsetDate, Action<IList<DeletedResource>, ListMeta, Error> callback) {
			FAS.Instance.Client.UtilityService.GetDeletedResources(page, resourceType, offsetDate, callback);
		}

		// WEBから最新のAppSteroidとPush通知用の証明書を取得
		public static void GetProvisioning(string uuid, FAS.ProvisioningEnvironment environment, Action<string, string, string,Error> callback) {
			FAS.Instance.Client.UtilityService.GetProvisioning(uuid, environment, callback);
		}

		// アプリケーション対して設定されているデザインを取得
		public static void GetAppPreference(string uuid, Action<AppPreference, Error> callback) {
			FAS.Instance.Client.UtilityService.GetAppPreference(uuid, callback);
		}

		public static void GetSkin(Action<Error> callback) {
			FAS.Instance.Client.UtilityService.GetSkin(callback);
		}

#if UNITY_ANDROID
		private static string GetAppVersionName_Android() {
			AndroidJavaObject pkg = GetPackageInfo();
			string versionName = pkg.Get<string>("versionName");
			return versionName;
		}

		private static AndroidJavaObject GetPackageInfo() {
			AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject ctx = cls.GetStatic<AndroidJavaObject>("currentActivity").Call<AndroidJavaObject>("getApplicationContext");
			AndroidJavaObject pkgMgr = ctx.Call<AndroidJavaObject>("getPackageManager");
			AndroidJavaObject pkg = pkgMgr.Call<AndroidJavaObject>("getPackageInfo", ctx.Call<string>("getPackageName"), pkgMgr.GetStatic<int>("GET_ACTIVITIES"));
			return pkg;
		}

		public static int GetAndroidVersion() {
			AndroidJavaClass jcUtil = new AndroidJavaClass("com.cyvanix.sdk.unity.Util");
			return jcUtil.CallStatic<int>("GetAndroidVersion");
		}

#endif
		// アプリケーションのバージョンを取得
		// Android : AndroidManifest.xmlの "versionName"、iOS : 空文字、その他 : player setting
		public static string GetAppVersion() {
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				return string.Empty;
			}
#if UNITY_ANDROID
			if (Application.platform == RuntimePlatform.Android) {
				return GetAppVersionName_Android();
			}
#endif
			return FASConfig.Instance.playerSettingsAppVersion;
        }

		public static void SaveLatestApiHost(string host) {
			PlayerPrefs.SetString(HostKey, host);
		}

		public static string LoadLatestApiHost() {
			return PlayerPrefs.GetString(HostKey, string.Empty);
		}

		public static void GetUserAgreement(Action<UserAgreement, Error>callback) {
			FAS.Instance.Client.UtilityService.GetUserAgreement(callback);
		}

		public static void AcceptUserAgreement(Action<UserAgreementStatus, Error> callback) {
			FAS.Instance.Client.UtilityService.AcceptUserAgreement(callback);
		}

		public static void DeclineUserAgreement(Action<UserAgreementStatus,Error> callback) {
			FAS.Instance.Client.UtilityService.DeclineUserAgreement(callback);
		}

		public static void CaptureScreenshotAndSaveToCameraRoll() {
			string filePath;
			if (Application.platform == RuntimePlatform.Android) {
				filePath = Application.persistentDataPath + "/screenshot.png";
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				filePath = Application.persistentDataPath + "/screenshot.png";
			} else {
				filePath = Path.Combine(Application.temporaryCachePath, "screenshot.png");
			}
			UnityEngine.Debug.Log(filePath);
			Application.CaptureScreenshot(Path.GetFileName(filePath));
			FAS.Instance.Client.GetMono().StartCoroutine(SaveImageCoroutine(filePath));
		}

		private static IEnumerator SaveImageCoroutine(string filePath) {
			yield return new WaitForSeconds(0.5f);
			var newName = Path.Combine(Application.persistentDataPath, ("screenshot" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".png"));
			File.Move(filePath, newName);
			Cyvanix.AppSteroid.Util.ImagePicker.SaveImageData(FAS.Instance.Client.GetMono(), File.ReadAllBytes(newName), Path.GetFileName(newName));
			UnityEngine.Debug.Log("CaptureScreenshot done");
		}

		// デベロッパーのアプリ一覧を取得
		public static void GetDeveloperAppList(uint page, Action<IList<Cyvanix.AppSteroid.Models.App>, ListMeta, Error> callback) {
			FAS.Instance.Client.UtilityService.GetDeveloperAppList(page, callback);
		}

		// ページビューを送信
		public static void SendPageView(string path, string objectId, DateTime createdAt, Action<Error> callback) {
			FAS.Instance.Client.UtilityService.SendPageView(path, objectId, createdAt, callback);
		}

		// 改行・空白以外の文字が含まれているかどうか
		public static bool ValidateContinuousNewLine(string text, int continuousLength = 10) {
			if (string.IsNullOrEmpty(text)) {
				return false;
			}
			for (int i = 0; i < text.Length; i++) {
				if (text[i] != '\r' && text[i] != '\n' && text[i] != ' ' && text[i] != '　' && text[i] != ((char)12288)) {
					return true;
				}
			}
			return false;
		}

		// continuousLength回を超えて連続した改行をcontinuousLength回の改行に縮める
		public static string RemoveContinuousNewLines(string text, int continuousLength = 10) {
			if (string.IsNullOrEmpty(text)) {
				return text;
			}
			// 空白を先に削除
			Regex regexContinusNewLineSpace = new Regex(@"[　 \t]+\r\n|[　 \t]+\r|[　 \t]+\n");
			string resultRemoveSpace = regexContinusNewLineSpace.Replace(text, "\n");

			Regex regexContinusNewLine = new Regex(@"\r\n{" + (continuousLength + 1) + @",}|\r{" + (continuousLength + 1) + @",}|\n{" + (continuousLength + 1) + @",}");
			string result = "";
			for (int i = 0; i < continuousLength; i++) {
				result += "\n";
			}
			return regexContinusNewLine.Replace(resultRemoveSpace, result);
		}

		// 文字列末尾の改行を削除
		public static string RemoveEndNewLines(string text) {
			string result = text;
			while (result.EndsWith("\n")) {
				result = result.Substring(0, result.Length - 1);
			}
			return result;
		}

		// count個を超えた以降の改行を半角スペースに置き換える
		public static string RemoveTooMuchNewLines(string s, int count = 10) {

			if (string.IsNullOrEmpty(s)) {
				return s;
			}

			int newLineCharCount = 0;

			for (int i = 0, imax = s.Length; i < imax; i++) {
				if (s[i] == '\n') {
					newLineCharCount++;
				}

				if (newLineCharCount > count) {
					var newStr = s.Substring(0, i) + s.Substring(i).Replace('\n', ' ');
					return newStr;
				}
			}
			return s;
		}

		// 改行の数をカウントする
		public static int CountNewLines(string s) {
			int count = 0;
			foreach (char c in s) {
				if (c == '\n') {
					count++;
				}
			}
			// カウントした改行の数に+1して返す
			return count + 1;
		}

		// カメラアクセス権限の状態確認
		public static void RequestCameraAccessPermission(Action<bool> result) {
			result.Invoke(false);
		}

		// 端末のカメラアクセス権限の取得状況を取得
		public static int GetCameraAccessPermissionStatus() {
			return 0;
		}

		// ネイティブの横幅の大きさを取得
		public static int GetNativeScreenWidth() {
			return Screen.width;
		}

		// ネイティブの縦幅の大きさを取得
		public static int GetNativeScreenHeight() {
			return Screen.height;
		}

		public void RequestCameraPermissionResultCallback(string result) {
			UnityEngine.Debug.Log("Request Camera Permission = " + result);
			bool boolResult = false;
			if (requestCameraPermissionResult != null && bool.TryParse(result, out boolResult)) {
				requestCameraPermissionResult.Invoke(boolResult);
			} else if (requestCameraPermissionResult != null) {
				requestCameraPermissionResult.Invoke(false);
			}
			requestCameraPermissionResult = null;
		}

		public static string ColorToHex(Color col) {
			return "#" + ((int)(col.r * 255)).ToString("x2") + ((int)(col.g * 255)).ToString("x2") + ((int)(col.b * 255)).ToString("x2");
		}

		public static Color HexToColor(string hex) {
			string addedPrefsHex = hex;
			if (hex[0] == '#') {
				addedPrefsHex = hex.Substring(1);
			}
			byte r = byte.Parse(addedPrefsHex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
			byte g = byte.Parse(addedPrefsHex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
			byte b = byte.Parse(addedPrefsHex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
			return new Color32(r, g, b, 255);
		}

		public static string GetYouTubeId(string url) {
			if (string.IsNullOrEmpty(url)) {
				return string.Empty;
			}
			string pattern = @"(?:https?:\/\/)?(?:www\.)?youtu(?:.be\/|be\.com\/watch\?v=|be\.com\/v\/)(.{8,})";
			Regex r = new Regex(pattern);
			string result = string.Empty;
			for (Match mcs = r.Match(url); mcs.Success; mcs = mcs.NextMatch()) {
				result = mcs.Groups[1].Value;
			}
			return result;
		}

		public static string GetYouTubeThumbnailUrlFromId(string vid) {
			string url = "https://img.youtube.com/vi/" + vid + "/0.jpg";
			return url;
		}

		public static string UrlToHash(string url) {
			System.Text.Encoding encoding = System.Text.Encoding.UTF8;
			string hash = System.Convert.ToBase64String(encoding.GetBytes(url)).Replace("=", string.Empty).Replace("+", string.Empty).Replace("//", string.Empty);
			if (hash.Length > 128) {
				hash = hash.Substring(hash.Length - 128);
			}
			return hash;
		}

		public static List<string> GetUrls(string text) {
			List<string> urls = new List<string>();
			if (string.IsNullOrEmpty(text)) {
				return urls;
			}
			string pattern = @"http(s)?://([\w-]+\.)+[\w-]+(/[\w- ./?%&=]*)?";
			Regex r = new Regex(pattern);

			for (Match mcs = r.Match(text); mcs.Success; mcs = mcs.NextMatch()) {
				string mcsVal = mcs.Value;
				int spaceIndex = mcsVal.IndexOf(" ");
				if (spaceIndex > 0) {
					urls.Add(mcsVal.Substring(0, spaceIndex));
				} else {
					urls.Add(mcsVal);
				}
			}
			return urls;
		}

		public static bool IsImageUrl(string url) {
			string[] imgTypes = new string[] { ".jpg", ".jpeg", ".png", ".bmp" };
			foreach (var type in imgTypes) {
				if (url.ToLower().EndsWith(type)) {
					return true;
				}
			}
			return false;
		}

		public static bool CanReadImageUrl(string url) {
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				// https://からはじまるURL以外は表示不可
				return url.StartsWith("https");
			}
			return true;
		}

		public static void PlayYouTubeVideo(string vid) {
			if (string.IsNullOrEmpty(vid)) {
				return;
			}
			if (Application.platform == RuntimePlatform.Android) {
				AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject joActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

				//create an Android url object
				AndroidJavaClass jcUri = new AndroidJavaClass("android.net.Uri");
				string urlStr = "vnd.youtube:" + vid;
				AndroidJavaObject urlObject = jcUri.CallStatic<AndroidJavaObject>("parse", urlStr);

				//create the Intent object
				AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", "android.intent.action.VIEW", urlObject);

				//start the activity by sending the intent data 
				joActivity.Call("startActivity", intentObject);

				// free up memory after we don't need them anymore
				intentObject.Dispose();
				urlObject.Dispose();
				jcUri.Dispose();
				joActivity.Dispose();
				jcUnityPlayer.Dispose();
			} else {
				Application.OpenURL("https://www.youtube.com/watch?v=" + vid);
			}
		}
		public static string GetLocale() {
			AndroidJavaClass jcUtil = new AndroidJavaClass("com.cyvanix.sdk.unity.Util");
			return jcUtil.CallStatic<string>("GetLocale");
		}

		public static long GetVideoDuration(string filePath) {
			AndroidJavaClass jcUtil = new AndroidJavaClass("com.cyvanix.sdk.unity.Util");
			return jcUtil.CallStatic<long>("GetVideoDuration", filePath);
		}

	}
}
