/*
 * Lets code raise and hear named events without holding references to each other: a listener
 * registers a Callback under a string, and Broadcast looks that string up and invokes what is
 * stored there. Four static classes share this shape, one per argument count. The generic ones are
 * separate closed types, so Messenger<int> and Messenger<long> keep distinct tables, and a
 * listener added through one never hears a broadcast sent through the other, even under the same
 * name. Adding and removing go through ListenerTable, which is handed the dictionary itself;
 * Broadcast only reads it.
 */
using System.Collections.Generic;
using Syrorex.Common;

namespace ZaltaRix
{
	/// <summary>
	/// Event bus by name: a Broadcast calls every listener added under that name, in the order they
	/// were added; a Broadcast with no listener does nothing. Each argument count (and argument
	/// types) has its own listener table.
	/// </summary>
	public static class Messenger
	{
		/// <summary>
		/// Static, so entries persist for the life of the app domain across scenes; nothing in this
		/// class clears the table.
		/// </summary>
		private static Dictionary<string, Callback> _event_table = new Dictionary<string, Callback>();

		public static void AddListener(string event_type, Callback handler)
		{
			ListenerTable.Add(_event_table, event_type, handler);
		}

		public static void RemoveListener(string event_type, Callback handler)
		{
			ListenerTable.Remove(_event_table, event_type, handler);
		}

		public static void Broadcast(string event_type)
		{
			Callback listeners;
			// TryGetValue turns a name nobody listens to into a no-op rather than a
			// KeyNotFoundException.
			if (_event_table.TryGetValue(event_type, out listeners))
				listeners();
		}
	} // class Messenger

	public static class Messenger<T>
	{
		private static Dictionary<string, Callback<T>> _event_table = new Dictionary<string, Callback<T>>();

		public static void AddListener(string event_type, Callback<T> handler)
		{
			ListenerTable.Add(_event_table, event_type, handler);
		}

		public static void RemoveListener(string event_type, Callback<T> handler)
		{
			ListenerTable.Remove(_event_table, event_type, handler);
		}

		public static void Broadcast(string event_type, T arg1)
		{
			Callback<T> listeners;
			if (_event_table.TryGetValue(event_type, out listeners))
				listeners(arg1);
		}
	} // class Messenger<T>

	public static class Messenger<T, U>
	{
		private static Dictionary<string, Callback<T, U>> _event_table = new Dictionary<string, Callback<T, U>>();

		public static void AddListener(string event_type, Callback<T, U> handler)
		{
			ListenerTable.Add(_event_table, event_type, handler);
		}

		public static void RemoveListener(string event_type, Callback<T, U> handler)
		{
			ListenerTable.Remove(_event_table, event_type, handler);
		}

		public static void Broadcast(string event_type, T arg1, U arg2)
		{
			Callback<T, U> listeners;
			if (_event_table.TryGetValue(event_type, out listeners))
				listeners(arg1, arg2);
		}
	} // class Messenger<T, U>

	public static class Messenger<T, U, V>
	{
		private static Dictionary<string, Callback<T, U, V>> _event_table = new Dictionary<string, Callback<T, U, V>>();

		public static void AddListener(string event_type, Callback<T, U, V> handler)
		{
			ListenerTable.Add(_event_table, event_type, handler);
		}

		public static void RemoveListener(string event_type, Callback<T, U, V> handler)
		{
			ListenerTable.Remove(_event_table, event_type, handler);
		}

		public static void Broadcast(string event_type, T arg1, U arg2, V arg3)
		{
			Callback<T, U, V> listeners;
			if (_event_table.TryGetValue(event_type, out listeners))
				listeners(arg1, arg2, arg3);
		}
	} // class Messenger<T, U, V>
} // namespace ZaltaRix
