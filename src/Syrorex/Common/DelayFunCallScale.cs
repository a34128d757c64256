using System;
using UnityEngine;

namespace Syrorex.Common
{
	/// <summary>
	/// Calls a handler after a delay in scaled game time (Time.time), so slow motion and pause
	/// stretch the delay. One lives on the prefab_delay_call object.
	/// </summary>
	public class DelayFunCallScale : MonoBehaviour
	{
		public static DelayFunCallScale Inst { get; protected set; }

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
			delay_fun_call.Process(Time.time);
		}

		public void CallBack(Action<DelayParam> func, float delay, DelayParam param = null, bool is_replace = false)
		{
			delay_fun_call.Add(func, delay, param, is_replace, Time.time);
		}
	}
}
