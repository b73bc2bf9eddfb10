// Stands in for the Unity engine: Physics (geometric queries over the scene's colliders and the trigger messages of
// their overlaps; no solver).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Each query tests every enabled collider whose layer is in the mask, one at a time, and
	/// Raycast keeps the nearest hit that RaycastAll returns. StepTriggers keeps the previous
	/// step's overlapping pairs in s_Touching, and comparing them with the current pairs decides
	/// between Enter, Stay and Exit.
	/// </summary>
	public sealed class Physics
	{
		/// <summary>
		/// Every layer except layer 2, which Unity names Ignore Raycast.
		/// </summary>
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

		internal static HashSet<KeyValuePair<Collider, Collider>> s_Touching = new HashSet<KeyValuePair<Collider, Collider>>();

		// Once a fixed step: a trigger and a character controller whose bounds overlap both get OnTriggerEnter with the
		// other's collider, OnTriggerStay while they go on overlapping and OnTriggerExit when they part.
		internal static void StepTriggers()
		{
			List<Collider> all = Colliders(~0);
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (Collider trigger in all)
			{
				if (!trigger.isTrigger || !trigger.gameObject.activeInHierarchy) continue;
				foreach (Collider body in all)
					if (body is CharacterController && body.gameObject.activeInHierarchy && body.gameObject != trigger.gameObject && trigger.bounds.Intersects(body.bounds))
						now.Add(new KeyValuePair<Collider, Collider>(trigger, body));
			}
			foreach (KeyValuePair<Collider, Collider> pair in now) Notify(pair, s_Touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (KeyValuePair<Collider, Collider> pair in s_Touching)
				if (!now.Contains(pair) && pair.Key && pair.Value) Notify(pair, "OnTriggerExit");
			s_Touching = now;
		}

		private static void Notify(KeyValuePair<Collider, Collider> pair, string message)
		{
			pair.Key.gameObject.SendMessage(message, pair.Value, SendMessageOptions.DontRequireReceiver);
			if (pair.Value) pair.Value.gameObject.SendMessage(message, pair.Key, SendMessageOptions.DontRequireReceiver);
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
