using System;
using System.Collections.Generic;
using System.IO;

namespace Cyvanix.AppSteroid
{
	/// <summary>
	/// The SDK's local key-value store: one JSON file under persistentDataPath. It holds data that
	/// belongs to the app id (the signed-up users), so FAS deletes it when the app id changes.
	/// </summary>
	public class KeyValueDataStorageService
	{
		private static readonly object lockFile = new object();

		private static string DBPath {
			get {
				return Path.Combine(FAS.persistentDataPath, "FasKeyValueData.json");
			}
		}

		// null when the key is not stored
		public static string Get(string key)
		{
			lock (lockFile) {
				Dictionary<string, object> db = Read();
				return db.ContainsKey(key) && db[key] != null ? db[key].ToString() : null;
			}
		}

		public static void Set(string key, string value)
		{
			lock (lockFile) {
				Dictionary<string, object> db = Read();
				db[key] = value;
				File.WriteAllText(DBPath, Json.Serialize(db));
			}
		}

		public static void Delete(string key)
		{
			lock (lockFile) {
				Dictionary<string, object> db = Read();
				if (db.Remove(key)) {
					File.WriteAllText(DBPath, Json.Serialize(db));
				}
			}
		}

		public static void DeleteLocalDB()
		{
			lock (lockFile) {
				if (File.Exists(DBPath)) {
					File.Delete(DBPath);
				}
			}
		}

		private static Dictionary<string, object> Read()
		{
			Dictionary<string, object> db = File.Exists(DBPath) ? Json.Deserialize(File.ReadAllText(DBPath)) as Dictionary<string, object> : null;
			return db ?? new Dictionary<string, object>();
		}
	}
}
