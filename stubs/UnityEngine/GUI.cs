// Stands in for the Unity engine: GUI (immediate-mode GUI draws nothing; the host presses buttons by text).
namespace UnityEngine
{
	public class GUI
	{
		public delegate void WindowFunction(int id);

		internal static string s_PressedButton;
		private static string s_Pressing;
		// The text the host typed into the text field of that number (from 1, in drawing order) for the next pass.
		internal static int s_TypedField;
		internal static string s_Typed;
		private static int s_TypingField;
		private static string s_Typing;
		private static int s_Fields;
		private static GUISkin s_Skin;

		public static GUISkin skin
		{
			get { if ((object)s_Skin == null) s_Skin = new GUISkin(); return s_Skin; }
			set { s_Skin = value; }
		}

		public static Color color { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }

		// The texts the last OnGUI pass drew (buttons, labels, text areas, window titles), so the host can show them.
		internal static readonly System.Collections.Generic.List<string> s_Shown = new System.Collections.Generic.List<string>();
		internal static System.Collections.Generic.List<string> s_Drawing = new System.Collections.Generic.List<string>();

		internal static void BeginPass()
		{
			s_Drawing = new System.Collections.Generic.List<string>();
			s_Pressing = s_PressedButton;
			s_PressedButton = null;
			s_TypingField = s_TypedField;
			s_Typing = s_Typed;
			s_TypedField = 0;
			s_Fields = 0;
		}

		internal static void EndPass()
		{
			s_Pressing = null;
			s_Shown.Clear();
			s_Shown.AddRange(s_Drawing);
		}

		internal static void Draw(string text) { if (!string.IsNullOrEmpty(text)) s_Drawing.Add(text); }

		// True once, in the OnGUI pass after the host pressed a button with this text.
		internal static bool Pressed(string text)
		{
			Draw(text);
			if (s_Pressing == null || s_Pressing != text) return false;
			s_Pressing = null;
			return true;
		}

		public static bool Button(Rect position, string text) { return Pressed(text); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Pressed(text); }
		public static void Label(Rect position, string text) { Draw(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Draw(text); }
		public static void Box(Rect position, string text) { Draw(text); }
		// A text field shows as "field N: text"; the host's typing replaces its text in the pass after it typed (up to maxLength).
		public static string TextField(Rect position, string text, int maxLength)
		{
			if (++s_Fields == s_TypingField) text = s_Typing.Length > maxLength ? s_Typing.Substring(0, maxLength) : s_Typing;
			s_Drawing.Add("field " + s_Fields + ": " + text);
			return text;
		}
		public static string TextArea(Rect position, string text, int maxLength, GUIStyle style) { Draw(text); return text; }
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
	}
}
