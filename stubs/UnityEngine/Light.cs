// Stands in for the Unity engine: Light (plain state holder).
namespace UnityEngine
{
	public class Light : Behaviour
	{
	}
}
