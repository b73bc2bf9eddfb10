// Stands in for the Unity engine: Rect.
namespace UnityEngine
{
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float left, float top, float width, float height) { x = left; y = top; this.width = width; this.height = height; }

		/// <summary>
		/// Unity makes xMin and xMax public; here they are internal.
		/// </summary>
		internal float xMin { get { return x; } set { float xMax = x + width; x = value; width = xMax - x; } }
		public float yMin { get { return y; } set { float yMax = y + height; y = value; height = yMax - y; } }
		internal float xMax { get { return x + width; } set { width = value - x; } }
		public float yMax { get { return y + height; } set { height = value - y; } }

		public bool Contains(Vector2 point) { return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax; }

		public static bool operator ==(Rect lhs, Rect rhs) { return lhs.x == rhs.x && lhs.y == rhs.y && lhs.width == rhs.width && lhs.height == rhs.height; }
		public static bool operator !=(Rect lhs, Rect rhs) { return !(lhs == rhs); }
		public override bool Equals(object other) { return other is Rect r && this == r; }
		public override int GetHashCode() { return x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1); }
		public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
	}
}
