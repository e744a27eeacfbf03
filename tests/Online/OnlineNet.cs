// Shared set-up for the online tests: an empty scene and NCMB store, the ServerData row an
// operator creates, a "device" (a NiftyNetwork on its own GameObject, with fresh PlayerPrefs
// ids), a Call that ticks the player loop until NiftyNetwork calls back, and the online scene's
// object for the screens' own handlers.
using System;
using System.Collections.Generic;
using System.Reflection;
using NCMB;
using Tests.Edit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Online
{
	public abstract class OnlineNet
	{
		protected OnlineNet()
		{
			PlayerLoop.Reset();
			PlayerPrefs.DeleteAll();
			NCMBStore.Clear();
			SetServer(1, 0);
		}

		// the ServerData row as the operator keeps it (one row)
		internal static void SetServer(int version, int status)
		{
			List<NCMBObject> rows = Find(new NCMBQuery<NCMBObject>("ServerData"));
			NCMBObject row = rows.Count > 0 ? rows[0] : new NCMBObject("ServerData");
			row["android_version"] = version;
			row["android_message"] = "info";
			row["android_status"] = status;
			Save(row);
		}

		// a new install: PlayerPrefs emptied, so Awake makes new creator and take-over ids
		protected static NiftyNetwork Device(bool freshPrefs = true)
		{
			if (freshPrefs) {
				PlayerPrefs.DeleteAll();
			}
			return new GameObject("NiftyNetwork").AddComponent<NiftyNetwork>();
		}

		protected static NiftyNetwork.ReturnData Call(Action<NiftyNetwork.CallBackData> call)
		{
			NiftyNetwork.ReturnData? got = null;
			call(d => got = d);
			for (int i = 0; i < 600 && got == null; i++) {
				PlayerLoop.RunFrame();
			}
			Assert.True(got.HasValue, "no callback");
			return got.Value;
		}

		protected static NiftyNetwork SignedUp(string name, int address = 0)
		{
			NiftyNetwork n = Device();
			Assert.Equal(NiftyNetwork.RESULT.SUCCESS, Call(cb => n.CallSignUp(name, 1, 0, 0, 15, 2, 3, address, 1, 0, 0, 0, cb)).result);
			return n;
		}

		protected static List<NCMBObject> Find(NCMBQuery<NCMBObject> query)
		{
			List<NCMBObject> found = null;
			query.FindAsync((list, e) => found = list);
			PlayerLoop.RunFrame();
			return found;
		}

		protected static void Save(NCMBObject obj)
		{
			obj.SaveAsync(null);
			PlayerLoop.RunFrame();
		}

		// the online scene's object as its prefab wires it, for the device made first: Scene_Online,
		// the main screen (its state is read each frame) with its map and user panel, the profile
		// screen and form, the access, edit, server, help and battle dialogs, the win reward, two
		// pens; other fields get blank objects. The title list and the pens are prefabs under an
		// inactive holder; the list's rows go under the list.
		protected static Scene_Online OnlineScene()
		{
			EditWorld.Managers();
			Transform prefabs = EditWorld.Prefabs();
			GameObject root = new GameObject("Scene_Online");
			root.SetActive(false);
			foreach (Type t in new[] { typeof(Scene_Online), typeof(OnlineMain), typeof(OnlineProfile), typeof(OnlineProfileUser), typeof(OnlineAccessDialog), typeof(OnlineEditableDialog), typeof(ClubListManager),
				typeof(OnlineServerDialog), typeof(OnlineJapan), typeof(OnlineUser), typeof(OnlineHelpDialog), typeof(OnlineBattleDialog), typeof(OnlineRewardManager) })
				root.AddComponent(t);
			Button row = EditWorld.Go("Row", prefabs).AddComponent<Button>();
			EditWorld.Go("Text", row.transform).AddComponent<Text>();
			OnlineAchieveList list = EditWorld.Make<OnlineAchieveList>("OnlineAchieveList", prefabs, "rowPref", row);
			EditWorld.Set(list, "listParent", list.transform);
			EditWorld.Set(root.GetComponent<OnlineProfileUser>(), "onlineAchieveList", list);
			root.GetComponent<ClubListManager>().objList = Array.ConvertAll(new int[2], i => EditWorld.Go("Pen", prefabs));
			foreach (GameObject pen in root.GetComponent<ClubListManager>().objList)
				pen.AddComponent<ClubScript>();
			foreach (MonoBehaviour c in new List<MonoBehaviour>(root.GetComponents<MonoBehaviour>()) { list })
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					Type t = f.FieldType;
					if (f.Name == "dialog" && t == typeof(GameObject[]) && f.GetValue(c) == null)
						f.SetValue(c, Array.ConvertAll(new int[6], i => new GameObject("Dialog")));	// a panel for each dialog type
					if (f.GetValue(c) != null || !(t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)))
						continue;
					if (t.Assembly == typeof(Scene_Online).Assembly) {
						f.SetValue(c, root.GetComponent(t));
						continue;
					}
					GameObject blank = new GameObject(f.Name);
					f.SetValue(c, t == typeof(GameObject) ? blank : blank.GetComponent(t) ?? blank.AddComponent(t));
				}
			root.SetActive(true);
			return root.GetComponent<Scene_Online>();
		}
	}
}
