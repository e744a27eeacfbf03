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

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }

		public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }

		public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }

		public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(); }
	}
}
