namespace ZaltaRix
{
	/// <summary>
	/// The result of one play, copied from UserInfo when the game ends.
	/// </summary>
	public class GameRecord
	{
		public bool is_clear_game;
		public int winning_point;
		public int clear_time;

		public int goal_point;
		public int goal_count;
		public int no_goal_count;
		public int attack_count;
		public int pass_count;
		public int pilsal_shoot_count;
		public int damaged_count;
		public int no_damage_dribble_max_time;

		public int get_coin_count;
		public int get_star_1_count;
		public int get_star_2_count;
		public int get_star_3_count;

		public bool finished_with_1hp;
		public bool finished_by_attack;
		public bool finished_by_ultrashoot;
		public bool finished_not_using_ultrashoot;
	} // class GameRecord
} // namespace ZaltaRix
