// Stands in for the Unity engine: engine components that advance each frame (Animation, NavMeshAgent...).
namespace UnityEngine
{
	internal interface IEngineTick
	{
		void Tick();
	}
}
