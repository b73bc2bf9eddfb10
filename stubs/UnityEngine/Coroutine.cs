// Stands in for the Unity engine: Coroutine (a running StartCoroutine).
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal bool m_Done;
		internal Coroutine m_Parent;
		internal object m_Wait;
		internal float m_ResumeTime;
		internal int m_ResumeFrame;

		internal Coroutine() { }
	}
}
