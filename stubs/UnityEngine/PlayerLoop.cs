// The engine's per-frame tick, the one member of this stand-in that is not Unity API: the host (the
// example, a test) calls PlayerLoop.RunFrame() to run one frame and PlayerLoop.Reset() to start
// again from an empty scene. SceneObjects keeps the scene: its objects, scripts, coroutines,
// Invoke timers and pending destroys.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		// One frame: time advances 1/60 s (scaled by Time.timeScale), pending Starts run, then
		// FixedUpdate, Update, coroutines, Invoke timers, LateUpdate, end-of-frame coroutines and
		// the destroys requested during the frame.
		public static void RunFrame()
		{
			Time.Advance();
			SceneObjects.RunStarts();
			// FixedUpdate runs exactly once for each running behaviour per frame here. Unity runs
			// it zero or more times per frame, as many fixed timesteps (Time.fixedDeltaTime) as
			// have built up.
			SceneObjects.RunMessage(s => s.FixedUpdate);
			SceneObjects.RunMessage(s => s.Update);
			SceneObjects.RunCoroutines(false);
			SceneObjects.RunInvokes();
			SceneObjects.RunMessage(s => s.LateUpdate);
			SceneObjects.sInEndOfFrame = true;
			try
			{
				SceneObjects.RunCoroutines(true);
			}
			finally
			{
				SceneObjects.sInEndOfFrame = false;
			}
			SceneObjects.RunDestroys();
		}

		// Destroys every object (OnDisable/OnDestroy are sent), drops coroutines and timers and
		// resets Time and Input. PlayerPrefs are kept.
		public static void Reset()
		{
			SceneObjects.Clear();
			Time.Reset();
			Input.Reset();
			Resources.ClearCache();
		}
	}

	internal static class SceneObjects
	{
		internal sealed class InvokeEntry
		{
			internal MonoBehaviour mOwner;
			internal string mName;
			internal double mDue;
			internal float mRepeat;
			internal bool mCancelled;
		}

		static readonly List<GameObject> sObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> sInvokes = new List<InvokeEntry>();
		static readonly List<Object> sPendingDestroy = new List<Object>();
		internal static bool sInEndOfFrame;

		internal static List<GameObject> AllObjects()
		{
			var list = new List<GameObject>(sObjects.Count);
			foreach (GameObject go in sObjects)
				if (!go.mDestroyed)
					list.Add(go);
			return list;
		}

		// ---- registration and activation ----

		// new objects (preorder) enter the scene; the active ones get Awake/OnEnable
		internal static void RegisterTree(List<GameObject> objects)
		{
			foreach (GameObject go in objects)
			{
				go.mInScene = true;
				sObjects.Add(go);
				foreach (Component c in go.mComponents)
					if (c is MonoBehaviour)
						sBehaviours.Add((MonoBehaviour)c);
			}
			foreach (GameObject go in objects)
				if (!go.mDestroyed && !go.mActiveCache && go.activeInHierarchy)
				{
					go.mActiveCache = true;
					foreach (Component c in go.mComponents.ToArray())
						if (c is MonoBehaviour)
							Activate((MonoBehaviour)c);
				}
		}

		internal static void RegisterComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
				return;
			sBehaviours.Add(mb);
			if (mb.gameObject.mActiveCache)
				Activate(mb);
		}

		static void Activate(MonoBehaviour mb)
		{
			if (mb.mDestroyed || !mb.gameObject.mActiveCache)
				return;
			if (!mb.mAwoken)
			{
				mb.mAwoken = true;
				Messages.Call(mb, Messages.Get(mb.GetType()).Awake);
			}
			if (mb.enabled && !mb.mEnableCalled && !mb.mDestroyed && mb.gameObject.mActiveCache)
			{
				mb.mEnableCalled = true;
				Messages.Call(mb, Messages.Get(mb.GetType()).OnEnable);
			}
		}

		static void Deactivate(MonoBehaviour mb)
		{
			if (!mb.mEnableCalled)
				return;
			mb.mEnableCalled = false;
			Messages.Call(mb, Messages.Get(mb.GetType()).OnDisable);
		}

		// after SetActive or SetParent: messages for the objects whose activeInHierarchy changed
		internal static void RefreshActive(GameObject root)
		{
			if (!root.mInScene || root.mDestroyed)
				return;
			foreach (GameObject go in Subtree(root))
			{
				if (go.mDestroyed)
					continue;
				bool now = go.activeInHierarchy;
				if (now == go.mActiveCache)
					continue;
				go.mActiveCache = now;
				foreach (Component c in go.mComponents.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null)
						continue;
					if (now)
						Activate(mb);
					else
					{
						Deactivate(mb);
						StopCoroutines(mb);
					}
				}
			}
		}

		internal static void RefreshEnabled(MonoBehaviour mb)
		{
			if (mb.mDestroyed || mb.gameObject == null || !mb.gameObject.mActiveCache)
				return;
			if (mb.enabled)
				Activate(mb);
			else
				Deactivate(mb);
		}

		static List<GameObject> Subtree(GameObject root)
		{
			var list = new List<GameObject>();
			AddSubtree(root.transform, list);
			return list;
		}

		static void AddSubtree(Transform t, List<GameObject> list)
		{
			list.Add(t.gameObject);
			foreach (Transform c in t.mChildren.ToArray())
				AddSubtree(c, list);
		}

		static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in sCoroutines)
				if (co.mOwner == (object)mb)
					co.Stop();
		}

		// ---- the frame ----

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.mDestroyed && mb.enabled && mb.gameObject.mActiveCache;
		}

		internal static void RunStarts()
		{
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
				if (!mb.mStarted && Runs(mb))
				{
					mb.mStarted = true;
					Messages.Call(mb, Messages.Get(mb.GetType()).Start);
				}
		}

		internal static void RunMessage(Func<Messages.Set, System.Reflection.MethodInfo> pick)
		{
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
			{
				if (!mb.mStarted || !Runs(mb))
					continue;
				var mi = pick(Messages.Get(mb.GetType()));
				if (mi != null)
					Messages.Call(mb, mi);
			}
		}

		internal static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in sCoroutines.ToArray())
			{
				if (co.mDone)
					continue;
				if (co.mOwner.mDestroyed || !co.mOwner.gameObject.mActiveCache)
				{
					co.Stop();
					continue;
				}
				if (co.IsReady(endOfFrame))
					co.Advance();
			}
			sCoroutines.RemoveAll(c => c.mDone);
		}

		internal static void RunInvokes()
		{
			foreach (InvokeEntry e in sInvokes.ToArray())
			{
				if (e.mCancelled)
					continue;
				if (e.mOwner.mDestroyed)
				{
					e.mCancelled = true;
					continue;
				}
				if (!e.mOwner.gameObject.mActiveCache || Time.sTime + 1e-5 < e.mDue)
					continue;
				if (e.mRepeat > 0f)
					e.mDue += e.mRepeat;
				else
					e.mCancelled = true;
				Messages.Call(e.mOwner, Messages.Find(e.mOwner.GetType(), e.mName, 0));
			}
			sInvokes.RemoveAll(e => e.mCancelled);
		}

		// ---- destroy ----

		internal static void QueueDestroy(Object obj)
		{
			if (Object.IndexOfRef(sPendingDestroy, obj) < 0)
				sPendingDestroy.Add(obj);
		}

		internal static void RunDestroys()
		{
			while (sPendingDestroy.Count > 0)
			{
				Object[] list = sPendingDestroy.ToArray();
				sPendingDestroy.Clear();
				foreach (Object o in list)
					DestroyNow(o);
			}
			sObjects.RemoveAll(go => go.mDestroyed);
			sBehaviours.RemoveAll(mb => mb.mDestroyed);
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj))
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				DestroyTree(go);
				return;
			}
			Component c = obj as Component;
			if (c != null && c.gameObject != null)
			{
				if (c is Transform)
				{
					DestroyTree(c.gameObject);
					return;
				}
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					Deactivate(mb);
					if (mb.mAwoken)
						Messages.Call(mb, Messages.Get(mb.GetType()).OnDestroy);
					Forget(mb);
				}
				c.gameObject.mComponents.RemoveAt(Object.IndexOfRef(c.gameObject.mComponents, c));
			}
			obj.mDestroyed = true;
		}

		static void DestroyTree(GameObject root)
		{
			List<GameObject> tree = Subtree(root);
			foreach (GameObject go in tree)
			{
				if (!go.mActiveCache)
					continue;
				go.mActiveCache = false;
				foreach (Component c in go.mComponents.ToArray())
					if (c is MonoBehaviour)
						Deactivate((MonoBehaviour)c);
			}
			foreach (GameObject go in tree)
				foreach (Component c in go.mComponents.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.mAwoken && !mb.mDestroyed)
						Messages.Call(mb, Messages.Get(mb.GetType()).OnDestroy);
				}
			foreach (GameObject go in tree)
			{
				foreach (Component c in go.mComponents)
				{
					if (c is MonoBehaviour)
						Forget((MonoBehaviour)c);
					c.mDestroyed = true;
				}
				go.mDestroyed = true;
			}
			if (!ReferenceEquals(root.transform.mParent, null))
				root.transform.AttachTo(null);
		}

		static void Forget(MonoBehaviour mb)
		{
			StopCoroutines(mb);
			foreach (InvokeEntry e in sInvokes)
				if (e.mOwner == (object)mb)
					e.mCancelled = true;
		}

		internal static void Clear()
		{
			sPendingDestroy.Clear();
			foreach (GameObject go in sObjects.ToArray())
				if (!go.mDestroyed && go.transform.mParent == null)
					DestroyTree(go);
			foreach (GameObject go in sObjects.ToArray())
				if (!go.mDestroyed)
					DestroyTree(go);
			sObjects.Clear();
			sBehaviours.Clear();
			sCoroutines.Clear();
			sInvokes.Clear();
			sPendingDestroy.Clear();
			sInEndOfFrame = false;
		}

	}
}
