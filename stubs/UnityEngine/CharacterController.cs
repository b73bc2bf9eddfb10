// Stands in for the Unity engine: CharacterController (a vertical capsule; Move moves without a solver).
namespace UnityEngine
{
	public class CharacterController : Collider
	{
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public Vector3 center { get; set; }
		/// <summary>
		/// Always true here, while Unity sets it from the ground contact of the last Move.
		/// </summary>
		public bool isGrounded { get { return true; } }

		public CollisionFlags Move(Vector3 motion)
		{
			// Ignores colliders, while Unity slides along them and returns contact flags.
			transform.position += motion;
			return CollisionFlags.None;
		}

		private float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.z)); } }

		private void Segment(out Vector3 a, out Vector3 b)
		{
			Vector3 c = transform.TransformPoint(center);
			float half = Mathf.Max(0f, height * 0.5f * Mathf.Abs(transform.lossyScale.y) - WorldRadius);
			a = c - Vector3.up * half;
			b = c + Vector3.up * half;
		}

		internal override Vector3 LocalCenter() { return center; }

		internal override Vector3 Extents()
		{
			float r = WorldRadius;
			return new Vector3(r, Mathf.Max(r, height * 0.5f * Mathf.Abs(transform.lossyScale.y)), r);
		}

		internal override Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 a, b;
			Segment(out a, out b);
			Vector3 ab = b - a;
			float t = ab.sqrMagnitude > 0f ? Mathf.Clamp01(Vector3.Dot(p - a, ab) / ab.sqrMagnitude) : 0f;
			Vector3 q = a + ab * t;
			Vector3 dir = p - q;
			float r = WorldRadius;
			return dir.magnitude <= r ? p : q + dir.normalized * r;
		}

		internal override float Intersect(Ray ray, out Vector3 normal)
		{
			// march the ray to the capsule surface from the closest approach
			Vector3 a, b;
			Segment(out a, out b);
			float r = WorldRadius;
			float best = -1f;
			normal = Vector3.zero;
			// Nine spheres along the axis approximate the capsule, so a grazing ray may miss it.
			for (int i = 0; i <= 8; i++)
			{
				Vector3 s = Vector3.Lerp(a, b, i / 8f);
				Vector3 oc = ray.origin - s;
				float bq = Vector3.Dot(oc, ray.direction);
				float cq = oc.sqrMagnitude - r * r;
				float disc = bq * bq - cq;
				if (disc < 0f) continue;
				float t = -bq - Mathf.Sqrt(disc);
				if (t < 0f) t = cq <= 0f ? 0f : -1f;
				if (t >= 0f && (best < 0f || t < best)) { best = t; normal = (ray.GetPoint(t) - s).normalized; }
			}
			return best;
		}
	}
}
