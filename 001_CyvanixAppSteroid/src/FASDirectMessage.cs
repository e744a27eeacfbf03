using System;
using UnityEngine;
using Cyvanix.AppSteroid.Models;
using Cyvanix.AppSteroid.Services.Api;

namespace Cyvanix.AppSteroid
{
	/// <summary>
	/// Direct messages from the app's operator to the user (FAS shows the one whose push
	/// notification the user tapped).
	/// </summary>
	public class FASDirectMessage
	{
		public static void GetDirectMessage(string id, Action<DirectMessage, Error> callback)
		{
			ApiRequest.Send<DirectMessage>(FAS.Instance.Client, true, ApiRequest.Url("/direct_messages/" + WWW.EscapeURL(id ?? string.Empty)), null, DirectMessage.ParseJson, callback);
		}
	}
}
