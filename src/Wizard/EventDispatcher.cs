/*
 * Keeps one combined delegate per EventName in a static map shared by all callers. AddListener
 * chains a listener on, and RemoveListener takes it off. TriggerEvent casts the stored delegate to
 * the arity asked for and calls it, so listeners of one name must share a signature.
 */
using System;
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// Sends an event to every listener added for its name, with the arguments the listeners
	/// take.
	/// </summary>
	public static class EventDispatcher
	{
		private static readonly Dictionary<EventName, Delegate> s_Listeners = new Dictionary<EventName, Delegate>();

		public static void AddListener(EventName name, Action listener)
		{
			Add(name, listener);
		}

		public static void AddListener<T1, T2>(EventName name, Action<T1, T2> listener)
		{
			Add(name, listener);
		}

		public static void RemoveListener(EventName name, Action listener)
		{
			Remove(name, listener);
		}

		public static void RemoveListener<T1, T2>(EventName name, Action<T1, T2> listener)
		{
			Remove(name, listener);
		}

		public static void TriggerEvent(EventName name)
		{
			Delegate listeners;
			// A name with no listeners does nothing; a name holding the other arity throws on the
			// cast.
			if (s_Listeners.TryGetValue(name, out listeners)) {
				((Action)listeners)();
			}
		}

		public static void TriggerEvent<T1, T2>(EventName name, T1 arg1, T2 arg2)
		{
			Delegate listeners;
			if (s_Listeners.TryGetValue(name, out listeners)) {
				((Action<T1, T2>)listeners)(arg1, arg2);
			}
		}

		private static void Add(EventName name, Delegate listener)
		{
			Delegate listeners;
			s_Listeners.TryGetValue(name, out listeners);
			// For a new name listeners stays null and Combine returns listener itself; a listener
			// added twice runs twice.
			s_Listeners[name] = Delegate.Combine(listeners, listener);
		}

		private static void Remove(EventName name, Delegate listener)
		{
			Delegate listeners;
			if (s_Listeners.TryGetValue(name, out listeners)) {
				listeners = Delegate.Remove(listeners, listener);
				// Remove yields null once the last listener goes, so the name is dropped rather
				// than kept as null.
				if (listeners == null) {
					s_Listeners.Remove(name);
				}
				else {
					s_Listeners[name] = listeners;
				}
			}
		}
	}
}
