// Stand-in for UnityEngine.Events (UnityAction, UnityEvent): an event invokes its listeners in the order they were added.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent
	{
		/// <summary>
		/// Only listeners added through AddListener are kept; Unity's UnityEvent also calls the
		/// persistent listeners set in the Inspector.
		/// </summary>
		readonly List<UnityAction> mListeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { mListeners.Add(call); }
		public void RemoveListener(UnityAction call) { mListeners.Remove(call); }
		public void RemoveAllListeners() { mListeners.Clear(); }
		public void Invoke() { foreach (var call in mListeners.ToArray()) call(); }
	}

	public abstract class UnityEvent<T0, T1>
	{
		readonly List<UnityAction<T0, T1>> mListeners = new List<UnityAction<T0, T1>>();

		public void AddListener(UnityAction<T0, T1> call) { mListeners.Add(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { mListeners.Remove(call); }
		public void RemoveAllListeners() { mListeners.Clear(); }
		public void Invoke(T0 arg0, T1 arg1) { foreach (var call in mListeners.ToArray()) call(arg0, arg1); }
	}
}
