// Stands in for the Unity engine: MonoBehaviour (Invoke, coroutines, print).
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Invoke and InvokeRepeating queue calls on EngineHost, with a repeat rate of -1 for a single
	/// call, and coroutine starts and stops go through Coroutines.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;

		public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke() { EngineHost.CancelInvoke(this, null); }

		public void CancelInvoke(string methodName) { EngineHost.CancelInvoke(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			object result = Messages.Invoke(this, methodName, value, true);
			IEnumerator routine = result as IEnumerator;
			if (routine == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Coroutines.Start(this, routine, methodName);
		}

		public void StopCoroutine(string methodName) { Coroutines.Stop(this, methodName, null, null); }

		public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, null, routine, null); }

		public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, null, null, routine); }

		public static void print(object message) { Debug.Log(message); }
	}
}
