/*
 * Reads a sticker's id and image URL from a JSON object; its setters are public, unlike the
 * protected setters of most other models.
 */
using System;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid.Models
{
	public class Sticker
	{
		public string Id { get; set; }
		public string Url { get; set; }

		public static Sticker FromJson(IDictionary<string, object> json)
		{
			return new Sticker { Id = ModelJson.GetString(json, "id"), Url = ModelJson.GetString(json, "url") };
		}

		public static Sticker ParseJson(string json, out Error error)
		{
			return ModelJson.Parse(json, FromJson, out error);
		}
	}
}
