// Stands in for the Unity engine: calling script methods by name (messages, lifecycle, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Dispatches messages to scripts by name: Find gathers and caches the methods of that name on
	/// the script's own classes. Pick chooses the one-argument overload when a non-null value fits
	/// its parameter, and otherwise the parameterless one. Call fills in or converts the argument,
	/// and it logs what the method throws instead of passing it on. Lifecycle and Send start any
	/// IEnumerator a method returns as a coroutine under the message's name.
	/// </summary>
	internal static class Messages
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();

		// Methods of that name taking 0 or 1 parameter, most derived first.
		private static MethodInfo[] Find(Type type, string name)
		{
			MethodInfo[] found;
			if (s_Cache.TryGetValue((type, name), out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Flags))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
			found = list.ToArray();
			s_Cache[(type, name)] = found;
			return found;
		}

		private static MethodInfo Pick(MethodInfo[] methods, object value)
		{
			MethodInfo noArg = null, withArg = null;
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { if (noArg == null) noArg = m; }
				else if (withArg == null && (value == null ? !ps[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(ps[0].ParameterType) != null : ps[0].ParameterType.IsInstanceOfType(value)))
					withArg = m;
			}
			if (value != null && withArg != null) return withArg;
			if (noArg != null) return noArg;
			if (withArg != null) return withArg;
			foreach (MethodInfo m in methods) return m;
			return null;
		}

		// Calls the method; returns its result. Exceptions are logged as Unity does.
		internal static object Invoke(MonoBehaviour target, string name, object value, bool logMissing)
		{
			MethodInfo m = Pick(Find(target.GetType(), name), value);
			if (m == null)
			{
				if (logMissing) Debug.LogError("Trying to call method: " + target.GetType().Name + "." + name + " couldn't be called.");
				return null;
			}
			return Call(target, m, value);
		}

		private static object Call(MonoBehaviour target, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args;
			if (ps.Length == 0) args = null;
			else
			{
				object a = value;
				if (a == null && ps[0].ParameterType.IsValueType) a = Activator.CreateInstance(ps[0].ParameterType);
				else if (a != null && !ps[0].ParameterType.IsInstanceOfType(a))
				{
					try { a = Convert.ChangeType(a, ps[0].ParameterType); }
					catch (Exception) { Debug.LogError("Failed to call function " + m.Name + " of class " + target.GetType().Name + ": wrong parameter type"); return null; }
				}
				args = new object[] { a };
			}
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
		}

		// A lifecycle message (Awake, Start, Update...): IEnumerator results run as coroutines.
		internal static void Lifecycle(MonoBehaviour target, string name)
		{
			MethodInfo[] ms = Find(target.GetType(), name);
			if (ms.Length == 0) return;
			object result = Call(target, Pick(ms, null), null);
			IEnumerator routine = result as IEnumerator;
			if (routine != null) Coroutines.Start(target, routine, name);
		}

		internal static void Lifecycle(MonoBehaviour target, string name, object value)
		{
			MethodInfo[] ms = Find(target.GetType(), name);
			if (ms.Length == 0) return;
			object result = Call(target, Pick(ms, value), value);
			IEnumerator routine = result as IEnumerator;
			if (routine != null) Coroutines.Start(target, routine, name);
		}

		// SendMessage to every script on the object; true if any had the method.
		internal static bool Send(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.m_Destroyed) continue;
				MethodInfo m = Pick(Find(mb.GetType(), name), value);
				if (m == null) continue;
				received = true;
				object result = Call(mb, m, value);
				IEnumerator routine = result as IEnumerator;
				if (routine != null) Coroutines.Start(mb, routine, name);
			}
			return received;
		}
	}
}
