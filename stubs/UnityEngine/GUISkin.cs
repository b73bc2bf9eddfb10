// Stands in for the Unity engine: GUISkin (state holder).
namespace UnityEngine
{
	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle button { get; set; } = new GUIStyle();
		public GUIStyle textArea { get; set; } = new GUIStyle();
	}
}
