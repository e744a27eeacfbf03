using System;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid.Models
{
	public class DirectMessage
	{
		public string Id { get; set; }
		public string Subject { get; set; }
		public string Text { get; set; }

		public static DirectMessage ParseJson(string json, out Error error)
		{
			return ModelJson.Parse(json, (IDictionary<string, object> dict) => new DirectMessage {
				Id = ModelJson.GetString(dict, "id"), Subject = ModelJson.GetString(dict, "subject"), Text = ModelJson.GetString(dict, "text"),
			}, out error);
		}
	}
}
