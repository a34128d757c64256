namespace ZaltaRix.SoccerKingLeague.Common.TableObject
{
	/// <summary>
	/// An energy pack of the shop.
	/// </summary>
	public class TableShopEnergy
	{
		public int sort_index;
		public int price_coin;
		public int price_cup;
		public int shopitem_amount;
		public int shopitem_amount_bonus;
		public string icon_name;
	}
}
