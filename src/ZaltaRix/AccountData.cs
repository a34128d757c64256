using System;

namespace ZaltaRix
{
	/// <summary>
	/// The saved wallet, energy and timers of the account (account_data.xml and the "AccountData" part
	/// of the cloud save).
	/// </summary>
	public class AccountData
	{
		public int version;
		public int account_uid;
		public string nick_name;

		public int coin;
		public int cash;
		public int energy;
		public DateTime energy_modified_time;
		public int energy_custom_mission;

		public long mail_uid;
		public long time_app_playing;
		public long time_game_played;

		public bool have_paid_in_cash;
		public bool have_rejected_load_autosave_backup;

		public int game_start_count;
		public bool on_using_free_player;
		public int using_free_player_count;
		public bool have_finished_rent_period;
		public bool bought_free_player;

		public int today_see_ads_count;
		public DateTime last_see_ads_time;

		public DateTime last_show_first_sale_popup;
		public int show_first_sale_popup_count;
		public DateTime showing_first_sale_popup_expired_date;

		public DateTime recent_login_bonus_received_time;
		public DateTime recent_mission_played_time;

		public bool cleared_all_in_mission_easy;
		public bool cleared_all_in_mission_normal;
		public bool cleared_all_in_mission_hard;
	} // class AccountData
} // namespace ZaltaRix
