using System;
using System.IO;

namespace Cyvanix.AppSteroid
{
	/// <summary>
	/// Server texts kept on the device (one file per key under persistentDataPath/FasTextCache),
	/// so the "FromCache" calls can answer without a request. They belong to one server,
	/// language and SDK version, so FAS clears them when one of these changes.
	/// </summary>
	public class TextCache
	{
		private static readonly object lockFile = new object();

		private static string Folder {
			get {
				return Path.Combine(FAS.persistentDataPath, "FasTextCache");
			}
		}

		public static void Save(string key, string text)
		{
			lock (lockFile) {
				Directory.CreateDirectory(Folder);
				File.WriteAllText(Path.Combine(Folder, key + ".txt"), text);
			}
		}

		// null when nothing is cached for the key
		public static string Load(string key)
		{
			lock (lockFile) {
				string path = Path.Combine(Folder, key + ".txt");
				return File.Exists(path) ? File.ReadAllText(path) : null;
			}
		}

		public static void Clear()
		{
			lock (lockFile) {
				if (Directory.Exists(Folder)) {
					Directory.Delete(Folder, true);
				}
			}
		}
	}
}
