// The start: the host's part of the engine and no more. Unity would load the first scene, whose
// root objects carry the managers that the game reaches as singletons, and tick it; here the host
// makes those root objects (wired as the scene holds them, with blank objects where the scene
// holds art), starts the SDK server stand-in on 127.0.0.1, points the SDK's provisioning at it and
// runs the engine stand-in's player loop. The title scene itself is a prefab that is not written:
// the engine stand-in's blank placeholder stands for it.
using System;
using System.IO;
using System.Reflection;
using Cyvanix.AppSteroid;
using SdkServer;
using UnityEngine;

namespace Example
{
	static class Program
	{
		static int sFrames;

		static int Main()
		{
			// a new device: its own data folder, so every run starts as a first install
			string data = Path.Combine(Path.GetTempPath(), "appsteroid-example-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data);
			Console.WriteLine("device data folder: " + Application.persistentDataPath);

			string server = SdkServerHost.Start();
			FASConfig.Instance.provisioningEndPoint = "https://" + server + "/";
			Console.WriteLine("SDK server stand-in: https://" + server + "/ (provisioning endpoint of the SDK)");

			SceneManager scene = FirstScene();
			Console.WriteLine("first scene's root objects: SceneManager (LoadingManager), DM, Scene_Help, PointGetProduction, AdManager");

			// the title scene is built under SceneManager, beside its LoadingManager
			bool ok = RunUntil(() => scene.transform.childCount > 1 && !scene.GetFadeFlg());
			Say("scene loaded: " + (ok && scene.CheckNowScene(SceneManager.SceneType.TITLE) ? "TITLE, " + scene.transform.GetChild(1).name + " (a blank placeholder for the prefab)" : "none"));
			ok = ok && RunUntil(() => FAS.ProvisioningIsReday);
			Say("SDK provisioned: " + (ok ? "api host " + FAS.Host : "no (" + FAS.initializeError + ")"));
			ok = ok && RunUntil(() => FASUser.IsLoggedIn() && FAS.CurrentUser != null);
			Say("SDK logged in: " + (ok ? "user " + FAS.CurrentUser.Id + " \"" + FAS.CurrentUser.Name + "\"" : "no"));
			ok = ok && RunUntil(() => FAS.OfficialUser != null);
			Say("SDK official user: " + (ok ? FAS.OfficialUser.Name : "none"));

			// the engine saves PlayerPrefs when the player quits
			PlayerPrefs.Save();
			Console.WriteLine("saved data:");
			if (FAS.Instance != null)
				Console.WriteLine("  FasKeyValueData.json: signed-up SDK users on this device: " + FASUser.LoadSignedUpUsers().Count);
			// the keys that the SDK's start writes
			foreach (string key in new[] { "FASVersion", "FASLocale", "AppSteroidUUID", "FASEnvironment", "Cyvanix.AppSteroid.Host", "AccessToken", "ExpiresAt" })
				Console.WriteLine("  PlayerPrefs " + key + " = " + PlayerPrefs.GetString(key));
			SdkServerHost.Stop();
			Directory.Delete(data, true);
			return ok ? 0 : 1;
		}

		static void Say(string what)
		{
			Console.WriteLine("frame " + sFrames + " (" + Time.time.ToString("0.00") + " s): " + what);
		}

		// the first scene's root objects: the managers that the start reaches
		static SceneManager FirstScene()
		{
			GameObject root = new GameObject("SceneManager");
			root.SetActive(false);
			SceneManager scene = root.AddComponent<SceneManager>();
			scene.mLoadingManager = Make<LoadingManager>("LoadingManager", root.transform, "loadingObject", Blank("Loading", false));

			new GameObject("DM").AddComponent<DM>();
			Make<Scene_Help>("Scene_Help", null, "spriteRenderer", Blank("HelpSprite", false).AddComponent<SpriteRenderer>());
			GameObject point = Blank("GetPoint", true);
			point.AddComponent<MeshRenderer>();
			Make<PointGetProduction>("PointGetProduction", null, "pointAnchor", Blank("PointAnchor", true).transform,
				"getPoint", point.AddComponent<TextMesh>(), "getEffect", Blank("GetEffect", true).AddComponent<ParticleSystem>());
			new GameObject("AdManager").AddComponent<AdManager>();
			root.SetActive(true);
			return scene;
		}

		static GameObject Blank(string name, bool active)
		{
			GameObject go = new GameObject(name);
			go.SetActive(active);
			return go;
		}

		// a component on a new object, its fields set (name, value, ...) before Awake, as the
		// scene file sets them
		static T Make<T>(string name, Transform parent, params object[] fields) where T : Component
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			go.transform.parent = parent;
			T c = go.AddComponent<T>();
			for (int i = 0; i < fields.Length; i += 2)
				typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, fields[i + 1]);
			go.SetActive(true);
			return c;
		}

		// frames of the player loop a real millisecond apart (HTTP answers arrive meanwhile), at
		// most a minute of game time
		static bool RunUntil(Func<bool> done)
		{
			for (int n = 0; n < 3600 && !done(); n++, sFrames++) {
				PlayerLoop.RunFrame();
				System.Threading.Thread.Sleep(1);
			}
			return done();
		}
	}
}
