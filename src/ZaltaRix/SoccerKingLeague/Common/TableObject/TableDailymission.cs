namespace ZaltaRix.SoccerKingLeague.Common.TableObject
{
	/// <summary>
	/// The daily mission of one weekday: five first stages of three-stage mission chains and the
	/// reward item of each chain.
	/// </summary>
	public class TableDailymission
	{
		public int mission_id_001;
		public int mission_id_002;
		public int mission_id_003;
		public int mission_id_004;
		public int mission_id_005;
		public int reward_item_001;
		public int reward_item_002;
		public int reward_item_003;
		public int reward_item_004;
		public int reward_item_005;
	}
}
