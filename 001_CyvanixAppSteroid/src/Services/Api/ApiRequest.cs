using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Cyvanix.AppSteroid.Models;

namespace Cyvanix.AppSteroid.Services.Api
{
	public delegate T Parser<T>(string json, out Error error);
	public delegate void ListParser<T>(string json, out IList<T> list, out ListMeta meta, out Error error);

	/// <summary>
	/// The request that every service makes, as VideoService writes it out: the URL
	/// "https://" + FAS.Host + path, the Accept/session/application/SDK-version headers, a POST
	/// when there is a form (updates and deletes add "_method"), the request through
	/// FAS.Instance.WWWRunner, Error(status, text) for a status other than 200/201/204, and the
	/// model's ParseJson on success. A call that needs a session logs in again first when the
	/// access token has expired, and gets NotLogIn if that fails.
	/// </summary>
	public static class ApiRequest
	{
		public static string Url(string path)
		{
			return FAS.SchemeHttps + "://" + FAS.Host + path;
		}

		// "?name=value&..." from name/value pairs, leaving out null and empty values; "" when none is left.
		public static string Query(params object[] nameValues)
		{
			StringBuilder query = new StringBuilder();
			for (int i = 0; i + 1 < nameValues.Length; i += 2) {
				if (nameValues[i + 1] == null || nameValues[i + 1].ToString() == string.Empty) {
					continue;
				}
				query.Append(query.Length == 0 ? "?" : "&").Append(nameValues[i]).Append("=").Append(WWW.EscapeURL(nameValues[i + 1].ToString()));
			}
			return query.ToString();
		}

		public static Dictionary<string, string> Headers(FASClient client, bool session)
		{
			Dictionary<string, string> headers = new Dictionary<string, string>();
			headers.Add(FAS.ReqestHeaderFieldAccept, FAS.HeaderAcceptMediaType);
			if (session) {
				headers.Add(FAS.HeaderSessionToken, client.AccessToken.Token);
			}
			headers.Add(FAS.HeaderApplicationId, FASConfig.Instance.appId);
			headers.Add(FAS.HeaderSDKVersion, FAS.PlatformAndroid + "/" + FAS.Version);
			return headers;
		}

		// form "_method" = "put", "patch" or "delete" (the server reads the POST as that method)
		public static WWWForm MethodForm(string method)
		{
			WWWForm form = new WWWForm();
			form.AddField("_method", method);
			return form;
		}

		public static void Send(FASClient client, bool session, string url, WWWForm form, Action<string, Error> callback)
		{
			if (session && !client.AccessToken.IsValid()) {
				client.UserServece.ReLogIn((Error loginError) => {
					if (loginError == null) Send(client, session, url, form, callback);
					else callback(null, new Error(Error.ErrorCode.NotLogIn));
				});
				return;
			}

			Dictionary<string, string> headers = Headers(client, session);
			WWWRequest request;
			if (form != null) {
				// The form's Content-Type (multipart with its boundary when it holds binary data).
				foreach (KeyValuePair<string, string> header in form.headers) {
					headers[header.Key] = header.Value;
				}
				request = new WWWRequest(url, headers, Method.POST, form.data);
			} else {
				request = new WWWRequest(url, headers, Method.GET);
			}

			FAS.Instance.WWWRunner.DoRequest(request, delegate(WWWRequest response) {
				if (response.Status != 200 && response.Status != 201 && response.Status != 204) {
					callback(null, new Error(response.Status, response.Text));
				} else {
					callback(response.Text, null);
				}
			});
		}

		public static void Send(FASClient client, bool session, string url, WWWForm form, Action<Error> callback)
		{
			Send(client, session, url, form, (string text, Error error) => callback(error));
		}

		public static void Send<T>(FASClient client, bool session, string url, WWWForm form, Parser<T> parse, Action<T, Error> callback)
		{
			Send(client, session, url, form, (string text, Error error) => {
				T result = default(T);
				if (error == null) {
					result = parse(text, out error);
				}
				callback(result, error);
			});
		}

		// On an error the callback gets an empty list and null meta, as in VideoService.
		public static void SendList<T>(FASClient client, bool session, string url, WWWForm form, ListParser<T> parse, Action<IList<T>, ListMeta, Error> callback)
		{
			Send(client, session, url, form, (string text, Error error) => {
				IList<T> list = new List<T>();
				ListMeta meta = null;
				if (error == null) {
					parse(text, out list, out meta, out error);
				}
				callback(list, meta, error);
			});
		}
	}
}
