// Shared set-up for the editor, my-list and gacha tests: the root objects the code reaches as
// singletons, and objects wired the way the inspector wires them (fields set before Awake).
// Prefabs are kept under an inactive holder, so they stay asleep until instantiated.
using System;
using System.Reflection;
using UnityEngine;

namespace Tests.Edit
{
	static class EditWorld
	{
		public static void Set(object o, string field, object value)
		{
			FieldInfo f = null;
			for (Type t = o.GetType(); f == null && t != null; t = t.BaseType)
				f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			f.SetValue(o, value);
		}

		// a component on a new object, its fields set (name, value, ...) before Awake/OnEnable;
		// under the prefab holder it stays asleep
		public static T Make<T>(string name, Transform parent, params object[] fields) where T : Component
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			go.transform.parent = parent;
			T c = go.AddComponent<T>();
			for (int i = 0; i < fields.Length; i += 2)
				Set(c, (string)fields[i], fields[i + 1]);
			go.SetActive(true);
			return c;
		}

		public static GameObject Go(string name, Transform parent = null)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent;
			return go;
		}

		public static Transform Prefabs()
		{
			GameObject holder = new GameObject("Prefabs");
			holder.SetActive(false);
			return holder.transform;
		}

		// SceneManager only for its layer stack (disabled: its Start would load the title scene),
		// AudioManager with the sound off, DM
		public static void Managers()
		{
			new GameObject("SceneManager").AddComponent<SceneManager>().enabled = false;
			PlayerPrefs.SetInt(AudioManager.PREF_SE_FLG, 0);
			Tests.Game.GameWorld.Audio();
			new GameObject("DM").AddComponent<DM>();
		}

		static EditPartsDrawer Part(Transform prefabs, CourseEditData.Kind kind)
		{
			GameObject focus = Go("Focus");
			focus.AddComponent<MeshRenderer>().sharedMaterial = new Material();
			EditPartsDrawer part = Make<EditPartsDrawer>(kind.ToString(), prefabs, "kind", kind, "previewFocus", focus,
				"arrayEditRayPoint", new Transform[0], "arrayDeskPoint", new Transform[0], "arrayHideMeshs", new MeshCollider[0],
				"arrayHideBoxCol", new BoxCollider[0], "arrayHideRenderer", new MeshRenderer[0], "arrayHideCol", new BoxCollider[0]);
			part.gameObject.AddComponent<BoxCollider>();
			focus.transform.parent = part.transform;
			return part;
		}

		// the edit scene as its prefab holds it: parts for every kind (two desk variants, one eraser),
		// the operation buttons, the par dialog prefab; Start has run
		public static Scene_EditCourse EditScene()
		{
			Transform prefabs = Prefabs();
			int kinds = CourseEditData.ScalingHeight.Length;
			GameObject[] parts = new GameObject[kinds];
			for (int k = 0; k < kinds; k++)
				parts[k] = Part(prefabs, (CourseEditData.Kind)k).gameObject;
			EditPartsData data = Make<EditPartsData>("EditPartsData", null, "arrayEditParts", parts,
				"arrayDesks", new[] { parts[0], Part(prefabs, CourseEditData.Kind.DESK).gameObject },
				"arrayEraser", new[] { parts[(int)CourseEditData.Kind.ERASER] });

			GameObject dialogRoot = Go("Root", prefabs);
			var frames = new tk2dSlicedSprite[2];
			var texts = new TextMesh[2];
			for (int i = 0; i < 2; i++) {
				frames[i] = Go("Button" + i, dialogRoot.transform).AddComponent<tk2dSlicedSprite>();
				frames[i].gameObject.AddComponent<BoxCollider>();
				texts[i] = Go("Text" + i, dialogRoot.transform).AddComponent<TextMesh>();
			}
			ParSettingDialog parDialog = Make<ParSettingDialog>("ParSettingDialog", prefabs, "objRootDialog", dialogRoot,
				"textParNum", Go("ParNum", dialogRoot.transform).AddComponent<TextMesh>(), "arraySpButtonFrame", frames, "arrayButtonText", texts);
			dialogRoot.transform.parent = parDialog.transform;

			GameObject cameraObj = Go("EditCamera");
			cameraObj.transform.position = new Vector3(0f, 10f, 0f);
			cameraObj.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
			Go("OperationObject");

			GameObject root = Go("Scene_EditCourse");
			root.SetActive(false);
			Scene_EditCourse edit = root.AddComponent<Scene_EditCourse>();
			var sprites = new tk2dSprite[6];
			var labels = new TextMesh[6];
			for (int i = 0; i < 6; i++) {
				sprites[i] = Go("Operation" + i).AddComponent<tk2dSprite>();
				labels[i] = sprites[i].gameObject.AddComponent<TextMesh>();
			}
			EditButtonManager buttons = Make<EditButtonManager>("EditButtonManager", root.transform, "scene_edit", edit,
				"arraySpOperationButton", sprites, "arrayTextOperationButton", labels);
			Set(edit, "partsData", data);
			Set(edit, "editButtonManager", buttons);
			Set(edit, "rootEditObject", Go("EditObject").transform);
			Set(edit, "editCamera", cameraObj.AddComponent<Camera>());
			Set(edit, "prefabParSettingDialog", parDialog);
			root.SetActive(true);
			PlayerLoop.RunFrame();
			return edit;
		}

		public static void Frames(float seconds)
		{
			for (int i = 0; i < seconds * 60f + 1f; i++)
				PlayerLoop.RunFrame();
		}
	}
}
