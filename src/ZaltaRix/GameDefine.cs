/*
 * Shared configuration constants: names of the XML files that user and local data are saved under,
 * caps on stats and points, energy and currency rates, ad and popup frequencies, reward counts,
 * unlock thresholds, no-damage time tiers, item key strings and the window for a web event. There
 * is no logic here; every member is a compile-time const, so C# copies each value into the code
 * that reads it, and a changed value only takes effect once that code is rebuilt.
 */
using System;

namespace ZaltaRix
{
	public class GameDefine
	{
		/// <summary>
		/// Every file name in this group is distinct and ends in .xml.
		/// </summary>
		public const string USER_GAME_SETTING_FILE_NAME = "user_game_setting.xml";
		
		public const string USER_DATA_FILE_NAME = "user_data.xml";
		public const string VERSION_DATA_FILE_NAME = "version_data.xml";
		public const string USER_ACCOUNT_DATA_FILE_NAME = "account_data.xml";

		public const string USER_PLAYER_LIST_FILE_NAME = "player_list.xml";
		public const string USER_TEAM_DOCTOR_LIST_FILE_NAME = "team_doctor_list.xml";
		public const string USER_TRAINER_LIST_FILE_NAME = "trainer_list.xml";
		public const string USER_ITEM_LIST_FILE_NAME = "item_list.xml";
		public const string USER_CURRENT_TEAM_FILE_NAME = "current_team.xml";
		public const string USER_LEAGUE_DATA_LIST_FILE_NAME = "league_data_list.xml";
		public const string USER_STAGE_DATA_LIST_FILE_NAME = "stage_data_list.xml";

		public const string USER_CONSUMABLE_ITEM_DIC_FILE_NAME = "consumable_item_dic.xml";
		public const string USER_CONSUMABLE_ITEM_STORAGE_FILE_NAME = "consumable_item_storage.xml";

		public const string USER_ACHIEVE_COMPONENT_RECORD_FILE_NAME = "achieve_component_record.xml";
		public const string USER_ACHIEVE_STATE_DIC_FILE_NAME = "achieve_state_dic.xml";
		public const string USER_ACHIEVE_INCREMENT_DIC_FILE_NAME = "achieve_increment_dic.xml";
		public const string USER_ACHIEVE_MESSAGE_DATA_LIST_FILE_NAME = "message_data_list.xml";
		public const string USER_ACHIEVE_MISSION_DATA_LIST_FILE_NAME = "mission_data_list.xml";

		// Version 업 할 때마다 파일이름 변경하는 데이터
		public const string LOCAL_ACHIEVE_PLAY_RECORD_FILE_NAME = "local_achieve_play_record_ver2.xml";
		public const string LOCAL_ACHIEVE_COMPLETE_LIST_FILE_NAME = "local_achieve_complete_list_ver2.xml";

		public const string RESTRICTION_KEY_FOR_SUBPLALER_USE = "no_2nd_player";

		public const float TIMEOUT_LIMIT_OF_WAITING_WWW_RESPOSE = 10;

		public const int MAX_LEAGUE_COUNT = 5;
		public const int MAX_SMALL_LEAGUE_INDEX = 3;

		public const int SMALL_STAGE_COUNT = 10;
		public const int LARGE_STAGE_COUNT = 15;

		/// <summary>
		/// With ENERGY_AT_GAME_START at 8 and one unit spent per game, the starting energy covers
		/// eight games.
		/// </summary>
		public const int ENERGY_CONSUMED_FOR_GAME = 1;

		/// <summary>
		/// The four stat caps share the same value, 6.
		/// </summary>
		public const int MAX_HP = 6;
		public const int MAX_SHOOTING_POWER = 6;
		public const int MAX_SHOOTING_RANGE = 6;
		public const int MAX_SPEED = 6;

		public const int COIN_AT_GAME_START = 500;
		public const int ENERGY_AT_GAME_START = 8;

		public const int ENERGY_CUSTOM_MISSION_AT_GAME_START = 0;

