// Stands in for the Unity engine: Debug, printing to standard output.
using System;

namespace UnityEngine
{
	public sealed class Debug
	{
		public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + (message ?? "Null")); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + (message ?? "Null")); }
		public static void LogError(object message, Object context) { LogError(message); }
		internal static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
		/// <summary>
		/// These DrawRay overloads draw nothing, while Unity shows the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}
}
