/*
 * Maps an app's id and name from JSON. The parse methods hand the text to ModelJson with FromJson
 * as the mapper, either for a single object or for the "apps" list together with its list meta.
 */
using System;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid.Models
{
	public class App
	{
		public string Id { get; protected set; }
		public string Name { get; protected set; }

		public static App FromJson(IDictionary<string, object> json)
		{
			return new App { Id = ModelJson.GetString(json, "id"), Name = ModelJson.GetString(json, "name") };
		}

		public static App ParseJson(string json, out Error error)
		{
			return ModelJson.Parse(json, FromJson, out error);
		}

		public static void ParseJsonAppList(string json, out IList<App> apps, out ListMeta meta, out Error error)
		{
			ModelJson.ParseList(json, "apps", FromJson, out apps, out meta, out error);
		}
	}
}
