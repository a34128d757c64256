/*
 * Keeps the player's achievement progress and reports it to Google Play Games. Game events and
 * game results raise counters in UserDataManager.instance.achieve_component_record and write
 * pending amounts into achieve_increment_dic. Completion checks move entries of achieve_state_dic
 * from LOCK to COMPLETED. The Send methods push unlocks and positive pending increments through
 * GooglePlayAgent while it reports a connection, and the OnAndroidGooglePlay callbacks then zero a
 * pending increment or move a completed entry to WAIT_REWARD. Two switch tables translate between
 * integer table ids and the service's string ids.
 */
using UnityEngine;
using System.Collections.Generic;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common.TableObject;
using ZaltaRix.SoccerKingLeague.Common;

/// <summary>
/// All members are static and the class declares no fields, so every method reads and writes its
/// state through UserDataManager.instance; any two calls share that one store.
/// </summary>
public class AchieveAgent : MonoBehaviour{
  /// <summary>
  /// Maps a KeyEnum_TableAchieve value, passed as an int, to its Google Play string id through a
  /// fixed table of 42 cases. The ConvertGoogleAchieveStringIdToAchieveId switch below holds the
  /// same pairs in the other direction, so a new achievement has to be added to both switches.
  /// </summary>
  public static string ConvertAchieveIdToGoogleAchieveStringId( int achieve_id ){
    switch (achieve_id) {
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_1:
        return "YOUR_ACHIEVEMENT_ID_01";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_2:
        return "YOUR_ACHIEVEMENT_ID_02";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_3:
        return "YOUR_ACHIEVEMENT_ID_03";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_4:
        return "YOUR_ACHIEVEMENT_ID_04";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_5:
        return "YOUR_ACHIEVEMENT_ID_05";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_6:
        return "YOUR_ACHIEVEMENT_ID_06";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_7:
        return "YOUR_ACHIEVEMENT_ID_07";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_8:
        return "YOUR_ACHIEVEMENT_ID_08";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_9:
        return "YOUR_ACHIEVEMENT_ID_09";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_10:
        return "YOUR_ACHIEVEMENT_ID_10";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_11:
        return "YOUR_ACHIEVEMENT_ID_11";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_GOAL_COUNT_1:
        return "YOUR_ACHIEVEMENT_ID_12";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_GOAL_COUNT_2:
        return "YOUR_ACHIEVEMENT_ID_13";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_GOAL_COUNT_3:
        return "YOUR_ACHIEVEMENT_ID_14";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_GOAL_COUNT_4:
        return "YOUR_ACHIEVEMENT_ID_15";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_16:
        return "YOUR_ACHIEVEMENT_ID_16";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_STAR_COUNT_1:
        return "YOUR_ACHIEVEMENT_ID_17";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_STAR_COUNT_2:
        return "YOUR_ACHIEVEMENT_ID_18";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_STAR_COUNT_3:
        return "YOUR_ACHIEVEMENT_ID_19";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_STAR_COUNT_4:
        return "YOUR_ACHIEVEMENT_ID_20";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_GET_COIN_COUNT_1:
        return "YOUR_ACHIEVEMENT_ID_21";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_GET_COIN_COUNT_2:
        return "YOUR_ACHIEVEMENT_ID_22";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_GET_COIN_COUNT_3:
        return "YOUR_ACHIEVEMENT_ID_23";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_GET_COIN_COUNT_4:
        return "YOUR_ACHIEVEMENT_ID_24";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_GET_COIN_COUNT_5:
        return "YOUR_ACHIEVEMENT_ID_25";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_PLAY_GAME_COUNT_1:
        return "YOUR_ACHIEVEMENT_ID_26";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_BUY_PLAYER_COUNT_1:
        return "YOUR_ACHIEVEMENT_ID_27";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_BUY_PLAYER_COUNT_2:
        return "YOUR_ACHIEVEMENT_ID_28";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_PERFECT_CLEAR_GAME_COUNT_1:
        return "YOUR_ACHIEVEMENT_ID_29";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_PERFECT_CLEAR_GAME_COUNT_2:
        return "YOUR_ACHIEVEMENT_ID_30";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_NO_MISS_COUNT_1:
        return "YOUR_ACHIEVEMENT_ID_31";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_STAGE_COUNT_1:
        return "YOUR_ACHIEVEMENT_ID_32";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_GOAL_ULTRASHOOT_COUNT_1:
        return "YOUR_ACHIEVEMENT_ID_33";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_GOAL_ATTACK_COPUNT_1:
        return "YOUR_ACHIEVEMENT_ID_34";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_SOLO_COUNT_1:
        return "YOUR_ACHIEVEMENT_ID_35";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_FAIL_FALLDOWN_COUNT_1:
        return "YOUR_ACHIEVEMENT_ID_36";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_LOSE_GAME_COUNT_1:
        return "YOUR_ACHIEVEMENT_ID_37";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_FAIL_GOALIN_COUNT_1:
        return "YOUR_ACHIEVEMENT_ID_38";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_1HP_COUNT_1:
        return "YOUR_ACHIEVEMENT_ID_39";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_SHORT_TIME_COUNT_1:
        return "YOUR_ACHIEVEMENT_ID_40";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_ULTRASHOOT_COUNT_1:
        return "YOUR_ACHIEVEMENT_ID_41";
      case (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_CORE_SHOOT_COUNT_1:
        return "YOUR_ACHIEVEMENT_ID_42";
      // Any id without a case lands here, and string.Empty is the only sign that no mapping
      // exists. SendListAchievementToGooglePlay and SendAchievementToGooglePlay pass the result on
      // without checking it.
      default:
        return string.Empty;
    }
  }
  
  /// <summary>
  /// Every string case returns the enum value that the switch above maps to that same string. A
  /// round trip therefore gives back the starting id for each of the 42 mapped achievements.
  /// Matching is exact and case-sensitive, as with any C# string switch.
  /// </summary>
  public static int ConvertGoogleAchieveStringIdToAchieveId(string achieve_id){
    switch (achieve_id) {
      case "YOUR_ACHIEVEMENT_ID_01":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_1;
      case "YOUR_ACHIEVEMENT_ID_02":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_2;
      case "YOUR_ACHIEVEMENT_ID_03":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_3;
      case "YOUR_ACHIEVEMENT_ID_04":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_4;
      case "YOUR_ACHIEVEMENT_ID_05":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_5;
      case "YOUR_ACHIEVEMENT_ID_06":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_6;
      case "YOUR_ACHIEVEMENT_ID_07":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_7;
      case "YOUR_ACHIEVEMENT_ID_08":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_8;
      case "YOUR_ACHIEVEMENT_ID_09":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_9;
      case "YOUR_ACHIEVEMENT_ID_10":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_10;
      case "YOUR_ACHIEVEMENT_ID_11":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_11;
      case "YOUR_ACHIEVEMENT_ID_12":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_GOAL_COUNT_1;
      case "YOUR_ACHIEVEMENT_ID_13":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_GOAL_COUNT_2;
      case "YOUR_ACHIEVEMENT_ID_14":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_GOAL_COUNT_3;
      case "YOUR_ACHIEVEMENT_ID_15":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_GOAL_COUNT_4;
      case "YOUR_ACHIEVEMENT_ID_16":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_16;
      case "YOUR_ACHIEVEMENT_ID_17":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_STAR_COUNT_1;
      case "YOUR_ACHIEVEMENT_ID_18":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_STAR_COUNT_2;
      case "YOUR_ACHIEVEMENT_ID_19":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_STAR_COUNT_3;
      case "YOUR_ACHIEVEMENT_ID_20":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_STAR_COUNT_4;
      case "YOUR_ACHIEVEMENT_ID_21":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_GET_COIN_COUNT_1;
      case "YOUR_ACHIEVEMENT_ID_22":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_GET_COIN_COUNT_2;
      case "YOUR_ACHIEVEMENT_ID_23":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_GET_COIN_COUNT_3;
      case "YOUR_ACHIEVEMENT_ID_24":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_GET_COIN_COUNT_4;
      case "YOUR_ACHIEVEMENT_ID_25":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_GET_COIN_COUNT_5;
      case "YOUR_ACHIEVEMENT_ID_26":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_PLAY_GAME_COUNT_1;
      case "YOUR_ACHIEVEMENT_ID_27":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_BUY_PLAYER_COUNT_1;
      case "YOUR_ACHIEVEMENT_ID_28":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_BUY_PLAYER_COUNT_2;
      case "YOUR_ACHIEVEMENT_ID_29":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_PERFECT_CLEAR_GAME_COUNT_1;
      case "YOUR_ACHIEVEMENT_ID_30":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_PERFECT_CLEAR_GAME_COUNT_2;
      case "YOUR_ACHIEVEMENT_ID_31":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_NO_MISS_COUNT_1;
      case "YOUR_ACHIEVEMENT_ID_32":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_STAGE_COUNT_1;
      case "YOUR_ACHIEVEMENT_ID_33":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_GOAL_ULTRASHOOT_COUNT_1;
      case "YOUR_ACHIEVEMENT_ID_34":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_GOAL_ATTACK_COPUNT_1;
      case "YOUR_ACHIEVEMENT_ID_35":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_SOLO_COUNT_1;
      case "YOUR_ACHIEVEMENT_ID_36":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_FAIL_FALLDOWN_COUNT_1;
      case "YOUR_ACHIEVEMENT_ID_37":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_LOSE_GAME_COUNT_1;
      case "YOUR_ACHIEVEMENT_ID_38":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_FAIL_GOALIN_COUNT_1;
      case "YOUR_ACHIEVEMENT_ID_39":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_1HP_COUNT_1;
      case "YOUR_ACHIEVEMENT_ID_40":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_SHORT_TIME_COUNT_1;
      case "YOUR_ACHIEVEMENT_ID_41":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_ULTRASHOOT_COUNT_1;
      case "YOUR_ACHIEVEMENT_ID_42":
        return (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_CORE_SHOOT_COUNT_1;
      // An unknown string lands here and returns 0, and so does null, because a switch on a null
      // string falls to default. Callers have to read 0 as "no match".
      default:
        return 0;
    }
  }
  
  /// <summary>
  /// Returns a constant leaderboard id for honor points; no lookup is made.
  /// </summary>
  public static string GetLeaderboardId_ForHonorPoint(){
    return "YOUR_LEADERBOARD_ID_HONOR_POINT";
  }
  
  /// <summary>
  /// Returns a constant leaderboard id for the total score, the board that
  /// IsNewRecordToSendTotalLeagueData reads back through GooglePlayAgent.
  /// </summary>
  public static string GetLeaderboardId_ForTotalPoint(){
    return "YOUR_LEADERBOARD_ID_TOTAL_POINT";
  }
  
  
  /// <summary>
  /// Counts one finished game into the persistent record and leaves the increment dictionary alone.
  /// Every call adds one play. A clear adds one win plus one to each per-condition counter whose
  /// condition holds, and a loss adds only to total_lost_count. The record is saved once, at the
  /// end.
  /// </summary>
  public static void SaveGameDataRelatedToAchieveFromGameResult( TableStage table_stage, GameRecord game_record, bool on_mission_mode = false ){
    AchieveComponentRecord rec = UserDataManager.instance.achieve_component_record;
    
    rec.total_play_count++;
    
    bool is_clear_game = game_record.is_clear_game;
    
    if ( is_clear_game ) {
      rec.total_win_count++;
      
      // clear_3star_count is replaced, not incremented: it gets a fresh total recomputed by
      // UISupportAgent, and only after a normal stage. After any other stage it keeps its previous
      // value.
      if ( UISupportAgent.IsThisStageNormalStage(table_stage) ) {  
        rec.clear_3star_count = UISupportAgent.GetTotalStage3StarClearCount();
      }
      
      if (  game_record.finished_with_1hp ) {
        rec.clear_1hp_count++;
      }
      
      // Example: with stage_time 90 and clear_time 70 the difference is 20, which counts only if
      // TIME_LIMIT_FOR_SHORTTIME_CLEAR is above 20. The comparison is strictly less than, so a
      // difference equal to the limit does not count.
      if ( table_stage.stage_time - game_record.clear_time < GameDefine.TIME_LIMIT_FOR_SHORTTIME_CLEAR ) {
        rec.clear_short_time_count++;
      }
      
      if ( game_record.finished_by_attack ) {
        rec.clear_finish_attack_count++;
      }
      
      if ( game_record.finished_by_ultrashoot ) {
        rec.clear_finish_ultrashoot_count++;
      }
      
      // finished_by_ultrashoot and finished_not_using_ultrashoot are tested independently. For one
      // game, both counters, one or neither may rise, depending on how the GameRecord flags were
      // set.
      if ( game_record.finished_not_using_ultrashoot ) {
        rec.clear_finish_noultrashoot_count++;
      }
      
      // The solo counter is inside the clear branch, so it counts solo clears rather than all solo
      // games.
      if ( UISupportAgent.IsThisGameSoloPlay() ) {
        rec.total_solo_play_count++;
      }
      
      if ( UISupportAgent.IsNoMissClear( game_record ) ) {
        rec.no_miss_clear_count++;
      }
    } else {
      rec.total_lost_count++;
    }

    // A single save persists all counter changes made above.
    UserDataManager.instance.SaveAchieveComponentRecord();
  }
  
  
  /// <summary>
  /// Fills achieve_increment_dic with values that UISupportAgent.GetAchievementIncrementValue
  /// derives from the running totals in the component record. The totals must already include this
  /// game, so SaveGameDataRelatedToAchieveFromGameResult has to run first. Play count and both
  /// perfect-clear entries are refreshed on every call. The clear entries are written only after a
  /// clear and the lose entry only after a loss, so entries of the branch not taken keep their
  /// earlier values.
  /// </summary>
  public static void UpdateAchievementIncrementDicForGameResult( TableStage table_stage, GameRecord game_record ){
    Dictionary<KeyEnum_TableAchieve, int> inc_dic = UserDataManager.instance.achieve_increment_dic;
    
    // Assigning through the indexer adds the key when it is absent, which also seeds the entry
    // that SendAchieveIncrement reads later.
    inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_PLAY_GAME_COUNT_1] = UISupportAgent.GetAchievementIncrementValue( UserDataManager.instance.achieve_component_record.total_play_count, (int)KeyEnum_TableAchieve.ACHIEVE_ID_PLAY_GAME_COUNT_1 );
    
    // Both perfect-clear tiers are derived from the same clear_3star_count; they differ only in
    // the achievement id passed for the derivation.
    inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_PERFECT_CLEAR_GAME_COUNT_1] = UISupportAgent.GetAchievementIncrementValue( UserDataManager.instance.achieve_component_record.clear_3star_count, (int)KeyEnum_TableAchieve.ACHIEVE_ID_PERFECT_CLEAR_GAME_COUNT_1 );
    inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_PERFECT_CLEAR_GAME_COUNT_2] = UISupportAgent.GetAchievementIncrementValue( UserDataManager.instance.achieve_component_record.clear_3star_count, (int)KeyEnum_TableAchieve.ACHIEVE_ID_PERFECT_CLEAR_GAME_COUNT_2 );
    
