/*
 * Static wrappers that forward remote-notification registration and unregistration to the
 * notification service on the shared FAS client, passing the caller's callback through unchanged.
 * The two Register overloads differ only in whether the callback also receives registry
 * information.
 */
using System;
using Cyvanix.AppSteroid.Models;

namespace Cyvanix.AppSteroid
{
	public class FASNotification
	{
		public static void RegisterRemoteNotification (Action<Error> callback)
		{
			FAS.Instance.Client.NotificationService.Register (callback);
		}

		public static void RegisterRemoteNotification (Action<NotificationRegistryInformation, Error> callback)
		{
			FAS.Instance.Client.NotificationService.Register (callback);
		}

		public static void UnregisterRemoteNotification (Action<Error> callback)
		{
			FAS.Instance.Client.NotificationService.Unregister (callback);
		}
	}
}
