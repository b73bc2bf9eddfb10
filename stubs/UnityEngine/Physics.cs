// Stands in for the Unity engine: Physics (geometric queries over the scene's colliders; no solver), and the trigger
// messages: OnTriggerEnter when a character controller comes to overlap a trigger collider.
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

		// The (trigger, mover) pairs whose bounds overlapped at the last step.
		private static HashSet<KeyValuePair<Collider, Collider>> s_Overlapping = new HashSet<KeyValuePair<Collider, Collider>>();

		// Once a frame, after things moved: a character controller that now overlaps a trigger it did not overlap before
		// sends OnTriggerEnter to the trigger's object (with the controller) and to its own (with the trigger).
		internal static void StepTriggers()
		{
			List<Collider> all = Colliders(~0);
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (Collider trigger in all)
			{
				if (!trigger.isTrigger) continue;
				Bounds a = trigger.bounds;
				foreach (Collider mover in all)
				{
					if (!(mover is CharacterController) || mover.gameObject == trigger.gameObject) continue;
					Bounds b = mover.bounds;
					if (a.min.x > b.max.x || b.min.x > a.max.x || a.min.y > b.max.y || b.min.y > a.max.y || a.min.z > b.max.z || b.min.z > a.max.z) continue;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(trigger, mover);
					now.Add(pair);
					if (s_Overlapping.Contains(pair)) continue;
					trigger.gameObject.SendMessage("OnTriggerEnter", mover, SendMessageOptions.DontRequireReceiver);
					mover.gameObject.SendMessage("OnTriggerEnter", trigger, SendMessageOptions.DontRequireReceiver);
				}
			}
			s_Overlapping = now;
		}
	}
}
