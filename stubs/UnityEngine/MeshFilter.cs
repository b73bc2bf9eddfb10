// Stands in for the Unity engine: MeshFilter (plain state holder).
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
		public Mesh sharedMesh { get; set; }
	}
}
