// Stands in for the Unity engine: Physics2D (point queries over the scene's 2D colliders; no solver).
namespace UnityEngine
{
	public sealed class Physics2D
	{
		// A ray in the x/y plane: the colliders are flat, so the ray's start point is what is tested.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D hit = new RaycastHit2D();
			foreach (Object o in EngineHost.FindSceneObjects(typeof(Collider2D), false))
			{
				Collider2D c = (Collider2D)o;
				if (!c.enabled || ((1 << c.gameObject.layer) & layerMask) == 0) continue;
				if (c.Contains(origin)) { hit.collider = c; hit.point = origin; return hit; }
			}
			return hit;
		}
	}
}
