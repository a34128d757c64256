using ZaltaRix.SoccerKingLeague.Common;

namespace ZaltaRix
{
	/// <summary>
	/// How often one daily-mission stage was cleared today.
	/// </summary>
	public class MissionData
	{
		public int version;
		public KeyEnum_TableStage mission_id;
		public int today_clear_count;
	} // class MissionData
} // namespace ZaltaRix
