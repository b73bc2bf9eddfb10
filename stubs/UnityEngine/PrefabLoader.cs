// Stands in for the Unity engine: turns a prefab description (JSON, see host-api) into a prefab asset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class PrefabLoader
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		private struct Pending
		{
			public Component component;
			public JsonElement fields;
		}

		private static readonly JsonDocumentOptions s_Options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };

		// parts: descriptions kept in files of their own (a folder named like the prefab), each a child of the root,
		// or of the object at its "parent" path; their references are paths from the root like the rest.
		internal static GameObject Load(string json, IEnumerable<string> parts = null)
		{
			using (JsonDocument doc = JsonDocument.Parse(json, s_Options))
			{
				List<Pending> pending = new List<Pending>();
				GameObject root = Build(doc.RootElement, null, pending);
				// A part whose parent is another part's object waits until that part is built.
				List<string> waiting = parts != null ? new List<string>(parts) : new List<string>();
				for (int built = -1; waiting.Count > 0 && built != 0;)
				{
					built = 0;
					foreach (string part in waiting.ToArray())
						using (JsonDocument pd = JsonDocument.Parse(part, s_Options))
						{
							JsonElement at;
							Transform parent = pd.RootElement.TryGetProperty("parent", out at) ? root.m_Transform.Find(at.GetString()) : root.m_Transform;
							if ((object)parent == null) continue;
							Build(pd.RootElement, parent, pending);
							waiting.Remove(part);
							built++;
						}
				}
				foreach (string part in waiting)
					using (JsonDocument pd = JsonDocument.Parse(part, s_Options))
						Debug.LogError("Prefab " + root.name + ": no parent '" + pd.RootElement.GetProperty("parent").GetString() + "'");
				foreach (Pending p in pending)
					if (p.fields.ValueKind == JsonValueKind.Object)
						foreach (JsonProperty prop in p.fields.EnumerateObject())
							SetMember(p.component, prop.Name, prop.Value, root);
				foreach (Pending p in pending) AddPlaceholders(p.component, p.fields);
				return root;
			}
		}

		private static GameObject Build(JsonElement e, Transform parent, List<Pending> pending)
		{
			JsonElement v;
			GameObject go = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : "GameObject", true);
			if (e.TryGetProperty("active", out v)) go.m_ActiveSelf = v.GetBoolean();
			if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
			if (e.TryGetProperty("layer", out v)) go.layer = v.GetInt32();
			if ((object)parent != null)
			{
				go.m_Transform.m_Parent = parent;
				parent.m_Children.Add(go.m_Transform);
			}
			if (e.TryGetProperty("components", out v))
			{
				foreach (JsonElement ce in v.EnumerateArray())
				{
					string typeName = ce.GetProperty("type").GetString();
					Type type = EngineHost.FindType(typeName);
					if (type == null) { Debug.LogError("Prefab " + go.name + ": component type '" + typeName + "' not found"); continue; }
					Component c = type == typeof(Transform) ? go.m_Transform : go.AddComponent(type);
					if ((object)c == null) continue;
					JsonElement en;
					if (c is Behaviour && ce.TryGetProperty("enabled", out en)) ((Behaviour)c).m_Enabled = en.GetBoolean();
					Pending p = new Pending();
					p.component = c;
					if (ce.TryGetProperty("fields", out en)) p.fields = en.Clone();
					pending.Add(p);
				}
			}
			if (e.TryGetProperty("children", out v))
				foreach (JsonElement child in v.EnumerateArray()) Build(child, go.m_Transform, pending);
			return go;
		}

		private static void SetMember(object target, string name, JsonElement value, GameObject root)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Flags | BindingFlags.DeclaredOnly);
				if (f != null && !f.IsStatic) { f.SetValue(target, Convert(value, f.FieldType, root)); return; }
				PropertyInfo p = t.GetProperty(name, Flags | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType, root)); return; }
			}
			Debug.LogWarning("Prefab: " + target.GetType().Name + " has no field '" + name + "'");
		}

		private static object Convert(JsonElement v, Type type, GameObject root)
		{
			if (v.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (type.IsEnum)
			{
				if (v.ValueKind == JsonValueKind.Number) return Enum.ToObject(type, v.GetInt64());
				return Enum.Parse(type, v.GetString(), true);
			}
			if (type == typeof(bool)) return v.ValueKind == JsonValueKind.String ? bool.Parse(v.GetString()) : v.GetBoolean();
			if (type.IsPrimitive)
			{
				double d = v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString(), CultureInfo.InvariantCulture) : v.GetDouble();
				return System.Convert.ChangeType(d, type, CultureInfo.InvariantCulture);
			}
			if (typeof(Object).IsAssignableFrom(type)) return Reference(v.GetString(), type, root);
			if (type.IsArray)
			{
				Type et = type.GetElementType();
				Array a = Array.CreateInstance(et, v.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in v.EnumerateArray()) a.SetValue(Convert(item, et, root), i++);
				return a;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				Type et = type.GetGenericArguments()[0];
				foreach (JsonElement item in v.EnumerateArray()) list.Add(Convert(item, et, root));
				return list;
			}
			object inst = Instantiator.NewInstance(type);
			if (v.ValueKind == JsonValueKind.Array)
			{
				// [x, y, z] for vectors and colours: the struct's fields in order
				FieldInfo[] fs = type.GetFields(BindingFlags.Instance | BindingFlags.Public);
				int i = 0;
				foreach (JsonElement item in v.EnumerateArray())
				{
					if (i >= fs.Length) break;
					fs[i].SetValue(inst, Convert(item, fs[i].FieldType, root));
					i++;
				}
				return inst;
			}
			foreach (JsonProperty prop in v.EnumerateObject()) SetMember(inst, prop.Name, prop.Value, root);
			return inst;
		}

		// "@child/path" or "@child/path:TypeName" is an object in the same tree; any other string is a Resources path.
		private static Object Reference(string text, Type type, GameObject root)
		{
			if (text == null) return null;
			if (!text.StartsWith("@", StringComparison.Ordinal)) return Resources.Load(text, type);
			string path = text.Substring(1);
			string typeName = null;
			int colon = path.IndexOf(':');
			if (colon >= 0) { typeName = path.Substring(colon + 1); path = path.Substring(0, colon); }
			Transform t = path.Length == 0 || path == "." ? root.m_Transform : root.m_Transform.Find(path);
			if ((object)t == null) { Debug.LogError("Prefab " + root.name + ": no object at '" + text + "'"); return null; }
			GameObject go = t.m_GameObject;
			if (typeName != null)
			{
				Type ct = EngineHost.FindType(typeName);
				return ct != null ? go.FindComponent(ct) : go.GetComponent(typeName);
			}
			if (type.IsAssignableFrom(typeof(GameObject))) return go;
			if (typeof(Component).IsAssignableFrom(type)) return go.FindComponent(type);
			return null;
		}

		// Assemblies of the stand-ins: their own internal fields (an NGUI label's font...) get no placeholders.
		private static readonly HashSet<string> s_StandIns = new HashSet<string> { "UnityEngine", "NGUI", "Photon3Unity3D", "Plugins" };

		// Serialized GameObject/Component fields of the project's scripts left empty get a blank child named after the field;
		// a field the description gives as null stays none, as in a prefab whose reference is unset.
		internal static void AddPlaceholders(Component c, JsonElement fields = default(JsonElement))
		{
			bool asset = c.m_GameObject.m_IsAsset;
			for (Type t = c.GetType(); t != null && !s_StandIns.Contains(t.Assembly.GetName().Name); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Flags | BindingFlags.DeclaredOnly))
				{
					if (!Instantiator.IsSerializedField(f)) continue;
					JsonElement given;
					if (fields.ValueKind == JsonValueKind.Object && fields.TryGetProperty(f.Name, out given) && given.ValueKind == JsonValueKind.Null) continue;
					Type ft = f.FieldType;
					object current = f.GetValue(c);
					if (ft.IsArray)
					{
						if (current == null) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
						continue;
					}
					if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
					{
						if (current == null) f.SetValue(c, Activator.CreateInstance(ft));
						continue;
					}
					if (current != null) continue;
					bool isGo = ft == typeof(GameObject);
					bool isComp = typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract;
					if (!isGo && !isComp) continue;
					GameObject child = new GameObject(f.Name, asset);
					if (asset)
					{
						child.m_Transform.m_Parent = c.m_GameObject.m_Transform;
						c.m_GameObject.m_Transform.m_Children.Add(child.m_Transform);
					}
					else child.m_Transform.SetParent(c.m_GameObject.m_Transform, false);
					if (isGo) f.SetValue(c, child);
					else f.SetValue(c, child.AddComponent(ft));
				}
			}
		}
	}
}
