using System;
using System.Collections.Generic;
using UnityEngine;
using Cyvanix.AppSteroid.Models;
using Cyvanix.AppSteroid.Services.Api;

namespace Cyvanix.AppSteroid.Services
{
	/// <summary>
	/// Registers this device for the logged-in user's push notifications. The registration's id
	/// is kept in PlayerPrefs, so Unregister removes this device's registration.
	/// </summary>
	public class NotificationService
	{
		private static readonly string RegistryIdKey = "FASNotificationRegistryId";

		protected FASClient client;

		public NotificationService(FASClient client)
		{
			this.client = client;
		}

		public void Register(Action<Error> callback)
		{
			Register((NotificationRegistryInformation information, Error error) => callback(error));
		}

		// This device's earlier registration is removed first, so that the device keeps one.
		public void Register(Action<NotificationRegistryInformation, Error> callback)
		{
			Unregister((Error error) => Post(callback));
		}

		private void Post(Action<NotificationRegistryInformation, Error> callback)
		{
			WWWForm form = new WWWForm();
			form.AddField("platform", Application.platform == RuntimePlatform.IPhonePlayer ? "ios" : "android");
			form.AddField("device_model", SystemInfo.deviceModel);
			ApiRequest.Send<NotificationRegistryInformation>(client, true, ApiRequest.Url("/account/notification_registries"), form, NotificationRegistryInformation.ParseJson, (NotificationRegistryInformation information, Error error) => {
				if (error == null) {
					PlayerPrefs.SetString(RegistryIdKey, information.Id);
				}
				callback(information, error);
			});
		}

		// Nothing to remove when this device is not registered.
		public void Unregister(Action<Error> callback)
		{
			string id = PlayerPrefs.GetString(RegistryIdKey, string.Empty);
			if (string.IsNullOrEmpty(id)) {
				callback(null);
				return;
			}
			ApiRequest.Send(client, true, ApiRequest.Url("/account/notification_registries/" + WWW.EscapeURL(id)), ApiRequest.MethodForm("delete"), (Error error) => {
				if (error == null) {
					PlayerPrefs.DeleteKey(RegistryIdKey);
				}
				callback(error);
			});
		}
	}
}
