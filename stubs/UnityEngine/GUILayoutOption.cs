// Stands in for the Unity engine: GUILayoutOption.
namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
	}
}
