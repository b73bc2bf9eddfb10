// Stands in for the Unity engine: AndroidJNIHelper.
namespace UnityEngine
{
	public sealed class AndroidJNIHelper
	{
		public static bool debug { get; set; }
	}
}
