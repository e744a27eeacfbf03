// Stand-in for UnityEngine.Application: the Android player's platform values; data folders under
// the temp folder (or UNITY_PERSISTENT_DATA_PATH); OpenURL, Quit and LoadLevel do nothing;
// CaptureScreenshot writes a blank PNG.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public static class Application
	{
		// a 1x1 transparent PNG
		static readonly byte[] sBlankPng = {
			0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52,
			0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x01, 0x08, 0x06, 0x00, 0x00, 0x00, 0x1F, 0x15, 0xC4,
			0x89, 0x00, 0x00, 0x00, 0x0B, 0x49, 0x44, 0x41, 0x54, 0x78, 0x9C, 0x63, 0x60, 0x00, 0x02, 0x00,
			0x00, 0x05, 0x00, 0x01, 0x7A, 0x5E, 0xAB, 0x3F, 0x00, 0x00, 0x00, 0x00, 0x49, 0x45, 0x4E, 0x44,
			0xAE, 0x42, 0x60, 0x82 };

		/// <summary>
		/// Always Android, unlike Unity, which reports the running platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// <summary>
		/// Always false, unlike Unity in its Editor.
		/// </summary>
		public static bool isEditor { get { return false; } }

		public static int targetFrameRate { get; set; } = -1;

		/// <summary>
		/// Fixed, unlike Unity, which reports the device's current connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		static string DataFolder(string name)
		{
			string root = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
			string dir = string.IsNullOrEmpty(root)
				? Path.Combine(Path.GetTempPath(), "appsteroid", name)
				: (name == "persistent" ? root : Path.Combine(root, "..", Path.GetFileName(root) + "-" + name));
			dir = Path.GetFullPath(dir);
			Directory.CreateDirectory(dir);
			return dir;
		}

		public static string persistentDataPath { get { return DataFolder("persistent"); } }

		public static string temporaryCachePath { get { return DataFolder("cache"); } }

		public static void OpenURL(string url) { }

		public static void Quit() { }

		public static void LoadLevel(string name) { }

		// a relative file name is written under persistentDataPath, as on the device
		public static void CaptureScreenshot(string filename) { CaptureScreenshot(filename, 0); }

		/// <summary>
		/// superSize is ignored; Unity scales the screenshot's resolution by it.
		/// </summary>
		public static void CaptureScreenshot(string filename, int superSize)
		{
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
			File.WriteAllBytes(path, sBlankPng);
		}
	}
}
