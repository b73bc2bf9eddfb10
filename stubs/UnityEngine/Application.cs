// Stands in for the Unity engine: Application (platform, paths, level loading).
using System;

namespace UnityEngine
{
	public sealed class Application
	{
		private static string s_LoadedLevelName = "";
		private static int s_LoadedLevel;
		private static readonly System.Collections.Generic.List<string> s_Levels = new System.Collections.Generic.List<string>();

		public static RuntimePlatform platform
		{
			// Reports only WindowsPlayer or LinuxPlayer, picked from the host OS, where Unity
			// reports the platform the player runs on.
			get { return Environment.OSVersion.Platform == PlatformID.Win32NT ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer; }
		}

		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool runInBackground { get; set; }
		public static string dataPath { get { return EngineHost.DataPath; } }
		public static string streamingAssetsPath { get { return System.IO.Path.Combine(dataPath, "StreamingAssets"); } }
		public static string persistentDataPath { get { return EngineHost.PersistentDataPath; } }
		public static string loadedLevelName { get { return s_LoadedLevelName; } }
		internal static int loadedLevel { get { return s_LoadedLevel; } }
		public static bool isLoadingLevel { get { return EngineHost.LevelPending; } }

		public static void LoadLevel(string name) { EngineHost.RequestLevel(name, null); }

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation();
			EngineHost.RequestLevel(levelName, op);
			return op;
		}

		/// <summary>
		/// Only logs a line, while Unity's Quit closes the player.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); }

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

		public static void CaptureScreenshot(string filename) { }

		internal static void SetLoadedLevel(string name)
		{
			s_LoadedLevelName = name;
			// The index here is the order in which names were first loaded, not the build-settings
			// index Unity gives.
			int index = s_Levels.IndexOf(name);
			if (index < 0) { s_Levels.Add(name); index = s_Levels.Count - 1; }
			s_LoadedLevel = index;
		}

		internal static void ResetLevel()
		{
			s_LoadedLevelName = "";
			s_LoadedLevel = 0;
			s_Levels.Clear();
		}
	}
}
