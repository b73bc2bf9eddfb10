// Stands in for the Unity engine: ParticleSystem (plain state holder; nothing is simulated).
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		private bool m_Playing;

		public float startSize { get; set; } = 1f;

		public void Play() { Play(true); }

		public void Play(bool withChildren)
		{
			m_Playing = true;
			if (withChildren) foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>()) ps.m_Playing = true;
		}

		public void Stop() { Stop(true); }

		public void Stop(bool withChildren)
		{
			m_Playing = false;
			if (withChildren) foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>()) ps.m_Playing = false;
		}
	}
}
