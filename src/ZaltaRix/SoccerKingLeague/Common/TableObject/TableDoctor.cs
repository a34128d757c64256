/*
 * Holds one team doctor row: its text ids, a coin price, a cup price and two sprite names.
 */
namespace ZaltaRix.SoccerKingLeague.Common.TableObject
{
	/// <summary>
	/// A team doctor.
	/// </summary>
	public class TableDoctor
	{
		public int doctor_id;
		public int name_id;
		public int tooltip_id;
		public int price_coin;
		public int price_cup;
		public string char_icon_name;
		public string char_background_name;
	}
}
