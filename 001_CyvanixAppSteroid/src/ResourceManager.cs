using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Cyvanix.AppSteroid
{
	/// <summary>
	/// Images the GUI shows (e.g. stickers), downloaded once into a file cache under
	/// temporaryCachePath, one file per URL.
	/// </summary>
	public class ResourceManager
	{
		private static ResourceManager instance;

		public static ResourceManager Instance {
			get {
				if (instance == null) {
					instance = new ResourceManager();
				}
				return instance;
			}
		}

		private static string CacheFolder {
			get {
				return Path.Combine(Application.temporaryCachePath, "FasTextureCache");
			}
		}

		// done(true) once the image is in the cache (at once when it already is); done(false) when
		// the download fails or the answer is not an image.
		public void DownloadTextureToCache(string url, Action<bool> done)
		{
			if (string.IsNullOrEmpty(url)) {
				done(false);
				return;
			}
			string path = CachePath(url);
			if (File.Exists(path)) {
				done(true);
				return;
			}
			FAS.Instance.Client.GetMono().StartCoroutine(Download(url, path, done));
		}

		private IEnumerator Download(string url, string path, Action<bool> done)
		{
			WWW www = new WWW(url);
			yield return www;
			if (!string.IsNullOrEmpty(www.error) || !new Texture2D(2, 2).LoadImage(www.bytes)) {
				done(false);
				yield break;
			}
			Directory.CreateDirectory(CacheFolder);
			File.WriteAllBytes(path, www.bytes);
			done(true);
		}

		private static string CachePath(string url)
		{
			StringBuilder name = new StringBuilder();
			using (MD5 md5 = MD5.Create()) {
				foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(url))) {
					name.Append(b.ToString("x2"));
				}
			}
			return Path.Combine(CacheFolder, name.ToString());
		}
	}
}
