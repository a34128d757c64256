namespace ZaltaRix.SoccerKingLeague.Common.TableObject
{
	/// <summary>
	/// A Google Play achievement: its objective type and target (a league id for the league
	/// achievements) and the count to reach.
	/// </summary>
	public class TableAchieve
	{
		public int achieve_id;
		public int achieve_objective_type;
		public int objective_target_id;
		public int objective_value;
	}
}
