/*
 * Forwards sticker queries to the sticker service on the shared FAS client. Through
 * CacheAllStickers, it also walks every page of sticker sets and downloads each sticker's texture
 * into the resource cache. The paging, per-set fetches and texture downloads all run as coroutines
 * on the client's MonoBehaviour. Sets within a page are handled one after another, and failed list
 * or set requests are retried with a growing delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cyvanix.AppSteroid.Models;
using Cyvanix.AppSteroid.Util;
using UnityEngine;

namespace Cyvanix.AppSteroid
{
	public class FASSticker
	{
		public static void GetStickerSetList (uint page, Action<IList<StickerSet>, ListMeta, Error> callback)
		{
			FAS.Instance.Client.StickerService.GetStickerSetList (page, callback);
		}

		public static void GetStickerSet (string id, Action<StickerSet, Error> callback)
		{
			FAS.Instance.Client.StickerService.GetStickerSet (id, callback);
		}

		public static void GetSticker (string id, Action<Sticker, Error> callback)
		{
			FAS.Instance.Client.StickerService.GetSticker (id, callback);
		}

		public static void CacheAllStickers ()
		{
			FAS.Instance.Client.GetMono ().StartCoroutine (GetStickerSetList ());
		}

		/// <summary>
		/// The retry delay doubles and is clamped to the range 1 to 256: a first failure at 0 waits
		/// 1, then 2, then 4, up to 256, with no retry limit. The next page is requested at once,
		/// alongside this page's sets.
		/// </summary>
		private static IEnumerator GetStickerSetList (uint page = 1, float waitTime = 0.0f)
		{
			yield return new WaitForSeconds (waitTime);
			GetStickerSetList (page, delegate(IList<StickerSet> stickerSets, ListMeta meta, Error error) {
				if (error != null) {
					FAS.Instance.Client.GetMono ().StartCoroutine (GetStickerSetList (page, Mathf.Clamp (waitTime * 2.0f, 1.0f, 256.0f)));
				} else {
					if (meta.NextPage != null) {
						FAS.Instance.Client.GetMono ().StartCoroutine (GetStickerSetList (meta.NextPage.Value, 0.0f));
					}
					FAS.Instance.Client.GetMono ().StartCoroutine (GetStickerSets (stickerSets, 0.0f));
				}
			});
		}

		private static IEnumerator GetStickerSets (IList<StickerSet> stickerSets, float waitTime = 0.0f)
		{
			foreach (StickerSet stickerSet in stickerSets) {
				bool processing = true;
				Action<StickerSet> downloadCallback = delegate(StickerSet _stickerSet) {
					Action onGetStickers = delegate {
						processing = false;
					};
					FAS.Instance.Client.GetMono ().StartCoroutine (GetStickers (_stickerSet.Stickers, onGetStickers));
				};
				FAS.Instance.Client.GetMono ().StartCoroutine (GetStickerSet (stickerSet.Id, 0.0f, downloadCallback));
				// Polls every frame until all stickers of the current set are cached before
				// requesting the next set.
				while (processing) {
					yield return 1; 
				}
			}
		}

		/// <summary>
		/// Uses the same doubling, clamped retry delay as the page list, so a set that keeps
		/// failing blocks its page's loop indefinitely.
		/// </summary>
		private static IEnumerator GetStickerSet (string stickerSetId, float waitTime, Action<StickerSet> callback)
		{
			yield return new WaitForSeconds (waitTime);
			GetStickerSet (stickerSetId, delegate(StickerSet stickerSet, Error error) {
				if (error != null) {
					FAS.Instance.Client.GetMono ().StartCoroutine (GetStickerSet (stickerSetId, Mathf.Clamp (waitTime * 2.0f, 1.0f, 256.0f), callback));
				} else {
					callback (stickerSet);
				}
			});
		}

		private static IEnumerator GetStickers (List<Sticker> stickers, Action callback)
		{
			foreach (Sticker sticker in stickers) {
				bool processing = true;
				Action<bool> onDownloadTextureToCache = delegate(bool success) {
					processing = false;
				};
				ResourceManager.Instance.DownloadTextureToCache (sticker.Url, onDownloadTextureToCache);
				// Yields at least one frame per sticker, even when the download callback has
				// already fired.
				yield return 1;
				while (processing) {
					yield return 1;
				}
			}
			// Runs after every download has reported, successful or not, so a failed texture does
			// not stall the set loop.
			callback ();
		}
	}
}
