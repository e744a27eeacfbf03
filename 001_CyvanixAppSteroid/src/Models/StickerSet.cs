/*
 * Builds a sticker set, with its stickers nested as objects, from JSON; a single set and a page
 * under "sticker_sets" both go through ModelJson.
 */
using System;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid.Models
{
	public class StickerSet
	{
		public string Id { get; set; }
		public string Name { get; set; }
		/// <summary>
		/// Starts empty, so a set parsed without stickers has an empty list, not null.
		/// </summary>
		public List<Sticker> Stickers = new List<Sticker>();

		// {"id", "name", "stickers": [...]}; the set list leaves "stickers" out
		public static StickerSet FromJson(IDictionary<string, object> json)
		{
			StickerSet set = new StickerSet { Id = ModelJson.GetString(json, "id"), Name = ModelJson.GetString(json, "name") };
			// A "stickers" value that is not an array is ignored, and entries that are not objects
			// are skipped.
			if (json.ContainsKey("stickers") && json["stickers"] is System.Collections.IList) {
				foreach (object sticker in (System.Collections.IList)json["stickers"]) {
					if (sticker is IDictionary<string, object>) set.Stickers.Add(Sticker.FromJson((IDictionary<string, object>)sticker));
				}
			}
			return set;
		}

		public static StickerSet ParseJson(string json, out Error error)
		{
			return ModelJson.Parse(json, FromJson, out error);
		}

		public static void ParseJsonStickerSetList(string json, out IList<StickerSet> sets, out ListMeta meta, out Error error)
		{
			ModelJson.ParseList(json, "sticker_sets", FromJson, out sets, out meta, out error);
		}
	}
}
