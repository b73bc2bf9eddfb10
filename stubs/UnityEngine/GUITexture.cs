// Stands in for the Unity engine: GUITexture (plain state holder).
namespace UnityEngine
{
	public class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = Color.gray;
		public Rect pixelInset { get; set; }

		public bool HitTest(Vector3 screenPosition)
		{
			Rect r = pixelInset;
			Vector3 p = transform.position;
			r.x += p.x * Screen.width;
			r.y += p.y * Screen.height;
			return r.Contains(screenPosition);
		}
	}
}
