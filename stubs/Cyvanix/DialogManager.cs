// Stand-in for the SDK's native dialog (the device's alert with up to three buttons). No device
// here: the dialog is written to the log, nobody taps a button, so the callback is not called.
using System;
using UnityEngine;

namespace Cyvanix.AppSteroid
{
	public class DialogManager
	{
		static DialogManager sInstance;

		public static DialogManager Instance
		{
			get
			{
				if (sInstance == null) sInstance = new DialogManager();
				return sInstance;
			}
		}

		string mOk = "OK", mCancel = "Cancel", mClose = "Close";

		public void SetLabel(string ok, string cancel, string close)
		{
			mOk = ok;
			mCancel = cancel;
			mClose = close;
		}

		public void ShowSubmitDialog(string title, string message, Action<bool> callback)
		{
			Debug.Log("Dialog: " + title + " / " + message + " [" + mOk + "] [" + mCancel + "] [" + mClose + "]");
		}

		public void ShowSubmitDialog(string message, string ok, string cancel, string close, Action<bool> callback)
		{
			Debug.Log("Dialog: " + message + " [" + ok + "] [" + cancel + "] [" + close + "]");
		}
	}
}
