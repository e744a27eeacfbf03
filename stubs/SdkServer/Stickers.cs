// The SDK server stand-in's sticker catalogue (the paths of the SDK's StickerService): the sets
// (the list leaves out their stickers), one set with its stickers, and one sticker. The catalogue
// starts empty; the operator adds sets with AddSet.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace SdkServer
{
	public static class Stickers
	{
		class SetRecord
		{
			public string Id, Name;
			public readonly List<(string id, string url)> Stickers = new List<(string, string)>();

			public object ToJson(bool withStickers)
			{
				Dictionary<string, object> json = new Dictionary<string, object> { { "id", Id }, { "name", Name } };
				if (withStickers) json["stickers"] = Stickers.Select(s => StickerJson(this, s)).ToList();
				return json;
			}
		}

		static readonly List<SetRecord> sSets = new List<SetRecord>();

		static object StickerJson(SetRecord set, (string id, string url) sticker)
		{
			return new Dictionary<string, object> { { "id", sticker.id }, { "url", sticker.url }, { "sticker_set_id", set.Id } };
		}

		// The operator's side: adds a set of stickers (one per image URL) and returns the set's id.
		public static string AddSet(string name, params string[] stickerUrls)
		{
			SetRecord set = new SetRecord { Id = Guid.NewGuid().ToString("N").Substring(0, 12), Name = name };
			foreach (string url in stickerUrls) set.Stickers.Add((Guid.NewGuid().ToString("N").Substring(0, 12), url));
			lock (sSets) sSets.Add(set);
			return set.Id;
		}

		internal static bool Exists(string stickerId)
		{
			lock (sSets) return sSets.Any(set => set.Stickers.Any(s => s.id == stickerId));
		}

		public static void Map(RouteGroupBuilder open, RouteGroupBuilder session)
		{
			session.MapGet("/sticker_sets", (HttpContext context) => {
				lock (sSets) return SdkServerHost.Page(context, "sticker_sets", sSets.Select(set => set.ToJson(false)).ToList());
			});
			session.MapGet("/sticker_sets/{id}", (string id) => {
				lock (sSets) {
					SetRecord set = sSets.FirstOrDefault(s => s.Id == id);
					return set != null ? Results.Json(set.ToJson(true)) : Results.NotFound();
				}
			});
			session.MapGet("/stickers/{id}", (string id) => {
				lock (sSets) {
					foreach (SetRecord set in sSets) {
						foreach ((string id, string url) sticker in set.Stickers) {
							if (sticker.id == id) return Results.Json(StickerJson(set, sticker));
						}
					}
					return Results.NotFound();
				}
			});
		}
	}
}
