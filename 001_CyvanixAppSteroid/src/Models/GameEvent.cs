/*
 * Maps an event's id and title from JSON. The list parser reads the "events" array through
 * ModelJson, which applies FromJson to each element and also returns the list meta.
 */
using System;
using System.Collections.Generic;

namespace Cyvanix.AppSteroid.Models
{
	/// <summary>
	/// An event that an app announces.
	/// </summary>
	public class GameEvent
	{
		public string Id { get; protected set; }
		public string Title { get; protected set; }

		public static GameEvent FromJson(IDictionary<string, object> json)
		{
			return new GameEvent { Id = ModelJson.GetString(json, "id"), Title = ModelJson.GetString(json, "title") };
		}

		public static void ParseJsonGameEventList(string json, out IList<GameEvent> events, out ListMeta meta, out Error error)
		{
			ModelJson.ParseList(json, "events", FromJson, out events, out meta, out error);
		}
	}
}
