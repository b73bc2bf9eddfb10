// Stands in for the Unity engine: SkinnedMeshRenderer (plain state holder).
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
	}
}
