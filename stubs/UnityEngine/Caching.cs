// Stands in for the Unity engine: Caching (no download cache is kept).
namespace UnityEngine
{
	public sealed class Caching
	{
		public static bool CleanCache() { return true; }
	}
}
