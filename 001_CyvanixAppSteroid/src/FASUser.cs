/*
 * Static facade for user accounts. Sign-up, log-in, SNS linking and account lookups mostly forward
 * to FAS.Instance.Client.UserServece, and sign-up and the main log-in overload first return a
 * NotInitialized error when provisioning is not ready. RelogIn takes credentials from the current
 * user, or else from the last locally saved signed-up user. Hidden user IDs live in memory in
 * HiddenUsers and are mirrored to a newline-separated file under FAS.persistentDataPath. Reads and
 * rewrites of that file run on new background threads serialized by one shared lock, while the
 * in-memory list changes on the calling thread, or through Dispatcher.Invoke when loading.
 */
using Cyvanix.AppSteroid.Models;
using Cyvanix.AppSteroid.Services;
using Cyvanix.AppSteroid.Util;
using Cyvanix.AppSteroid.Services.Api;
using UnityEngine;
using System;
using System.IO;
using System.Threading;
using Thread = System.Threading.Thread;
using System.Collections;
using System.Collections.Generic;
using Cyvanix.AppSteroid;


namespace Cyvanix.AppSteroid {
	public class FASUser {

		/// <summary>
		/// Held by the load, remove and add worker threads so that no two of them read or rewrite
		/// the hidden-user file at the same time.
		/// </summary>
		private static object lockHiddenFile = new object();
		private static readonly string HiddenUserListCacheFileName = "FasHiddenUserList.txt";

		/// <summary>
		/// AddHiddenUser and LoadHiddenUsers check Contains before adding, so these paths add no
		/// duplicate IDs; the list changes before the matching file write completes.
		/// </summary>
		public static List<string> HiddenUsers = new List<string>();

		/// <summary>
		/// Raised synchronously on the caller's thread by AddHiddenUser, even when the ID was
		/// already hidden, and before the file write starts.
		/// </summary>
		public static event Action<User> OnHiddenUserAdded;

		// サインアップ
		public static void SignUp(Action<User, Error> callback) {
			SignUp(string.Empty, callback);
		}

		// サインアップ
		public static void SignUp(string userName, Action<User, Error> callback) {
			SignUp(userName, string.Empty, null, callback);
		}

		// サインアップ
		public static void SignUp(string userName, string description, Action<User, Error> callback) {
			SignUp(userName, description, null, callback);
		}

		// サインアップ
		public static void SignUp(string userName, Texture2D profileImage, Action<User, Error> callback) {
			SignUp(userName, string.Empty, profileImage, callback);
		}

		// サインアップ
		public static void SignUp(string userName, string description, Texture2D profileImage, Action<User, Error> callback) {
			// Without provisioning, the callback gets a null user and a NotInitialized error with
			// code 1, and no request is made.
			if (!FAS.ProvisioningIsReday) {
				callback.Invoke(null, new Error(1, Error.ErrorCode.NotInitialized.ToString()));
				return;
			}
			FAS.Instance.Client.UserServece.SignUp(FASConfig.Instance.appId, userName, description, profileImage, callback);
		}

		// AndroidのPersistentフォルダ内のUserCertificationファイルを削除して、未ログイン状態に戻す
		public static void DeleteAllSignedUpUsers() {
			// Acts only on Android or iOS, and both platforms go through PersistentServiceAndroid;
			// elsewhere the stored users are left untouched.
			if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) {
				return;
			}
			List<User> users = LoadSignedUpUsers();
			foreach (var user in users) {
				PersistentServiceAndroid.DeleteUserCertificationWithUserIdentifier(user.Id, FASConfig.Instance.appId, FASConfig.Instance.environment);
			}
		}

		// ログイン
		public static void LogIn(string userId, string userToken, Action<Error> callback) {
			LogIn(userId, userToken, UserService.DefaultTokenLifeTime, false, callback);
		}

		// ログイン
		public static void LogIn(string userId, string userToken, bool refleshAccessToken, Action<Error> callback) {
			LogIn(userId, userToken, UserService.DefaultTokenLifeTime, refleshAccessToken, callback);
		}

