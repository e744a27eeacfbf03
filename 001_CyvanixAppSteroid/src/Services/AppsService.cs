/*
 * Builds /apps/<id> URLs with ApiRequest.Query and sends them with the user session. Each list
 * call parses its page with the model's list parser and passes the ListMeta through unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Cyvanix.AppSteroid.Models;
using Cyvanix.AppSteroid.Services.Api;

namespace Cyvanix.AppSteroid.Services
{
	/// <summary>
	/// An app's overview and its forum threads, videos and events. An empty appId means this app
	/// (FASConfig.appId); a null perPage leaves the page size to the server.
	/// </summary>
	public class AppsService
	{
		protected FASClient client;

		public AppsService(FASClient client)
		{
			this.client = client;
		}

		public void GetApp(string appId, Action<App, Error> callback)
		{
			// An empty path makes the URL just /apps/<id>.
			ApiRequest.Send<App>(client, true, AppUrl(appId, string.Empty), null, App.ParseJson, callback);
		}

		public void GetThreadList(uint page, uint? perPage, string appId, Action<IList<Thread>, ListMeta, Error> callback)
		{
			// page is always sent, even 0 or 1; with page 2 and perPage null the path is
			// "/apps/<id>/threads?page=2".
			ApiRequest.SendList<Thread>(client, true, AppUrl(appId, "/threads" + ApiRequest.Query("page", page, "per_page", perPage)), null, Thread.ParseJsonThreadList, callback);
		}

		public void GetVideoList(string appId, uint page, uint? perPage, string query, Action<IList<Video>, ListMeta, Error> callback)
		{
			// A null or empty query is left out of the URL rather than sent as "query=".
			ApiRequest.SendList<Video>(client, true, AppUrl(appId, "/videos" + ApiRequest.Query("page", page, "per_page", perPage, "query", query)), null, Video.ParseJsonVideoList, callback);
		}

		public void GetEventList(uint page, uint? perPage, string appId, Action<IList<GameEvent>, ListMeta, Error> callback)
		{
			ApiRequest.SendList<GameEvent>(client, true, AppUrl(appId, "/events" + ApiRequest.Query("page", page, "per_page", perPage)), null, GameEvent.ParseJsonGameEventList, callback);
		}

		private static string AppUrl(string appId, string path)
		{
			// Only the chosen id is escaped here; path is appended as given, so any values in it
			// must already be escaped, as Query does.
			return ApiRequest.Url("/apps/" + WWW.EscapeURL(string.IsNullOrEmpty(appId) ? FASConfig.Instance.appId : appId) + path);
		}
	}
}
