/*
 * Keeps one run's match state in static properties and derives stage, player, scoring and gauge
 * values from the stage and player tables, with fixed fallbacks when UserInfoObj.Inst is null.
 * PlayerInfo carries one player's stats and changes the shared shoot gauge directly. Setup order
 * matters: SetInfoFromStageTable zeros counters, gauges and the trainer and doctor types, so
 * SetTrainer, SetDoctor and SetConsumeItems must follow it, and SetConsumeItems must come before
 * SetPlayerInfo because the consumable flags shape the stats it builds. During play, item, goal
 * and attack events raise winning points and gauges, and SetIngameInfoToUserInfo copies the totals
 * into the user record at the end.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;
using LitJson;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

[System.Serializable]
public class PlayerInfo
{
	public int player_id;
	public int max_hp;
	public int shoot_power;
	/// <summary>
	/// Already scaled by 0.1 from the table value in SetPlayerInfo, so AddShootingGauge works on
	/// the scaled number.
	/// </summary>
	public float f_shoot_gauge_up;
	public float f_side_speed;
	public int ultrashoot_gauge;
	public KeyTableEnum skill_id;
	public string char_attack_animation_name;
	public int attack_count;
	public string player_name;
	public string portrait_name;

	public int CUR_HP {
		get;
		set;
	}

	/// <summary>
	/// Starts at 0 in SetPlayerInfo.
	/// </summary>
	public float CUR_USED_ATTACK_COUNT {
		get;
		set;
	}

	/// <summary>
	/// Adds f_shoot_gauge_up * 0.015 per star level: with f_shoot_gauge_up 5.0 a STAR1 adds 0.075,
	/// a STAR2 0.15 and a STAR3 0.225. Only STAR1 gets the extra share from the SHOOTING_GAUGE_UP
	/// trainer.
	/// </summary>
	public void AddShootingGauge(ITEM_TYPE itemType)
	{
		if(itemType == ITEM_TYPE.STAR1){
			float delta = f_shoot_gauge_up * 150 * 0.0001f;
			InGameCalc.Cur_Shoot_Gauge += delta;
			if(InGameCalc.Trainer_Type == TRAINER_TYPE.SHOOTING_GAUGE_UP){
				// The trainer bonus is a multiple of the same delta, added on top of the base
				// gain.
				InGameCalc.Cur_Shoot_Gauge += delta * Constant_Design.TRAINER_SHOOTING_GAUGE_UP;
			}
		} else if(itemType == ITEM_TYPE.STAR2){
			InGameCalc.Cur_Shoot_Gauge += f_shoot_gauge_up * 150 * 0.0001f * 2;
		} else if(itemType == ITEM_TYPE.STAR3){
			InGameCalc.Cur_Shoot_Gauge += f_shoot_gauge_up * 150 * 0.0001f * 3;
		} else {
			Debug.LogError("Invalid");
		}
	}

	public void AddHP()
	{
		// Raises HP by one and clamps it, so calling this at max_hp leaves HP unchanged.
		CUR_HP++;
		CUR_HP = Mathf.Min(CUR_HP, max_hp);
	}

	public void Revive()
	{
		// Truncates half of max_hp, so a max_hp of 5 revives with 2 HP and a max_hp of 1 revives
		// with 0.
		CUR_HP = (int)(max_hp * 0.5f);
	}
}

public static class InGameCalc
{
	/// <summary>
	/// Used for keeper blocks whenever no user info is loaded.
	/// </summary>
	const int test_keeper_block_ability = 70;
	const float goal_post_width = 7.4f;

	public static DIRECTION DODGE_DIR {
		get;
		set;
	}

	public static float PlayerRunSpeed {
		get;
		set;
	}
	public static float StageTime {
		get;
		set;
	}

	public static int ClearGoalScore {
		get;
		set;
	}
	public static int GoalCount {
		get;
		set;
	}
	public static int ShootCount {
		get;
		set;
	}
	public static int AttackCount {
		get;
		set;
	}
	public static int PassCount {
		get;
		set;
	}
	public static int Star_1_Count {
		get;
		set;
	}
	public static int Star_2_Count {
		get;
		set;
	}
	public static int Star_3_Count {
		get;
		set;
	}
	public static int CoinCount {
		get;
		set;
	}
	public static int DamagedCount {
		get;
		set;
	}
	public static int PilsalShootCount {
		get;
		set;
	}
	public static int GoalPoint {
		get;
		set;
	}

	public static bool IsClearByPilsalShoot {
		get;
		set;
	}
	public static bool IsReserveRush {
		get;
		set;
	}

	public static float Pilsal_Weight {
		get;
		set;
	}

	public static bool Is_Player_Change {
		get;
		set;
	}
	public static bool Is_CosmIm_Drink {
		get;
		set;
	}
	public static bool Is_CosmIm_ShootPower {
		get;
		set;
	}
	public static bool Is_CosmIm_StartRush {
		get;
		set;
	}
	public static bool Is_CosmIm_SideMoveUp {
		get;
		set;
	}
	public static bool Is_CosmIm_Attack {
		get;
		set;
	}
	public static bool Is_CosmIm_Pilsal {
		get;
		set;
	}

	public static TRAINER_TYPE Trainer_Type {
		get;
		set;
	}
	public static DOCTOR_TYPE Doctor_Type {
		get;
		set;
	}

	/// <summary>
	/// Falls back to STAGE_01 when no user info is loaded, so the table lookups below always get an
	/// ID.
	/// </summary>
	public static int GetCurrentStageID()
	{
		int ret = 0;
		if(UserInfoObj.Inst == null){
			ret = (int)KeyEnum_TableStage.STAGE_01;
		} else {
			ret = (int)UserInfoObj.Inst.userInfo.selected_stage;
		}
		return ret;
	}

	public static void GetPatternBlocksNames(out string first_block_name, out string second_block_name)
	{
		if(UserInfoObj.Inst != null){
			TableStage table_stage = ExcelAgent.GetTableStage(GetCurrentStageID());
			first_block_name = table_stage.block_level_1st;
			second_block_name = table_stage.block_level_2nd;
		} else {
			// Without user info the names come from the dev inspector fields, and an empty field
			// falls back to the fixed defaults.
			DevInspector obj = InGameMain.Inst.DevInspector;
			if(obj.test_pattern_1.Length > 0){
				first_block_name = obj.test_pattern_1;
			} else {
				first_block_name = "1_1";
			}

			if(obj.test_pattern_2.Length > 0){
				second_block_name = obj.test_pattern_2;
			} else {
				second_block_name = "1_2";
			}
		}
	}

	/// <summary>
	/// Example with ability 70: scale = 7.4 * 0.30 * 0.5 = 1.11 and pos = -3.7 + 0.555 = -3.145, so
	/// the block's outer edge sits on the left post. An ability of 0 makes the block half the goal
	/// wide.
	/// </summary>
	public static void GetKeeperBlockLeftMetrix(out float scale, out float pos)
	{
		int ability = test_keeper_block_ability;

		if(UserInfoObj.Inst != null){
			TableStage table_stage = ExcelAgent.GetTableStage(GetCurrentStageID());

			int shoot_power = InGameMain.Inst.CurPC.GetData().shoot_power;

			// A higher shoot_power lowers the ability and widens the block that scale describes.
			ability = table_stage.keeper_block_ability - shoot_power;
		}

		scale = goal_post_width * ((100 - ability)/100.0f) * 0.5f;
		pos = -goal_post_width * 0.5f + scale * 0.5f;
	}

	public static void GetKeeperBlockRightMatrix(out float scale, out float pos)
	{
		int ability = test_keeper_block_ability;

		if(UserInfoObj.Inst != null){
			TableStage table_stage = ExcelAgent.GetTableStage(GetCurrentStageID());

			int shoot_power = InGameMain.Inst.CurPC.GetData().shoot_power;

			ability = table_stage.keeper_block_ability - shoot_power;
		}

		scale = goal_post_width * ((100 - ability)/100.0f) * 0.5f;
		// Mirrors the left version: same scale, with the centre set in from the right post at
		// +3.7.
		pos = goal_post_width * 0.5f - scale * 0.5f;
	}

	public static void SetInfoFromStageTable()
	{
		if(UserInfoObj.Inst == null){
			PlayerRunSpeed = Constant_Normal.DEFAULT_RUN_SPEED;
		} else {
			TableStage table_stage = ExcelAgent.GetTableStage(GetCurrentStageID());
			PlayerRunSpeed = table_stage.f_player_forward_speed * 0.1f;
			// One less than the table value because IsStageClear uses a strict greater-than, so
			// clear_goal_score 3 clears on the third goal.
			ClearGoalScore = table_stage.clear_goal_score - 1;
			Pilsal_Weight = table_stage.f_ultrashoot_weight * 0.1f;
		}

		// All per-run counters and gauges are zeroed here, so this must run before anything that
		// seeds them, such as the pilsal gauge set in SetConsumeItems.
		StageTime = 0;
		GoalCount = 0;
		ShootCount = 0;
		AttackCount = 0;
		PassCount = 0;
		Star_1_Count = 0;
		Star_2_Count = 0;
		Star_3_Count = 0;
		CoinCount = 0;
		DamagedCount = 0;
		PilsalShootCount = 0;
		GoalPoint = 0;
		IsClearByPilsalShoot = false;
		IsReserveRush = false;

		Cur_Shoot_Gauge = 0;
		Cur_Pilsal_Gauge = 0;
		Cur_Rush_Gauge = 0;

		// Resets the types so SetTrainer and SetDoctor, which return early when no trainer or
		// doctor is chosen, leave NONE rather than a previous run's value.
		Trainer_Type = TRAINER_TYPE.NONE;
		Doctor_Type = DOCTOR_TYPE.NONE;
	}

	public static void SetPlayerInfo(SoccerPlayer player, int playerID)
	{
		TablePlayer table_player = null;

		table_player = ExcelAgent.GetTablePlayer(playerID);
		// Reads the Is_CosmIm flags, so SetConsumeItems must run first. The drink bonus is added
		// to both max_hp and CUR_HP so the player starts at full health, and the two speed values
		// are scaled by 0.1.
		player.SetData(new PlayerInfo(){ player_id = table_player.player_id,
										max_hp = Is_CosmIm_Drink ? table_player.max_hp + 1 : table_player.max_hp,
											shoot_power = Is_CosmIm_ShootPower ? table_player.shoot_power + Constant_Design.COSMIM_SHOOT_POWER : table_player.shoot_power,
																				f_shoot_gauge_up = table_player.f_shoot_gauge_up * 0.1f,
																				f_side_speed = table_player.f_side_speed * 0.1f,
																				ultrashoot_gauge = table_player.ultrashoot_gauge,
																				skill_id = (KeyTableEnum)table_player.skill_id,
																				char_attack_animation_name = table_player.char_attack_animation_name,
																				attack_count = Is_CosmIm_Attack ? table_player.attack_count + 1 : table_player.attack_count,
																				player_name = LocalizeAgent.Inst.GetTextForPlayer(table_player.name_id),
																				portrait_name = table_player.char_icon_name,
																				CUR_HP = Is_CosmIm_Drink ? table_player.max_hp + 1 : table_player.max_hp,
																				CUR_USED_ATTACK_COUNT = 0
		});
	}

	static int clear_point = 0;
	/// <summary>
	/// Also zeros cur_winning_point, so calling it mid-run discards the points already earned.
	/// </summary>
	public static void SetClearPoint()
	{
		cur_winning_point = 0;
		if(UserInfoObj.Inst == null){
			clear_point = 15000;
		} else {
			TableStage table_stage = ExcelAgent.GetTableStage(GetCurrentStageID());
			clear_point = table_stage.clear_winning_point;
		}
	}

	public static void SetTimer()
	{
		if(UserInfoObj.Inst == null){
			StageTime = 180;
		} else {
			TableStage table_stage = ExcelAgent.GetTableStage(GetCurrentStageID());
			StageTime = table_stage.stage_time;
		}
	}

	public static void SetTimerByMission(float time)
	{
		StageTime = time;
	}

	static int cur_winning_point = 0;
	/// <summary>
	/// Has no floor, so cur_winning_point can go negative.
	/// </summary>
	public static void MinusWinningPoint(int point)
	{
		cur_winning_point -= point;
	}
	static void AddWinningPoint(int point)
	{
		cur_winning_point += point;

		// Every point gain, from stars, goals or the pilsal shoot, also reports the amount to the
		// custom mission.
		InGameMain.Inst.CustomMission.CheckSucc(CUSTOM_MISSION_SUCC_TYPE.WINNING_POINT, point, true);
	}

	//점수추가.
	public static void AddWinningPointByStar(ITEM_TYPE itemType)
	{
		switch(itemType){
			case ITEM_TYPE.STAR1: AddWinningPoint(Constant_Design.WINNING_POINT_STAR1); break;
			case ITEM_TYPE.STAR2: AddWinningPoint(Constant_Design.WINNING_POINT_STAR2); break;
			case ITEM_TYPE.STAR3: AddWinningPoint(Constant_Design.WINNING_POINT_STAR3); break;
			default: Debug.LogError("Invalid"); break;
		}

		// The star counts toward the GET_STAR mission once per pickup whatever its level.
		CustomMission cm = InGameMain.Inst.CustomMission;

		if(cm.IsCustomMissionMode)
			cm.CheckSucc(CUSTOM_MISSION_SUCC_TYPE.GET_STAR, 1, true);
	}
	//게임클리어여부
	public static bool IsStageClear()
	{
		// In custom mission mode only mission completion clears the stage, and GoalCount is
		// ignored.
		if(InGameMain.Inst.CustomMission.IsCustomMissionMode){
			 if(InGameMain.Inst.CustomMission.IsComplete){
				return true;
			}
		} else if(GoalCount > ClearGoalScore){
			return true;
		}
		return false;
	}
	//골위치에 따른 점수
	public static int GetGoalPoint(Vector3 startPos)
	{
		// The cast truncates before the multiply: a start z of 100 gives (int)48.5 = 48 times
		// WINNING_POINT_GOAL_DISTANCE, plus WINNING_POINT_GOAL. A start z above 148.5 makes the
		// distance part negative.
		return Constant_Design.WINNING_POINT_GOAL + (int)(148.5f - startPos.z) * Constant_Design.WINNING_POINT_GOAL_DISTANCE;
	}

	public static int GetGoalDistBonusPoint(Vector3 startPos)
	{
		// Computes the same distance term as GetGoalPoint without the base goal points, and
		// reports it to the mission.
		int pnt = (int)(148.5f - startPos.z) * Constant_Design.WINNING_POINT_GOAL_DISTANCE;
		InGameMain.Inst.CustomMission.CheckSucc(CUSTOM_MISSION_SUCC_TYPE.GET_GOAL_POINT, pnt, false);
		return pnt;
	}
	//골에따른 점수추가
	public static void AddWinningPointByGoal(Vector3 startPos)
	{
		AddWinningPoint(GetGoalPoint(startPos));
		// GoalPoint records the same value passed to AddWinningPoint, computed a second time from
		// the same position.
		GoalPoint += GetGoalPoint(startPos);

		CustomMission cm = InGameMain.Inst.CustomMission;

		if(cm.IsCustomMissionMode){
			InGameMain.Inst.CustomMission.CheckSucc(CUSTOM_MISSION_SUCC_TYPE.GOAL_SUCCESS, 1, false);

			if(cm.IsRestricted(CUSTOM_MISSION_RESTRICT_TYPE.ATTACK_CHARGE_GOAL))
				InGameMain.Inst.CurPC.AddAvailableAttackCount();
		}
	}
	//슈팅연출에 의한 점수추가
	public static void AddWinningPointByPilsalShoot()
	{
		AddWinningPoint(Constant_Design.WINNING_POINT_ULTRASHOOT);
		// Checked after the points are added, so a pilsal shoot that completes the clear condition
		// is marked as the finishing move.
		if(IsStageClear()){
			IsClearByPilsalShoot = true;
		}

		CustomMission cm = InGameMain.Inst.CustomMission;

		if(cm.IsCustomMissionMode){
			InGameMain.Inst.CustomMission.CheckSucc(CUSTOM_MISSION_SUCC_TYPE.GOAL_SUCCESS, 1, false);

			if(cm.IsRestricted(CUSTOM_MISSION_RESTRICT_TYPE.ATTACK_CHARGE_GOAL))
				InGameMain.Inst.CurPC.AddAvailableAttackCount();
		}

		InGameUI.Inst.Refresh();
	}

	/// <summary>
	/// Outside mission mode this gives the fraction of clear_point reached, for example 7500 of
	/// 15000 gives 0.5. It can exceed 1 and can be negative.
	/// </summary>
	public static float GetWinningPointRatio()
	{
		CustomMission cm = InGameMain.Inst.CustomMission;

		if(cm.IsCustomMissionMode)
			return cm.Cur_Succ_Count / cm.Succ_Count;

		return (float)cur_winning_point / clear_point;
	}

	public static float GetCurWinninPoint()
	{
		CustomMission cm = InGameMain.Inst.CustomMission;

		if(cm.IsCustomMissionMode)
			return cm.Cur_Succ_Count;

		return cur_winning_point;
	}

	public static float GetGameClearWinningPoint()
	{
		CustomMission cm = InGameMain.Inst.CustomMission;

		if(cm.IsCustomMissionMode)
			return cm.Succ_Count;

		return clear_point;
	}

	public static void SetIngameInfoToUserInfo()
	{
		//유저정보 인게임정보
		if(UserInfoObj.Inst == null) return;
		UserInfo user_info = UserInfoObj.Inst.userInfo;
		// Must run before SetClearPoint starts another run, because that call zeros
		// cur_winning_point.
		user_info.winning_point = cur_winning_point;
		user_info.clear_time = Mathf.RoundToInt(InGameUI.Inst.TimerUI.TimeAccum);
		user_info.goal_count = GoalCount;
		// Misses are counted as shots minus goals, and GoogleAchieveCount uses the same
		// difference.
		user_info.no_goal_count = ShootCount - GoalCount;
		user_info.attack_count = AttackCount;
		user_info.pass_count = PassCount;
		user_info.get_star_1_count = Star_1_Count;
		user_info.get_star_2_count = Star_2_Count;
		user_info.get_star_3_count = Star_3_Count;
		user_info.get_coin_count = CoinCount;
		user_info.damaged_count = DamagedCount;
		user_info.pilsal_shoot_count = PilsalShootCount;
		user_info.goal_point = GoalPoint;
		user_info.no_damage_dribble_max_time = (int)InGameMain.Inst.gsRun.noDamageBonus.MaxNoDamageTime;
		user_info.finished_with_1hp = InGameMain.Inst.CurPC.GetData().CUR_HP == 1 ? true : false; 
		user_info.finished_by_ultrashoot = IsClearByPilsalShoot;
		user_info.finished_not_using_ultrashoot = PilsalShootCount == 0 ? true : false;
		// Reevaluates the clear condition at save time rather than keeping an earlier result.
		user_info.is_clear_game = IsStageClear();
	}

	public static void SetConsumeItems()
	{
		if(UserInfoObj.Inst == null) return;
		// Clears every flag first so items from an earlier run do not carry over. A duplicate item
		// just sets the same flag again.
		Is_Player_Change = Is_CosmIm_Drink = false;
		Is_CosmIm_ShootPower = Is_CosmIm_StartRush = Is_CosmIm_SideMoveUp = false;
		Is_CosmIm_Attack = Is_CosmIm_Pilsal = false;

		for(int i = 0; i < UserInfoObj.Inst.userInfo.consumable_item_list.Count; i++){
			KeyTableEnum item = UserInfoObj.Inst.userInfo.consumable_item_list[i];

			switch(item){
				case KeyTableEnum.CIM_DRINKING: Is_CosmIm_Drink = true; break;
				case KeyTableEnum.CIM_SHOOTSPEED: Is_CosmIm_ShootPower = true; break;
				case KeyTableEnum.CIM_STARTRASH: Is_CosmIm_StartRush = true; break;
				case KeyTableEnum.CIM_SPEEDUP: Is_CosmIm_SideMoveUp = true; break;
				case KeyTableEnum.CIM_ATTCHARGE: Is_CosmIm_Attack = true; break;
				// Seeds the pilsal gauge. This is overwritten if SetInfoFromStageTable runs
				// afterwards, and the setter ignores it under the NO_ULTRASHOOT restriction.
				case KeyTableEnum.CIM_ULTSHOOTGAGE: Is_CosmIm_Pilsal = true; Cur_Pilsal_Gauge = Constant_Design.COSMIM_PISAL_GAUGE_INIT; break;
				default: Debug.LogError("Invalid"); break;
			}
		}
	}

	public static void SetTrainer()
	{
		if(UserInfoObj.Inst == null) return;
		if(UserInfoObj.Inst.userInfo.team_trainer_id == KeyTableEnum.NONE) return;
		// An unknown trainer ID logs an error and leaves Trainer_Type unchanged.
		switch(UserInfoObj.Inst.userInfo.team_trainer_id){
			case KeyTableEnum.TRAINER_MAGNET: Trainer_Type = TRAINER_TYPE.MUJEOK_MAGNET_TIME_ADDED; break;
			case KeyTableEnum.TRAINER_TUMBLETRAP: Trainer_Type = TRAINER_TYPE.TUMBLE_MUSEOK_TIME_ADDED; break;
			case KeyTableEnum.TRAINER_SHOOTUP: Trainer_Type = TRAINER_TYPE.SHOOTING_GAUGE_UP; break;
			case KeyTableEnum.TRAINER_SIDESPEED: Trainer_Type = TRAINER_TYPE.SIDE_MOVE_UP; break;
			default: Debug.LogError("Invalid"); break;
		}
	}

	public static void SetDoctor()
	{
		if(UserInfoObj.Inst == null) return;
		if(UserInfoObj.Inst.userInfo.team_doctor_id == KeyTableEnum.NONE) return;
		switch(UserInfoObj.Inst.userInfo.team_doctor_id){
			case KeyTableEnum.DOCTOR_GRASSHOPPER: Doctor_Type = DOCTOR_TYPE.SHIELD; break;
			case KeyTableEnum.DOCTOR_HPUPGATE: Doctor_Type = DOCTOR_TYPE.HEART_HP_ADDED; break;
			case KeyTableEnum.DOCTOR_SCOREUPGATE: Doctor_Type = DOCTOR_TYPE.GOAL_HP_ADDED; break;
			case KeyTableEnum.DOCTOR_RESURRECT: Doctor_Type = DOCTOR_TYPE.REVIVAL; break;
			default: Debug.LogError("Invalid"); break;
		}
	}

	/// <summary>
	/// Set by SetCheckTutorialStage and cleared by TutorialEnd, so a tutorial flag stays on until
	/// one of them runs.
	/// </summary>
	static bool is_tutorial_stage, is_tutorial_2nd_stage;
	public static void SetCheckTutorialStage()
	{
		if(UserInfoObj.Inst == null) return;

		TableStage table_stage = ExcelAgent.GetTableStage(GetCurrentStageID());

		is_tutorial_stage = false;
		is_tutorial_2nd_stage = false;

		if(table_stage.stage_id == (int)KeyEnum_TableStage.STAGE_01){
			is_tutorial_stage = true;
		}

		if(table_stage.stage_id == (int)KeyEnum_TableStage.STAGE_02){
			is_tutorial_2nd_stage = true;
		}
	}

	public static bool IsTutorialStage(int stage)
	{
		// Only 1 selects the first flag, and any other value returns the second-stage flag.
		if(stage == 1)
			return is_tutorial_stage;
		else
			return is_tutorial_2nd_stage;
	}

	public static void TutorialEnd()
	{
		is_tutorial_stage = false;
		is_tutorial_2nd_stage = false;
	}

	/// <summary>
	/// Maps viewport coordinates from 0 to 1 onto a 1280x720 space centred on the origin: (0.5,
	/// 0.5) becomes (0, 0) and (1, 1) becomes (640, 360). Depth is dropped.
	/// </summary>
	public static Vector3 GetNGUIPoint(Vector3 world_to_viewport_Pos)
	{
		Vector3 pos = Vector3.zero;
		pos.x = 1280.0f * world_to_viewport_Pos.x - 640.0f;
		pos.y = 720.0f * world_to_viewport_Pos.y - 360.0f;
		pos.z = 0.0f;
		return pos;
	}

	public static void GoogleAchieveCount()
	{
		AchieveAgent.OnSuccessGoal(GoalCount);
		AchieveAgent.OnMissGoal(ShootCount - GoalCount);
		AchieveAgent.OnDoUltraShoot(PilsalShootCount);
		AchieveAgent.OnGetStar(Star_1_Count + Star_2_Count + Star_3_Count);
		AchieveAgent.OnGetCoin(CoinCount);
		AchieveAgent.OnDoAttack(AttackCount);
		AchieveAgent.OnDamaged(DamagedCount);
	}

	/// <summary>
	/// Leagues not listed map to 0.
	/// </summary>
	public static int GetLeagueInteger(UserInfo userInfo)
	{
		int ret = 0;

		switch(userInfo.selected_league){
			case KeyTableEnum.LEAGUE_SEGONDA : ret = 1; break;
			case KeyTableEnum.LEAGUE_LIGA : ret = 2; break;
			case KeyTableEnum.LEAGUE_PREMIER : ret = 3; break;
			case KeyTableEnum.LEAGUE_CHAMPION : ret = 4; break;
			case KeyTableEnum.LEAGUE_RIVERMATE : ret = 5; break;
		}

		return ret;
	}

	public static void AddPilsalGaugeByRushAttack()
	{
		// Only the rush attack gain is scaled by the stage's Pilsal_Weight. All three sources add
		// the player's ultrashoot_gauge * 0.1 as a flat bonus, for example 0.5 for a table value
		// of 5.
		float p = Pilsal_Weight;
		float c = InGameMain.Inst.CurPC.GetData().ultrashoot_gauge * 0.1f;
		Cur_Pilsal_Gauge += Constant_Design.ULTRASHOOT_GAUGE_RUSH_ATTACK * p + c;
	}
	public static void AddPilsalGaugeByAttack()
	{
		float c = InGameMain.Inst.CurPC.GetData().ultrashoot_gauge * 0.1f;
		Cur_Pilsal_Gauge += Constant_Design.ULTRASHOOT_GAUGE_ATTACK + c;
	}
	public static void AddPilsalGaugeByDodge()
	{
		float c = InGameMain.Inst.CurPC.GetData().ultrashoot_gauge * 0.1f;
		Cur_Pilsal_Gauge += Constant_Design.ULTRASHOOT_GAUGE_DODGE + c;
	}
	public static void ResetPilsalGauge()
	{
		// This goes through the setter, so under NO_ULTRASHOOT the reset is ignored as well.
		Cur_Pilsal_Gauge = 0;
	}
	static float pilsal_gauge = 0;
	public static float Cur_Pilsal_Gauge {
		get{
			return pilsal_gauge;
		}
		set{
			// Every write is dropped while the mission forbids ultrashoots, which keeps the gauge
			// at its last value. Writes still work when InGameMain.Inst is null.
			if(InGameMain.Inst != null && InGameMain.Inst.CustomMission.IsRestricted(CUSTOM_MISSION_RESTRICT_TYPE.NO_ULTRASHOOT))
				return;
			pilsal_gauge = value;
		}
	}
	public static float Cur_Shoot_Gauge {
		get;
		set;
	}

	static float rush_gauge = 0;
	public static float Cur_Rush_Gauge {
		get{
			return rush_gauge;
		}

		set{
			rush_gauge = value;
		}
	}

	public static void AddRushGaugeByStar(ITEM_TYPE itemType)
	{
		// Stars add nothing during a rush attack or pilsal shoot, or when no game scene exists.
		if(InGameMain.Inst == null || InGameMain.Inst.CurGameState.GameStateType == GAME_STATE_TYPE.RUSH_ATTACK
			|| InGameMain.Inst.CurGameState.GameStateType == GAME_STATE_TYPE.PILSAL_SHOOT)
			return;
		
		if(itemType == ITEM_TYPE.STAR1){
			Cur_Rush_Gauge += Constant_Design.RUSH_GAUGE_STAR1;
		} else if(itemType == ITEM_TYPE.STAR2){
			Cur_Rush_Gauge += Constant_Design.RUSH_GAUGE_STAR2;	
		} else if(itemType == ITEM_TYPE.STAR3){
			Cur_Rush_Gauge += Constant_Design.RUSH_GAUGE_STAR3;
		} else {
			Debug.LogError("Invalid");
		}

		CheckRushAvailable();
	}
	static void CheckRushAvailable()
	{
		// Once the game is over the gauge is neither clamped nor acted on.
		if(InGameHelper.IsGameOver) return;

		// Clamps first, so a gauge of 90 plus a 30 star stores 100 rather than 120.
		Cur_Rush_Gauge = Mathf.Min(Cur_Rush_Gauge, 100);

		if(!IsReserveRush && Cur_Rush_Gauge >= 100){
			// When the gauge is full and the player's z is at most 95, the rush starts at once and
			// the gauge resets. Otherwise IsReserveRush is set, the full gauge is kept, and
			// further calls skip this block until the flag is cleared.
			if(InGameMain.Inst.CurPC.TransformRef.position.z <= 95){
				InGameMain.Inst.ChangeState(GAME_STATE_TYPE.RUSH_ATTACK);	
				ResetRushGauge();
			} else {
				IsReserveRush = true;
			}
		}
	}

	public static void ResetRushGauge()
	{
		Cur_Rush_Gauge = 0;
	}
}
