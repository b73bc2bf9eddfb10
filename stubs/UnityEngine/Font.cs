// Stands in for the Unity engine: Font (plain state holder).
namespace UnityEngine
{
	public class Font : Object
	{

	}
}
