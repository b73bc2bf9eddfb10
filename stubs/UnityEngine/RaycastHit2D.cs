// Stands in for the Unity engine: RaycastHit2D.
namespace UnityEngine
{
	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public Transform transform { get { return (object)collider != null ? collider.transform : null; } }

		/// <summary>
		/// Tests the reference only, while Unity also treats a destroyed collider as no hit.
		/// </summary>
		public static implicit operator bool(RaycastHit2D hit) { return (object)hit.collider != null; }
	}
}
