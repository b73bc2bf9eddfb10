// Stands in for the Unity engine: Collider (shape holder for the Physics queries; no solver).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		public Bounds bounds
		{
			get
			{
				Vector3 p = transform.position;
				Vector3 e = Extents();
				return new Bounds(p + transform.rotation * Vector3.Scale(transform.lossyScale, LocalCenter()), e * 2f);
			}
		}

		internal virtual Vector3 LocalCenter() { return Vector3.zero; }

		internal virtual Vector3 Extents() { return Vector3.zero; }

		// Closest point of the shape to p, in world space.
		internal virtual Vector3 ClosestPoint(Vector3 p) { return transform.position; }

		// Distance along the ray to the shape, or -1.
		internal virtual float Intersect(Ray ray, out Vector3 normal) { normal = Vector3.zero; return -1f; }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 normal;
			float d = Intersect(ray, out normal);
			if (d < 0f || d > maxDistance) return false;
			hitInfo.collider = this;
			hitInfo.distance = d;
			hitInfo.point = ray.GetPoint(d);
			hitInfo.normal = normal;
			return true;
		}
	}
}
