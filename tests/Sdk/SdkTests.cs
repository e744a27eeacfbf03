// The SDK's core jobs from FAS.Init() on the player loop against the server stand-in, as the
// game reaches them (Scene_Title's community button, the account, search, the user agreement,
// the NG word filter), then the error paths.
using System;
using System.Collections.Generic;
using System.IO;
using Cyvanix.AppSteroid;
using Cyvanix.AppSteroid.Models;
using Cyvanix.AppSteroid.Util;
using SdkServer;
using UnityEngine;
using Xunit;

namespace Tests.Sdk
{
	public class SdkTests : SdkNet
	{
		[Fact]
		public void SignUpThenLogInWithTheStoredUser()
		{
			Started();
			Call<User>(cb => FASUser.GetAccount(cb));	// the first user's account is cached
			var (user, error) = Call<User>(cb => FASUser.SignUp("Taro", cb));
			Assert.Null(error);
			List<User> users = FASUser.LoadSignedUpUsers();
			User last = users[users.Count - 1];
			Assert.Equal(2, users.Count);
			Assert.Equal(user.Id, last.Id);

			Assert.Null(Call(cb => FASUser.LogIn(last.Id, last.Token, cb)));
			Assert.Equal("Taro", FAS.CurrentUser.Name);
			Assert.Equal("Taro", Call<User>(cb => FASUser.GetAccountFromCache(cb)).Item1.Name);
			Assert.Equal(401, Call(cb => FASUser.LogIn(last.Id, "not-the-token", true, cb)).Code);
		}

		[Fact]
		public void DeleteAllSignedUpUsersLogsOutAndTheNextStartSignsUpAnew()
		{
			Started();
			string deleted = FAS.CurrentUser.Id;
			FASUser.DeleteAllSignedUpUsers();
			Assert.Empty(FASUser.LoadSignedUpUsers());
			Assert.False(FASUser.IsLoggedIn());
			Assert.Null(FAS.CurrentUser);

			NextStart();
			Started();
			Assert.NotEqual(deleted, Assert.Single(FASUser.LoadSignedUpUsers()).Id);
		}

		[Fact]
		public void AccountGetAndPatch()
		{
			Started();
			var (patched, error) = Call<User>(cb => FASUser.PatchAccount("Hanako", "likes golf", null, cb));
			Assert.Null(error);
			Assert.Equal("Hanako", FAS.CurrentUser.Name);
			Assert.Equal("likes golf", Call<User>(cb => FASUser.GetAccount(cb)).Item1.Description);
			Assert.Equal("Hanako", Call<User>(cb => FASUser.GetAccountFromCache(cb)).Item1.Name);
		}

		[Fact]
		public void APreferenceRequestThatFailsOnResumeIsRetriedUntilTheServerAnswers()
		{
			Started();
			AppPreference loaded = FAS.AppPreference;
			int port = new Uri("https://" + Server).Port;
			TextWriter console = Console.Error;
			var log = new StringWriter();
			Console.SetError(log);
			try {
				SdkServerHost.Stop();
				FAS.Instance.gameObject.SendMessage("OnApplicationPause", false, SendMessageOptions.RequireReceiver);
				RunUntil(() => false, 120);	// the request fails, and again after 1 s
			} finally {
				Console.SetError(console);
				SdkServerHost.Start(port);
			}
			Assert.DoesNotContain("Exception", log.ToString());
			Assert.Same(loaded, FAS.AppPreference);

			Assert.True(RunUntil(() => FAS.AppPreference != loaded));
			Assert.True(FASUser.IsLoggedIn());
		}

		[Fact]
		public void UserSearchByName()
		{
			Started();
			string name = "Golfer" + Guid.NewGuid().ToString("N").Substring(0, 8);
			Call<User>(cb => FASUser.SignUp(name, cb));
			var (users, meta, error) = CallList<IList<User>>(cb => FASUser.GetUserList(name, null, cb));
			Assert.Null(error);
			Assert.Contains(users, u => u.Name == name);
		}

		[Fact]
		public void UserAgreementIsAskedUntilAccepted()
		{
			int asked = 0;
			Action<UserAgreementStatus> onRequired = status => asked++;
			FASEvent.OnUserAgreementRequired += onRequired;
			try {
				Started();
				Assert.Equal(1, asked);		// the new user's automatic log-in
				Assert.False(string.IsNullOrEmpty(Call<UserAgreement>(cb => FASUtility.GetUserAgreement(cb)).Item1.Text));
				var (status, error) = Call<UserAgreementStatus>(cb => FASUtility.AcceptUserAgreement(cb));
				Assert.Equal(UserAgreementStatus.AgreementState.Accepted, status.State);
				User me = FAS.CurrentUser;
				Assert.Null(Call(cb => FASUser.LogIn(me.Id, me.Token, true, cb)));
				Assert.Equal(1, asked);
			} finally {
				FASEvent.OnUserAgreementRequired -= onRequired;
			}
		}

		[Fact]
		public void WordFilterFindsNgWords()
		{
			Assert.True(WordFilter.IsNG("what a BADWORD, really"));	// a whole word of the first list
			Assert.True(WordFilter.IsNG("xxforbiddenxx"));			// anywhere, for the second list
			Assert.False(WordFilter.IsNG("badwords are fine"));		// the first list needs the whole word
		}

		[Fact]
		public void ErrorPaths()
		{
			// before provisioning
			Assert.Equal((int)Error.ErrorCode.NotInitialized, Call<User>(cb => FASUser.SignUp(cb)).Item2.Code);

			// no user signed up on this device yet
			FAS.Init();
			Assert.Equal((int)Error.ErrorCode.NotSignUp, Call(cb => FASUser.RelogIn(cb)).Code);

			// nothing listens at the endpoint: provisioning gets the runner's network error and retries
			Fresh("https://127.0.0.1:9/");
			FAS.Init();
			Assert.True(RunUntil(() => FAS.initializeError != null));
			Assert.Equal(-1, FAS.initializeError.Code);
			Assert.Equal("Cannot connect to destination host", FAS.initializeError.Message);
			Assert.False(FAS.ProvisioningIsReday);
		}
	}
}
