// Stands in for the Unity engine: Input, fed by the host (EngineHost.SetMousePosition/SetMouseButton). The host's
// press is a finger on a touch screen: it is the left mouse button and touch 0 at once.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Input
	{
		internal static Vector3 s_MousePosition;
		private static readonly bool[] s_Button = new bool[3];
		private static readonly bool[] s_ButtonBefore = new bool[3];
		private static readonly bool[] s_ButtonNow = new bool[3];
		internal static readonly List<Touch> s_Touches = new List<Touch>();

		public static Vector3 mousePosition { get { return s_MousePosition; } }
		public static int touchCount { get { return s_Touches.Count; } }
		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static IMECompositionMode imeCompositionMode { get; set; }
		public static string compositionString { get { return ""; } }
		public static Vector2 compositionCursorPos { get; set; }

		public static Touch GetTouch(int index) { return s_Touches[index]; }

		public static bool GetMouseButton(int button) { return s_ButtonNow[button]; }
		public static bool GetMouseButtonUp(int button) { return !s_ButtonNow[button] && s_ButtonBefore[button]; }

		internal static void SetButton(int button, bool down) { s_Button[button] = down; }

		internal static void BeginFrame()
		{
			for (int i = 0; i < 3; i++)
			{
				s_ButtonBefore[i] = s_ButtonNow[i];
				s_ButtonNow[i] = s_Button[i];
			}
			// The device's one finger follows the host's left button: it begins as the button goes down, stays while it is
			// held and ends in the frame it comes up.
			s_Touches.Clear();
			if (s_ButtonNow[0] || s_ButtonBefore[0])
			{
				Touch t = new Touch();
				t.position = s_MousePosition;
				t.tapCount = 1;
				t.phase = !s_ButtonBefore[0] ? TouchPhase.Began : s_ButtonNow[0] ? TouchPhase.Stationary : TouchPhase.Ended;
				s_Touches.Add(t);
			}
		}

		internal static void Reset()
		{
			s_MousePosition = Vector3.zero;
			for (int i = 0; i < 3; i++) s_Button[i] = s_ButtonBefore[i] = s_ButtonNow[i] = false;
			s_Touches.Clear();
		}
	}
}
