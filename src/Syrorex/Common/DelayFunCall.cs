using System;
using System.Collections.Generic;

namespace Syrorex.Common
{
	/// <summary>
	/// The pending calls of a DelayFunCallScale or DelayFunCallNoScale, timed on the clock its
	/// owner gives: a call is due once the clock reaches the time it was added plus its delay.
	/// </summary>
	internal class DelayFunCall
	{
		private class DelayCall
		{
			public Action<DelayParam> func;
			public float due_time;
			public DelayParam param;
		}

		private List<DelayCall> list_call = new List<DelayCall>();
		private List<DelayCall> list_due = new List<DelayCall>();

		/// <summary>
		/// is_replace true drops the calls of the same handler that are still pending; false adds
		/// the call beside them.
		/// </summary>
		public void Add(Action<DelayParam> func, float delay, DelayParam param, bool is_replace, float now)
		{
			if (is_replace)
				list_call.RemoveAll(call => call.func == func);

			list_call.Add(new DelayCall { func = func, due_time = now + delay, param = param });
		}

		/// <summary>
		/// Runs the calls that are due, in the order they were added. Calls a handler adds are
		/// checked from the next frame on.
		/// </summary>
		public void Process(float now)
		{
			list_due.Clear();

			for (int i = 0; i < list_call.Count; i++)
			{
				if (list_call[i].due_time <= now)
					list_due.Add(list_call[i]);
			}

			for (int i = 0; i < list_due.Count; i++)
			{
				list_call.Remove(list_due[i]);
			}

			for (int i = 0; i < list_due.Count; i++)
			{
				list_due[i].func(list_due[i].param);
			}
		}
	}
}
