// Stands in for the Unity engine: GUIElement (plain state holder).
namespace UnityEngine
{
	public class GUIElement : Behaviour
	{

	}
}
