// Stands in for the Unity engine: Object (identity, destroyed-is-null, Destroy, Instantiate).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A destroyed object equals null and converts to false, as in Unity. Destroy only queues the
	/// object on EngineHost, and Instantiate and FindObjectsOfType pass the work to Instantiator
	/// and EngineHost.
	/// </summary>
	public class Object
	{
		private static int s_NextInstanceID = 1;
		private readonly int m_InstanceID = s_NextInstanceID++;
		internal string m_Name = "";
		internal bool m_Destroyed;
		internal bool m_DestroyQueued;

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public HideFlags hideFlags { get; set; }

		public override bool Equals(object other) { return this == (other as Object); }
		public override int GetHashCode() { return m_InstanceID; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		private static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			EngineHost.QueueDestroy(obj, t);
		}

		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }

		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).gameObject;
			if ((object)go != null) go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			return Instantiator.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Instantiator.Clone(original, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiator.Clone(original, null, null);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<Object> found = EngineHost.FindSceneObjects(typeof(T), false);
			T[] result = new T[found.Count];
			for (int i = 0; i < found.Count; i++) result[i] = (T)found[i];
			return result;
		}
	}
}
