/*
 * Provides string-keyed event dispatch for handlers with zero, one or two arguments. Each arity
 * and each closed generic type has its own static table of multicast delegates. AddListener and
 * RemoveListener combine or subtract handlers while holding the Game mutex, and a key is dropped
 * once subtraction leaves no handler. Invoke reads the table without that mutex and calls every
 * handler registered for the key, doing nothing when there is none.
 */
using System;
using System.Collections.Generic;

public static class Messenger
{
	/// <summary>
	/// Maps an event name to the combined delegate of its handlers.
	/// </summary>
	static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();	
	
	public static void AddListener(string eventType, Callback handler) {
		Game.EnterMutex();
		if (!eventTable.ContainsKey(eventType)) {
			eventTable.Add(eventType, null);
		}
		// Delegate combination appends the handler, so adding the same handler twice makes it run
		// twice per Invoke.
		eventTable[eventType] = (Callback)eventTable[eventType] + handler;
		Game.RealseMutex();
	}
	
	public static void RemoveListener(string eventType, Callback handler) {
		Game.EnterMutex();
		if (eventTable.ContainsKey(eventType)) {
			// Subtraction removes the last occurrence of the handler; removing one that was never
			// registered leaves the delegate unchanged.
			eventTable[eventType] = (Callback)eventTable[eventType] - handler;
						
			if (eventTable[eventType] == null) {
				eventTable.Remove (eventType);
			}
		}
		Game.RealseMutex();
	}
	
	public static void Invoke (string eventType) {
		Delegate d;
		if (eventTable.TryGetValue (eventType, out d)) {
			Callback callback = d as Callback;
			
			if (callback != null) {
				// Handlers run synchronously in registration order on the caller's thread, and an
				// exception from one stops the rest.
				callback();
			}
		}
	}
}

public static class Messenger<T>
{
	/// <summary>
	/// Messenger&lt;int&gt; and Messenger&lt;string&gt; each get their own table, so a listener is
	/// reached only by an Invoke with the same type argument.
	/// </summary>
	static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();	
	
	public static void AddListener(string eventType, Callback<T> handler) {
		Game.EnterMutex();
		if (!Messenger<T>.eventTable.ContainsKey(eventType)) {
			Messenger<T>.eventTable.Add(eventType, null);
		}
		Messenger<T>.eventTable[eventType] = (Callback<T>)Messenger<T>.eventTable[eventType] + handler;
		Game.RealseMutex();
	}
	
	public static void RemoveListener(string eventType, Callback<T> handler) {
		Game.EnterMutex();
		if (Messenger<T>.eventTable.ContainsKey(eventType)) {
			Messenger<T>.eventTable[eventType] = (Callback<T>)Messenger<T>.eventTable[eventType] - handler;			
			if (Messenger<T>.eventTable[eventType] == null) {
				Messenger<T>.eventTable.Remove (eventType);
			}
		}
		Game.RealseMutex();
	}
	
	public static void Invoke (string eventType, T arg1) {
		Delegate d;
		if (Messenger<T>.eventTable.TryGetValue (eventType, out d)) {
			Callback<T> callback = d as Callback<T>;
			if (callback != null) {
				callback(arg1);
			}
		}
	}
}

public static class Messenger<T, U>
{
	static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();	
	
	public static void AddListener(string eventType, Callback<T, U> handler) {
		Game.EnterMutex();
		if (!Messenger<T, U>.eventTable.ContainsKey(eventType)) {
			Messenger<T, U>.eventTable.Add(eventType, null);
		}
		Messenger<T, U>.eventTable[eventType] = (Callback<T, U>)Messenger<T, U>.eventTable[eventType] + handler;
		Game.RealseMutex();
	}
	
	public static void RemoveListener(string eventType, Callback<T, U> handler) {
		Game.EnterMutex();
		if (Messenger<T, U>.eventTable.ContainsKey(eventType)) {
			Messenger<T, U>.eventTable[eventType] = (Callback<T, U>)Messenger<T, U>.eventTable[eventType] - handler;			
			if (Messenger<T, U>.eventTable[eventType] == null) {
				Messenger<T, U>.eventTable.Remove (eventType);
			}
		}
		Game.RealseMutex();
	}
	
	public static void Invoke (string eventType, T arg1, U arg2) {
		Delegate d;
		if (Messenger<T, U>.eventTable.TryGetValue (eventType, out d)) {
			Callback<T, U> callback = d as Callback<T, U>;
			if (callback != null) {
				callback(arg1, arg2);
			}
		}
	}
}
