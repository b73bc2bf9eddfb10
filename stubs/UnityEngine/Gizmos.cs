// Stands in for the Unity engine: Gizmos (editor drawing; nothing is drawn).
namespace UnityEngine
{
	public sealed class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
