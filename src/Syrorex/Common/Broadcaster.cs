using System;
using System.Collections.Generic;

namespace Syrorex.Common
{
	/// <summary>
	/// Events by name without an argument: listeners are enabled and disabled by name, and
	/// SendEvent calls every listener of the name.
	/// </summary>
	public static class Broadcaster
	{
		private static Dictionary<string, Call> dic_event = new Dictionary<string, Call>();

		public static void EnableListener(string evt, Call handler)
		{
			ListenerTable.Add(dic_event, evt, handler);
		}

		/// <summary>
		/// A name left without listeners is no longer registered.
		/// </summary>
		public static void DisableListener(string evt, Call handler)
		{
			ListenerTable.Remove(dic_event, evt, handler);
		}

		public static bool IsRegistered(string evt)
		{
			return dic_event.ContainsKey(evt);
		}

		/// <summary>
		/// An event nobody listens to is dropped.
		/// </summary>
		public static void SendEvent(string evt)
		{
			Call listeners;
			if (dic_event.TryGetValue(evt, out listeners))
				listeners();
		}
	}

	/// <summary>
	/// Events by name with one argument of type T.
	/// </summary>
	public static class Broadcaster<T>
	{
		private static Dictionary<string, Action<T>> dic_event = new Dictionary<string, Action<T>>();

		public static void EnableListener(string evt, Action<T> handler)
		{
			ListenerTable.Add(dic_event, evt, handler);
		}

		public static void DisableListener(string evt, Action<T> handler)
		{
			ListenerTable.Remove(dic_event, evt, handler);
		}

		public static void SendEvent(string evt, T arg)
		{
			Action<T> listeners;
			if (dic_event.TryGetValue(evt, out listeners))
				listeners(arg);
		}
	}
}
