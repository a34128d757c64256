using ZaltaRix.SoccerKingLeague.Common;

namespace ZaltaRix
{
	/// <summary>
	/// The current team: two field players, a trainer and a team doctor (0 = empty slot).
	/// </summary>
	public class TeamData
	{
		public int version;
		public KeyEnum_TablePlayer player_1_id;
		public KeyEnum_TablePlayer player_2_id;
		public KeyEnum_TableTrainer trainer_id;
		public KeyEnum_TableDoctor doctor_id;
	} // class TeamData
} // namespace ZaltaRix
