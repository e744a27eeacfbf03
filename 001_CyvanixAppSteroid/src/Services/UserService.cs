using System;
using System.Collections.Generic;
using UnityEngine;
using Cyvanix.AppSteroid.Models;
using Cyvanix.AppSteroid.Services.Api;

namespace Cyvanix.AppSteroid.Services
{
	/// <summary>
	/// Users and the session: sign-up, log-in, the logged-in user's account and SNS links, other
	/// users, and the users signed up on this device (kept in the local key-value store, the
	/// last one being the most recent).
	/// </summary>
	public class UserService
	{
		// seconds
		public static readonly int DefaultTokenLifeTime = 86400;

		private static readonly string SignedUpUsersKey = "SignedUpUsers";
		private static readonly string AccountCacheKey = "account";

		protected FASClient client;

		public UserService(FASClient client)
		{
			this.client = client;
		}

		public static void DeleteSignUpUserList()
		{
			KeyValueDataStorageService.Delete(SignedUpUsersKey);
		}

		public static void ClearAccessTokenAndCache()
		{
			AccessToken.Clear();
			TextCache.Clear();
		}

		// An empty userName lets the server give the app's generated name. The new user is added
		// to the signed-up user list.
		public void SignUp(string appId, string userName, string description, Texture2D profileImage, Action<User, Error> callback)
		{
			WWWForm form = new WWWForm();
			form.AddField("name", userName ?? string.Empty);
			form.AddField("description", description ?? string.Empty);
			if (profileImage != null) {
				form.AddBinaryData("profile_image", profileImage.EncodeToPNG(), "profile_image.png", "image/png");
			}
			ApiRequest.Send<User>(client, false, ApiRequest.Url("/apps/" + WWW.EscapeURL(appId) + "/users"), form, User.ParseJson, (User user, Error error) => {
				if (error == null) {
					SaveSignUpUser(user);
				}
				callback(user, error);
			});
		}

		/// <summary>
		/// Gets an access token that lasts lifeTime seconds and makes the user the current user.
		/// A still valid session of the same user is kept unless refresh is set; the callback then
		/// gets no agreement status.
		/// </summary>
		public void LogIn(string userId, string userToken, int lifeTime, bool refresh, Action<UserAgreementStatus, Error> callback)
		{
			if (!refresh && client.AccessToken.IsValid() && client.User != null && client.User.Id == userId) {
				callback(null, null);
				return;
			}
			WWWForm form = new WWWForm();
			form.AddField("user_id", userId);
			form.AddField("token", userToken);
			form.AddField("life_time", lifeTime);
			// {"access_token": "...", "expires_in": seconds, "user": {...}, "user_agreement_status": {...}}
			ApiRequest.Send(client, false, ApiRequest.Url("/sessions"), form, (string text, Error error) => {
				IDictionary<string, object> json = error == null ? Json.Deserialize(text) as IDictionary<string, object> : null;
				if (error == null && (json == null || !(json.ContainsKey("user") && json["user"] is IDictionary<string, object>))) {
					error = new Error(Error.ErrorCode.InvalidJson);
				}
				if (error != null) {
					callback(null, error);
					return;
				}
				client.AccessToken.Set(ModelJson.GetString(json, "access_token"), (int)ModelJson.GetUInt(json, "expires_in"));
				User user = User.FromJson((IDictionary<string, object>)json["user"]);
				user.Token = userToken;
				client.User = user;
				IDictionary<string, object> status = json.ContainsKey("user_agreement_status") ? json["user_agreement_status"] as IDictionary<string, object> : null;
				callback(UserAgreementStatus.FromJson(status ?? new Dictionary<string, object>()), null);
			});
		}

		// Logs in again with the current user, or else the last signed-up one; NotSignUp when
		// there is neither.
		public void ReLogIn(Action<Error> callback)
		{
			User user = client.User;
			if (user == null || string.IsNullOrEmpty(user.Id) || string.IsNullOrEmpty(user.Token)) {
				List<User> users = LoadSignedUpUsers();
				user = users.Count > 0 ? users[users.Count - 1] : null;
			}
			if (user == null) {
				callback(new Error(Error.ErrorCode.NotSignUp));
				return;
			}
			LogIn(user.Id, user.Token, DefaultTokenLifeTime, true, (UserAgreementStatus status, Error error) => {
				FASEvent.ValidateUserAgreement(status);
				callback(error);
			});
		}

		// Drops the session; the user stays current, so ReLogIn can start a new one.
		public void LogOut()
		{
			AccessToken.Clear();
		}

		public void LoadSnsAccounts(Action<IList<SnsAccount>, Error> callback)
		{
			ApiRequest.SendList<SnsAccount>(client, true, ApiRequest.Url("/account/sns_accounts"), null, SnsAccount.ParseJsonSnsAccountList, (IList<SnsAccount> accounts, ListMeta meta, Error error) => callback(accounts, error));
		}

		public void SetSnsAccount(string uid, string provider, Action<SnsAccount, Error> callback)
		{
			WWWForm form = new WWWForm();
			form.AddField("uid", uid);
			form.AddField("provider", provider);
			ApiRequest.Send<SnsAccount>(client, true, ApiRequest.Url("/account/sns_accounts"), form, SnsAccount.ParseJson, callback);
		}

