using System;
using System.Collections;
using System.Collections.Generic;
using Cyvanix.AppSteroid.Models;

namespace Cyvanix.AppSteroid {

/// <summary>
/// Static facade over the client's apps service. Like the other wrappers, it requires FAS.Instance
/// to exist and returns only through callbacks.
/// </summary>
public class FASApps {
	//Display Application Overview
	public static void GetApp(string appId, Action<App, Error> callback)
	{
		FAS.Instance.Client.AppsService.GetApp (appId, callback);
	}

	//Display List of Threads in the Application
	public static void GetThreadList(uint page, uint? perPage, string appId, Action<IList<Thread>, ListMeta, Error> callback)
	{
		FAS.Instance.Client.AppsService.GetThreadList (page, perPage, appId, callback);
	}

    // Display List of Videos of the Application
    public static void GetVideoList(string appId, uint page, uint? perPage, string query, Action<IList<Video>, ListMeta, Error> callback)
    {
        FAS.Instance.Client.AppsService.GetVideoList(appId, page, perPage, query, callback);
    }

    // Display List of Events of the Application
    public static void GetEventList(uint page, uint? perPage, string appId, Action<IList<GameEvent>, ListMeta, Error> callback)
    {
        FAS.Instance.Client.AppsService.GetEventList(page, perPage, appId, callback);
    }
}
}
