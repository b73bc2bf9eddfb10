// Stands in for the Unity engine: NavMeshPath.
namespace UnityEngine
{
	public sealed class NavMeshPath
	{
		internal Vector3[] m_Corners = new Vector3[0];
	}
}
