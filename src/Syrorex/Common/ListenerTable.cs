using System;
using System.Collections.Generic;

namespace Syrorex.Common
{
	/// <summary>
	/// The listeners of named events, one combined delegate a name, as Broadcaster and the ZaltaRix
	/// Messenger keep them: a name left without listeners is removed.
	/// </summary>
	internal static class ListenerTable
	{
		public static void Add<D>(Dictionary<string, D> table, string name, D handler) where D : Delegate
		{
			D listeners;
			table.TryGetValue(name, out listeners);
			table[name] = (D)Delegate.Combine(listeners, handler);
		}

		public static void Remove<D>(Dictionary<string, D> table, string name, D handler) where D : Delegate
		{
			D listeners;
			if (table.TryGetValue(name, out listeners) == false)
				return;

			listeners = (D)Delegate.Remove(listeners, handler);
			if (listeners == null)
				table.Remove(name);
			else
				table[name] = listeners;
		}
	}
}
