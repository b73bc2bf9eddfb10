// Stands in for the Unity engine: AnimationState (state holder).
namespace UnityEngine
{
	public sealed class AnimationState
	{
		public bool enabled { get; set; }
		public WrapMode wrapMode { get; set; }
		public float time { get; set; }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
		public float speed { get; set; } = 1f;
		public float normalizedSpeed { get { return length > 0f ? speed / length : 0f; } set { speed = value * length; } }
		public float length { get; internal set; }
		public int layer { get; set; }
		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
	}
}
