// Stand-in for UnityEngine.Object: the base of every engine object. Instance id, name, hideFlags,
// Unity's null semantics for destroyed objects, Instantiate (a copy of the object tree with its
// components and their field values) and Destroy (deferred to the end of the frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSaveInEditor = 4,
		NotEditable = 8,
		DontSaveInBuild = 16,
		DontUnloadUnusedAsset = 32,
		DontSave = 52,
		HideAndDontSave = 61
	}

	public class Object
	{
		static int sNextInstanceID;

		/// <summary>
		/// IDs count up from 1 for every object made, whatever its kind; Unity gives objects
		/// created at run time negative IDs.
		/// </summary>
		[NonSerialized] readonly int mInstanceID = Interlocked.Increment(ref sNextInstanceID);
		[NonSerialized] internal bool mDestroyed;
		[NonSerialized] string mName = "";

		public virtual string name
		{
			get { return mName; }
			set { mName = value; }
		}

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() { return mInstanceID; }

		public override int GetHashCode() { return mInstanceID; }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
				return false;
			return this == (Object)other;
		}

		// the engine's own lists compare by reference (Equals treats all destroyed objects as null)
		internal static int IndexOfRef<T>(List<T> list, T item) where T : Object
		{
			for (int i = 0; i < list.Count; i++)
				if (ReferenceEquals(list[i], item))
					return i;
			return -1;
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// Unity: a destroyed object compares equal to null.
		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.mDestroyed; }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x), yNull = IsNull(y);
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		// ---- Destroy ----

		public static void Destroy(Object obj)
		{
			if (IsNull(obj))
				return;
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			SceneObjects.QueueDestroy(obj);
		}

		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (IsNull(obj))
				return;
			// allowDestroyingAssets is ignored and any object is destroyed; Unity refuses to
			// destroy an asset unless it is true.
			SceneObjects.DestroyNow(obj);
		}

		// ---- Find ----

		// the first active object of the type in the scene (SingletonCustom looks its instance up this way)
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in SceneObjects.AllObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					return go;
				Component c = go.GetComponent(type);
				if (c != null)
					return c;
			}
			return null;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component)
				go = ((Component)target).gameObject;
			// For a child, the root of its tree is marked here; Unity applies DontDestroyOnLoad
			// only to a root object or a component on one, and warns for the others.
			if (go != null)
				go.transform.root.gameObject.mDontDestroyOnLoad = true;
		}

		// ---- Instantiate ----

		public static Object Instantiate(Object original)
		{
			return Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Clone(original, true, position, rotation);
		}

		static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");

			GameObject srcGo = original as GameObject;
			if (srcGo == null && original is Component)
				srcGo = ((Component)original).gameObject;

			if (srcGo == null)
			{
				// an asset (material, texture, ...): a copy of its fields
				Object copy = (Object)CreateInstance(original.GetType());
				var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
				map[original] = copy;
				CopyFields(original, copy, map);
				copy.name = original.name + "(Clone)";
				copy.hideFlags = original.hideFlags;
				return copy;
			}

			var objMap = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			var newObjects = new List<GameObject>();
			GameObject root = CloneStructure(srcGo, null, objMap, pairs, newObjects);
			root.name = srcGo.name + "(Clone)";
			foreach (var p in pairs)
				CopyFields(p.Key, p.Value, objMap);

			Transform t = root.transform;
			if (placed)
			{
				t.localPosition = position;
				t.localRotation = rotation;
			}
			else
			{
				t.localPosition = srcGo.transform.position;
				t.localRotation = srcGo.transform.rotation;
			}

			SceneObjects.RegisterTree(newObjects);

			if (original is Component)
				return (Object)objMap[original];
			return root;
		}

		static GameObject CloneStructure(GameObject src, Transform parent, Dictionary<object, object> map,
			List<KeyValuePair<Component, Component>> pairs, List<GameObject> newObjects)
		{
			GameObject go = new GameObject(src.name, true);
			newObjects.Add(go);
			map[src] = go;
			go.tag = src.tag;
			go.layer = src.layer;
			go.hideFlags = src.hideFlags;
			go.mActiveSelf = src.mActiveSelf;

			Transform st = src.transform;
			// a RectTransform (or other Transform kind) replaces the plain Transform
			if (st.GetType() != typeof(Transform))
				go.ReplaceTransform((Transform)CreateInstance(st.GetType()));
			Transform nt = go.transform;
			map[st] = nt;
			pairs.Add(new KeyValuePair<Component, Component>(st, nt));
			nt.CopyLocalFrom(st);
			if (parent != null)
				nt.AttachTo(parent);

			foreach (Component c in src.mComponents)
			{
				if (c is Transform)
					continue;
				Component nc = (Component)CreateInstance(c.GetType());
				go.AttachComponent(nc);
				map[c] = nc;
				pairs.Add(new KeyValuePair<Component, Component>(c, nc));
			}
			foreach (Transform child in st.mChildren)
				CloneStructure(child.gameObject, nt, map, pairs, newObjects);
			return go;
		}

		internal static object CreateInstance(Type type)
		{
			try
			{
				return Activator.CreateInstance(type, true);
			}
			catch (MissingMethodException)
			{
				return RuntimeHelpers.GetUninitializedObject(type);
			}
		}

		// ---- field copy (the object's serialized state) ----

		static readonly Assembly sEngineAssembly = typeof(Object).Assembly;
		static readonly Dictionary<Type, FieldInfo[]> sCopyFields = new Dictionary<Type, FieldInfo[]>();

		// Engine types: every instance field (their state is what the engine serializes).
		// Scripts: public or [SerializeField] fields of serializable types, as Unity's serializer.
		static FieldInfo[] GetCopyFields(Type type)
		{
			lock (sCopyFields)
			{
				FieldInfo[] result;
				if (sCopyFields.TryGetValue(type, out result))
					return result;
				var list = new List<FieldInfo>();
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				{
					bool engine = t.Assembly == sEngineAssembly;
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsLiteral)
							continue;
						if (engine)
						{
							list.Add(f);
							continue;
						}
						if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
							continue;
						if (IsSerializableType(f.FieldType))
							list.Add(f);
					}
				}
				result = list.ToArray();
				sCopyFields[type] = result;
				return result;
			}
		}

		static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			// Collections may nest here, so int[][] and List<List<int>> pass; Unity's serializer
			// skips a field holding such a nested collection.
			if (t.IsArray)
				return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializableType(t.GetGenericArguments()[0]);
			if (t.Assembly == sEngineAssembly)
				return !typeof(Delegate).IsAssignableFrom(t) && !t.IsInterface;
			if (t.Assembly == typeof(object).Assembly || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t) || t.IsGenericType)
				return false;
			return IsSerializableClass(t);
		}

		static bool IsSerializableClass(Type t) { return (t.Attributes & TypeAttributes.Serializable) != 0; }

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in GetCopyFields(src.GetType()))
			{
				object v = f.GetValue(src);
				// Unity's serializer never leaves a field of a [Serializable] class null and makes
				// an instance for it; here the field stays null if the new object's constructor
				// left it so.
				if (v == null && !f.FieldType.IsArray && !typeof(Object).IsAssignableFrom(f.FieldType) && !(f.FieldType.IsGenericType) && f.FieldType != typeof(string))
					continue;	// a serializable class left null: keep the new object's own value
				f.SetValue(dst, CopyValue(v, map));
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null)
				return null;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || t == typeof(string))
				return v;
			Object uo = v as Object;
			if (!ReferenceEquals(uo, null))
			{
				object mapped;
				return map.TryGetValue(uo, out mapped) ? mapped : v;
			}
			if (t.IsValueType)
			{
				if (t.Assembly == sEngineAssembly || t.Assembly == typeof(object).Assembly)
					return v;
				object boxed = RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, boxed, map);
				return boxed;
			}
			if (v is Delegate)
				return v;
			object done;
			if (map.TryGetValue(v, out done))
				return done;
			Array arr = v as Array;
			if (arr != null)
			{
				Array na = Array.CreateInstance(t.GetElementType(), arr.Length);
				map[v] = na;
				for (int i = 0; i < arr.Length; i++)
					na.SetValue(CopyValue(arr.GetValue(i), map), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				map[v] = nl;
				foreach (object e in (IList)v)
					nl.Add(CopyValue(e, map));
				return nl;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				IDictionary nd = (IDictionary)Activator.CreateInstance(t);
				map[v] = nd;
				foreach (DictionaryEntry e in (IDictionary)v)
					nd[e.Key] = CopyValue(e.Value, map);
				return nd;
			}
			// engine helper objects (events, modules) and the scripts' [Serializable] classes are copied by value
			if (t.Assembly == sEngineAssembly || (t.Assembly != typeof(object).Assembly && IsSerializableClass(t)))
			{
				object copy = CreateInstance(t);
				map[v] = copy;
				CopyFields(v, copy, map);
				return copy;
			}
			return v;
		}
	}
}
