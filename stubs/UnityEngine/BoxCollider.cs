// Stands in for the Unity engine: BoxCollider (an oriented box for the Physics queries).
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal override Vector3 LocalCenter() { return center; }

		internal override Vector3 Extents()
		{
			Vector3 s = Vector3.Scale(transform.lossyScale, size) * 0.5f;
			Quaternion r = transform.rotation;
			Vector3 ax = r * new Vector3(s.x, 0f, 0f), ay = r * new Vector3(0f, s.y, 0f), az = r * new Vector3(0f, 0f, s.z);
			return new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x), Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y), Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
		}

		internal override Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 local = transform.InverseTransformPoint(p);
			Vector3 half = size * 0.5f;
			Vector3 c = new Vector3(Mathf.Clamp(local.x, center.x - half.x, center.x + half.x), Mathf.Clamp(local.y, center.y - half.y, center.y + half.y), Mathf.Clamp(local.z, center.z - half.z, center.z + half.z));
			return transform.TransformPoint(c);
		}

		internal override float Intersect(Ray ray, out Vector3 normal)
		{
			normal = Vector3.zero;
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			Vector3 lo = center - size * 0.5f, hi = center + size * 0.5f;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1E-08f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return -1f;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return -1f;
			}
			if (tmax < 0f) return -1f;
			// A ray that starts inside the box hits at distance 0 here, while Unity's
			// Physics.Raycast does not report a collider that contains the ray's origin.
			float t = tmin < 0f ? 0f : tmin;
			Vector3 n = Vector3.zero;
			n[axis] = d[axis] > 0f ? -1f : 1f;
			normal = transform.TransformDirection(n).normalized;
			// t is in units of the transformed direction, which has the ray's world length of 1
			return t;
		}
	}
}
