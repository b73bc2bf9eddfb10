// Stands in for the Unity engine: AnimationClip (plain state holder).
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}
}
