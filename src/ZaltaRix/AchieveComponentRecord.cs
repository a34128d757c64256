/*
 * Plain public fields with no methods, so other code reads and updates each counter directly;
 * every int starts at 0 and the bool at false until something sets it.
 */
namespace ZaltaRix
{
	/// <summary>
	/// The saved counters that the achievements are judged from.
	/// </summary>
	public class AchieveComponentRecord
	{
		public int version;

		public int total_play_count;
		public int total_win_count;
		public int total_lost_count;
		public int total_player_count;
		public int total_solo_play_count;

		public int clear_3star_count;
		public int clear_1hp_count;
		public int clear_short_time_count;
		public int clear_finish_attack_count;
		public int clear_finish_ultrashoot_count;
		public int clear_finish_noultrashoot_count;
		public int no_miss_clear_count;

		/// <summary>
		/// One counter per named player. Nothing in this class maps a player to its counter, so
		/// adding a player needs a new field here.
		/// </summary>
		public int clear_player_rodrigoez_count;
		public int clear_player_son_count;
		public int clear_player_ribella_count;
		public int clear_player_hazal_count;
		public int clear_player_ture_count;
		public int clear_player_suhorez_count;
		public int clear_player_nuni_count;
		public int clear_player_zilertan_count;
		public int clear_player_mesa_count;
		public int clear_player_ronalda_count;
		public int clear_player_ronaldani_count;

		public int hp_item_buying_count;
		public int total_buy_item_count;

		public int total_goal_count;
		public int total_no_goal_count;
		public int total_attack_count;
		public int total_pass_count;
		public int total_get_star_count;
		public int total_get_coin_count;
		public int total_damaged_count;
		public int total_pilsal_shoot_count;

		public int honor_point_accumulated;
		public int honor_point_client_backup;
		public int total_league_point_max;
		/// <summary>
		/// The only flag among the counts; it stays false unless something sets it.
		/// </summary>
		public bool send_new_total_league_point;
	} // class AchieveComponentRecord
} // namespace ZaltaRix
