using System;

using ZaltaRix.SoccerKingLeague.Common;

namespace ZaltaRix
{
	/// <summary>
	/// One trainer and its hiring state; the hire runs from employ_start_time.
	/// </summary>
	public class TrainerData
	{
		public int version;
		public KeyEnum_TableTrainer char_table_id;
		public int level;
		public bool on_employ;
		public DateTime employ_start_time;

		public void OnStartEmploying()
		{
			on_employ = true;
			employ_start_time = DateTime.Now;
		}

		public void OnEndEmploying()
		{
			on_employ = false;
		}
	} // class TrainerData
} // namespace ZaltaRix
