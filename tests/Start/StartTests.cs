// The start as example/ runs it: the first scene's root objects, the player loop, the title scene
// loaded and the SDK (started by SceneManager's Start) provisioned and logged in against the
// server stand-in; then the title's community button. The title scene's prefab is not written:
// where a test needs its script, the script goes on the blank placeholder with blank objects in
// the fields the prefab wires.
using System;
using System.Reflection;
using Cyvanix.AppSteroid;
using UnityEngine;
using Xunit;
using GuiSceneManager = UnityEngine.SceneManagement.SceneManager;

namespace Tests.Start
{
	public class StartTests : Tests.Sdk.SdkNet
	{
		// the first scene's root objects as the example makes them; frames until the title is
		// loaded and the SDK logged in
		static SceneManager Started()
		{
			GameObject root = new GameObject("SceneManager");
			root.SetActive(false);
			SceneManager scene = root.AddComponent<SceneManager>();
			scene.mLoadingManager = Wired<LoadingManager>("LoadingManager", root.transform);
			new GameObject("DM").AddComponent<DM>();
			Wired<Scene_Help>("Scene_Help");
			GameObject point = new GameObject("GetPoint");
			point.AddComponent<MeshRenderer>();
			Wired<PointGetProduction>("PointGetProduction", null, "getPoint", point.AddComponent<TextMesh>());
			new GameObject("AdManager").AddComponent<AdManager>();
			root.SetActive(true);
			Assert.True(RunUntil(() => scene.transform.childCount > 1 && !scene.GetFadeFlg() && FASUser.IsLoggedIn() && FAS.CurrentUser != null));
			return scene;
		}

		// a component on a new object; the fields its scene or prefab wires (objects, transforms,
		// engine and plugin components, arrays of them) get blank ones before Awake
		static T Wired<T>(string name, Transform parent = null, params object[] fields) where T : Component
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			go.transform.parent = parent;
			T c = go.AddComponent<T>();
			for (int i = 0; i < fields.Length; i += 2)
				typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(c, fields[i + 1]);
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)) {
				Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
				bool wired = f.IsPublic || f.IsDefined(typeof(SerializeField));
				if (!wired || f.GetValue(c) != null || t.Assembly == typeof(SceneManager).Assembly || !(t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)))
					continue;
				if (!f.FieldType.IsArray) {
					f.SetValue(c, Blank(f.Name, t));
					continue;
				}
				Array list = Array.CreateInstance(t, 6);
				for (int i = 0; i < 6; i++)
					list.SetValue(Blank(f.Name + i, t), i);
				f.SetValue(c, list);
			}
			go.SetActive(true);
			return c;
		}

		static object Blank(string name, Type t)
		{
			GameObject go = new GameObject(name);
			return t == typeof(GameObject) ? go : t == typeof(Transform) ? go.transform : (object)go.AddComponent(t);
		}

		[Fact]
		public void StartLoadsTheTitleAndTheSdkProvisionsAndLogsIn()
		{
			SceneManager scene = Started();
			Assert.True(scene.CheckNowScene(SceneManager.SceneType.TITLE));
			Assert.Equal("Scene_Title(Clone)", scene.transform.GetChild(1).name);
			Assert.Equal(Server, FAS.Host);
			Assert.Equal(FAS.CurrentUser.Id, Assert.Single(FASUser.LoadSignedUpUsers()).Id);
		}

		// The stored user from the SDK's start logs in; with none stored, the button signs one up
		// first. Menu buttons are locked until 1 s after the GUI's callback.
		[Fact]
		public void CommunityButtonLogsInOrSignsUpThenTheGuiOpensAndReturns()
		{
			SceneManager scene = Started();
			PlayerPrefs.SetInt(TutorialManager.ALREADY_PLAYED_TUTORIAL, 1);	// no tutorial prompt over the title
			Wired<TutorialManager>("TutorialManager");
			Wired<CaddieManager>("CaddieManager");
			Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
			Scene_Title title = Wired<Scene_Title>("Scene_Title", scene.transform.GetChild(1));
			PlayerLoop.RunFrame();

			foreach (bool stored in new[] { true, false }) {
				string before = FAS.CurrentUser.Id;
				if (!stored)
					Cyvanix.AppSteroid.Services.UserService.DeleteSignUpUserList();
				title.ClickCommunityButton();
				Assert.True(RunUntil(() => GuiSceneManager.GetActiveScene().name == FASGui.CyvanixGUISceneName));
				Assert.Equal(stored ? FASGui.Mode.RANKING : FASGui.Mode.RANKING_SIGNUP, FASGui.SelectedMode);
				Assert.Equal(Assert.Single(FASUser.LoadSignedUpUsers()).Id, FAS.CurrentUser.Id);
				Assert.Equal(stored, FAS.CurrentUser.Id == before);
				Assert.Equal(0f, camera.transform.localScale.z);
				title.ClickSingleButton();
				Assert.False(scene.CheckNextScene(SceneManager.SceneType.AREA_SELECT));

				FASGui.CloseGUI();	// the user leaves the community GUI
				Assert.Equal(1f, camera.transform.localScale.z);
				title.ClickSingleButton();
				Assert.False(scene.CheckNextScene(SceneManager.SceneType.AREA_SELECT));
				RunUntil(() => false, 61);
			}
			title.ClickSingleButton();
			Assert.True(scene.CheckNextScene(SceneManager.SceneType.AREA_SELECT));
		}
	}
}