		/// <summary>
		/// The auto-recharge ceiling of 8 equals the starting energy; 600 recharge seconds is ten
		/// minutes, and the exchange rate of 100 is a separate constant.
		/// </summary>
		public const int MAX_ENERGY_ABLE_TO_AUTO_RECHARGE = 8;
		public const float ENERGY_RECHARGE_SECONDS = 600;
		public const int ENERGY_GOLD_EXCHAGE_RATE = 100;

		// 소모형 아이템 선수 불러오는 실제 수치
		public const int CONSUMABLE_ITEM_COUNT_IN_A_ROW = 4;



		// 골드 획득량
		public const int EXCHANGE_RATE_CASH_TO_GOLD = 10;
		/// <summary>
		/// This step of 10 and EXCHANGE_RATE_CASH_TO_GOLD are separate constants that happen to be
		/// equal, so changing one leaves the other as it is.
		/// </summary>
		public const int CASH_INCREASE_AMOUNT_AT_ONE_TIME = 10;

		// 게임 오버 시 광고 보여주는 빈도
		public const int TIME_INTERVAL_TO_SHOW_ADS = 5;

		// 보상형 광고 관련 상수
		public const int REWARD_COIN_FOR_SHOW_AD = 500;
		public const int REWARD_INCREASE_SHOW_AD = 50;
		public const int REWARD_INCREASE_MAX_COUNT = 3;

		// 초기 팝업 보여주는 빈도
		public const int TIME_INTERVAL_TO_SHOW_LOBBY_ACTION = 2;

		// 세일 팝업 보여주는 빈도 및 기간 제한
		public const int MAX_COUNT_TO_SHOW_FIRST_SALE_POPUP = 3;
		public const int PERIOD_SHOWING_FIRST_SALE_POPUP = 30; // (30 sec. after game start)

		// 데일리 미션을 깼을 때 주는 보상 : 조각 수
		public const int REWARD_ITEM_COUNT_FOR_EASY_MISSION_CLEAR = 1;
		/// <summary>
		/// Constant_Design declares REWARD_ITEM_COUNT_FOR_*_MISSION_CLEAR with the same names but
		/// values 2, 5 and 10 instead of 1, 2 and 3, so the class a caller names decides the
		/// reward.
		/// </summary>
		public const int REWARD_ITEM_COUNT_FOR_NORMAL_MISSION_CLEAR = 2;
		public const int REWARD_ITEM_COUNT_FOR_HARD_MISSION_CLEAR = 3;

		// 직원 고용 시간 3시간
		public const int STAFF_EMPLOYING_TIME_ON_SECONDS = 3*60*60;
		
		// 리더보드 ID
		public const string GOOGLELEADERBOARDID_FORHONORPOINT = "LEADERBOARD_ID_HONOR_POINT";
		public const string GOOGLELEADERBOARDID_FORTOTALPOINT = "LEADERBOARD_ID_TOTAL_POINT";
		
		// 선수 리벨라를 해금하기 위해 필요한 골인 횟수
		public const int UNLOCKCONDITION_RIBELLA_GOAL_COUNT = 15;
		
		// 선수 튜레를 해금하기 위해 필요한 골인 횟수
		public const int UNLOCKCONDITION_TURE_GOAL_COUNT = 50;

		// 선수 호르즈를 해금하기 위해 별 3개로 클리어한 스테이지 개수 
		public const int UNLOCKCONDITION_SUHOREZ_CLEAR_3STAR_COUNT = 15;

        // 선수 노데미지(지속형) 도전과제 시간 기준
        public const int TIME_CONDITION_FOR_NO_DAMAGE_LEVEL_1 = 30;
        /// <summary>
        /// The tiers rise by 30 per level, from 30 at level 1 to 180 at level 6.
        /// </summary>
        public const int TIME_CONDITION_FOR_NO_DAMAGE_LEVEL_2 = 60;
        public const int TIME_CONDITION_FOR_NO_DAMAGE_LEVEL_3 = 90;
        public const int TIME_CONDITION_FOR_NO_DAMAGE_LEVEL_4 = 120;
        public const int TIME_CONDITION_FOR_NO_DAMAGE_LEVEL_5 = 150;
        public const int TIME_CONDITION_FOR_NO_DAMAGE_LEVEL_6 = 180;

