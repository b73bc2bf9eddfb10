// Stands in for the Unity engine: Plane.
namespace UnityEngine
{
	public struct Plane
	{
		private Vector3 m_Normal;
		private float m_Distance;

		public Plane(Vector3 inNormal, Vector3 inPoint) { m_Normal = inNormal.normalized; m_Distance = -Vector3.Dot(m_Normal, inPoint); }
	}
}
