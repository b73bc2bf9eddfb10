// Stands in for the Unity engine: PlayerPrefs, kept in a file under persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Entries live in one dictionary keyed by kind and key, with an "s:" or "i:" prefix. It is
	/// loaded from the file on first use and loaded again when the persistent data path changes or
	/// after Reload clears it.
	/// </summary>
	public sealed class PlayerPrefs
	{
		private static Dictionary<string, string> s_Values;
		private static string s_LoadedFrom;

		private static string FilePath { get { return Path.Combine(EngineHost.PersistentDataPath, "PlayerPrefs.txt"); } }

		// One "kind:key=value" line per entry; key and value escaped.
		private static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values != null && s_LoadedFrom == FilePath) return s_Values;
				s_Values = new Dictionary<string, string>();
				s_LoadedFrom = FilePath;
				if (File.Exists(s_LoadedFrom))
				{
					foreach (string line in File.ReadAllLines(s_LoadedFrom, Encoding.UTF8))
					{
						int eq = line.IndexOf('=');
						if (eq > 0) s_Values[Unescape(line.Substring(0, eq))] = Unescape(line.Substring(eq + 1));
					}
				}
				return s_Values;
			}
		}

		private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\e"); }

		private static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 'e' ? '=' : c);
				}
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		private static void Set(string key, string kind, string value)
		{
			foreach (string k in new string[] { "s", "i" }) Values.Remove(k + ":" + key);
			Values[kind + ":" + key] = value;
			// Every Set rewrites the whole file at once, whereas Unity writes to disk only on Save
			// or when the application quits.
			Save();
		}

		private static string Get(string key, string kind)
		{
			string v;
			return Values.TryGetValue(kind + ":" + key, out v) ? v : null;
		}

		public static void SetString(string key, string value) { Set(key, "s", value ?? ""); }
		public static void SetInt(string key, int value) { Set(key, "i", value.ToString(CultureInfo.InvariantCulture)); }

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, "s") ?? defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, "i"); return v != null ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }

		public static bool HasKey(string key) { return Get(key, "s") != null || Get(key, "i") != null; }

		public static void Save()
		{
			Directory.CreateDirectory(EngineHost.PersistentDataPath);
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> kv in Values) sb.Append(Escape(kv.Key)).Append('=').Append(Escape(kv.Value)).Append('\n');
			File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
		}

		internal static void Reload() { s_Values = null; }
	}
}
