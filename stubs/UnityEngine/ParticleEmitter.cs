// Stands in for the Unity engine: ParticleEmitter (legacy particles; plain state holder).
namespace UnityEngine
{
	public sealed class ParticleEmitter : Component
	{
		private int m_Emitted;

		public void Emit() { m_Emitted++; }
	}
}
