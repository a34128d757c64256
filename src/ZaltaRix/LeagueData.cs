using ZaltaRix.SoccerKingLeague.Common;

namespace ZaltaRix
{
	/// <summary>
	/// The progress of one league.
	/// </summary>
	public class LeagueData
	{
		public int version;
		public KeyEnum_TableLeague league_id;
		public bool is_cleared;
		public int total_score;

		public LeagueData()
		{
		}

		public LeagueData(LeagueData src)
		{
			version = src.version;
			league_id = src.league_id;
			is_cleared = src.is_cleared;
			total_score = src.total_score;
		}
	} // class LeagueData
} // namespace ZaltaRix
