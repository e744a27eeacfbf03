/*
 * Turns response text into model objects. Each model supplies a FromJson that reads one
 * dictionary, and Parse or ParseList wrap it with the shape checks and the error reporting.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid.Models
{
	/// <summary>
	/// The parsing every model shares. A single resource is the JSON object itself; a list is
	/// {"&lt;key&gt;": [objects], "meta": {...}}. Text that does not have this shape gives InvalidJson.
	/// </summary>
	public static class ModelJson
	{
		public static T Parse<T>(string json, Func<IDictionary<string, object>, T> create, out Error error) where T : class
		{
			error = null;
			// Arrays, bare values and unparsable text all fail this cast and end as InvalidJson.
			IDictionary<string, object> dict = Json.Deserialize(json) as IDictionary<string, object>;
			if (dict == null) {
				error = new Error(Error.ErrorCode.InvalidJson);
				return null;
			}
			return create(dict);
		}

		public static void ParseList<T>(string json, string key, Func<IDictionary<string, object>, T> create, out IList<T> list, out ListMeta meta, out Error error)
		{
			list = new List<T>();
			meta = null;
			error = null;
			IDictionary<string, object> dict = Json.Deserialize(json) as IDictionary<string, object>;
			if (dict == null || !dict.ContainsKey(key) || !(dict[key] is IList)) {
				error = new Error(Error.ErrorCode.InvalidJson);
				return;
			}
			foreach (object item in (IList)dict[key]) {
				IDictionary<string, object> itemDict = item as IDictionary<string, object>;
				// Items that are not objects are skipped without an error, so the list may be
				// shorter than the array.
				if (itemDict != null) {
					list.Add(create(itemDict));
				}
			}
			// A missing "meta" still yields a ListMeta with NextPage null, so callers treat the
			// page as the last one.
			meta = ListMeta.FromJson(dict.ContainsKey("meta") ? dict["meta"] as IDictionary<string, object> : null);
		}

		public static string GetString(IDictionary<string, object> json, string key)
		{
			return json.ContainsKey(key) && json[key] != null ? json[key].ToString() : string.Empty;
		}

		public static uint GetUInt(IDictionary<string, object> json, string key)
		{
			// A negative or too large number makes Convert.ToUInt32 throw an OverflowException.
			return json.ContainsKey(key) && json[key] != null ? Convert.ToUInt32(json[key]) : 0;
		}

		public static bool GetBool(IDictionary<string, object> json, string key)
		{
			// Only a JSON true gives true; the string "true" gives false.
			return json.ContainsKey(key) && json[key] is bool && (bool)json[key];
		}
	}
}
