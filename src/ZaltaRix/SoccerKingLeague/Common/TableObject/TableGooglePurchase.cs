namespace ZaltaRix.SoccerKingLeague.Common.TableObject
{
	/// <summary>
	/// A coin pack sold for cash (price_kor in won, price_eng in cents).
	/// </summary>
	public class TableGooglePurchase
	{
		public int google_purchase_id;
		public int name_id;
		public int tooltip_id;
		public int sort_index;
		public int price_kor;
		public int price_eng;
		public int shopitem_amount;
		public int shopitem_amount_bonus;
		public string icon_name;
	}
}
