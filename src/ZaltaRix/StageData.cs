using ZaltaRix.SoccerKingLeague.Common;

namespace ZaltaRix
{
	/// <summary>
	/// The progress and best result of one stage.
	/// </summary>
	public class StageData
	{
		public int version;
		public KeyEnum_TableStage stage_id;
		public int play_count;
		public int win_count;
		public int max_point;
		public int clear_rank;

		public StageData()
		{
		}

		public StageData(StageData src)
		{
			version = src.version;
			stage_id = src.stage_id;
			play_count = src.play_count;
			win_count = src.win_count;
			max_point = src.max_point;
			clear_rank = src.clear_rank;
		}
	} // class StageData
} // namespace ZaltaRix
