// Stands in for the Unity engine: Resources, reading prefab descriptions and text files under EngineHost.ResourcesPath.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public sealed class Resources
	{
		private static readonly string[] s_TextExtensions = { ".txt", ".csv", ".xml", ".bytes", ".json" };
		private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string full = Path.Combine(EngineHost.ResourcesPath, path.Replace('\\', '/'));
			if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(systemTypeInstance))
			{
				GameObject prefab = LoadPrefab(full);
				if ((object)prefab != null)
				{
					if (systemTypeInstance.IsInstanceOfType(prefab)) return prefab;
					return prefab.GetComponent(systemTypeInstance);
				}
			}
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				TextAsset text = LoadText(full);
				if ((object)text != null) return text;
			}
			// missing art asked for by its type: a blank placeholder
			if (systemTypeInstance != typeof(Object) && !systemTypeInstance.IsAbstract && typeof(Object).IsAssignableFrom(systemTypeInstance)
				&& !typeof(Component).IsAssignableFrom(systemTypeInstance) && systemTypeInstance != typeof(GameObject) && systemTypeInstance != typeof(TextAsset))
			{
				Object blank;
				string key = full + "|" + systemTypeInstance.FullName;
				if (!s_Cache.TryGetValue(key, out blank))
				{
					blank = (Object)Instantiator.NewInstance(systemTypeInstance);
					blank.m_Name = Path.GetFileName(path);
					s_Cache[key] = blank;
				}
				return blank;
			}
			return null;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> found = new List<Object>();
			string dir = Locate(Path.Combine(EngineHost.ResourcesPath, path));
			if (!Directory.Exists(dir)) return found.ToArray();
			HashSet<string> seen = new HashSet<string>();
			List<string> files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
			files.Sort(StringComparer.Ordinal);
			foreach (string file in files)
			{
				string rel = Path.GetRelativePath(EngineHost.ResourcesPath, file).Replace('\\', '/');
				string asset = rel.EndsWith(".prefab.json", StringComparison.Ordinal) ? rel.Substring(0, rel.Length - ".prefab.json".Length) : Path.ChangeExtension(rel, null);
				if (!seen.Add(asset)) continue;
				Object o = Load(asset, systemTypeInstance);
				if ((object)o != null && systemTypeInstance.IsInstanceOfType(o)) found.Add(o);
			}
			return found.ToArray();
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			Object[] all = LoadAll(path, typeof(T));
			T[] result = new T[all.Length];
			for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
			return result;
		}

		// Unity's resource paths ignore case: an exact match, else the entry that differs only in case.
		private static string Locate(string path)
		{
			if (File.Exists(path) || Directory.Exists(path)) return path;
			string root = Path.GetFullPath(EngineHost.ResourcesPath);
			string full = Path.GetFullPath(path);
			if (!full.StartsWith(root, StringComparison.Ordinal)) return path;
			string current = root;
			foreach (string part in full.Substring(root.Length).Split(new char[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (!Directory.Exists(current)) return path;
				string next = null;
				foreach (string entry in Directory.EnumerateFileSystemEntries(current))
					if (string.Equals(Path.GetFileName(entry), part, StringComparison.OrdinalIgnoreCase)) { next = entry; break; }
				if (next == null) return path;
				current = next;
			}
			return current;
		}

		private static GameObject LoadPrefab(string full)
		{
			string file = Locate(full + ".prefab.json");
			Object cached;
			if (s_Cache.TryGetValue(file, out cached)) return cached as GameObject;
			if (!File.Exists(file)) return null;
			string folder = file.Substring(0, file.Length - ".prefab.json".Length);
			List<string> parts = new List<string>();
			if (Directory.Exists(folder))
			{
				List<string> names = new List<string>(Directory.GetFiles(folder, "*.prefab.json"));
				// By the name without its extension, so that a frame's file comes before the parts named after it.
				names.Sort((a, b) => string.CompareOrdinal(a.Substring(0, a.Length - 12), b.Substring(0, b.Length - 12)));
				foreach (string name in names) parts.Add(File.ReadAllText(name));
			}
			GameObject prefab = PrefabLoader.Load(File.ReadAllText(file), parts);
			s_Cache[file] = prefab;
			return prefab;
		}

		private static TextAsset LoadText(string full)
		{
			foreach (string ext in s_TextExtensions)
			{
				string file = Locate(full + ext);
				Object cached;
				if (s_Cache.TryGetValue(file, out cached)) return (TextAsset)cached;
				if (!File.Exists(file)) continue;
				TextAsset asset = new TextAsset();
				asset.m_Name = Path.GetFileName(full);
				asset.m_Bytes = File.ReadAllBytes(file);
				s_Cache[file] = asset;
				return asset;
			}
			return null;
		}

		internal static void ClearCache() { s_Cache.Clear(); }
	}
}
