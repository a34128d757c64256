using System;
using System.Collections.Generic;
using UnityEngine;

namespace Syrorex.Common
{
	/// <summary>
	/// One step of a frame speed track: from this frame on (30 per second) the game runs at this
	/// speed (1 = normal).
	/// </summary>
	[System.Serializable]
	public class FrameSpeedKey
	{
		public int frame;
		public float speed = 1f;
	}

	/// <summary>
	/// Slow-motion track of a shot: while operating, Process (called every frame by the game
	/// state) hands each new speed to the on_frame_speed handler when its frame is reached. The
	/// track runs on real time, so the speeds it sets do not stretch it.
	/// </summary>
	public class FrameSpeedScriptableObject : ScriptableObject
	{
		public List<FrameSpeedKey> keys = new List<FrameSpeedKey>();

		private bool is_operation;
		private float start_time;
		private int cur_key_index;
		private Action<float> on_frame_speed;

		/// <summary>
		/// Turning it on starts the track from frame 0; turning it off stops it where it is.
		/// </summary>
		public void SetOperation(bool on, Action<float> on_frame_speed)
		{
			is_operation = on;
			this.on_frame_speed = on_frame_speed;
			start_time = Time.realtimeSinceStartup;
			cur_key_index = -1;

			Process();
		}

		public void Process()
		{
			if (is_operation == false)
				return;

			int frame = (int)((Time.realtimeSinceStartup - start_time) * 30f);

			int key_index = cur_key_index;
			while (key_index + 1 < keys.Count && keys[key_index + 1].frame <= frame)
			{
				key_index++;
			}

			if (key_index == cur_key_index)
				return;

			cur_key_index = key_index;
			on_frame_speed(keys[key_index].speed);
		}
	}
}
