// Stands in for the Unity engine: GameObject (components, activation, tags, lookup, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_ActiveCached;
		internal bool m_IsAsset;
		internal bool m_DontDestroyOnLoad;
		private string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool asAsset)
		{
			m_Name = name;
			m_IsAsset = asAsset;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (!asAsset)
			{
				EngineHost.Register(this);
				m_ActiveCached = true;
			}
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }
		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public string tag
		{
			get { return m_Tag; }
			// Any string is kept as the tag here, and null becomes Untagged; Unity throws for a
			// tag that the project does not define.
			set { m_Tag = value ?? "Untagged"; }
		}

		public int layer { get; set; }

		public bool CompareTag(string tag) { return m_Tag == tag; }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			EngineHost.RefreshActive(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return m_Transform;
			return EngineHost.AddComponent(this, componentType);
		}

		internal Component FindComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)FindComponent(typeof(T)); }

		public Component GetComponent(Type type) { return FindComponent(type); }

		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && c.GetType().Name == type) return c;
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			foreach (Transform t in m_Transform.SelfAndDescendants())
			{
				if (!t.m_GameObject.activeInHierarchy) continue;
				Component c = t.m_GameObject.FindComponent(typeof(T));
				if (c != null) return (T)(object)c;
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && c is T) list.Add((T)(object)c);
			return list.ToArray();
		}

		internal Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			foreach (Transform t in m_Transform.SelfAndDescendants())
			{
				if (!includeInactive && !t.m_GameObject.activeInHierarchy) continue;
				foreach (Component c in t.m_GameObject.m_Components)
					if (!c.m_Destroyed && type.IsInstanceOfType(c)) list.Add(c);
			}
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			Component[] found = GetComponentsInChildren(typeof(T), includeInactive);
			T[] result = new T[found.Length];
			for (int i = 0; i < found.Length; i++) result[i] = (T)(object)found[i];
			return result;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = activeInHierarchy && Messages.Send(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool received = false;
			foreach (Transform t in m_Transform.SelfAndDescendants())
				if (t.m_GameObject.activeInHierarchy) received |= Messages.Send(t.m_GameObject, methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public static GameObject Find(string name) { return EngineHost.FindGameObject(name); }

		/// <summary>
		/// A tag that no object carries gives null in this stub, unlike Unity, which throws when
		/// the tag is not defined in the project.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in EngineHost.LiveObjects())
				if (go.m_Tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}
}
