// Stands in for the Unity engine: ControllerColliderHit (no physics solver, so none is ever reported).
namespace UnityEngine
{
	public class ControllerColliderHit
	{
		public GameObject gameObject { get; set; }
		public Vector3 normal { get; set; }
	}
}
