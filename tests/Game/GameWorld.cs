// Shared set-up for the game tests: the first scene's root objects that the code reaches as
// singletons (as example/ makes them), and components wired the way a scene or prefab holds them:
// the named fields set, every other serialized object field given a blank object (the art of the
// real scene; a GameObject field is a part hidden until the code shows it), prefab fields kept
// asleep under an inactive holder. Fields are set before Awake.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
	static class GameWorld
	{
		const BindingFlags ALL = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// an empty scene, a new device's save data, the SDK (that SceneManager starts) pointed at
		// the server stand-in, no ad granted (SdkNet.Fresh), no pause
		public static void Reset()
		{
			Tests.Sdk.SdkNet.Fresh(null);
			StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.NONE);
		}

		static FieldInfo Field(Type t, string name)
		{
			for (; t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, ALL);
				if (f != null)
					return f;
			}
			throw new ArgumentException(name);
		}

		public static void Set(object o, string name, object value) { Field(o.GetType(), name).SetValue(o, value); }

		public static T Get<T>(object o, string name) { return (T)Field(o.GetType(), name).GetValue(o); }

		public static T Make<T>(string name, Transform parent = null, params object[] fields) where T : Component
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			go.transform.parent = parent;
			T c = Add<T>(go, fields);
			go.SetActive(true);
			return c;
		}

		// on an object that is still asleep
		public static T Add<T>(GameObject go, params object[] fields) where T : Component
		{
			return (T)Add(go, typeof(T), 0, fields);
		}

		static Component Add(GameObject go, Type t, int depth, object[] fields)
		{
			Component c = go.AddComponent(t);
			if (c is tk2dSlicedController)
				go.AddComponent<tk2dSlicedSprite>();
			else if (c is tk2dSpriteController)
				go.AddComponent<tk2dSprite>();
			else if (c is TextMesh || (depth > 0 && t.Assembly == typeof(GameSaveData).Assembly && go.GetComponent<Renderer>() == null))
				go.AddComponent<MeshRenderer>();
			for (int i = 0; i < fields.Length; i += 2)
				Set(c, (string)fields[i], fields[i + 1]);
			if (c is MonoBehaviour && depth < 3)
				Fill(c, depth);
			return c;
		}

		static void Fill(Component c, int depth)
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(ALL))
				{
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
						continue;
					object v = f.GetValue(c);
					if (v is UnityEngine.Object ? (UnityEngine.Object)v != null : v != null)
						continue;
					Type ft = f.FieldType, et = ft.IsArray ? ft.GetElementType() : ft;
					if (!Blankable(et))
						continue;
					Transform parent = c.transform;
					if (f.Name.EndsWith("Pref") || f.Name.EndsWith("Prefab"))
					{
						parent = new GameObject("Prefabs").transform;
						parent.gameObject.SetActive(false);
					}
					if (!ft.IsArray)
						f.SetValue(c, Blank(et, f.Name, parent, depth));
					else
					{
						Array a = Array.CreateInstance(et, 2);
						for (int i = 0; i < a.Length; i++)
							a.SetValue(Blank(et, f.Name + i, parent, depth), i);
						f.SetValue(c, a);
					}
				}
		}

		// managers (singletons, the ad manager, the loading manager) are root objects of their own
		static bool Blankable(Type t)
		{
			if (t == typeof(GameObject))
				return true;
			if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t == typeof(AdManager) || t == typeof(LoadingManager))
				return false;
			for (Type b = t; b != null; b = b.BaseType)
				if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(SingletonCustom<>))
					return false;
			return true;
		}

		static object Blank(Type t, string name, Transform parent, int depth)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent;
			if (t == typeof(GameObject))
			{
				go.SetActive(false);
				return go;
			}
			if (t == typeof(Transform))
				return go.transform;
			return Add(go, t, depth + 1, new object[0]);
		}

		static string[] Names<E>() where E : Enum
		{
			string[] names = Enum.GetNames(typeof(E));
			return names[..^1];
		}

		// the sound player with a clip name for every track and effect
		public static AudioManager Audio()
		{
			return Make<AudioManager>("AudioManager", null, "arrayBgmName", Names<AudioManager.BGM_INDEX>(), "arraySeName", Names<AudioManager.SE_INDEX>());
		}

		// the first scene's root objects (as example/ makes them) and the other managers that the
		// scenes reach; frames have run until the start scene (the title) is in and faded in
		public static SceneManager Root()
		{
			GameObject root = new GameObject("SceneManager");
			root.SetActive(false);
			SceneManager scene = root.AddComponent<SceneManager>();
			scene.mLoadingManager = Make<LoadingManager>("LoadingManager", root.transform);
			Audio();
			Make<DM>("DM");
			Make<TouchManager>("TouchManager");
			Make<GlobalCameraManager>("GlobalCameraManager");
			Make<TutorialManager>("TutorialManager");
			Make<Scene_Help>("Scene_Help");
			Make<PointGetProduction>("PointGetProduction");
			new GameObject("NiftyNetwork").AddComponent<NiftyNetwork>();
			new GameObject("AdManager").AddComponent<AdManager>();
			root.SetActive(true);
			PlayerLoop.RunFrame();
			Until(() => !scene.GetFadeFlg());
			return scene;
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++)
				PlayerLoop.RunFrame();
		}

		// frames run until done; their number
		public static int Until(Func<bool> done, int max = 600)
		{
			int n = 0;
			for (; !done(); n++)
			{
				Assert.True(n < max, "timed out");
				PlayerLoop.RunFrame();
			}
			return n;
		}
	}
}
