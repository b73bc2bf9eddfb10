// Stands in for the Unity engine: the legacy Network class (state holder; no Unity networking here).
namespace UnityEngine
{
	public sealed class Network
	{
		public static bool isMessageQueueRunning { get; set; } = true;

		public static void SetSendingEnabled(int group, bool enabled) { }
	}
}
