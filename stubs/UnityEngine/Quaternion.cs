// Stands in for the Unity engine: Quaternion.
namespace UnityEngine
{
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public Vector3 eulerAngles { get { return ToEuler(this); } }

		public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
		{
			return new Quaternion(
				lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
				lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
				lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
				lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			float num = rotation.x * 2f, num2 = rotation.y * 2f, num3 = rotation.z * 2f;
			float num4 = rotation.x * num, num5 = rotation.y * num2, num6 = rotation.z * num3;
			float num7 = rotation.x * num2, num8 = rotation.x * num3, num9 = rotation.y * num3;
			float num10 = rotation.w * num, num11 = rotation.w * num2, num12 = rotation.w * num3;
			Vector3 result;
			result.x = (1f - (num5 + num6)) * point.x + (num7 - num12) * point.y + (num8 + num11) * point.z;
			result.y = (num7 + num12) * point.x + (1f - (num4 + num6)) * point.y + (num9 - num10) * point.z;
			result.z = (num8 - num11) * point.x + (num9 + num10) * point.y + (1f - (num4 + num5)) * point.z;
			return result;
		}

		public static bool operator ==(Quaternion lhs, Quaternion rhs) { return Dot(lhs, rhs) > 0.999999f; }
		public static bool operator !=(Quaternion lhs, Quaternion rhs) { return !(lhs == rhs); }

		/// <summary>
		/// Unity makes Dot, Angle, Inverse and RotateTowards public. Here they are internal, so
		/// code outside this assembly cannot call them.
		/// </summary>
		internal static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			axis = axis.normalized;
			float half = angle * Mathf.Deg2Rad * 0.5f;
			float s = Mathf.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, Mathf.Cos(half));
		}


		// Unity order: rotate about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		private static Vector3 ToEuler(Quaternion q)
		{
			// inverse of Euler(): R = Ry * Rx * Rz
			float sinX = 2f * (q.w * q.x - q.y * q.z);
			float x, y, z;
			if (Mathf.Abs(sinX) >= 0.9999f)
			{
				x = Mathf.Sign(sinX) * 90f;
				y = Mathf.Atan2(2f * (q.w * q.y - q.x * q.z), 1f - 2f * (q.y * q.y + q.z * q.z)) * Mathf.Rad2Deg;
				z = 0f;
			}
			else
			{
				x = Mathf.Asin(sinX) * Mathf.Rad2Deg;
				y = Mathf.Atan2(2f * (q.w * q.y + q.x * q.z), 1f - 2f * (q.x * q.x + q.y * q.y)) * Mathf.Rad2Deg;
				z = Mathf.Atan2(2f * (q.w * q.z + q.x * q.y), 1f - 2f * (q.x * q.x + q.z * q.z)) * Mathf.Rad2Deg;
			}
			return new Vector3(Mathf.Repeat(x, 360f), Mathf.Repeat(y, 360f), Mathf.Repeat(z, 360f));
		}

		internal static Quaternion Inverse(Quaternion rotation)
		{
			float n = Dot(rotation, rotation);
			if (n < 1E-12f) return identity;
			return new Quaternion(-rotation.x / n, -rotation.y / n, -rotation.z / n, rotation.w / n);
		}

		private static Quaternion Normalize(Quaternion q)
		{
			float m = Mathf.Sqrt(Dot(q, q));
			if (m < 1E-12f) return identity;
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			forward = forward.normalized;
			// Unity logs a message when the forward vector is zero. This stub returns identity
			// without logging anything.
			if (forward.sqrMagnitude < 1E-10f) return identity;
			Vector3 right = Vector3.Cross(upwards, forward);
			if (right.sqrMagnitude < 1E-10f) right = Vector3.Cross(Mathf.Abs(forward.y) < 0.9f ? Vector3.up : Vector3.forward, forward);
			right = right.normalized;
			Vector3 up = Vector3.Cross(forward, right);
			float m00 = right.x, m01 = up.x, m02 = forward.x;
			float m10 = right.y, m11 = up.y, m12 = forward.y;
			float m20 = right.z, m21 = up.z, m22 = forward.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0f)
			{
				float s = Mathf.Sqrt(trace + 1f) * 2f;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			}
			else if (m00 > m11 && m00 > m22)
			{
				float s = Mathf.Sqrt(1f + m00 - m11 - m22) * 2f;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			}
			else if (m11 > m22)
			{
				float s = Mathf.Sqrt(1f + m11 - m00 - m22) * 2f;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			}
			else
			{
				float s = Mathf.Sqrt(1f + m22 - m00 - m11) * 2f;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return Normalize(q);
		}

		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			Vector3 a = fromDirection.normalized, b = toDirection.normalized;
			float d = Vector3.Dot(a, b);
			if (d < -0.999999f)
			{
				Vector3 axis = Vector3.Cross(Vector3.right, a);
				if (axis.sqrMagnitude < 1E-06f) axis = Vector3.Cross(Vector3.up, a);
				return AngleAxis(180f, axis);
			}
			Vector3 c = Vector3.Cross(a, b);
			return Normalize(new Quaternion(c.x, c.y, c.z, 1f + d));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) { return SlerpUnclamped(a, b, Mathf.Clamp01(t)); }

		private static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
		{
			float cos = Dot(a, b);
			if (cos < 0f) { cos = -cos; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
			float k0, k1;
			if (cos > 0.9995f) { k0 = 1f - t; k1 = t; }
			else
			{
				float theta = Mathf.Acos(cos);
				float s = Mathf.Sin(theta);
				k0 = Mathf.Sin((1f - t) * theta) / s;
				k1 = Mathf.Sin(t * theta) / s;
			}
			return Normalize(new Quaternion(a.x * k0 + b.x * k1, a.y * k0 + b.y * k1, a.z * k0 + b.z * k1, a.w * k0 + b.w * k1));
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			if (Dot(a, b) < 0f) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			return Normalize(new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t));
		}

		internal static float Angle(Quaternion a, Quaternion b)
		{
			float d = Mathf.Min(Mathf.Abs(Dot(a, b)), 1f);
			return d > 0.999999f ? 0f : Mathf.Acos(d) * 2f * Mathf.Rad2Deg;
		}

		internal static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float angle = Angle(from, to);
			if (angle == 0f) return to;
			return SlerpUnclamped(from, to, Mathf.Min(1f, maxDegreesDelta / angle));
		}

		public override bool Equals(object other) { return other is Quaternion q && x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w); }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}
}
