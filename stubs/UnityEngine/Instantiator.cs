// Stands in for the Unity engine: Instantiate's deep copy of an object tree with references remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Instantiator
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private const int MaxDepth = 7;

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if ((object)original == null || original.m_Destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if ((object)go == null && (object)comp != null) go = comp.m_GameObject;
			if ((object)go == null)
			{
				Object copy = original is Material ? new Material((Material)original) : (Object)CloneLoose(original);
				copy.m_Name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CopyTree(go, null, map, pairs);
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
			root.m_Name = go.name + "(Clone)";
			if (position.HasValue) root.m_Transform.localPosition = position.Value;
			if (rotation.HasValue) root.m_Transform.localRotation = rotation.Value;
			EngineHost.Promote(root);
			return (object)comp != null ? map[comp] : root;
		}

		// Builds an asset-mode copy of the tree (no Awake yet) and records old -> new.
		internal static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.name, true);
			dst.m_ActiveSelf = src.m_ActiveSelf;
			dst.tag = src.tag;
			dst.layer = src.layer;
			map[src] = dst;
			map[src.m_Transform] = dst.m_Transform;
			Transform st = src.m_Transform, dt = dst.m_Transform;
			dt.localPosition = st.localPosition;
			dt.localRotation = st.localRotation;
			dt.localScale = st.localScale;
			if ((object)parent != null)
			{
				dt.m_Parent = parent;
				parent.m_Children.Add(dt);
			}
			foreach (Component c in src.m_Components)
			{
				if (c.m_Destroyed || c is Transform) continue;
				Component nc = EngineHost.CreateComponent(c.GetType());
				nc.m_GameObject = dst;
				dst.m_Components.Add(nc);
				Behaviour b = c as Behaviour;
				if ((object)b != null) ((Behaviour)nc).m_Enabled = b.m_Enabled;
				map[c] = nc;
				pairs.Add(new KeyValuePair<Component, Component>(c, nc));
			}
			foreach (Transform child in st.m_Children) CopyTree(child.m_GameObject, dt, map, pairs);
			return dst;
		}

		private static bool IsBase(Type t)
		{
			return t == null || t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(object);
		}

		private static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		// A field that Unity serializes (and so copies): public or [SerializeField], not [NonSerialized].
		internal static bool IsSerializedField(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
			return IsSerializableType(f.FieldType);
		}

		internal static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			// Arrays of arrays and lists of collections pass this test here, for example int[][]
			// or List<int[]>; Unity's serializer skips such nested collections.
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializableType(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer || t.IsAbstract || t.IsInterface) return false;
			if (IsEngineType(t)) return t.IsValueType || t == typeof(AnimationState) || t == typeof(GUIStyle) || t == typeof(GUIStyleState);
			if (t.Assembly == typeof(object).Assembly) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; !IsBase(t); t = t.BaseType)
			{
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(Flags))
				{
					if (engine ? (!f.IsStatic && !f.IsInitOnly && !f.IsLiteral && IsSerializableType(f.FieldType)) : IsSerializedField(f))
						yield return f;
				}
			}
		}

		private static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
				f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
		}

		private static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			// A null field of a [Serializable] class type stays null in this copy; Unity's
			// serializer keeps no null for such fields and gives the clone a new default instance.
			if (v == null) return null;
			Object o = v as Object;
			if ((object)o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v) list.Add(CopyValue(item, map, depth + 1));
				return list;
			}
			bool engine = IsEngineType(t);
			if (engine && t.IsValueType) return v;
			if (!IsSerializableType(t)) return v;
			if (depth >= MaxDepth) return null;
			// a [Serializable] class: its serialized fields; an engine helper (AnimationState...): all its state
			object inst = NewInstance(t);
			for (Type bt = t; bt != null && bt != typeof(object) && bt != typeof(ValueType); bt = bt.BaseType)
				foreach (FieldInfo f in bt.GetFields(Flags))
					if (engine ? !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && IsSerializableType(f.FieldType) : IsSerializedField(f))
						f.SetValue(inst, CopyValue(f.GetValue(v), map, depth + 1));
			return inst;
		}

		internal static object NewInstance(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
		}

		// Assets (Material, Texture, ScriptableObject...): a field-by-field copy with a new identity.
		private static object CloneLoose(Object original)
		{
			Object copy = (Object)NewInstance(original.GetType());
			// Every instance field is copied here, serialized or not, and arrays and lists are
			// shared with the original; Unity's copy carries only serialized fields, with
			// collections duplicated.
			for (Type t = original.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Flags))
					if (!f.IsStatic && !f.IsInitOnly && !f.IsLiteral) f.SetValue(copy, f.GetValue(original));
			return copy;
		}
	}
}
