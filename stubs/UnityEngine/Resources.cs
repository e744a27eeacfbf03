// Stand-in for UnityEngine.Resources and TextAsset: text files shipped in the output's Resources/
// folder load as TextAsset (path without extension); any other asset that is missing (art,
// prefabs) loads as a blank placeholder: a GameObject outside the scene named after the path, or
// an object of the asked type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] mBytes;

		public TextAsset() : this(new byte[0]) { }

		internal TextAsset(byte[] bytes) { mBytes = bytes; }

		public byte[] bytes { get { return (byte[])mBytes.Clone(); } }

		public string text
		{
			get
			{
				var reader = new StreamReader(new MemoryStream(mBytes), Encoding.UTF8, true);
				return reader.ReadToEnd();
			}
		}

		public override string ToString() { return text; }
	}

	public class ResourceRequest : AsyncOperation
	{
		internal Object mAsset;

		public Object asset { get { return mAsset; } }
	}

	public static class Resources
	{
		static readonly string[] sTextExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml", ".yml", ".fnt" };
		static readonly Dictionary<string, Object> sCache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + "|" + path;
			Object asset;
			if (sCache.TryGetValue(key, out asset) && asset)
				return asset;
			asset = LoadFile(path, systemTypeInstance) ?? Placeholder(path, systemTypeInstance);
			if (asset != null)
				sCache[key] = asset;
			return asset;
		}

		public static ResourceRequest LoadAsync<T>(string path) where T : Object
		{
			// The asset is loaded before the request is returned, whereas in Unity the request's
			// asset may still be loading after this call.
			return new ResourceRequest { mAsset = Load(path, typeof(T)) };
		}

		/// <summary>
		/// Nothing is unloaded here, unlike Unity, which unloads assets that nothing references.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		internal static void ClearCache() { sCache.Clear(); }

		static Object LoadFile(string path, Type type)
		{
			if (!type.IsAssignableFrom(typeof(TextAsset)))
				return null;
			string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path.Replace('\\', '/'));
			string dir = Path.GetDirectoryName(basePath);
			if (!Directory.Exists(dir))
				return null;
			string fileName = Path.GetFileName(basePath);
			foreach (string ext in sTextExtensions)
			{
				string file = Path.Combine(dir, fileName + ext);
				if (File.Exists(file))
					return new TextAsset(File.ReadAllBytes(file)) { name = fileName };
			}
			return null;
		}

		static Object Placeholder(string path, Type type)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				if (type.IsAbstract && type != typeof(Object))
					return null;
				GameObject go = new GameObject(name, true);
				if (typeof(Component).IsAssignableFrom(type))
					return go.AddComponent(type);
				return go;
			}
			if (type.IsAbstract || type == typeof(TextAsset))
				return null;
			try
			{
				Object o = (Object)Activator.CreateInstance(type, true);
				o.name = name;
				return o;
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
