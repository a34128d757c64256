using ZaltaRix.SoccerKingLeague.Common;

namespace ZaltaRix
{
	/// <summary>
	/// One saved entry of UserDataManager.achieve_state_dic.
	/// </summary>
	public class AchieveStateData
	{
		public int version;
		public KeyEnum_TableAchieve achieve_id;
		public KeyEnum_TableAchieveStatus achieve_state_id;
	} // class AchieveStateData
} // namespace ZaltaRix
