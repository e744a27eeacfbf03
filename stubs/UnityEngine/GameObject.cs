// Stand-in for UnityEngine.GameObject: a named node of the scene holding a Transform and other
// components; activation (SetActive) drives the MonoBehaviour messages; Find over active objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> mComponents = new List<Component>();
		[NonSerialized] internal bool mActiveSelf = true;
		[NonSerialized] internal bool mActiveCache;		// activeInHierarchy as the messages last saw it
		[NonSerialized] internal bool mInScene;			// false for assets (Resources placeholders) and objects being copied
		[NonSerialized] internal bool mDontDestroyOnLoad;
		[NonSerialized] Transform mTransform;
		[NonSerialized] string mTag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true)
		{
			SceneObjects.RegisterTree(new List<GameObject> { this });
		}

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components)
				AddComponentInternal(t);
			SceneObjects.RegisterTree(new List<GameObject> { this });
		}

		// an object outside the scene (not yet registered)
		internal GameObject(string name, bool detached)
		{
			this.name = name;
			AttachComponent(new Transform());
		}

		public Transform transform { get { return mTransform; } }

		public GameObject gameObject { get { return this; } }

		public string tag
		{
			get { return mTag; }
			// Any string is stored; Unity throws when the tag is not defined in the Tag Manager.
			set { mTag = value; }
		}

		/// <summary>
		/// Any int is stored; Unity keeps the layer in the range 0 to 31 and logs an error for a
		/// value outside it.
		/// </summary>
		public int layer { get; set; }

		public bool activeSelf { get { return mActiveSelf; } }

		public bool activeInHierarchy { get { return mInScene && IsActiveInTree(); } }

		internal bool IsActiveInTree()
		{
			for (Transform t = mTransform; t != null; t = t.mParent)
				if (!t.gameObject.mActiveSelf)
					return false;
			return true;
		}

		public void SetActive(bool value)
		{
			if (mActiveSelf == value)
				return;
			mActiveSelf = value;
			SceneObjects.RefreshActive(this);
		}

		// ---- components ----

		internal void AttachComponent(Component c)
		{
			c.mGameObject = this;
			if (c is Transform && mTransform == null)
				mTransform = (Transform)c;
			mComponents.Add(c);
		}

		internal void ReplaceTransform(Transform nt)
		{
			Transform old = mTransform;
			nt.mGameObject = this;
			nt.CopyLocalFrom(old);
			if (old.mParent != null)
			{
				int i = IndexOfRef(old.mParent.mChildren, old);
				old.mParent.mChildren[i] = nt;
				nt.mParent = old.mParent;
			}
			foreach (Transform child in old.mChildren)
			{
				child.mParent = nt;
				nt.mChildren.Add(child);
			}
			old.mChildren.Clear();
			old.mParent = null;
			mComponents[IndexOfRef(mComponents, old)] = nt;
			mTransform = nt;
			old.mDestroyed = true;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component c = AddComponentInternal(componentType);
			if (c != null && mInScene)
				SceneObjects.RegisterComponent(c);
			return c;
		}

		Component AddComponentInternal(Type componentType)
		{
			if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
			{
				Debug.LogError("AddComponent: cannot add a component of type " + componentType);
				return null;
			}
			// [RequireComponent] adds the required components first
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (req != null && GetComponent(req) == null)
						AddComponent(req);
			}
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (componentType.IsInstanceOfType(mTransform))
					return mTransform;
				ReplaceTransform((Transform)CreateInstance(componentType));
				return mTransform;
			}
			Component c = (Component)CreateInstance(componentType);
			AttachComponent(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents)
				if (type.IsInstanceOfType(c) && !c.mDestroyed)
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			Component c = GetComponent(typeof(T));
			return c == null ? default(T) : (T)(object)c;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in mComponents)
				if (c is T && !c.mDestroyed)
					list.Add((T)(object)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			CollectInChildren(mTransform, includeInactive, list);
			return list.ToArray();
		}

		static void CollectInChildren<T>(Transform t, bool includeInactive, List<T> list)
		{
			GameObject go = t.gameObject;
			if (!includeInactive && !go.IsActiveInTree())
				return;
			foreach (Component c in go.mComponents)
				if (c is T && !c.mDestroyed)
					list.Add((T)(object)c);
			foreach (Transform child in t.mChildren.ToArray())
				CollectInChildren(child, includeInactive, list);
		}

		// ---- messages ----

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in mComponents.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.mDestroyed && Messages.SendTo(mb, methodName, value))
					received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// ---- lookup ----

		public static GameObject Find(string name)
		{
			if (name == null)
				return null;
			if (name.IndexOf('/') >= 0)
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string first = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject go in SceneObjects.AllObjects())
				{
					if (go.mTransform.mParent != null || go.name != first || !go.activeInHierarchy)
						continue;
					if (slash < 0)
						return go;
					Transform t = go.mTransform.Find(path.Substring(slash + 1));
					if (t != null && t.gameObject.activeInHierarchy)
						return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in SceneObjects.AllObjects())
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
