using System;
using UnityEngine;

namespace Cyvanix.AppSteroid
{
	/// <summary>
	/// Receives the device's low-memory message (sent by name from the native side to the object
	/// "MemoryWarningReciever") and frees what the runtime can.
	/// </summary>
	public class MemoryWarningReciever : MonoBehaviour
	{
		void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}

		void OnReceiveMemoryWarning(string message)
		{
			GC.Collect();
		}
	}
}
