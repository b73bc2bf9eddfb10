// Stands in for the Unity engine: GUIStyle and GUIStyleState (state holders).
namespace UnityEngine
{
	public sealed class GUIStyle
	{
		public static GUIStyle none { get { return new GUIStyle(); } }

		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public int fontSize { get; set; }
		public Font font { get; set; }
	}

	public sealed class GUIStyleState
	{
		public Color textColor { get; set; }
	}
}
