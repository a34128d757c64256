namespace ZaltaRix.SoccerKingLeague.Common.TableObject
{
	/// <summary>
	/// A local (per-league) achievement; the rows form a chain through next_id, which names the row
	/// itself on the last one.
	/// </summary>
	public class TableLocalachieve
	{
		public int local_achieve_id;
		public int next_id;
		public int league_id;
		public int stage_id;
		public string success_condition;
		public int succecss_condition_num;
		public int ui_condition_name;
		public int talk_name;
		public int coin_reward;
		public int ticket_reward;
		public int ball_reward;
		public int item_reward_type;
		public int item_reward_num;
	}
}
