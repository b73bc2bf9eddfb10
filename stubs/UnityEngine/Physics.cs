// Stands in for the Unity engine: Physics (geometric queries over the scene's colliders; no solver).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Physics
	{
		private const int DefaultRaycastLayers = ~(1 << 2);

		private static List<Collider> Colliders(int layerMask)
		{
			List<Collider> list = new List<Collider>();
			foreach (Object o in EngineHost.FindSceneObjects(typeof(Collider), false))
			{
				Collider c = (Collider)o;
				if (c.enabled && ((1 << c.gameObject.layer) & layerMask) != 0) list.Add(c);
			}
			return list;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, DefaultRaycastLayers); }

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> hits = new List<Collider>();
			foreach (Collider c in Colliders(layerMask))
				if ((c.ClosestPoint(position) - position).sqrMagnitude <= radius * radius) hits.Add(c);
			return hits.ToArray();
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			Ray ray = new Ray(origin, direction);
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders(layerMask))
			{
				RaycastHit h;
				if (c.Raycast(ray, out h, distance)) hits.Add(h);
			}
			return hits.ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (RaycastHit h in RaycastAll(ray.origin, ray.direction, distance, layerMask))
				if (!found || h.distance < hitInfo.distance) { hitInfo = h; found = true; }
			return found;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, distance, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			RaycastHit h;
			return Raycast(new Ray(origin, direction), out h, distance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return Raycast(origin, direction, distance, DefaultRaycastLayers); }
	}
}
