// Stands in for the Unity engine: Mesh (plain state holder).
namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public Color[] colors { get; set; } = new Color[0];
		public Bounds bounds { get; set; }

		public void Clear()
		{
			vertices = new Vector3[0];
			uv = new Vector2[0];
			triangles = new int[0];
			colors = new Color[0];
			bounds = new Bounds();
		}
	}
}
