/*
 * Holds one trainer row: its text ids, coin and cup prices, and an icon name.
 */
namespace ZaltaRix.SoccerKingLeague.Common.TableObject
{
	/// <summary>
	/// A trainer (coach).
	/// </summary>
	public class TableTrainer
	{
		public int trainer_id;
		public int name_id;
		public int tooltip_id;
		public int price_coin;
		public int price_cup;
		public string char_icon_name;
	}
}
