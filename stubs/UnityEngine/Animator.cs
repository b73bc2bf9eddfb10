// Stands in for the Unity engine: Animator (plain state holder).
namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
	}
}