    if ( game_record.is_clear_game ) {
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_STAGE_COUNT_1] = UISupportAgent.GetAchievementIncrementValue( UserDataManager.instance.achieve_component_record.total_win_count, (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_STAGE_COUNT_1 );
      
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_NO_MISS_COUNT_1] = UISupportAgent.GetAchievementIncrementValue( UserDataManager.instance.achieve_component_record.no_miss_clear_count, (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_NO_MISS_COUNT_1 );    
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_SOLO_COUNT_1] = UISupportAgent.GetAchievementIncrementValue( UserDataManager.instance.achieve_component_record.total_solo_play_count, (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_SOLO_COUNT_1 );
      
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_1HP_COUNT_1] = UISupportAgent.GetAchievementIncrementValue( UserDataManager.instance.achieve_component_record.clear_1hp_count, (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_1HP_COUNT_1 );
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_SHORT_TIME_COUNT_1] = UISupportAgent.GetAchievementIncrementValue( UserDataManager.instance.achieve_component_record.clear_short_time_count, (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_SHORT_TIME_COUNT_1 );
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_ULTRASHOOT_COUNT_1] = UISupportAgent.GetAchievementIncrementValue( UserDataManager.instance.achieve_component_record.clear_finish_ultrashoot_count, (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_ULTRASHOOT_COUNT_1 );
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_CORE_SHOOT_COUNT_1] = UISupportAgent.GetAchievementIncrementValue( UserDataManager.instance.achieve_component_record.clear_finish_noultrashoot_count, (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_CORE_SHOOT_COUNT_1 );
    } else {
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_LOSE_GAME_COUNT_1] = UISupportAgent.GetAchievementIncrementValue( UserDataManager.instance.achieve_component_record.total_lost_count, (int)KeyEnum_TableAchieve.ACHIEVE_ID_LOSE_GAME_COUNT_1 );
    }
    
    // The dictionary is saved once after every entry has been written.
    UserDataManager.instance.SaveAchieveIncrementDic();
  }
  
  /// <summary>
  /// Same as UpdateAchievementIncrementDicForGameResult with two differences. Clear versus loss is
  /// decided by UISupportAgent.IsGameClear with the global mission-mode flag instead of
  /// game_record.is_clear_game, and the perfect-clear entries are not written at all.
  /// </summary>
  public static void UpdateAchievementIncrementDicForGameResultCustomMission( TableStage table_stage, GameRecord game_record ){
    Dictionary<KeyEnum_TableAchieve, int> inc_dic = UserDataManager.instance.achieve_increment_dic;
    
    inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_PLAY_GAME_COUNT_1] = UISupportAgent.GetAchievementIncrementValue( UserDataManager.instance.achieve_component_record.total_play_count, (int)KeyEnum_TableAchieve.ACHIEVE_ID_PLAY_GAME_COUNT_1 );
    
    // GlobalUIAgent.instance.on_mission_mode is read at call time, so the flag must still describe
    // the finished game when this runs.
    if ( UISupportAgent.IsGameClear( table_stage, game_record, GlobalUIAgent.instance.on_mission_mode ) ) {
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_STAGE_COUNT_1] = UISupportAgent.GetAchievementIncrementValue( UserDataManager.instance.achieve_component_record.total_win_count, (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_STAGE_COUNT_1 );
      
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_NO_MISS_COUNT_1] = UISupportAgent.GetAchievementIncrementValue( UserDataManager.instance.achieve_component_record.no_miss_clear_count, (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_NO_MISS_COUNT_1 );    
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_SOLO_COUNT_1] = UISupportAgent.GetAchievementIncrementValue( UserDataManager.instance.achieve_component_record.total_solo_play_count, (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_SOLO_COUNT_1 );
      
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_1HP_COUNT_1] = UISupportAgent.GetAchievementIncrementValue( UserDataManager.instance.achieve_component_record.clear_1hp_count, (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_1HP_COUNT_1 );
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_SHORT_TIME_COUNT_1] = UISupportAgent.GetAchievementIncrementValue( UserDataManager.instance.achieve_component_record.clear_short_time_count, (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_SHORT_TIME_COUNT_1 );
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_ULTRASHOOT_COUNT_1] = UISupportAgent.GetAchievementIncrementValue( UserDataManager.instance.achieve_component_record.clear_finish_ultrashoot_count, (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_ULTRASHOOT_COUNT_1 );
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_CORE_SHOOT_COUNT_1] = UISupportAgent.GetAchievementIncrementValue( UserDataManager.instance.achieve_component_record.clear_finish_noultrashoot_count, (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_CORE_SHOOT_COUNT_1 );
    } else {
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_LOSE_GAME_COUNT_1] = UISupportAgent.GetAchievementIncrementValue( UserDataManager.instance.achieve_component_record.total_lost_count, (int)KeyEnum_TableAchieve.ACHIEVE_ID_LOSE_GAME_COUNT_1 );
    }
    
    UserDataManager.instance.SaveAchieveIncrementDic();
  }
  
  
  /// <summary>
  /// Combined variant: it updates the record counters and, in the same pass, sets each related
  /// increment entry to 1 or 0 for this one game. The pending value therefore describes the last
  /// game, not a derived total. After a loss, the clear-only entries (1HP, short time, ultrashoot,
  /// core shoot, solo, no miss) are left unchanged. The record and then the dictionary are saved at
  /// the end.
  /// </summary>
  public static void SaveGameDataForAchievementFromGameResult( TableStage table_stage, GameRecord game_record, bool on_mission_mode = false ){
    AchieveComponentRecord rec = UserDataManager.instance.achieve_component_record;
    Dictionary<KeyEnum_TableAchieve, int> inc_dic = UserDataManager.instance.achieve_increment_dic;
        
    rec.total_play_count++;
    // This is an assignment, not an addition, so an unsent 1 from an earlier game stays 1.
    // OnAndroidGooglePlayAchievementUpdate resets the entry to 0 once the send is reported
    // successful.
    inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_PLAY_GAME_COUNT_1] = 1;
    
    // perfect clear
    if ( !on_mission_mode && UISupportAgent.IsNew3StarClear(table_stage, game_record) ) {
      // Both perfect-clear tiers get the same 1 for a new three-star clear outside mission mode.
      // In mission mode they are always set to 0, whatever the stars.
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_PERFECT_CLEAR_GAME_COUNT_1] = 1;
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_PERFECT_CLEAR_GAME_COUNT_2] = 1;
    } else {
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_PERFECT_CLEAR_GAME_COUNT_1] = 0;
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_PERFECT_CLEAR_GAME_COUNT_2] = 0;
    }
    
    bool is_clear_game = game_record.is_clear_game;
    
    // is_clear_game alone picks the branch here, unlike the custom-mission updater, which asks
    // UISupportAgent.IsGameClear.
    if ( is_clear_game ) {
      rec.total_win_count++;
      // A clear sets the stage-clear entry to 1 and zeroes the lose entry, and the loss branch
      // does the mirror image. After this method the two are never both 1.
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_STAGE_COUNT_1] = 1;
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_LOSE_GAME_COUNT_1] = 0;
      
      // As in the record-only saver, the three-star total is recomputed rather than incremented,
      // and only for normal stages.
      if ( UISupportAgent.IsThisStageNormalStage(table_stage) ) {  
        rec.clear_3star_count = UISupportAgent.GetTotalStage3StarClearCount();
      }
      
      if (  game_record.finished_with_1hp ) {
        rec.clear_1hp_count++;
        inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_1HP_COUNT_1] = 1;
      } else {
        inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_1HP_COUNT_1] = 0;
      }
      
      // Same strict comparison as in SaveGameDataRelatedToAchieveFromGameResult. A difference
      // equal to TIME_LIMIT_FOR_SHORTTIME_CLEAR records 0.
      if ( table_stage.stage_time - game_record.clear_time < GameDefine.TIME_LIMIT_FOR_SHORTTIME_CLEAR ) {
        rec.clear_short_time_count++;
        inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_SHORT_TIME_COUNT_1] = 1;
      } else {
        inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_SHORT_TIME_COUNT_1] = 0;
      }
      
      // finished_by_attack updates only the record; no increment entry is tied to it here.
      if ( game_record.finished_by_attack ) {
        rec.clear_finish_attack_count++;
      } else {
      }
      
      if ( game_record.finished_by_ultrashoot ) {
        rec.clear_finish_ultrashoot_count++;
        inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_ULTRASHOOT_COUNT_1] = 1;
      } else {
        inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_ULTRASHOOT_COUNT_1] = 0;
      }
      
      if ( game_record.finished_not_using_ultrashoot ) {
        rec.clear_finish_noultrashoot_count++;
        inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_CORE_SHOOT_COUNT_1] = 1;
      } else {
        inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_CORE_SHOOT_COUNT_1] = 0;
      }
      
      // Solo increments are written only inside the clear branch, so they count solo clears.
      if ( UISupportAgent.IsThisGameSoloPlay() ) {
        rec.total_solo_play_count++;
        inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_SOLO_COUNT_1] = 1;
      } else {
        inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_SOLO_COUNT_1] = 0;
      }
      
      if ( UISupportAgent.IsNoMissClear( game_record ) ) {
        rec.no_miss_clear_count++;
        inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_NO_MISS_COUNT_1] = 1;
      } else {
        inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_NO_MISS_COUNT_1] = 0;
      }
    } else {
      // A loss touches only total_lost_count and the two win/lose entries.
      rec.total_lost_count++;
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_LOSE_GAME_COUNT_1] = 1;      
      
      inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_STAGE_COUNT_1] = 0;
    }

    // Both stores are saved, the record first and then the increment dictionary.
    UserDataManager.instance.SaveAchieveComponentRecord();
    UserDataManager.instance.SaveAchieveIncrementDic();
  }
  
  /// <summary>
  /// Raises one per-player clear counter, chosen by the table player id. Any id without a case goes
  /// to default, which adds to total_solo_play_count only when win_game is true; with the default
  /// false, nothing changes. The record is not saved in this method.
  /// </summary>
  static void UpdatePlayerWithPlayingGame( int player_id, AchieveComponentRecord achieve_component_record, bool win_game = false ){
    switch ( player_id ) {
    case (int)KeyEnum_TablePlayer.ID_DF_09_B:
      achieve_component_record.clear_player_rodrigoez_count++;
      break;
    case (int)KeyEnum_TablePlayer.ID_CM_10_A:
      achieve_component_record.clear_player_son_count++;
      break;
    case (int)KeyEnum_TablePlayer.ID_CM_10_B:
      achieve_component_record.clear_player_ribella_count++;
      break;
    case (int)KeyEnum_TablePlayer.ID_ST_15_A:
      achieve_component_record.clear_player_hazal_count++;
      break;
    case (int)KeyEnum_TablePlayer.ID_ST_15_B:
      achieve_component_record.clear_player_ture_count++;
      break;
    case (int)KeyEnum_TablePlayer.ID_GK_01_B:
      achieve_component_record.clear_player_suhorez_count++;
      break;
    case (int)KeyEnum_TablePlayer.ID_GK_01_A:
      achieve_component_record.clear_player_nuni_count++;
      break;
    case (int)KeyEnum_TablePlayer.ID_DF_01_B:
      achieve_component_record.clear_player_zilertan_count++;
      break;
    case (int)KeyEnum_TablePlayer.ID_CM_10_G:
      achieve_component_record.clear_player_mesa_count++;
      break;
    case (int)KeyEnum_TablePlayer.ID_ST_10_A:
      achieve_component_record.clear_player_ronalda_count++;
      break;
    case (int)KeyEnum_TablePlayer.ID_ST_10_B:
      achieve_component_record.clear_player_ronaldani_count++;
      break;    
    default:
      if ( win_game ) {
        achieve_component_record.total_solo_play_count++;
      }
      break;
    }
  }
  
  
  /// <summary>
  /// Runs at game start and adds one play. For each consumable item flagged true, it adds one to
  /// total_buy_item_count, plus one to hp_item_buying_count when the item is ITEM_ID_HP_3. Entries
  /// flagged false are ignored, and an empty dictionary changes only the play count. A null
  /// dictionary makes the foreach throw before the save.
  /// </summary>
  public static void SaveGameDataRelatedToAchieveFromGameStart( Dictionary<KeyEnum_TableItem, bool> consumable_item_dic ){
    AchieveComponentRecord rec = UserDataManager.instance.achieve_component_record;

    // total_play_count is also incremented by the game-result savers, which write to the same
    // record field.
    rec.total_play_count++;
    
    foreach ( KeyValuePair<KeyEnum_TableItem, bool> itm in consumable_item_dic ) {
      if ( itm.Value ) {
        rec.total_buy_item_count++;
        
        if ( itm.Key == KeyEnum_TableItem.ITEM_ID_HP_3 ) {
          rec.hp_item_buying_count++;
        }
      }
    }
    
    UserDataManager.instance.SaveAchieveComponentRecord();
  }
  
  /// <summary>
  /// Marks a pending purchase for both buy-player tiers by assigning 1, then saves.
  /// SendIncrementAchievementToGooglePlayInBuyingPlayer sends these values. Two purchases before a
  /// successful send still leave 1, not 2.
  /// </summary>
  public static void SaveGameDataRelatedToAchieveFromBuyPlayer(){
    Dictionary<KeyEnum_TableAchieve, int> inc_dic = UserDataManager.instance.achieve_increment_dic;

    inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_BUY_PLAYER_COUNT_1] = 1;
    inc_dic[KeyEnum_TableAchieve.ACHIEVE_ID_BUY_PLAYER_COUNT_2] = 1;
    
    UserDataManager.instance.SaveAchieveIncrementDic();
  }
  
  /// <summary>
  /// Adds the honor points through UserDataManager, then saves the achievement component record.
  /// </summary>
  public static void AddHonorPoint( int honor_point ){
    UserDataManager.instance.AddHonorPoint( honor_point );
    
    UserDataManager.instance.SaveAchieveComponentRecord();
  }
  
  
  // before open GameResult Popup
  public static void CheckAchieveCompletionInGameResult(){
    // Runs three completion checks on the shared state dictionary in place and saves it once after
    // all of them. Only entries that are LOCK can change here, and only to COMPLETED.
    // SendListAchievementToGooglePlay later reports those COMPLETED entries.
    Dictionary<KeyEnum_TableAchieve, KeyEnum_TableAchieveStatus> stt_dic = UserDataManager.instance.achieve_state_dic;
    
    CheckCompletion_TypeFirstWin( stt_dic );
    CheckCompletion_TypeWinLeague( stt_dic );
    CheckCompletion_TypePerfectClearLeague( stt_dic );
    
    UserDataManager.instance.SaveAchieveStateDic();
  }
  
  /// <summary>
  /// Unlocks ACHIEVE_ID_HONOR_POINT_1 once total_win_count reaches 1, as checked by
  /// Complete_TypeFirstWin.
  /// </summary>
  static void CheckCompletion_TypeFirstWin( Dictionary<KeyEnum_TableAchieve, KeyEnum_TableAchieveStatus> achieve_state_dic ){
    KeyEnum_TableAchieveStatus stt;
    
    if ( !achieve_state_dic.TryGetValue( KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_1, out stt ) ) {
    }
    // When the key is absent, TryGetValue leaves stt at default(KeyEnum_TableAchieveStatus), and
    // that default is what this comparison tests.
    if (  stt == KeyEnum_TableAchieveStatus.ACHIEVE_STATUS_LOCK ) {
      if ( AchieveAgent.Complete_TypeFirstWin() ) {
        achieve_state_dic[KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_1] = KeyEnum_TableAchieveStatus.ACHIEVE_STATUS_COMPLETED;
      }
    } 
  }
  /// <summary>
  /// Walks every achievement whose objective type is CLEAR_LEAGUE. Entries absent from the state
  /// dictionary are skipped. A LOCK entry becomes COMPLETED when the league named by its
  /// objective_target_id is cleared.
  /// </summary>
  static void CheckCompletion_TypeWinLeague( Dictionary<KeyEnum_TableAchieve, KeyEnum_TableAchieveStatus> achieve_state_dic ){
    List<TableAchieve> league_achieve_list = UISupportAgent.GetListTableAchieveForObjectiveType( (int)KeyEnum_TableAchieveCategory.ACHIEVE_OBJECTIVE_TYPE_CLEAR_LEAGUE );
    KeyEnum_TableAchieveStatus stt;
    for ( int i = 0, iLen = league_achieve_list.Count; i < iLen; i++ ) {
      // The table's int achieve_id is cast to the enum key; a table id with no state entry is
      // skipped rather than added.
      if ( !achieve_state_dic.TryGetValue( (KeyEnum_TableAchieve)league_achieve_list[i].achieve_id, out stt ) ) {
        continue;
      }
      if ( stt == KeyEnum_TableAchieveStatus.ACHIEVE_STATUS_LOCK ) {
        if ( AchieveAgent.Complete_TypeWinLeague( league_achieve_list[i].objective_target_id ) ) {
          achieve_state_dic[(KeyEnum_TableAchieve)league_achieve_list[i].achieve_id] = KeyEnum_TableAchieveStatus.ACHIEVE_STATUS_COMPLETED;
        }
      }
    }
    
  }
  /// <summary>
  /// Same walk for the CLEAR_LEAGUE_3STAR objective type. An entry is completed only when every
  /// stage of its target league has clear_rank 3 or more.
  /// </summary>
  static void CheckCompletion_TypePerfectClearLeague( Dictionary<KeyEnum_TableAchieve, KeyEnum_TableAchieveStatus> achieve_state_dic ){
    List<TableAchieve> league_achieve_list = UISupportAgent.GetListTableAchieveForObjectiveType( (int)KeyEnum_TableAchieveCategory.ACHIEVE_OBJECTIVE_TYPE_CLEAR_LEAGUE_3STAR );
    KeyEnum_TableAchieveStatus stt;
    for ( int i = 0, iLen = league_achieve_list.Count; i < iLen; i++ ) {
      if ( !achieve_state_dic.TryGetValue( (KeyEnum_TableAchieve)league_achieve_list[i].achieve_id, out stt ) ) {
        continue;
      }
      if ( stt == KeyEnum_TableAchieveStatus.ACHIEVE_STATUS_LOCK ) {
        if ( AchieveAgent.Complete_TypePerfectClearLeague( league_achieve_list[i].objective_target_id ) ) {
          achieve_state_dic[(KeyEnum_TableAchieve)league_achieve_list[i].achieve_id] = KeyEnum_TableAchieveStatus.ACHIEVE_STATUS_COMPLETED;
        }
      }
    }
  }
  
  
  
  // after open GameResult Popup
  public static void SendListAchievementToGooglePlay(){ // WHOLE Achievements
    // Does nothing while disconnected. Nothing is queued, but COMPLETED entries stay COMPLETED, so
    // a later call picks them up.
    if ( !GooglePlayAgent.IsConnectedToGooglePlay() ) {
      return;
    }
    // Resends every entry still COMPLETED, including ones unlocked earlier whose success callback
    // has not arrived. Entries confirmed through OnAndroidGooglePlayAchievementUpdate are
    // WAIT_REWARD and drop out of this list.
    List<int> achieve_id_list = GetListAchieveIdToSendInfoAsCompletion();
    
    for ( int i = 0, iLen = achieve_id_list.Count; i < iLen; i++ ) {
      string achieveStringId = ConvertAchieveIdToGoogleAchieveStringId( achieve_id_list[i] );
      GooglePlayAgent.UnlockAchievement( achieveStringId );
    }
  }
  
  
  // after open GameResult Popup
  public static void SendIncrementAchievementToGooglePlayInGameResult(){
    // Skipped while disconnected. The pending values stay in the dictionary for the next call,
    // because only the success callback clears them.
    if ( !GooglePlayAgent.IsConnectedToGooglePlay() ) {
      return;
    }

    // Each call reads one pending value and sends it only when it is positive, so entries left at
    // 0 produce no request.
    SendAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_PLAY_GAME_COUNT_1 );
    
    SendAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_PERFECT_CLEAR_GAME_COUNT_1 );
    SendAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_PERFECT_CLEAR_GAME_COUNT_2 );
    SendAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_NO_MISS_COUNT_1 );
    
    SendAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_STAGE_COUNT_1 );
    SendAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_SOLO_COUNT_1 );
    SendAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_LOSE_GAME_COUNT_1 );
    
    SendAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_1HP_COUNT_1 );
    SendAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_SHORT_TIME_COUNT_1 );
    SendAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_ULTRASHOOT_COUNT_1 );
    SendAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_CORE_SHOOT_COUNT_1 );
  }
  
  // after open GameResult Popup
  public static void SendIncrementAchievementToGooglePlayInBuyingPlayer(){
    // Sends the two buy-player entries set by SaveGameDataRelatedToAchieveFromBuyPlayer, under the
    // same connection check.
    if ( !GooglePlayAgent.IsConnectedToGooglePlay() ) {
      return;
    }
    SendAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_BUY_PLAYER_COUNT_1 );
    SendAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_BUY_PLAYER_COUNT_2 );
  }
  
  /// <summary>
  /// Reads through the dictionary indexer, so achieve_key must already be present; Dictionary
  /// throws KeyNotFoundException otherwise.
  /// </summary>
  static void SendAchieveIncrement( KeyEnum_TableAchieve achieve_key ){
    Dictionary<KeyEnum_TableAchieve, int> inc_dic = UserDataManager.instance.achieve_increment_dic;
    SendIncrementAchievementToGooglePlayIndivisually( ConvertAchieveIdToGoogleAchieveStringId( (int)achieve_key ), inc_dic[ achieve_key ] );
  }
  
  /// <summary>
  /// Zero and negative counts send nothing; only a positive count reaches
  /// GooglePlayAgent.IncrementAchievement.
  /// </summary>
  static void SendIncrementAchievementToGooglePlayIndivisually( string achieve_id, int count ){
    if ( count > 0 ) {
      GooglePlayAgent.IncrementAchievement( achieve_id, count );
    }
  }
  
  
  /// <summary>
  /// Unlocks one achievement at once when connected. When not connected, the call is dropped and
  /// the state dictionary is not changed.
  /// </summary>
  public static void SendAchievementToGooglePlay( int achieve_id ){ // by DailyMission or ObjectiveAchievement
    if ( !GooglePlayAgent.IsConnectedToGooglePlay() ) {
      return;
    }
    
    string achieveStringId = ConvertAchieveIdToGoogleAchieveStringId( achieve_id );
    
    GooglePlayAgent.UnlockAchievement( achieveStringId );
  }
  
  /// <summary>
  /// Collects the int value of every COMPLETED key, in the dictionary's enumeration order. The list
  /// is empty when nothing is COMPLETED.
  /// </summary>
  public static List<int> GetListAchieveIdToSendInfoAsCompletion(){
    Dictionary<KeyEnum_TableAchieve, KeyEnum_TableAchieveStatus> stt_dic = UserDataManager.instance.achieve_state_dic;
    
    List<int> send_list = new List<int>();
    
    foreach ( KeyValuePair<KeyEnum_TableAchieve, KeyEnum_TableAchieveStatus> stt in stt_dic ) {
      if ( stt.Value == KeyEnum_TableAchieveStatus.ACHIEVE_STATUS_COMPLETED ) {
        send_list.Add( (int)stt.Key );
      }
    }
    
    return send_list;
  } 
  

  // called by GameData when successfully sent data
  public static void OnAndroidGooglePlayAchievementUpdate( int achieve_id ){
    // Clears pending state for an achievement the service has accepted. An id present in the
    // increment dictionary has its pending amount reset to 0. Otherwise, an id known to the state
    // dictionary becomes WAIT_REWARD. An id in both dictionaries takes only the first branch, and
    // an id in neither changes and saves nothing.
    Dictionary<KeyEnum_TableAchieve, int> inc_dic = UserDataManager.instance.achieve_increment_dic;
    
    if ( inc_dic.ContainsKey( (KeyEnum_TableAchieve)achieve_id ) ) {
      inc_dic[(KeyEnum_TableAchieve)achieve_id] = 0;
      UserDataManager.instance.SaveAchieveIncrementDic();
    } else {
      // The state path is reached only when the id has no increment entry, so an unlock
      // confirmation and an increment confirmation are told apart by which dictionary holds the
      // id.
      Dictionary<KeyEnum_TableAchieve, KeyEnum_TableAchieveStatus> stt_dic = UserDataManager.instance.achieve_state_dic;
      
      if ( stt_dic.ContainsKey( (KeyEnum_TableAchieve)achieve_id ) ) {
        stt_dic[(KeyEnum_TableAchieve)achieve_id] = KeyEnum_TableAchieveStatus.ACHIEVE_STATUS_WAIT_REWARD;
        UserDataManager.instance.SaveAchieveStateDic();
      }
    }
  }
  
  /// <summary>
  /// Clears the accumulated honor points through UserDataManager and persists the component record.
  /// </summary>
  public static void OnAndroidGooglePlayHonorScoreSummit(){
    UserDataManager.instance.ResetHonorPointAccumulated();

    UserDataManager.instance.SaveAchieveComponentRecord();
  }
  
  /// <summary>
  /// Resets the league record point kept for sending, then persists the component record.
  /// </summary>
  public static void OnAndroidGooglePlayTotalScoreSummit(){
    UserDataManager.instance.ResetSendNewLeagueRecordPoint();

    UserDataManager.instance.SaveAchieveComponentRecord();
  }
  
  
  /// <summary>
  /// True from the first recorded win onward; total_win_count is raised by the game-result savers.
  /// </summary>
  public static bool Complete_TypeFirstWin(){
    return UserDataManager.instance.achieve_component_record.total_win_count >= 1;
  }
  
  /// <summary>
  /// A league with no LeagueData counts as not cleared.
  /// </summary>
  public static bool Complete_TypeWinLeague( int league_id ){
    LeagueData league_data = UISupportAgent.GetLeagueData( league_id );
    if ( league_data == null ) {
      return false;
    }
    
    return league_data.is_cleared;
  }
  
  /// <summary>
  /// True only when every table stage of the league has a StageData entry rated three stars. An
  /// empty stage list returns true. A null StageData list makes the first stage fail, so a league
  /// that has stages but no saved stage data is never complete.
  /// </summary>
  public static bool Complete_TypePerfectClearLeague( int league_id ){
    List<TableStage> list_table_stage = UISupportAgent.GetListTableStageForLeague( league_id );
    List<StageData> list_stage_data = UISupportAgent.GetListStageDataForLeague( league_id );
    
    for ( int i = 0, iLen = list_table_stage.Count; i < iLen; i++ ) {
      if ( !IsThisStageClearThreeStar( list_stage_data, list_table_stage[i].stage_id ) ) {
        return false;
      }
    }
    return true;
  }
  /// <summary>
  /// Linear search by stage_id, where the first matching entry decides. Example: clear_rank 2
  /// returns false, 3 or more returns true, and a stage with no entry returns false.
  /// </summary>
  static bool IsThisStageClearThreeStar( List<StageData> list_stage_data, int stage_id ){
    if ( list_stage_data == null ) {
      return false;
    }
    
    for ( int i = 0, iLen = list_stage_data.Count; i < iLen; i++ ) {
      if ( (int)list_stage_data[i].stage_id == stage_id ) {
        return list_stage_data[i].clear_rank >= 3;
      }
    }
    return false;
  }
  
  /// <summary>
  /// The goal, star, coin, player and three-star wrappers each pass their category and running
  /// total to Complete_TypeCountAccumultated. Each call reports at most one newly met tier.
  /// </summary>
  public static bool Complete_TypeGoalCount( out int achieve_id  ){
    return Complete_TypeCountAccumultated( (int)KeyEnum_TableAchieveCategory.ACHIEVE_OBJECTIVE_TYPE_GOAL_COUNT, UserDataManager.instance.achieve_component_record.total_goal_count, out achieve_id );
  }
  
  public static bool Complete_TypeStarCount( out int achieve_id ){
    return Complete_TypeCountAccumultated( (int)KeyEnum_TableAchieveCategory.ACHIEVE_OBJECTIVE_TYPE_STAR_COUNT, UserDataManager.instance.achieve_component_record.total_get_star_count, out achieve_id );
  }

  public static bool Complete_TypeCoinCount( out int achieve_id ){
    return Complete_TypeCountAccumultated( (int)KeyEnum_TableAchieveCategory.ACHIEVE_OBJECTIVE_TYPE_COIN_COUNT, UserDataManager.instance.achieve_component_record.total_get_coin_count, out achieve_id );
  }
  
  public static bool Complete_TypeHavePlayer( out int achieve_id ){
    return Complete_TypeCountAccumultated( (int)KeyEnum_TableAchieveCategory.ACHIEVE_OBJECTIVE_TYPE_PLAYER_HAVE, UserDataManager.instance.achieve_component_record.total_player_count, out achieve_id );
  }
  
  public static bool Complete_TypeClear3StarCount( out int achieve_id ){
    return Complete_TypeCountAccumultated( (int)KeyEnum_TableAchieveCategory.ACHIEVE_OBJECTIVE_TYPE_CLEAR_LEAGUE_COUNT_3STAR, UserDataManager.instance.achieve_component_record.clear_3star_count, out achieve_id );
  }
  
  /// <summary>
  /// Finds the lowest-threshold achievement of a category that is still LOCK and already met.
  /// Example: thresholds 10, 50 and 100, tier 10 past LOCK, current_user_value 60. Tier 50 is
  /// returned and tier 100 is not reached. A value meeting several locked tiers needs repeated
  /// calls, each after the previous tier leaves LOCK. achieve_id stays 0 whenever false is
  /// returned.
  /// </summary>
  static bool Complete_TypeCountAccumultated( int achieve_objective_type, int current_user_value, out int achieve_id ){
    
    List<TableAchieve> achieve_list = UISupportAgent.GetListTableAchieveForObjectiveType( achieve_objective_type );
    achieve_id = 0;
    
    // The sort is done in place on the list from the lookup and is not stable, so tiers with equal
    // objective_value may come out in either order.
    achieve_list.Sort( (TableAchieve achieve_1, TableAchieve achieve_2) => {
                        return achieve_1.objective_value.CompareTo( achieve_2.objective_value );
                      } );
    
    for ( int i = 0, iLen = achieve_list.Count; i < iLen; i++ ) {
      // Compared as ints, because GetAchieveStateFromAchieveStateDic returns the status as an int.
      if ( UISupportAgent.GetAchieveStateFromAchieveStateDic( achieve_list[i].achieve_id ) == (int)KeyEnum_TableAchieveStatus.ACHIEVE_STATUS_LOCK ) {
        if ( current_user_value >= achieve_list[i].objective_value ) {
          achieve_id = achieve_list[i].achieve_id;
          return true;
        }
      }
    }
    return false;
  }
  
  /// <summary>
  /// Single-tier checks: each loads its table row and compares one record counter with
  /// objective_value using &gt;=, so reaching the value exactly counts. Each one assumes
  /// GetTableAchieve returns a row for its id.
  /// </summary>
  public static bool Complete_TypePlayCount(  ){
    TableAchieve table = UISupportAgent.GetTableAchieve( (int)KeyEnum_TableAchieve.ACHIEVE_ID_PLAY_GAME_COUNT_1 );
    return UserDataManager.instance.achieve_component_record.total_play_count >= table.objective_value;
  }
  
  public static bool Complete_TypeClearNoMissCount(){
    TableAchieve table = UISupportAgent.GetTableAchieve( (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_NO_MISS_COUNT_1 );
    return UserDataManager.instance.achieve_component_record.no_miss_clear_count >= table.objective_value;
  }
  
  public static bool Complete_TypeClearStageCount(){
    TableAchieve table = UISupportAgent.GetTableAchieve( (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_STAGE_COUNT_1 );
    return UserDataManager.instance.achieve_component_record.total_win_count >= table.objective_value;
  }

  public static bool Complete_TypeUltraShootCount(){
    TableAchieve table = UISupportAgent.GetTableAchieve( (int)KeyEnum_TableAchieve.ACHIEVE_ID_GOAL_ULTRASHOOT_COUNT_1 );
    return UserDataManager.instance.achieve_component_record.total_pilsal_shoot_count >= table.objective_value;
  }
  
  public static bool Complete_TypeAttackCount(){
    TableAchieve table = UISupportAgent.GetTableAchieve( (int)KeyEnum_TableAchieve.ACHIEVE_ID_GOAL_ATTACK_COPUNT_1 );
    return UserDataManager.instance.achieve_component_record.total_attack_count >= table.objective_value;
  }
  
  public static bool Complete_TypeSoloPlayCount(){
    TableAchieve table = UISupportAgent.GetTableAchieve( (int)KeyEnum_TableAchieve.ACHIEVE_ID_CLEAR_SOLO_COUNT_1 );
    return UserDataManager.instance.achieve_component_record.total_solo_play_count >= table.objective_value;
  }
  
  public static bool Complete_TypeFallCount(){
    TableAchieve table = UISupportAgent.GetTableAchieve( (int)KeyEnum_TableAchieve.ACHIEVE_ID_FAIL_FALLDOWN_COUNT_1 );
    return UserDataManager.instance.achieve_component_record.total_damaged_count >= table.objective_value;
  }
  
  public static bool Complete_TypeLoseCount(){
    TableAchieve table = UISupportAgent.GetTableAchieve( (int)KeyEnum_TableAchieve.ACHIEVE_ID_LOSE_GAME_COUNT_1 );
    return UserDataManager.instance.achieve_component_record.total_lost_count >= table.objective_value;
  }
    
  /// <summary>
  /// Compares the local total stage score with the score read back from the leaderboard. The test
  /// is strictly greater, so an equal score returns false.
  /// </summary>
  public static bool IsNewRecordToSendTotalLeagueData(){
    long record_point_on_game = UISupportAgent.GetTotalStageClearScore();
    long total_score_on_google = GooglePlayAgent.GetLeagueTotalScoreFromLeaderBoard();
    
    return record_point_on_game > total_score_on_google;
  }
  
  
  // Achievement Increment
  static void ProcessAchieveIncrement( KeyEnum_TableAchieve achieve_key, int increment ){
    // Overwrites the pending value with this event's count and tries to send it at once. There is
    // no connection check on this path, so a positive count always reaches
    // GooglePlayAgent.IncrementAchievement. Example: OnGetCoin(5) and then OnGetCoin(3) before a
    // success callback leaves 3 pending, not 8.
    UpdateAchieveIncrementDic( achieve_key, increment );
    Dictionary<KeyEnum_TableAchieve, int> inc_dic = UserDataManager.instance.achieve_increment_dic;
    SendIncrementAchievementToGooglePlayIndivisually( ConvertAchieveIdToGoogleAchieveStringId( (int)achieve_key ), inc_dic[ achieve_key ] );
  }
  /// <summary>
  /// The indexer set adds the key when absent, so the indexer read that follows in
  /// ProcessAchieveIncrement always finds it.
  /// </summary>
  static void UpdateAchieveIncrementDic( KeyEnum_TableAchieve achieve_key, int increment ){
    Dictionary<KeyEnum_TableAchieve, int> inc_dic = UserDataManager.instance.achieve_increment_dic;
    inc_dic[ achieve_key ] = increment;
  }
  
  
  /// <summary>
  /// Adds the goals to the running total and pushes the same count to the four goal tiers and to
  /// HONOR_POINT_16. Neither the record nor the increment dictionary is saved in this method.
  /// </summary>
  public static void OnSuccessGoal( int goal_count ){
    AchieveComponentRecord rec = UserDataManager.instance.achieve_component_record;
    
    rec.total_goal_count += goal_count;
    ProcessAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_GOAL_COUNT_1, goal_count );
    ProcessAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_GOAL_COUNT_2, goal_count );
    ProcessAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_GOAL_COUNT_3, goal_count );
    ProcessAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_GOAL_COUNT_4, goal_count );
    ProcessAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_16, goal_count );
  }
  
  /// <summary>
  /// Same pattern for missed goals, with a single tier and no save.
  /// </summary>
  public static void OnMissGoal( int no_goal_count ){
    AchieveComponentRecord rec = UserDataManager.instance.achieve_component_record;
    
    rec.total_no_goal_count += no_goal_count;
    ProcessAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_FAIL_GOALIN_COUNT_1, no_goal_count );
  }
  
  /// <summary>
  /// total_pilsal_shoot_count is the counter that Complete_TypeUltraShootCount compares.
  /// </summary>
  public static void OnDoUltraShoot( int pilsal_shoot_count ){
    AchieveComponentRecord rec = UserDataManager.instance.achieve_component_record;
    
    rec.total_pilsal_shoot_count += pilsal_shoot_count;
    ProcessAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_GOAL_ULTRASHOOT_COUNT_1, pilsal_shoot_count );
  }
  
  /// <summary>
  /// The star total feeds Complete_TypeStarCount, and each of the four star tiers receives the same
  /// count.
  /// </summary>
  public static void OnGetStar( int star_count ){
    AchieveComponentRecord rec = UserDataManager.instance.achieve_component_record;
    
    rec.total_get_star_count += star_count;
    ProcessAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_STAR_COUNT_1, star_count );
    ProcessAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_STAR_COUNT_2, star_count );
    ProcessAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_STAR_COUNT_3, star_count );
    ProcessAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_STAR_COUNT_4, star_count );
  }
  
  /// <summary>
  /// The coin total feeds Complete_TypeCoinCount. Five tiers each receive the same count, so one
  /// call can issue up to five increment requests.
  /// </summary>
  public static void OnGetCoin( int coin_count ){
    AchieveComponentRecord rec = UserDataManager.instance.achieve_component_record;
    
    rec.total_get_coin_count += coin_count;
    ProcessAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_GET_COIN_COUNT_1, coin_count );
    ProcessAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_GET_COIN_COUNT_2, coin_count );
    ProcessAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_GET_COIN_COUNT_3, coin_count );
    ProcessAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_GET_COIN_COUNT_4, coin_count );
    ProcessAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_GET_COIN_COUNT_5, coin_count );
  }
  
  /// <summary>
  /// The attack total feeds Complete_TypeAttackCount.
  /// </summary>
  public static void OnDoAttack( int attack_count ){
    AchieveComponentRecord rec = UserDataManager.instance.achieve_component_record;
    
    rec.total_attack_count += attack_count;
    ProcessAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_GOAL_ATTACK_COPUNT_1, attack_count );
  }
  
  /// <summary>
  /// The damage total feeds Complete_TypeFallCount, which compares total_damaged_count against
  /// FAIL_FALLDOWN_COUNT_1.
  /// </summary>
  public static void OnDamaged( int damage_count ){
    AchieveComponentRecord rec = UserDataManager.instance.achieve_component_record;
    
    rec.total_damaged_count += damage_count;
    ProcessAchieveIncrement( KeyEnum_TableAchieve.ACHIEVE_ID_FAIL_FALLDOWN_COUNT_1, damage_count );
  }
  
  
  
}
