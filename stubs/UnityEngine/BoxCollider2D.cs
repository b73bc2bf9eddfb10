// Stands in for the Unity engine: BoxCollider2D (a rectangle in the object's x/y plane).
namespace UnityEngine
{
	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 center { get; set; }
		public Vector2 size { get; set; } = Vector2.one;

		internal override bool Contains(Vector2 point)
		{
			Vector3 local = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
			return Mathf.Abs(local.x - center.x) <= size.x * 0.5f && Mathf.Abs(local.y - center.y) <= size.y * 0.5f;
		}
	}
}
