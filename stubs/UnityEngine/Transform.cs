// Stands in for the Unity engine: Transform (hierarchy, local and world values).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		private Vector3 m_LocalPosition = Vector3.zero;
		private Quaternion m_LocalRotation = Quaternion.identity;
		private Vector3 m_LocalScale = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; MarkChanged(); } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; MarkChanged(); } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; MarkChanged(); } }

		public Vector3 position
		{
			get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { localPosition = (object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { localRotation = (object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		/// <summary>
		/// Unity's eulerAngles, forward and up can also be set; here they are read-only.
		/// </summary>
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Vector3 lossyScale
		{
			get { return (object)m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
			set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get { Transform t = this; while ((object)t.m_Parent != null) t = t.m_Parent; return t; }
		}

		public int childCount { get { return m_Children.Count; } }

		public int GetChildCount() { return m_Children.Count; }

		/// <summary>Set when this transform or a parent moves; scripts clear it.</summary>
		public bool hasChanged { get; set; } = true;

		private void MarkChanged()
		{
			foreach (Transform t in SelfAndDescendants()) t.hasChanged = true;
		}

		/// <summary>
		/// Unity's SetParent is public; here it is internal, so outside code reparents through the
		/// parent property, which keeps world values.
		/// </summary>
		internal void SetParent(Transform parent, bool worldPositionStays)
		{
			if ((object)parent == (object)m_Parent) return;
			for (Transform t = parent; (object)t != null; t = t.m_Parent)
				if ((object)t == this) return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if ((object)m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = parent;
			if ((object)parent != null) parent.m_Children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = (object)parent == null ? Vector3.one : parent.lossyScale;
				localScale = new Vector3(ps.x != 0f ? scale.x / ps.x : scale.x, ps.y != 0f ? scale.y / ps.y : scale.y, ps.z != 0f ? scale.z / ps.z : scale.z);
			}
			EngineHost.RefreshActive(m_GameObject);
		}

		public Transform GetChild(int index) { return m_Children[index]; }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.m_Children)
					if (c.m_GameObject.name == part) { next = c; break; }
				if ((object)next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform c in m_Children.ToArray())
				foreach (Transform d in c.SelfAndDescendants())
					yield return d;
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			// Unity applies the full local-to-world matrix. Under a rotated parent with
			// non-uniform scale, its result can differ from this rotation-and-lossyScale form.
			return rotation * Vector3.Scale(lossyScale, position) + this.position;
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (position - this.position);
			Vector3 s = lossyScale;
			return new Vector3(s.x != 0f ? local.x / s.x : 0f, s.y != 0f ? local.y / s.y : 0f, s.z != 0f ? local.z / s.z : 0f);
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void Translate(Vector3 translation) { position += TransformDirection(translation); }

		public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 1E-10f) rotation = Quaternion.LookRotation(dir, Vector3.up);
		}
	}
}