		// ログイン
		public static void LogIn(string userId, string userToken, int lifeTime, bool refleshAccessToken, Action<Error> callback) {
			if (!FAS.ProvisioningIsReday) {
				callback.Invoke(new Error(1, Error.ErrorCode.NotInitialized.ToString()));
				return;
			}
			// Every response's agreement state goes to FASEvent.ValidateUserAgreement before the
			// caller's callback receives the error.
			FAS.Instance.Client.UserServece.LogIn(userId, userToken, lifeTime, refleshAccessToken, (userAgreementState, error) => {
				FASEvent.ValidateUserAgreement(userAgreementState);
				callback(error);
			});
		}

		// ログイン
		public static void LogIn(Action<Error> callback) {
			FASUser.RelogIn(callback);
		}

		// アクセストークン再取得
		public static void RelogIn(Action<Error> callback) {
			// The in-memory current user wins only if both Id and Token are non-empty; log-in then
			// uses the default lifetime and no token refresh.
			if (FAS.CurrentUser != null && !string.IsNullOrEmpty(FAS.CurrentUser.Id) && !string.IsNullOrEmpty(FAS.CurrentUser.Token)) {
				LogIn(FAS.CurrentUser.Id, FAS.CurrentUser.Token, false, callback);
				return;
			}
			List<User> signedUpUser = LoadSignedUpUsers();
			if (signedUpUser.Count > 0) {
				// The last saved user is used, e.g. with three saved users the one at index 2;
				// with none the callback gets NotSignUp.
				var user = signedUpUser[signedUpUser.Count - 1];
				LogIn(user.Id, user.Token, false, callback);
			} else {
				callback.Invoke(new Error(Error.ErrorCode.NotSignUp));
			}
		}

		// ログアウト
		public static void LogOut() {
			FAS.Instance.Client.UserServece.LogOut();
		}

		// ログイン中か
		public static bool IsLoggedIn() {
			// Checks run in this order so that no later member access happens on null; a present
			// but invalid token also yields false.
			if (!FAS.ProvisioningIsReday) {
				return false;
			}
			if (FAS.Instance == null) {
				return false;
			}
			if (FAS.Instance.Client == null) {
				return false;
			}
			if (FAS.Instance.Client.AccessToken == null) {
				return false;
			}
			return FAS.Instance.Client.AccessToken.IsValid();
		}

		// ログイン中のユーザーと連携中のSNS一覧を取得
		public static void GetSnsAccountList(Action<IList<SnsAccount>, Error> callback) {
			FAS.Instance.Client.UserServece.LoadSnsAccounts(callback);
		}

		// SNSアカウントの連携登録
		public static void SetSnsAccount(string uid, string provider, Action<SnsAccount, Error> callback) {
			FAS.Instance.Client.UserServece.SetSnsAccount(uid, provider, callback);
		}

		// SNSアカウントの連携解除
		public static void DeleteSnsAccount(string id, Action<Error> callback) {
			FAS.Instance.Client.UserServece.DeleteSnsAccount(id, callback);
		}

		// ログイン中のユーザーのアカウント情報を取得
		public static void GetAccount(Action<User, Error> callback) {
			FAS.Instance.Client.UserServece.GetAccount(callback);
		}

		// ログイン中のユーザーのアカウント情報を取得（キャッシュから）
		public static void GetAccountFromCache(Action<User, Error> callback) {
			FAS.Instance.Client.UserServece.GetAccountFromCache(callback);
		}

		// ログイン中のユーザーのアカウント情報を更新
		public static void PatchAccount(string name, string description, Texture2D profileImage, Action<User, Error> callback) {
			FAS.Instance.Client.UserServece.PatchAccount(name, description, profileImage, callback);
		}

		// ログイン中のユーザーの起動回数、起動時間を送信
		public static void SendStats(uint launchCount, uint launchTime, Action<User, Error> callback) {
			FAS.Instance.Client.UserServece.SendStats(launchCount, launchTime, callback);
		}

		// 指定されたユーザー情報を取得
		public static void GetUser(string id, Action<User, Error> callback) {
			FAS.Instance.Client.UserServece.GetUser(id, callback);
		}

		// 公式アカウントの情報を取得
		public static void GetOfficialUser(Action<User, Error> callback) {
			FAS.Instance.Client.UserServece.GetOfficialUser(callback);
		}

		// 指定されたSNSアカウントに紐づくユーザー一覧を取得
		public static void GetUserList(string uid, string provider, Action<IList<User>, Error> callback) {
			FAS.Instance.Client.UserServece.GetUserList(uid, provider, callback);
		}

