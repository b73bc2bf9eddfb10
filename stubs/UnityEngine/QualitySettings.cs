// Stands in for the Unity engine: QualitySettings (state holder).
namespace UnityEngine
{
	public sealed class QualitySettings
	{
		private static int s_Level;

		public static void SetQualityLevel(int index) { s_Level = index; }
	}
}
