namespace ZaltaRix.SoccerKingLeague.Common.TableObject
{
	/// <summary>
	/// The reward of a stage (TableStage.reward_id).
	/// </summary>
	public class TableReward
	{
		public int success_coin;
		public int success_honor_point;
		public int success_ticket;
		public int get_coin_reward;
	}
}
