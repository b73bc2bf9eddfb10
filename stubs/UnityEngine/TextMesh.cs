// Stands in for the Unity engine: TextMesh (plain state holder).
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text { get; set; }
		public Color color { get; set; } = Color.white;
		public int fontSize { get; set; }
		public Font font { get; set; }
	}
}
