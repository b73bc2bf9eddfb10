// Stands in for the Unity engine: Screen (a fixed-size screen the host can change).
namespace UnityEngine
{
	public sealed class Screen
	{
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
	}
}
