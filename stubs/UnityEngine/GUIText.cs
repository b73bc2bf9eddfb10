// Stands in for the Unity engine: GUIText (plain state holder).
namespace UnityEngine
{
	public class GUIText : GUIElement
	{
		public string text { get; set; }
		public Color color { get; set; } = Color.white;
		public int fontSize { get; set; }
	}
}
