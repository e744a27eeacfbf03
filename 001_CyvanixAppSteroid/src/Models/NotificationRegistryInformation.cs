/*
 * Reads the device's push registration, id and platform, from a single JSON object; there is no
 * list form, so the model is built by a lambda passed to ModelJson.Parse.
 */
using System;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid.Models
{
	/// <summary>
	/// This device's registration for push notifications on the server.
	/// </summary>
	public class NotificationRegistryInformation
	{
		public string Id { get; protected set; }
		public string Platform { get; protected set; }

		public static NotificationRegistryInformation ParseJson(string json, out Error error)
		{
			return ModelJson.Parse(json, (IDictionary<string, object> dict) => new NotificationRegistryInformation {
				Id = ModelJson.GetString(dict, "id"),
				Platform = ModelJson.GetString(dict, "platform"),
			}, out error);
		}
	}
}
