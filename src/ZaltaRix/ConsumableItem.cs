using ZaltaRix.SoccerKingLeague.Common;

namespace ZaltaRix
{
	/// <summary>
	/// One saved consumable item entry: the unlock list fills on_possession, the storage list fills
	/// count.
	/// </summary>
	public class ConsumableItem
	{
		public int version;
		public KeyEnum_TableItem item_id;
		public bool on_possession;
		public int count;
	} // class ConsumableItem
} // namespace ZaltaRix
