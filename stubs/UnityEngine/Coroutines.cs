// Stands in for the Unity engine: the coroutine scheduler.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Coroutines
	{
		private static readonly List<Coroutine> s_Running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if ((object)owner.m_GameObject != null && !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			return Run(owner, routine, methodName, null);
		}

		private static Coroutine Run(MonoBehaviour owner, IEnumerator routine, string methodName, Coroutine parent)
		{
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Routine = routine;
			co.m_MethodName = methodName;
			co.m_Parent = parent;
			s_Running.Add(co);
			Step(co);
			return co;
		}

		private static void Step(Coroutine co)
		{
			if (co.m_Done) return;
			bool more;
			try { more = co.m_Routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (co.m_Done) return;
			if (!more) { Finish(co); return; }
			object y = co.m_Routine.Current;
			co.m_Wait = y;
			co.m_ResumeFrame = Time.frameCount + 1;
			WaitForSeconds wait = y as WaitForSeconds;
			if (wait != null) co.m_ResumeTime = Time.time + wait.m_Seconds;
			IEnumerator nested = y as IEnumerator;
			if (nested != null)
			{
				Coroutine child = Run(co.m_Owner, nested, null, co);
				if (!co.m_Done && co.m_Wait == (object)nested) co.m_Wait = child;
				if (child.m_Done && co.m_Wait == (object)child) Step(co);
			}
		}

		private static void Finish(Coroutine co)
		{
			co.m_Done = true;
			s_Running.Remove(co);
			foreach (Coroutine waiting in s_Running.ToArray())
				if (!waiting.m_Done && waiting.m_Wait == (object)co)
					Step(waiting);
		}

		private static bool Ready(Coroutine co)
		{
			object w = co.m_Wait;
			if (w is WaitForSeconds) return Time.time >= co.m_ResumeTime && Time.frameCount >= co.m_ResumeFrame;
			if (w is Coroutine) return ((Coroutine)w).m_Done;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			// Any other yielded value resumes at the next frame's poll, whatever its type, while
			// Unity resumes WaitForEndOfFrame and WaitForFixedUpdate at other points in the frame.
			return Time.frameCount >= co.m_ResumeFrame;
		}

		// One pass of the frame's coroutine step.
		internal static void Poll()
		{
			foreach (Coroutine co in s_Running.ToArray())
			{
				if (co.m_Done) continue;
				if (co.m_Owner.m_Destroyed) { Kill(co); continue; }
				if (Ready(co)) Step(co);
			}
		}

		private static void Kill(Coroutine co)
		{
			if (co.m_Done) return;
			co.m_Done = true;
			s_Running.Remove(co);
			foreach (Coroutine c in s_Running.ToArray())
				if ((object)c.m_Parent == co) Kill(c);
		}

		internal static void Stop(MonoBehaviour owner, string methodName, IEnumerator routine, Coroutine handle)
		{
			foreach (Coroutine co in s_Running.ToArray())
			{
				if ((object)co.m_Owner != owner) continue;
				if ((methodName != null && co.m_MethodName == methodName) || (routine != null && co.m_Routine == routine) || ((object)handle != null && co == handle))
					Kill(co);
			}
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_Running.ToArray())
				if ((object)co.m_Owner == owner) Kill(co);
		}

		internal static void Clear() { s_Running.Clear(); }
	}
}
