// Shared set-up for the SDK tests: an empty scene and a fresh device (no FAS instance, no
// stored users, token or caches, no ad granted), the SDK server stand-in (started once), FASConfig's
// provisioning endpoint pointed at it, and Call helpers that tick the player loop until the
// SDK calls back.
using System;
using System.Reflection;
using Cyvanix.AppSteroid;
using Cyvanix.AppSteroid.Models;
using Cyvanix.AppSteroid.Services;
using SdkServer;
using UnityEngine;
using Xunit;

namespace Tests.Sdk
{
	public abstract class SdkNet
	{
		protected static string Server;

		protected SdkNet()
		{
			Fresh(null);
		}

		// endPoint: another provisioning endpoint than the server stand-in
		internal static void Fresh(string endPoint)
		{
			PlayerPrefs.DeleteAll();
			KeyValueDataStorageService.DeleteLocalDB();
			TextCache.Clear();
			TapjoyUnity.Tapjoy.SetVideoAvailableForTest(false);
			UnityEngine.Advertisements.Advertisement.SetShowResultForTest(null);
			NextStart();
			if (Server == null) Server = SdkServerHost.Start();
			FASConfig.Instance.provisioningEndPoint = endPoint ?? "https://" + Server + "/";
		}

		// the app's next start on the same device: a new scene and FAS, the device's data kept
		protected static void NextStart()
		{
			PlayerLoop.Reset();
			// FAS keeps its instance and provisioning state in statics for the app's life.
			typeof(FAS).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			typeof(FAS).GetProperty("ProvisioningIsReday").SetValue(null, false);
			FAS.Host = string.Empty;
			FAS.initializeError = null;
			FAS.OfficialUser = null;
		}

		// FAS.Init() and frames until its start-up is through: logged in, stats sent (launch
		// count 1 on the device's first start) and the official user loaded. The first start of
		// the run may outlast the runner's timeout while the server warms up; FAS then retries.
		protected static void Started()
		{
			FAS.Init();
			Assert.True(RunUntil(() => FASUser.IsLoggedIn() && FAS.CurrentUser != null && FAS.CurrentUser.LaunchCount == 1 && FAS.OfficialUser != null, 20000));
		}

		// Frames a real millisecond apart, so that answers arrive within the runner's game-time timeout.
		protected static bool RunUntil(Func<bool> done, int maxFrames = 3000)
		{
			for (int i = 0; i < maxFrames && !done(); i++) {
				PlayerLoop.RunFrame();
				System.Threading.Thread.Sleep(1);
			}
			return done();
		}

		protected static Error Call(Action<Action<Error>> call)
		{
			bool done = false;
			Error error = null;
			call(e => { error = e; done = true; });
			Assert.True(RunUntil(() => done));
			return error;
		}

		protected static (T, Error) Call<T>(Action<Action<T, Error>> call)
		{
			bool done = false;
			(T, Error) result = default;
			call((t, e) => { result = (t, e); done = true; });
			Assert.True(RunUntil(() => done));
			return result;
		}

		protected static (T, ListMeta, Error) CallList<T>(Action<Action<T, ListMeta, Error>> call)
		{
			bool done = false;
			(T, ListMeta, Error) result = default;
			call((t, m, e) => { result = (t, m, e); done = true; });
			Assert.True(RunUntil(() => done));
			return result;
		}
	}
}
