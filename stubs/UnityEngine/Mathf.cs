// Stands in for the Unity engine: Mathf.
using System;

namespace UnityEngine
{
	public struct Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		internal const float Deg2Rad = PI / 180f;
		internal const float Rad2Deg = 180f / PI;

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		internal static float Tan(float f) { return (float)Math.Tan(f); }
		public static float Asin(float f) { return (float)Math.Asin(f); }
		internal static float Acos(float f) { return (float)Math.Acos(f); }
		internal static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int v) { return Math.Abs(v); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static int Min(params int[] values) { int m = values.Length > 0 ? values[0] : 0; foreach (int v in values) m = v < m ? v : m; return m; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
		public static float Clamp(float value, float min, float max) { if (value < min) value = min; else if (value > max) value = max; return value; }
		public static int Clamp(int value, int min, int max) { if (value < min) value = min; else if (value > max) value = max; return value; }
		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
		/// <summary>
		/// Unity clamps this result to 0..length; here rounding error can leave it slightly outside
		/// that range.
		/// </summary>
		public static float Repeat(float t, float length) { return t - Floor(t / length) * length; }
		public static float MoveTowards(float current, float target, float maxDelta) { return Abs(target - current) <= maxDelta ? target : current + Sign(target - current) * maxDelta; }
		public static float PingPong(float t, float length) { t = Repeat(t, length * 2f); return length - Abs(t - length); }

		public static bool Approximately(float a, float b)
		{
			return Abs(b - a) < Max(1E-06f * Max(Abs(a), Abs(b)), float.Epsilon * 8f);
		}

		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed)
		{
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime);
		}

		// A critically damped spring towards target (the same curve Unity uses).
		internal static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			smoothTime = Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float original = target;
			float maxChange = maxSpeed * smoothTime;
			change = Clamp(change, -maxChange, maxChange);
			target = current - change;
			float temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			float output = target + (change + temp) * exp;
			if (original - current > 0f == output > original)
			{
				output = original;
				currentVelocity = (output - original) / deltaTime;
			}
			return output;
		}
	}
}
