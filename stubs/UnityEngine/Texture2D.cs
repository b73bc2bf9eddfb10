// Stands in for the Unity engine: Texture2D (plain state holder).
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		internal Texture2D() { }
	}
}
