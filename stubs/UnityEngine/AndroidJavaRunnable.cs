// Stands in for the Unity engine: AndroidJavaRunnable.
namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();
}
