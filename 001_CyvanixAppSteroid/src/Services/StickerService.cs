/*
 * Fetches sticker data over the session: a paged list of sets, one set by id, and one sticker by
 * id. Each reply is parsed by the model's own parser before it reaches the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Cyvanix.AppSteroid.Models;
using Cyvanix.AppSteroid.Services.Api;

namespace Cyvanix.AppSteroid.Services
{
	/// <summary>
	/// The sticker catalogue: the sets (the list gives them without their stickers), one set
	/// with its stickers, and one sticker.
	/// </summary>
	public class StickerService
	{
		protected FASClient client;

		public StickerService(FASClient client)
		{
			this.client = client;
		}

		public void GetStickerSetList(uint page, Action<IList<StickerSet>, ListMeta, Error> callback)
		{
			// page goes into the query unchecked, so page 0 is sent to the server as it is.
			ApiRequest.SendList<StickerSet>(client, true, ApiRequest.Url("/sticker_sets" + ApiRequest.Query("page", page)), null, StickerSet.ParseJsonStickerSetList, callback);
		}

		public void GetStickerSet(string id, Action<StickerSet, Error> callback)
		{
			// A null or empty id is answered at once with InvalidParameters and no request, so the
			// escaped path segment below is never empty.
			if (string.IsNullOrEmpty(id)) {
				callback(null, new Error(Error.ErrorCode.InvalidParameters));
				return;
			}
			ApiRequest.Send<StickerSet>(client, true, ApiRequest.Url("/sticker_sets/" + WWW.EscapeURL(id ?? string.Empty)), null, StickerSet.ParseJson, callback);
		}

		public void GetSticker(string id, Action<Sticker, Error> callback)
		{
			if (string.IsNullOrEmpty(id)) {
				callback(null, new Error(Error.ErrorCode.InvalidParameters));
				return;
			}
			ApiRequest.Send<Sticker>(client, true, ApiRequest.Url("/stickers/" + WWW.EscapeURL(id ?? string.Empty)), null, Sticker.ParseJson, callback);
		}
	}
}
