namespace ZaltaRix.SoccerKingLeague.Common.TableObject
{
	/// <summary>
	/// A consumable item of the locker room.
	/// </summary>
	public class TableItem
	{
		public int item_id;
		public int name_id;
		public int tooltip_id;
		public int price_coin;
		public int price_cup;
		public string icon_name;
	}
}
