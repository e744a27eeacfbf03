/*
 * Wraps the SDK's app-wide server calls. GetProvisioning differs from the rest: it builds its URL
 * from FASConfig's provisioning endpoint, skips the session, and returns three host strings
 * instead of a model. The other calls either parse the reply with a model parser, store it in
 * TextCache (the skin), or only report an Error. Times sent to the server are first converted to
 * UTC round-trip text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Cyvanix.AppSteroid.Models;
using Cyvanix.AppSteroid.Services.Api;

namespace Cyvanix.AppSteroid.Services
{
	/// <summary>
	/// Provisioning (the hosts the SDK talks to, from FASConfig's provisioning endpoint) and the
	/// app-wide calls: preference, skin, user agreement, deleted resources, the developer's apps
	/// and page views.
	/// </summary>
	public class UtilityService
	{
		/// <summary>
		/// GetSkin stores the raw skin reply in TextCache under this key, and readers must use the
		/// same key.
		/// </summary>
		private static readonly string SkinCacheKey = "skin";

		protected FASClient client;

		public UtilityService(FASClient client)
		{
			this.client = client;
		}

		// {"api_host": "host:port", "sip_host": "...", "video_upload_host": "host:port"}
		public void GetProvisioning(string appId, FAS.ProvisioningEnvironment environment, Action<string, string, string, Error> callback)
		{
			// "provisioning" is appended with no separator, so the endpoint must end in a slash.
			// The environment is sent as its enum name in lower case.
			string url = FASConfig.Instance.provisioningEndPoint + "provisioning" + ApiRequest.Query("app_id", appId, "environment", environment.ToString().ToLowerInvariant());
			ApiRequest.Send(client, false, url, null, (string text, Error error) => {
				IDictionary<string, object> json = error == null ? Json.Deserialize(text) as IDictionary<string, object> : null;
				// Only api_host is required. A reply that is not a JSON object, or that lacks
				// api_host, becomes InvalidJson. sip_host and video_upload_host are passed on
				// unchecked.
				if (error == null && (json == null || string.IsNullOrEmpty(ModelJson.GetString(json, "api_host")))) {
					error = new Error(Error.ErrorCode.InvalidJson);
				}
				if (error != null) {
					callback(null, null, null, error);
					return;
				}
				callback(ModelJson.GetString(json, "api_host"), ModelJson.GetString(json, "sip_host"), ModelJson.GetString(json, "video_upload_host"), null);
			});
		}

		// Asked before log-in, so without a session.
		public void GetAppPreference(string appId, Action<AppPreference, Error> callback)
		{
			ApiRequest.Send<AppPreference>(client, false, ApiRequest.Url("/apps/" + WWW.EscapeURL(appId) + "/preference"), null, AppPreference.ParseJson, callback);
		}

		// The GUI's skin, kept in the text cache for the GUI to read.
		public void GetSkin(Action<Error> callback)
		{
			ApiRequest.Send(client, true, ApiRequest.Url("/skin"), null, (string text, Error error) => {
				if (error == null) {
					// Only a successful reply overwrites the cached skin. On an error, any skin
					// cached earlier stays.
					TextCache.Save(SkinCacheKey, text);
				}
				callback(error);
			});
		}

		public void GetUserAgreement(Action<UserAgreement, Error> callback)
		{
			ApiRequest.Send<UserAgreement>(client, true, ApiRequest.Url("/user_agreement"), null, UserAgreement.ParseJson, callback);
		}

		public void AcceptUserAgreement(Action<UserAgreementStatus, Error> callback)
		{
			// Accept and decline both send a MethodForm("put") and return the updated agreement
			// status.
			ApiRequest.Send<UserAgreementStatus>(client, true, ApiRequest.Url("/user_agreement/accept"), ApiRequest.MethodForm("put"), UserAgreementStatus.ParseJson, callback);
		}

		public void DeclineUserAgreement(Action<UserAgreementStatus, Error> callback)
		{
			ApiRequest.Send<UserAgreementStatus>(client, true, ApiRequest.Url("/user_agreement/decline"), ApiRequest.MethodForm("put"), UserAgreementStatus.ParseJson, callback);
		}

		// The resources of resourceType deleted since offset.
		public void GetDeletedResources(uint page, string resourceType, DateTime offset, Action<IList<DeletedResource>, ListMeta, Error> callback)
		{
			// offset is converted to UTC before it is formatted with the "o" pattern under the
			// invariant culture. For example, local 09:00 on a UTC+9 device is sent as 00:00 with
			// a trailing Z.
			string query = ApiRequest.Query("page", page, "resource_type", resourceType, "since", offset.ToUniversalTime().ToString("o", CultureInfo.InvariantCulture));
			ApiRequest.SendList<DeletedResource>(client, true, ApiRequest.Url("/deleted_resources" + query), null, DeletedResource.ParseJsonDeletedResourceList, callback);
		}

		public void GetDeveloperAppList(uint page, Action<IList<App>, ListMeta, Error> callback)
		{
			ApiRequest.SendList<App>(client, true, ApiRequest.Url("/developer/apps" + ApiRequest.Query("page", page)), null, App.ParseJsonAppList, callback);
		}

		public void SendPageView(string path, string objectId, DateTime createdAt, Action<Error> callback)
		{
			WWWForm form = new WWWForm();
			form.AddField("path", path ?? string.Empty);
			form.AddField("object_id", objectId ?? string.Empty);
			// Null path or objectId is sent as an empty field rather than left out. The time uses
			// the same UTC "o" format as GetDeletedResources.
			form.AddField("created_at", createdAt.ToUniversalTime().ToString("o", CultureInfo.InvariantCulture));
			ApiRequest.Send(client, true, ApiRequest.Url("/page_views"), form, callback);
		}
	}
}
