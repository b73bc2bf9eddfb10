// Stands in for the Unity engine: MeshRenderer (plain state holder).
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{

	}
}
