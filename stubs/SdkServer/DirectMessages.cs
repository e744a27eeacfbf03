// The SDK server stand-in's direct messages (the path of the SDK's FASDirectMessage): one
// message from the app's operator, with its subject and text. The store starts empty; the
// operator adds messages with Add.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace SdkServer
{
	public static class DirectMessages
	{
		static readonly List<Dictionary<string, object>> sMessages = new List<Dictionary<string, object>>();

		// The operator's side: adds a direct message and returns its id.
		public static string Add(string subject, string text)
		{
			string id = Guid.NewGuid().ToString("N").Substring(0, 12);
			lock (sMessages) sMessages.Add(new Dictionary<string, object> { { "id", id }, { "subject", subject }, { "text", text } });
			return id;
		}

		public static void Map(RouteGroupBuilder open, RouteGroupBuilder session)
		{
			session.MapGet("/direct_messages/{id}", (string id) => {
				lock (sMessages) {
					Dictionary<string, object> message = sMessages.FirstOrDefault(m => (string)m["id"] == id);
					return message != null ? Results.Json(message) : Results.NotFound();
				}
			});
		}
	}
}
