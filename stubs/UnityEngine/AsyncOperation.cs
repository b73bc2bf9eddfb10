// Stands in for the Unity engine: AsyncOperation.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_IsDone;
		internal float m_Progress;

		public bool isDone { get { return m_IsDone; } }
		public float progress { get { return m_IsDone ? 1f : m_Progress; } }
		public bool allowSceneActivation { get; set; } = true;
	}
}
