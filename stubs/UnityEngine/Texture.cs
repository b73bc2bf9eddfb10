// Stands in for the Unity engine: Texture (plain state holder).
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}
}
