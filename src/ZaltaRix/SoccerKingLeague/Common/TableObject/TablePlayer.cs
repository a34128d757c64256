namespace ZaltaRix.SoccerKingLeague.Common.TableObject
{
	/// <summary>
	/// A field player: shop data, in-game stats and resource names (model prefab
	/// 04_pc/<char_model_name>).
	/// </summary>
	public class TablePlayer
	{
		public int player_id;
		public int name_id;
		public int tooltip_id;
		public int unlock_text_id;
		public int sort_index;
		public int is_event;
		public int price_coin;
		public int price_kor;
		public int price_eng;
		public int max_hp;
		public int attack_count;
		public int shoot_power;
		public int shoot_power_ui;
		public int ultrashoot_gauge;
		public int skill_id;
		public float f_side_speed;
		public float f_shoot_gauge_up;
		public string char_model_name;
		public string char_icon_name;
		public string char_game_icon_name;
		public string char_attack_animation_name;
	}
}
