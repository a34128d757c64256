using System;

using ZaltaRix.SoccerKingLeague.Common;

namespace ZaltaRix
{
	/// <summary>
	/// One team doctor and its hiring state; free_use is the pass that makes the doctor always
	/// available.
	/// </summary>
	public class TeamDoctorData
	{
		public int version;
		public KeyEnum_TableDoctor char_table_id;
		public bool on_employ;
		public DateTime employ_start_time;
		public bool free_use;

		public void OnStartEmploying()
		{
			on_employ = true;
			employ_start_time = DateTime.Now;
		}

		public void OnEndEmploying()
		{
			on_employ = false;
		}
	} // class TeamDoctorData
} // namespace ZaltaRix
