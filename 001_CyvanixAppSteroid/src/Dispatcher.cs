using System;
using System.Collections.Concurrent;
using UnityEngine;

namespace Cyvanix.AppSteroid
{
	/// <summary>
	/// Runs actions on the main thread: worker threads queue them with Invoke, and Update runs
	/// them in order. FAS adds it to its own object.
	/// </summary>
	public class Dispatcher : MonoBehaviour
	{
		private static readonly ConcurrentQueue<Action> actions = new ConcurrentQueue<Action>();

		public static void Invoke(Action action)
		{
			actions.Enqueue(action);
		}

		void Update()
		{
			Action action;
			while (actions.TryDequeue(out action)) {
				action();
			}
		}

		// Actions left when the dispatcher goes belong to the objects that went with it.
		void OnDestroy()
		{
			Action action;
			while (actions.TryDequeue(out action)) {
			}
		}
	}
}
