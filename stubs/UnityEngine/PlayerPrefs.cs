// Stand-in for UnityEngine.PlayerPrefs: int/float/string values by key, kept in memory; Save writes
// them to a file under Application.persistentDataPath, read back at the first use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> sValues = new Dictionary<string, object>();
		/// <summary>
		/// Every public method takes this lock, so any thread may call them here. Unity's
		/// PlayerPrefs may be called only from the main thread.
		/// </summary>
		static readonly object sLock = new object();
		static bool sLoaded;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static string Enc(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(s)); }

		static string Dec(string s) { return Encoding.UTF8.GetString(Convert.FromBase64String(s)); }

		// one line a key: kind (i, f, s), key and value, tab separated (key and string in base64)
		static void EnsureLoaded()
		{
			if (sLoaded)
				return;
			sLoaded = true;
			string path = FilePath;
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3)
					continue;
				try
				{
					string key = Dec(p[1]);
					if (p[0] == "i")
						sValues[key] = int.Parse(p[2], CultureInfo.InvariantCulture);
					else if (p[0] == "f")
						sValues[key] = float.Parse(p[2], CultureInfo.InvariantCulture);
					else if (p[0] == "s")
						sValues[key] = Dec(p[2]);
				}
				catch (FormatException)
				{
				}
			}
		}

		static void Set(string key, object value)
		{
			lock (sLock)
			{
				EnsureLoaded();
				sValues[key] = value;
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			lock (sLock)
			{
				EnsureLoaded();
				object v;
				return sValues.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
			}
		}

		public static void SetInt(string key, int value) { Set(key, value); }

		public static void SetFloat(string key, float value) { Set(key, value); }

		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static int GetInt(string key) { return Get(key, 0); }

		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }

		public static float GetFloat(string key) { return Get(key, 0f); }

		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }

		public static string GetString(string key) { return Get(key, ""); }

		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

		public static void DeleteKey(string key)
		{
			lock (sLock)
			{
				EnsureLoaded();
				sValues.Remove(key);
			}
		}

		public static void DeleteAll()
		{
			lock (sLock)
			{
				sLoaded = true;
				sValues.Clear();
			}
		}

		public static void Save()
		{
			lock (sLock)
			{
				EnsureLoaded();
				var sb = new StringBuilder();
				foreach (var kv in sValues)
				{
					string kind, value;
					if (kv.Value is int)
					{
						kind = "i";
						value = ((int)kv.Value).ToString(CultureInfo.InvariantCulture);
					}
					else if (kv.Value is float)
					{
						kind = "f";
						value = ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture);
					}
					else
					{
						kind = "s";
						value = Enc((string)kv.Value);
					}
					sb.Append(kind).Append('\t').Append(Enc(kv.Key)).Append('\t').Append(value).Append('\n');
				}
				string path = FilePath;
				string tmp = path + ".tmp";
				File.WriteAllText(tmp, sb.ToString());
				File.Move(tmp, path, true);
			}
		}
	}
}
