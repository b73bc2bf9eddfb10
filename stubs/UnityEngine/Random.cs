// Stands in for the Unity engine: Random.
namespace UnityEngine
{
	public sealed class Random
	{
		private static System.Random s_Rng = new System.Random();

		public static int seed { set { s_Rng = new System.Random(value); } }
		public static float value { get { return (float)s_Rng.NextDouble(); } }
		/// <summary>
		/// Unity's float Range can return max itself, but this one never does.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)s_Rng.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : s_Rng.Next(min, max); }
		public static float RandomRange(float min, float max) { return Range(min, max); }
		public static int RandomRange(int min, int max) { return Range(min, max); }

		public static Vector2 insideUnitCircle
		{
			get { Vector2 v; do { v = new Vector2(Range(-1f, 1f), Range(-1f, 1f)); } while (v.sqrMagnitude > 1f); return v; }
		}
	}
}
