namespace ZaltaRix.SoccerKingLeague.Common.TableObject
{
	/// <summary>
	/// The reward for clearing every daily mission stage of one difficulty.
	/// </summary>
	public class TableMissionreward
	{
		public int mission_reward_id;
		public int coin_reward;
		public int ball_reward;
		public int honor_point_reward;
	}
}
