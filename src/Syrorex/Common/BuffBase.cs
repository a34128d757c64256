using UnityEngine;

namespace Syrorex.Common
{
	/// <summary>
	/// A timed buff of a player, driving one BUFF_STATE flag: SoccerPlayer.AddBuff sets the flag
	/// and calls Start, and when the time runs out the buff takes the flag off again. Process runs
	/// in the player's update, on scaled time.
	/// </summary>
	public abstract class BuffBase
	{
		protected SoccerPlayer owner;

		private bool is_active;
		private float duration;
		private float time_accum;

		public BUFF_STATE BUFF_STATE { get; protected set; }

		public void Init(SoccerPlayer owner)
		{
			this.owner = owner;
			is_active = false;
		}

		/// <summary>
		/// Starting again while active restarts the time.
		/// </summary>
		public void Start(float duration)
		{
			this.duration = duration;
			time_accum = 0f;
			is_active = true;
		}

		public void Process()
		{
			if (is_active == false)
				return;

			time_accum += Time.deltaTime;
			if (time_accum < duration)
				return;

			is_active = false;
			owner.RemoveBuff(BUFF_STATE);
		}
	}
}
