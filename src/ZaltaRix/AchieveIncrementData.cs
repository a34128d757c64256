using ZaltaRix.SoccerKingLeague.Common;

namespace ZaltaRix
{
	/// <summary>
	/// One saved entry of UserDataManager.achieve_increment_dic.
	/// </summary>
	public class AchieveIncrementData
	{
		public int version;
		public KeyEnum_TableAchieve achieve_id;
		public int accumulated_count;
	} // class AchieveIncrementData
} // namespace ZaltaRix
