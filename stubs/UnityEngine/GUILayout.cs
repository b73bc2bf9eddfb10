// Stands in for the Unity engine: GUILayout (draws nothing; buttons pressed by the host).
namespace UnityEngine
{
	public class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Pressed(text); }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Draw(text); }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }

		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Draw(text);
			func(id);
			return screenRect;
		}
	}
}
