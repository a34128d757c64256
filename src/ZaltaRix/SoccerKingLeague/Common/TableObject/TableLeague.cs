namespace ZaltaRix.SoccerKingLeague.Common.TableObject
{
	/// <summary>
	/// A league; sort_index orders the leagues (1 = first).
	/// </summary>
	public class TableLeague
	{
		public int league_id;
		public int name_id;
		public int tooltip_id;
		public int unlock_name_id;
		public int sort_index;
		public int max_stage;
		public string league_icon_name;
	}
}
