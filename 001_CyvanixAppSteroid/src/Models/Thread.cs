/*
 * Reads forum threads, id and title only, from the "threads" list JSON via ModelJson; there is no
 * single-thread parser.
 */
using System;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid.Models
{
	/// <summary>
	/// A forum thread of an app.
	/// </summary>
	public class Thread
	{
		public string Id { get; protected set; }
		public string Title { get; protected set; }

		public static Thread FromJson(IDictionary<string, object> json)
		{
			// Missing fields become empty strings.
			return new Thread { Id = ModelJson.GetString(json, "id"), Title = ModelJson.GetString(json, "title") };
		}

		public static void ParseJsonThreadList(string json, out IList<Thread> threads, out ListMeta meta, out Error error)
		{
			ModelJson.ParseList(json, "threads", FromJson, out threads, out meta, out error);
		}
	}
}
