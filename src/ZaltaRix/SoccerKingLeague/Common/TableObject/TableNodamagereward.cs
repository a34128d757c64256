namespace ZaltaRix.SoccerKingLeague.Common.TableObject
{
	/// <summary>
	/// The coin reward for a long run without damage; result_name is a TableStringUitext id.
	/// </summary>
	public class TableNodamagereward
	{
		public int coin_reward;
		public int result_name;
	}
}
