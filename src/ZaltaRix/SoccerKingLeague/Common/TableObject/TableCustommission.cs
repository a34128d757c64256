namespace ZaltaRix.SoccerKingLeague.Common.TableObject
{
	/// <summary>
	/// The rules of a custom-mission stage (TableStage.custom_mission_id): success and fail
	/// conditions, up to three restrictions, a forced first player, and their text ids in
	/// TableStringmission.
	/// </summary>
	public class TableCustommission
	{
		public string success_condition;
		public float succecss_condition_num;
		public string fail_condition;
		public int fail_condition_num;
		public string restrict_0;
		public string restrict_1;
		public string restrict_2;
		public int player_id;
		public int ui_condition_name;
		public int ui_restrict_name_0;
		public int ui_restrict_name_1;
		public int ui_restrict_name_2;
	}
}
