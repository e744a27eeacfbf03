// Stand-in for UnityEngine.Component: a part of a GameObject; forwards name, tag, transform and the
// GetComponent family to its GameObject.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }

		public Transform transform { get { return mGameObject == null ? null : mGameObject.transform; } }

		public override string name
		{
			get { return mGameObject == null ? base.name : mGameObject.name; }
			set
			{
				if (mGameObject == null)
					base.name = value;
				else
					mGameObject.name = value;
			}
		}

		public string tag
		{
			get { return mGameObject.tag; }
			set { mGameObject.tag = value; }
		}

		public bool CompareTag(string tag) { return mGameObject.CompareTag(tag); }

		public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }

		public Component[] GetComponents(Type type) { return mGameObject.GetComponents(type); }

		public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }

		public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }

		public T GetComponentInChildren<T>(bool includeInactive) { return mGameObject.GetComponentInChildren<T>(includeInactive); }

		public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }

		public T GetComponentInParent<T>() { return mGameObject.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { mGameObject.SendMessage(methodName); }

		public void SendMessage(string methodName, object value) { mGameObject.SendMessage(methodName, value); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) { mGameObject.SendMessage(methodName, value, options); }
	}
}
