namespace ZaltaRix.SoccerKingLeague.Common.TableObject
{
	/// <summary>
	/// A shop package: two players, bonus coins and a free team doctor pass.
	/// </summary>
	public class TableShopPackage
	{
		public int package_id;
		public int name_id;
		public int tooltip_id;
		public int sort_index;
		public int price_kor;
		public int price_eng;
		public int character01_id;
		public int character02_id;
		public int bonus_coin_amount;
		public int free_teamdoctor;
	}
}
