// Stands in for the Unity engine: AndroidJavaObject. No Android device here: calls do nothing and return defaults
// (a Java object result is a blank AndroidJavaObject, whose calls again do nothing).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }

		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return Blank<T>(); }
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return Blank<T>(); }
		public T Get<T>(string fieldName) { return Blank<T>(); }
		public void Set<T>(string fieldName, T val) { }
		public T GetStatic<T>(string fieldName) { return Blank<T>(); }
		public void Dispose() { }

		static T Blank<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("java.lang.Object") : default(T); }
	}
}
