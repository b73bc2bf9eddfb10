// Stands in for the Unity engine: Component.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return (object)m_GameObject == null ? null : m_GameObject.m_Transform; } }

		public override string name
		{
			get { return (object)m_GameObject == null ? m_Name : m_GameObject.name; }
			set { if ((object)m_GameObject == null) m_Name = value; else m_GameObject.name = value; }
		}

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		public bool active
		{
			get { return m_GameObject.active; }
			set { m_GameObject.active = value; }
		}

		public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { m_GameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { m_GameObject.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, parameter, options); }

		public Renderer renderer { get { return m_GameObject.renderer; } }
		public Camera camera { get { return m_GameObject.camera; } }
		public Collider collider { get { return m_GameObject.collider; } }
		public Collider2D collider2D { get { return m_GameObject.collider2D; } }
		public Animation animation { get { return m_GameObject.animation; } }
	}
}
