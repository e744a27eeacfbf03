/*
 * Maps a direct message's id, subject and text from JSON. FromJson serves objects that are already
 * parsed, such as push payloads; ParseJson serves a whole response body through ModelJson.
 */
using System;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid.Models
{
	public class DirectMessage
	{
		public string Id { get; set; }
		public string Subject { get; set; }
		public string Text { get; set; }

		public static DirectMessage FromJson(IDictionary<string, object> json)
		{
			return new DirectMessage { Id = ModelJson.GetString(json, "id"), Subject = ModelJson.GetString(json, "subject"), Text = ModelJson.GetString(json, "text") };
		}

		public static DirectMessage ParseJson(string json, out Error error)
		{
			return ModelJson.Parse(json, FromJson, out error);
		}
	}
}
