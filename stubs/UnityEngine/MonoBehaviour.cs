// Stand-in for UnityEngine.MonoBehaviour: the base of scripts. Messages (Awake, OnEnable, Start,
// FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy) are found by name, public or private, and
// called by the player loop; coroutines, Invoke/InvokeRepeating and SendMessage work by name too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool mAwoken;
		[NonSerialized] internal bool mStarted;
		[NonSerialized] internal bool mEnableCalled;	// OnEnable sent and OnDisable not yet

		// ---- coroutines ----

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartCoroutineNamed(routine, null);
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo mi = Messages.Find(GetType(), methodName, value == null ? -1 : 1);
			if (mi == null || !typeof(IEnumerator).IsAssignableFrom(mi.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = mi.GetParameters().Length == 0 ? null : new object[] { value };
			IEnumerator routine;
			try
			{
				routine = (IEnumerator)mi.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
				return null;
			}
			return StartCoroutineNamed(routine, methodName);
		}

		Coroutine StartCoroutineNamed(IEnumerator routine, string methodName)
		{
			if (routine == null)
				throw new NullReferenceException("routine is null");
			if (mGameObject == null || !mGameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine, methodName);
			SceneObjects.sCoroutines.Add(co);
			co.Advance();
			return co;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in SceneObjects.sCoroutines)
				if (ReferenceEquals(co.mOwner, this) && co.mMethodName == methodName)
					co.Stop();
		}

		// ---- Invoke ----

		public void Invoke(string methodName, float time)
		{
			AddInvoke(methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			// A rate of zero throws here; Unity throws only for a positive rate up to 0.00001, and
			// with zero it calls the method once after the delay.
			if (repeatRate <= 0f)
				throw new UnityException("Invoke repeat rate has to be larger than 0.00001F)");
			AddInvoke(methodName, time, repeatRate);
		}

		void AddInvoke(string methodName, float time, float repeatRate)
		{
			if (Messages.Find(GetType(), methodName, 0) == null)
			{
				Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			SceneObjects.sInvokes.Add(new SceneObjects.InvokeEntry {
				mOwner = this, mName = methodName, mDue = Time.sTime + Math.Max(0f, time), mRepeat = repeatRate });
		}

		public void CancelInvoke()
		{
			foreach (var e in SceneObjects.sInvokes)
				if (ReferenceEquals(e.mOwner, this))
					e.mCancelled = true;
		}

		public void CancelInvoke(string methodName)
		{
			foreach (var e in SceneObjects.sInvokes)
				if (ReferenceEquals(e.mOwner, this) && e.mName == methodName)
					e.mCancelled = true;
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	// finds the message methods of a script type by name and calls them like the engine
	internal static class Messages
	{
		internal sealed class Set
		{
			internal MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy;
		}

		static readonly Dictionary<Type, Set> sSets = new Dictionary<Type, Set>();
		static readonly Dictionary<string, MethodInfo> sFound = new Dictionary<string, MethodInfo>();

		internal static Set Get(Type t)
		{
			lock (sSets)
			{
				Set s;
				if (!sSets.TryGetValue(t, out s))
				{
					s = new Set {
						Awake = Find(t, "Awake", 0), OnEnable = Find(t, "OnEnable", 0), Start = Find(t, "Start", 0),
						FixedUpdate = Find(t, "FixedUpdate", 0), Update = Find(t, "Update", 0), LateUpdate = Find(t, "LateUpdate", 0),
						OnDisable = Find(t, "OnDisable", 0), OnDestroy = Find(t, "OnDestroy", 0) };
					sSets[t] = s;
				}
				return s;
			}
		}

		// the most derived instance method of that name; paramCount -1: 0 or 1 parameters
		internal static MethodInfo Find(Type type, string name, int paramCount)
		{
			string key = type.AssemblyQualifiedName + ":" + name + ":" + paramCount;
			lock (sFound)
			{
				MethodInfo found;
				if (sFound.TryGetValue(key, out found))
					return found;
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				{
					MethodInfo best = null;
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (mi.Name != name || mi.IsGenericMethodDefinition)
							continue;
						int n = mi.GetParameters().Length;
						if (n == paramCount || (paramCount < 0 && n <= 1))
							if (best == null || n < best.GetParameters().Length)
								best = mi;
					}
					found = best;
				}
				sFound[key] = found;
				return found;
			}
		}

		// calls a message; a coroutine message (IEnumerator Start) is started as a coroutine.
		// An exception is logged and the frame goes on, as in the engine.
		internal static void Call(MonoBehaviour mb, MethodInfo mi, object[] args = null)
		{
			if (mi == null)
				return;
			object r;
			try
			{
				r = mi.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return;
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return;
			}
			IEnumerator routine = r as IEnumerator;
			if (routine != null && !mb.mDestroyed && mb.gameObject.activeInHierarchy)
				mb.StartCoroutine(routine);
		}

		// SendMessage: a method with no parameter or one parameter taking the value
		internal static bool SendTo(MonoBehaviour mb, string name, object value)
		{
			MethodInfo mi = Find(mb.GetType(), name, -1);
			if (mi == null)
				return false;
			ParameterInfo[] ps = mi.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (value == null && pt.IsValueType)
					value = Activator.CreateInstance(pt);
				else if (value != null && !pt.IsInstanceOfType(value))
				{
					try { value = Convert.ChangeType(value, pt); }
					catch (Exception) { }
				}
				args = new object[] { value };
			}
			Call(mb, mi, args);
			return true;
		}
	}
}
