/*
 * Maps a creative's id, type, title and url from JSON. The list parser passes the "creatives"
 * array to ModelJson, which applies FromJson to each element.
 */
using System;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid.Models
{
	/// <summary>
	/// An advertisement creative; its type names what it advertises.
	/// </summary>
	public class Creative
	{
		public enum CreativeType
		{
			App,
			Thread,
			Video,
			Event
		}

		public string Id { get; protected set; }
		public CreativeType Type { get; protected set; }
		public string Title { get; protected set; }
		public string Url { get; protected set; }

		public static Creative FromJson(IDictionary<string, object> json)
		{
			CreativeType type = CreativeType.App;
			// Each enum name is lower-cased and compared with creative_type, so "video" gives
			// Video. A value that matches no name, or differs in case, leaves the type as App.
			foreach (CreativeType t in Enum.GetValues(typeof(CreativeType))) {
				if (t.ToString().ToLowerInvariant() == ModelJson.GetString(json, "creative_type")) type = t;
			}
			return new Creative { Id = ModelJson.GetString(json, "id"), Type = type, Title = ModelJson.GetString(json, "title"), Url = ModelJson.GetString(json, "url") };
		}

		public static void ParseJsonCreativeList(string json, out IList<Creative> creatives, out ListMeta meta, out Error error)
		{
			ModelJson.ParseList(json, "creatives", FromJson, out creatives, out meta, out error);
		}
	}
}