		public void DeleteSnsAccount(string id, Action<Error> callback)
		{
			ApiRequest.Send(client, true, ApiRequest.Url("/account/sns_accounts/" + WWW.EscapeURL(id)), ApiRequest.MethodForm("delete"), callback);
		}

		// The account as the server has it; the answer is cached for GetAccountFromCache.
		public void GetAccount(Action<User, Error> callback)
		{
			ApiRequest.Send(client, true, ApiRequest.Url("/account"), null, OnAccount(callback));
		}

		// The last cached account; a request when nothing is cached yet or the cache holds
		// another user's account (an earlier login on this device).
		public void GetAccountFromCache(Action<User, Error> callback)
		{
			string text = TextCache.Load(AccountCacheKey);
			Error error = null;
			User user = text == null ? null : User.ParseJson(text, out error);
			if (text == null || (error == null && client.User != null && user.Id != client.User.Id)) {
				GetAccount(callback);
				return;
			}
			callback(user, error);
		}

		public void PatchAccount(string name, string description, Texture2D profileImage, Action<User, Error> callback)
		{
			WWWForm form = ApiRequest.MethodForm("patch");
			form.AddField("name", name ?? string.Empty);
			form.AddField("description", description ?? string.Empty);
			if (profileImage != null) {
				form.AddBinaryData("profile_image", profileImage.EncodeToPNG(), "profile_image.png", "image/png");
			}
			ApiRequest.Send(client, true, ApiRequest.Url("/account"), form, OnAccount(callback));
		}

		// Totals since sign-up, not increments.
		public void SendStats(uint launchCount, uint launchTime, Action<User, Error> callback)
		{
			WWWForm form = ApiRequest.MethodForm("put");
			form.AddField("launch_count", launchCount.ToString());
			form.AddField("launch_time", launchTime.ToString());
			ApiRequest.Send(client, true, ApiRequest.Url("/account/stats"), form, OnAccount(callback));
		}

		public void GetUser(string id, Action<User, Error> callback)
		{
			ApiRequest.Send<User>(client, true, ApiRequest.Url("/users/" + WWW.EscapeURL(id)), null, User.ParseJson, callback);
		}

		public void GetOfficialUser(Action<User, Error> callback)
		{
			ApiRequest.Send<User>(client, true, ApiRequest.Url("/users/official"), null, User.ParseJson, callback);
		}

		// The users linked to an SNS account.
		public void GetUserList(string uid, string provider, Action<IList<User>, Error> callback)
		{
			ApiRequest.SendList<User>(client, true, ApiRequest.Url("/users" + ApiRequest.Query("uid", uid, "provider", provider)), null, User.ParseJsonUserList, (IList<User> users, ListMeta meta, Error error) => callback(users, error));
		}

		public void GetUserList(string uid, string provider, string query, uint? page, Action<IList<User>, ListMeta, Error> callback)
		{
			ApiRequest.SendList<User>(client, true, ApiRequest.Url("/users" + ApiRequest.Query("uid", uid, "provider", provider, "query", query, "page", page)), null, User.ParseJsonUserList, callback);
		}

		// The users whose name contains the text.
		public void GetUserList(string name, uint? page, Action<IList<User>, ListMeta, Error> callback)
		{
			ApiRequest.SendList<User>(client, true, ApiRequest.Url("/users" + ApiRequest.Query("query", name, "page", page)), null, User.ParseJsonUserList, callback);
		}

		// A user signed up again replaces its entry and becomes the last one.
		public void SaveSignUpUser(User user)
		{
			List<User> users = LoadSignedUpUsers();
			users.RemoveAll((User u) => u.Id == user.Id);
			users.Add(user);
			List<object> list = new List<object>();
			foreach (User u in users) {
				list.Add(new Dictionary<string, object> { { "id", u.Id }, { "name", u.Name }, { "token", u.Token } });
			}
			KeyValueDataStorageService.Set(SignedUpUsersKey, Json.Serialize(list));
		}

		public List<User> LoadSignedUpUsers()
		{
			List<User> users = new List<User>();
			string text = KeyValueDataStorageService.Get(SignedUpUsersKey);
			List<object> list = text != null ? Json.Deserialize(text) as List<object> : null;
			if (list != null) {
				foreach (object item in list) {
					IDictionary<string, object> dict = item as IDictionary<string, object>;
					if (dict != null) {
						users.Add(User.FromJson(dict));
					}
				}
			}
			return users;
		}

		// Caches the account answer and brings the current user's profile up to date.
		private Action<string, Error> OnAccount(Action<User, Error> callback)
		{
			return (string text, Error error) => {
				User account = null;
				if (error == null) {
					account = User.ParseJson(text, out error);
				}
				if (error == null) {
					TextCache.Save(AccountCacheKey, text);
					if (client.User != null && client.User.Id == account.Id) {
						client.User.Name = account.Name;
						client.User.Description = account.Description;
						client.User.LaunchCount = account.LaunchCount;
						client.User.LaunchTime = account.LaunchTime;
					}
				}
				callback(account, error);
			};
		}
	}
}
