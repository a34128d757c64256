namespace ZaltaRix.SoccerKingLeague.Common
{
	/// <summary>
	/// TableAchieve row ids; the first eleven are unlocked once, the others counted.
	/// </summary>
	public enum KeyEnum_TableAchieve
	{
		ACHIEVE_ID_HONOR_POINT_1 = 1544,
		ACHIEVE_ID_HONOR_POINT_2 = 1540,
		ACHIEVE_ID_HONOR_POINT_3 = 1541,
		ACHIEVE_ID_HONOR_POINT_4 = 1542,
		ACHIEVE_ID_HONOR_POINT_5 = 1543,
		ACHIEVE_ID_HONOR_POINT_6 = 1545,
		ACHIEVE_ID_HONOR_POINT_7 = 1546,
		ACHIEVE_ID_HONOR_POINT_8 = 1547,
		ACHIEVE_ID_HONOR_POINT_9 = 1548,
		ACHIEVE_ID_HONOR_POINT_10 = 1549,
		ACHIEVE_ID_HONOR_POINT_11 = 1550,
		ACHIEVE_ID_GOAL_COUNT_1 = 1551,
		ACHIEVE_ID_GOAL_COUNT_2 = 1552,
		ACHIEVE_ID_GOAL_COUNT_3 = 1553,
		ACHIEVE_ID_GOAL_COUNT_4 = 1554,
		ACHIEVE_ID_HONOR_POINT_16 = 1555,
		ACHIEVE_ID_STAR_COUNT_1 = 1556,
		ACHIEVE_ID_STAR_COUNT_2 = 1557,
		ACHIEVE_ID_STAR_COUNT_3 = 1558,
		ACHIEVE_ID_STAR_COUNT_4 = 1559,
		ACHIEVE_ID_GET_COIN_COUNT_1 = 1560,
		ACHIEVE_ID_GET_COIN_COUNT_2 = 1561,
		ACHIEVE_ID_GET_COIN_COUNT_3 = 1562,
		ACHIEVE_ID_GET_COIN_COUNT_4 = 1563,
		ACHIEVE_ID_GET_COIN_COUNT_5 = 1565,
		ACHIEVE_ID_PLAY_GAME_COUNT_1 = 1566,
		ACHIEVE_ID_BUY_PLAYER_COUNT_1 = 1564,
		ACHIEVE_ID_BUY_PLAYER_COUNT_2 = 2313,
		ACHIEVE_ID_PERFECT_CLEAR_GAME_COUNT_1 = 1567,
		ACHIEVE_ID_PERFECT_CLEAR_GAME_COUNT_2 = 1568,
		ACHIEVE_ID_CLEAR_NO_MISS_COUNT_1 = 1569,
		ACHIEVE_ID_CLEAR_STAGE_COUNT_1 = 1570,
		ACHIEVE_ID_GOAL_ULTRASHOOT_COUNT_1 = 1571,
		ACHIEVE_ID_GOAL_ATTACK_COPUNT_1 = 1572,
		ACHIEVE_ID_CLEAR_SOLO_COUNT_1 = 1573,
		ACHIEVE_ID_FAIL_FALLDOWN_COUNT_1 = 1574,
		ACHIEVE_ID_LOSE_GAME_COUNT_1 = 1575,
		ACHIEVE_ID_FAIL_GOALIN_COUNT_1 = 1576,
		ACHIEVE_ID_CLEAR_1HP_COUNT_1 = 1577,
		ACHIEVE_ID_CLEAR_SHORT_TIME_COUNT_1 = 1578,
		ACHIEVE_ID_CLEAR_ULTRASHOOT_COUNT_1 = 1579,
		ACHIEVE_ID_CLEAR_CORE_SHOOT_COUNT_1 = 1580,
	}

	/// <summary>
	/// TableAchieve.achieve_objective_type values (0 = none of these).
	/// </summary>
	public enum KeyEnum_TableAchieveCategory
	{
		ACHIEVE_OBJECTIVE_TYPE_CLEAR_LEAGUE = 1,
		ACHIEVE_OBJECTIVE_TYPE_CLEAR_LEAGUE_3STAR = 2,
		ACHIEVE_OBJECTIVE_TYPE_CLEAR_LEAGUE_COUNT_3STAR = 3,
		ACHIEVE_OBJECTIVE_TYPE_GOAL_COUNT = 4,
		ACHIEVE_OBJECTIVE_TYPE_STAR_COUNT = 5,
		ACHIEVE_OBJECTIVE_TYPE_COIN_COUNT = 6,
		ACHIEVE_OBJECTIVE_TYPE_PLAYER_HAVE = 7,
	}

	/// <summary>
	/// State of an achievement. ACHIEVED is the state an unlock-type achievement starts in, the same
	/// as ACHIEVE_STATUS_LOCK: completion moves it on from there.
	/// </summary>
	public enum KeyEnum_TableAchieveStatus
	{
		ACHIEVED = 0,
		ACHIEVE_STATUS_LOCK = 0,
		ACHIEVE_STATUS_COMPLETED = 1,
		ACHIEVE_STATUS_WAIT_REWARD = 2,
	}

	/// <summary>
	/// TableDoctor row ids; NONE is no doctor.
	/// </summary>
	public enum KeyEnum_TableDoctor
	{
		NONE = 0,
		DOCTOR_GRASSHOPPER = 1430,
		DOCTOR_HPUPGATE = 1431,
		DOCTOR_SCOREUPGATE = 1432,
		DOCTOR_RESURRECT = 1433,
	}

	/// <summary>
	/// TableItem row ids; ITEM_ID_HP_3 is the health drink.
	/// </summary>
	public enum KeyEnum_TableItem
	{
		CHANGE_PLAYER = 1435,
		HEALTH_DRINK = 1436,
		ITEM_ID_HP_3 = 1436,
		SHOOTING_POWERUP = 1437,
		RUSH_STARTUP = 1438,
		TIME_BONUS = 1439,
		ONE_MORE_ATTACK = 1440,
		HALF_GAUGE = 1441,
	}

	/// <summary>
	/// TableLeague row ids in league order.
	/// </summary>
	public enum KeyEnum_TableLeague
	{
		LEAGUE_001 = 1289,
		LEAGUE_002 = 1290,
		LEAGUE_003 = 1291,
		LEAGUE_004 = 1292,
		LEAGUE_005 = 1293,
	}

	/// <summary>
	/// TablePlayer row ids. NONE (and skill_tbl_key_0) is an empty team slot; the two FREE_CHARGE
	/// players are the starting team.
	/// </summary>
	public enum KeyEnum_TablePlayer
	{
		NONE = 0,
		skill_tbl_key_0 = 0,
		KAKA_FREE_CHARGE = 1258,
		RAPETA_FREE_CHARGE = 1259,
		ID_GK_01_A = 1259,
		ID_CM_10_B = 1260,
		ID_ST_15_A = 1261,
		ID_ST_15_B = 1262,
		ID_GK_01_B = 1263,
		ID_ST_10_A = 1264,
		ID_DF_01_B = 1265,
		ID_ST_10_B = 1266,
		ID_CM_10_G = 1267,
		ID_DF_09_B = 1520,
		ID_CM_10_A = 2628,
	}

	/// <summary>
	/// TableStage row ids: league stages in play order, then the mission stages.
	/// </summary>
	public enum KeyEnum_TableStage
	{
		STAGE_01 = 1192,
		STAGE_02 = 1193,
		STAGE_03 = 1194,
		STAGE_04 = 1195,
		STAGE_05 = 1196,
		STAGE_06 = 1197,
		STAGE_07 = 1198,
		STAGE_08 = 1199,
		STAGE_09 = 1200,
		STAGE_10 = 1201,
		STAGE_11 = 1202,
		STAGE_12 = 1203,
		STAGE_13 = 1204,
		STAGE_14 = 1205,
		STAGE_15 = 1206,
		MISSION_01 = 1207,
		MISSION_02 = 1208,
		MISSION_03 = 1209,
		MISSION_04 = 1210,
		MISSION_05 = 1211,
		MISSION_06 = 1212,
		MISSION_07 = 1213,
		MISSION_08 = 1214,
		MISSION_09 = 1215,
		MISSION_10 = 1216,
		MISSION_11 = 1217,
		MISSION_12 = 1218,
		MISSION_13 = 1219,
		MISSION_14 = 1220,
		MISSION_15 = 1221,
	}

	/// <summary>
	/// TableTrainer row ids; NONE is no trainer.
	/// </summary>
	public enum KeyEnum_TableTrainer
	{
		NONE = 0,
		TRAINER_MAGNET = 1425,
		TRAINER_TUMBLETRAP = 1426,
		TRAINER_SHOOTUP = 1427,
		TRAINER_SIDESPEED = 1428,
	}

	/// <summary>
	/// TableStringTutorial row ids of the in-game tutorial texts.
	/// </summary>
	public enum UITableKeySet
	{
		KEY_IN_TUTORIAL_1 = 1,
		KEY_IN_TUTORIAL_2 = 2,
		KEY_IN_TUTORIAL_3 = 3,
		KEY_IN_TUTORIAL_4 = 4,
		KEY_IN_TUTORIAL_5 = 5,
		KEY_IN_TUTORIAL_6 = 6,
		KEY_IN_TUTORIAL_7 = 7,
		KEY_IN_TUTORIAL_8 = 8,
		KEY_IN_TUTORIAL_14 = 14,
		KEY_IN_TUTORIAL_15 = 15,
		KEY_IN_TUTORIAL_16 = 16,
		KEY_IN_TUTORIAL_17 = 17,
		KEY_IN_TUTORIAL_18 = 18,
		KEY_IN_TUTORIAL_19 = 19,
		KEY_IN_TUTORIAL_20 = 20,
		KEY_IN_TUTORIAL_21 = 21,
		KEY_IN_TUTORIAL_22 = 22,
		KEY_IN_TUTORIAL_23 = 23,
	}
}