		// 指定されたSNSアカウントに紐づくユーザー一覧を取得　ページング有り
		public static void GetUserList(string uid, string provider, string query, uint? page, Action<IList<User>, ListMeta, Error> callback) {
			FAS.Instance.Client.UserServece.GetUserList(uid, provider, query, page, callback);
		}

		// 入力したクエリに一致するユーザー一覧を取得	
		public static void GetUserList(string name, uint? page, Action<IList<User>, ListMeta, Error> callback) {
			FAS.Instance.Client.UserServece.GetUserList(name, page, callback);
		}

		// サインアップ済みユーザー情報の保存
		public static void SaveSignUpUser(User user) {
			FAS.Instance.Client.UserServece.SaveSignUpUser(user);
		}

		// サインアップ済みユーザー情報の読込
		public static List<User> LoadSignedUpUsers() {
			return FAS.Instance.Client.UserServece.LoadSignedUpUsers();
		}

		/// <summary>
		/// With no file, the callback runs synchronously with an empty list. Otherwise a new thread
		/// reads the file, and each line becomes a User built from that line with the other
		/// constructor arguments empty.
		/// </summary>
		public static void LoadHiddenUsers(Action<List<User>> callback) {
			string filePath = Path.Combine(FAS.persistentDataPath, HiddenUserListCacheFileName);
			if (!File.Exists(filePath)) {
				callback.Invoke(new List<User>());
				return;
			}
			new Thread(new ThreadStart(() => {
				List<User> users = new List<User>();
				string[] userIds;
				lock (lockHiddenFile) {
					userIds = File.ReadAllLines(filePath);
				}
				foreach (var userId in userIds) {
					users.Add(new User(string.Empty, userId, string.Empty, string.Empty));
				}
				// Merging and the callback run through Dispatcher.Invoke rather than on the worker
				// thread; loaded IDs are only added, and IDs already in memory stay.
				Dispatcher.Invoke(() => {
					foreach (var u in users) {
						if (!FASUser.HiddenUsers.Contains(u.Id)) {
							FASUser.HiddenUsers.Add(u.Id);
						}
					}
					callback.Invoke(users);
				});
			})).Start();
		}

		/// <summary>
		/// Memory is cleared first, then the file is deleted on the calling thread without taking
		/// lockHiddenFile.
		/// </summary>
		public static void ClearHiddenUsers() {
			HiddenUsers.Clear();
			string filePath = Path.Combine(FAS.persistentDataPath, HiddenUserListCacheFileName);
			if (File.Exists(filePath)) {
				File.Delete(filePath);
			}
		}

		public static void RemoveHiddenUser(User user) {
			// The in-memory list alone decides: an ID not held there returns early and leaves the
			// file as it is.
			if (!HiddenUsers.Contains(user.Id)) {
				return;
			}
			HiddenUsers.Remove(user.Id);
			string filePath = Path.Combine(FAS.persistentDataPath, HiddenUserListCacheFileName);
			new Thread(new ThreadStart(() => {
				string[] userIds = null;
				lock (lockHiddenFile) {
					if (File.Exists(filePath)) {
						userIds = File.ReadAllLines(filePath);
					}
					if (userIds == null || userIds.Length == 0) {
						// Returning inside the lock ends the worker thread without writing when
						// the file is missing or has no lines.
						return;
					}
					string str = string.Empty;
					foreach (var id in userIds) {
						// Matching is by substring, so any line that contains the ID is dropped;
						// the other lines are rejoined, each ending in \n.
						if (id.Contains(user.Id)) {
							continue;
						}
						str += id + "\n";
					}
					File.WriteAllText(filePath, str);
				}
			})).Start();
		}

		public static void AddHiddenUser(User user) {
			if (!HiddenUsers.Contains(user.Id)) {
				HiddenUsers.Add(user.Id);
			}

			if (OnHiddenUserAdded != null) {
				OnHiddenUserAdded.Invoke(user);
			}

			string filePath = Path.Combine(FAS.persistentDataPath, HiddenUserListCacheFileName);
			// The ID is appended whether or not the file already lists it, because the Contains
			// check above covers only memory; the read and the full rewrite happen under one lock.
			new Thread(new ThreadStart(() => {
				lock (lockHiddenFile) {
					string str = string.Empty;
					if (File.Exists(filePath)) {
						str = File.ReadAllText(filePath);
					}
					str += user.Id + "\n";
					File.WriteAllText(filePath, str);
				}
			})).Start();
		}
	}
}
