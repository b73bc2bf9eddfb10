// Stands in for the Unity engine: Time, advanced one fixed step per EngineHost.RunFrame.
namespace UnityEngine
{
	public sealed class Time
	{
		/// <summary>Length of one frame of the stand-in's player loop, in unscaled seconds.</summary>
		internal const float FrameStep = 1f / 30f;

		private static float s_Time;
		private static float s_DeltaTime;
		private static float s_Realtime;
		private static float s_FixedTime;
		private static int s_FrameCount;
		private static bool s_InFixed;
		private static float s_TimeScale = 1f;
		private const float s_FixedDeltaTime = 0.02f;

		public static float time { get { return s_InFixed ? s_FixedTime : s_Time; } }
		public static float deltaTime { get { return s_InFixed ? s_FixedDeltaTime : s_DeltaTime; } }
		public static float unscaledDeltaTime { get { return FrameStep; } }
		public static float realtimeSinceStartup { get { return s_Realtime; } }
		internal static int frameCount { get { return s_FrameCount; } }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value < 0f ? 0f : value; } }

		internal static void BeginFrame()
		{
			s_FrameCount++;
			s_Realtime += FrameStep;
			s_DeltaTime = FrameStep * s_TimeScale;
			s_Time += s_DeltaTime;
		}

		// True while another FixedUpdate step fits before the frame's time.
		internal static bool StepFixed()
		{
			if (s_FixedTime + s_FixedDeltaTime > s_Time) { s_InFixed = false; return false; }
			s_FixedTime += s_FixedDeltaTime;
			s_InFixed = true;
			return true;
		}

		internal static void EndFixed() { s_InFixed = false; }

		internal static void Reset()
		{
			s_Time = s_DeltaTime = s_Realtime = s_FixedTime = 0f;
			s_FrameCount = 0;
			s_InFixed = false;
			s_TimeScale = 1f;
		}
	}
}
