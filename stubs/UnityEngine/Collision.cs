// Stands in for the Unity engine: Collision (no physics solver, so none is ever reported).
namespace UnityEngine
{
	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return (object)collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return (object)collider != null ? collider.transform : null; } }
	}
}
