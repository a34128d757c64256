/*
 * Holds one stage row as plain public fields: its identity and order, links to other tables, clear
 * goals, item spawn tuning and resource names.
 */
namespace ZaltaRix.SoccerKingLeague.Common.TableObject
{
	/// <summary>
	/// A stage. custom_mission_id 0 marks a league stage; next_stage_id chains the stages (the last
	/// names itself).
	/// </summary>
	public class TableStage
	{
		public int stage_id;
		public int league_id;
		/// <summary>
		/// UnlockManager turns this id into the stage name through LocalizeAgent.GetTextForStage.
		/// </summary>
		public int name_id;
		public int tooltip_id;
		public int sort_index;
		public int next_stage_id;
		/// <summary>
		/// Any value other than 0 is a row key of TableCustommission.
		/// </summary>
		public int custom_mission_id;
		/// <summary>
		/// Row key of TableReward.
		/// </summary>
		public int reward_id;
		public int unlock_condition_id;
		public int stage_time;
		public int clear_goal_score;
		public int clear_winning_point;
		public int keeper_block_ability;
		public int item_spawn_min;
		public int item_spawn_max;
		public int f_item_heart_weight;
		public int f_item_magnet_weight;
		public int f_item_pass_weight;
		public float f_player_forward_speed;
		public float f_ultrashoot_weight;
		public string stage_icon_name;
		public string stage_flag_name;
		public string npc_texture_name;
		public string block_level_1st;
		public string block_level_2nd;
	}
}
