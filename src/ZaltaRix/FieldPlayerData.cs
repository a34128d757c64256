using ZaltaRix.SoccerKingLeague.Common;

namespace ZaltaRix
{
	/// <summary>
	/// One owned field player.
	/// </summary>
	public class FieldPlayerData
	{
		public int version;
		public KeyEnum_TablePlayer char_table_id;
	} // class FieldPlayerData
} // namespace ZaltaRix