		// 커스텀미션 보상금
		public const int CLEARBONUS_CUSTOMMISSIONSTAGE = 10000;

        // 게임 내부 우편 만료기간 (일)
        public const int MESSAGE_EXPRIED_DATE = 3;

        // 시뮬레이션 미션 체험 알림 발동 지점
        public const int TIME_TO_NOTIFY_TRY_GAME_FIRST_TIME = 60 * 60 * 24; // 1 일 
        /// <summary>
        /// In seconds the three points are 86400, 172800 and 345600.
        /// </summary>
        public const int TIME_TO_NOTIFY_TRY_GAME_SECOND_TIME = 60 * 60 * 24 * 2; // 2 일 
        public const int TIME_TO_NOTIFY_TRY_GAME_THIRD_TIME = 60 * 60 * 24 * 4; // 4 일 

		// 로비 에너지
		public const int DISPLAYED_ENERGY_CUSTOM_MISSION_IN_LOBBY = 99;

		// 최대 값
		public const int MAX_TOTAL_LEAGUE_POINT = 9999999;
        /// <summary>
        /// The caps are seven nines and four nines, both well inside int range.
        /// </summary>
        public const int MAX_HONOR_POINT = 9999;

		public const long PLAYTIME_DIFFERENCE_TO_ASK_LOAD_SAVE_DATA = 10000L;
		
		// 짧은 시간 내 클리어 스테이지의 제한 시간
		public const int TIME_LIMIT_FOR_SHORTTIME_CLEAR = 10;

		// 무료 대여용 선수 - 활성화 과 최대값
		public const int MAX_GAME_START_COUNT_FOR_FREE_LEASE = 10;
		/// <summary>
		/// These are two separate limits: 10 for the game-start count and 5 for uses of the leased
		/// player.
		/// </summary>
		public const int MAX_USING_COUNT_FOR_FREE_LEASE_PLAYER = 5;

        // 아이템 타입 정리
        #region		// 아이템 - 코인안에 있는 아이템 7개
        public const string ITEM1_SUDDEN_PLAYER_CHANGE = "sudden_player_change";
		/// <summary>
		/// Together with ITEM1 above there are seven keys, each a distinct lowercase snake_case
		/// string.
		/// </summary>
		public const string ITEM2_HEALTH_BOOST = "health_boost";
		public const string ITEM3_SHOOTING_POWER_BOOST = "shooting_power_boost";
		public const string ITEM4_POWERFUL_BREAKTHROUGH = "powerful_breakthrough";
		public const string ITEM5_EVASION_BOOST = "evasion_boost";
		public const string ITEM6_ADDITIONAL_OFFENSE = "additional_offense";
        public const string ITEM7_DEADLY_POWER = "deadly_power";
        #endregion
       
        #region		// 아이템 - 코인에 있는 선수 힐, 필살기, 러쉬 파워 / AP / 입장권
        /// <summary>
        /// These four keys sit outside the numbered ITEM1 to ITEM7 set.
        /// </summary>
        public const string ITEM_COIN = "coin";
        public const string ITEM_AP = "ap";
        public const string ITEM_TICKET = "ticket";
        public const string ITEM_PLAYER_KAVINI = "player_kavini";
		#endregion

		// URL
		public const string URL_FOR_MEDIA_WEB_EVENT_01 = "http://m.media-event.example/Go/adbrix2?ref=pn%3D3%26gn%3D1635";
		/// <summary>
		/// The year, start month and day, and end month and day are kept as separate ints rather
		/// than one date value; the end month is later than the start month, so one year field
		/// covers both ends.
		/// </summary>
		public const int YEAR_MEDIA_WEB_EVENT_01 = 2015;
		public const int START_MONTH_MEDIA_WEB_EVENT_01 = 10;
		public const int START_DAY_MEDIA_WEB_EVENT_01 = 14;
		public const int END_MONTH_MEDIA_WEB_EVENT_01 = 11;
		public const int END_DAY_MEDIA_WEB_EVENT_01 = 3;
    }

}
