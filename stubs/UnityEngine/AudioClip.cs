// Stands in for the Unity engine: AudioClip (plain state holder).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
	}
}
