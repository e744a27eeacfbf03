// Shared set-up for the online tests: an empty scene and NCMB store, the ServerData row an
// operator creates, a "device" (a NiftyNetwork on its own GameObject, with fresh PlayerPrefs
// ids), and a Call that ticks the player loop until NiftyNetwork calls back.
using System;
using System.Collections.Generic;
using NCMB;
using UnityEngine;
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
		protected static void SetServer(int version, int status)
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
	}
}
