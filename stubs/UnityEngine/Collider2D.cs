// Stands in for the Unity engine: Collider2D.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }

		// True when the world point (x, y) lies inside the shape.
		internal virtual bool Contains(Vector2 point) { return false; }
	}
}
