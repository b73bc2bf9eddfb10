// Stands in for the Unity engine: LineRenderer (plain state holder).
namespace UnityEngine
{
	public class LineRenderer : Renderer
	{
		public void SetPosition(int index, Vector3 position) { }
		public void SetVertexCount(int count) { }
	}
}
