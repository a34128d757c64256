namespace ZaltaRix.SoccerKingLeague.Common.TableObject
{
	/// <summary>
	/// The login reward of one weekday.
	/// </summary>
	public class TableLoginreward
	{
		public int coin_reward;
		public int ticket_reward;
		public int ball_reward;
		public int item_reward;
		public int item_reward_num;
	}
}
