// Stand-in for UnityEngine's Android Java bridge (AndroidJavaObject, AndroidJavaClass): reaches no Java; calls do nothing and return default values (a blank object for Java object results).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }

		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return Result<T>(methodName); }
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(methodName); }
		public T Get<T>(string fieldName) { return Result<T>(fieldName); }
		public T GetStatic<T>(string fieldName) { return Result<T>(fieldName); }
		public void Dispose() { }

		// A Java object result is an empty stand-in object (so chained calls go on); any other result is default(T).
		static T Result<T>(string name)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name);
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
