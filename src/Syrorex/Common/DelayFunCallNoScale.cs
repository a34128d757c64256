using System;
using UnityEngine;

namespace Syrorex.Common
{
	/// <summary>
	/// Calls a handler after a delay in real time (Time.realtimeSinceStartup), whatever the time
	/// scale. One lives on the prefab_delay_call object.
	/// </summary>
	public class DelayFunCallNoScale : MonoBehaviour
	{
		public static DelayFunCallNoScale Inst { get; protected set; }

		private DelayFunCall delay_fun_call = new DelayFunCall();

		void Awake()
		{
			Inst = this;
		}

		void OnDestroy()
		{
			if (Inst == this)
				Inst = null;
		}

		void Update()
		{
			delay_fun_call.Process(Time.realtimeSinceStartup);
		}

		public void CallBack(Action<DelayParam> func, float delay, DelayParam param = null, bool is_replace = false)
		{
			delay_fun_call.Add(func, delay, param, is_replace, Time.realtimeSinceStartup);
		}
	}
}
