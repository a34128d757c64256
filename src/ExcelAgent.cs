/*
 * Static lookups into the game's data tables, all reached through
 * ResourceFactory.instance.TableManager, which must already exist when any method runs. Most
 * methods take one TableProxy, call TryGetValue with an integer id and return the matching row, or
 * null when the id is absent, so callers must check for null. The KeyTableEnum overloads cast the
 * enum to int and reuse the integer versions. The stage-based helpers first resolve a stage row,
 * then follow its fields to a texture or a custom mission.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using UnityEngine;

using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;
using ZaltaRix.SoccerKingLeague.Common.TDB;


public class ExcelAgent
{
  /// <summary>
  /// Stage rows are keyed by stage id; GetNpcUniformTextureFromStage and GetCustomMission both
  /// start from this lookup.
  /// </summary>
  public static TableStage GetTableStage(int stage_id)
  {
    TableStage table_stage = null;
    TableProxy<TableStage> all_stage_table = ResourceFactory.instance.TableManager.TableStage;
    // On a miss, TryGetValue leaves the out value at its default, and the method returns null
    // explicitly.
    if (all_stage_table.TryGetValue(stage_id, out table_stage))
    {
      return table_stage;
    }

    return null;
  }

  /// <summary>
  /// Reads TableStringUi. Do not confuse it with GetTableStringUI further down: that name differs
  /// only in letter case, and it reads TableStringUitext.
  /// </summary>
  public static TableStringUi GetTableStringUi(int string_id)
  {
    TableStringUi table_stringui = null;
    TableProxy<TableStringUi> id_list = ResourceFactory.instance.TableManager.TableStringUi;
    if (id_list.TryGetValue(string_id, out table_stringui))
    {
      return table_stringui;
    }
    
    return null;
  }

  public static TablePlayer GetTablePlayer(int char_id)
  {
    TablePlayer table_player = null;
    TableProxy<TablePlayer> all_player_table = ResourceFactory.instance.TableManager.TablePlayer;
    if (all_player_table.TryGetValue(char_id, out table_player))
    {
      return table_player;
    }
    
    return null;
  }

  /// <summary>
  /// The whole-table accessors return the proxy's Values as they are, with no filtering or sorting
  /// and no null fallback.
  /// </summary>
  public static List<TablePlayer> GetAllPlayerListFromTable()
  {
    return ResourceFactory.instance.TableManager.TablePlayer.Values;
  }

  public static List<TableTrainer> GetAllTrainerListFromTable()
  {
    return ResourceFactory.instance.TableManager.TableTrainer.Values;
  }

  public static List<TableDoctor> GetAllTeamDoctorListFromTable()
  {
    return ResourceFactory.instance.TableManager.TableDoctor.Values;
  }

  /// <summary>
  /// Doctor rows are keyed by doctor id, the same key the doctor string table is not required to
  /// share.
  /// </summary>
  public static TableDoctor GetTableDoctor(int doctor_id)
  {
    TableDoctor table_doctor = null;
    TableProxy<TableDoctor> all_doctor_table = ResourceFactory.instance.TableManager.TableDoctor;
    if (all_doctor_table.TryGetValue(doctor_id, out table_doctor))
    {
      return table_doctor;
    }
    
    return null;
  }

  public static TableTrainer GetTableTrainer(int trainer_id)
  {
    TableTrainer table_trainer = null;
    TableProxy<TableTrainer> all_trainer_table = ResourceFactory.instance.TableManager.TableTrainer;
    if (all_trainer_table.TryGetValue(trainer_id, out table_trainer))
    {
      return table_trainer;
    }
    
    return null;
  }

  /// <summary>
  /// Each string-table getter from here on follows the same pattern. The argument is that table's
  /// own row key, and a missing id gives null rather than a placeholder row.
  /// </summary>
  public static TableStringPlayer GetTableStringPlayer(int string_id)
  {
    TableStringPlayer table_stringplayer = null;
    TableProxy<TableStringPlayer> id_list = ResourceFactory.instance.TableManager.TableStringPlayer;
    if (id_list.TryGetValue(string_id, out table_stringplayer))
    {
      return table_stringplayer;
    }
    
    return null;
  }

  public static TableStringTrainer GetTableStringTrainer(int string_id)
  {
    TableStringTrainer table_stringtrainer = null;
    TableProxy<TableStringTrainer> id_list = ResourceFactory.instance.TableManager.TableStringTrainer;
    if (id_list.TryGetValue(string_id, out table_stringtrainer))
    {
      return table_stringtrainer;
    }
    
    return null;
  }

  public static TableStringDoctor GetTableStringDoctor(int string_id)
  {
    TableStringDoctor table_stringdoctor = null;
    TableProxy<TableStringDoctor> id_list = ResourceFactory.instance.TableManager.TableStringDoctor;
    if (id_list.TryGetValue(string_id, out table_stringdoctor))
    {
      return table_stringdoctor;
    }
    
    return null;
  }

  public static TableStringLeague GetTableStringLeague(int string_id)
  {
    TableStringLeague table_stringleague = null;
    TableProxy<TableStringLeague> id_list = ResourceFactory.instance.TableManager.TableStringLeague;
    if (id_list.TryGetValue(string_id, out table_stringleague))
    {
      return table_stringleague;
    }
    
    return null;
  }

  public static TableStringStage GetTableStringStage(int string_id)
  {
    TableStringStage table_stringstage = null;
    TableProxy<TableStringStage> id_list = ResourceFactory.instance.TableManager.TableStringStage;
    if (id_list.TryGetValue(string_id, out table_stringstage))
    {
      return table_stringstage;
    }
    
    return null;
  }

  public static TableStringItem GetTableStringItem(int string_id)
  {
    TableStringItem table_stringitem = null;
    TableProxy<TableStringItem> id_list = ResourceFactory.instance.TableManager.TableStringItem;
    if (id_list.TryGetValue(string_id, out table_stringitem))
    {
      return table_stringitem;
    }
    
    return null;
  }

  public static TableStringShop GetTableStringShop(int string_id)
  {
    TableStringShop table_stringshop = null;
    TableProxy<TableStringShop> id_list = ResourceFactory.instance.TableManager.TableStringShop;
    if (id_list.TryGetValue(string_id, out table_stringshop))
    {
      return table_stringshop;
    }
    
    return null;
  }

  /// <summary>
  /// The stage id must be present in the stage table. The texture name is taken from the stage row
  /// and loaded through Unity's Resources from the 05_npc/texture folder, so the asset must sit
  /// under a Resources folder at that path.
  /// </summary>
  public static Texture GetNpcUniformTextureFromStage(int stage_id)
  {
    TableStage table_stage = GetTableStage(stage_id);
    return Resources.Load<Texture>(string.Format("05_npc/texture/{0}", table_stage.npc_texture_name));
  }

  /// <summary>
  /// Takes the mission indirectly: stage id, then the stage row, then its custom_mission_id, then
  /// the TableCustommission row.
  /// </summary>
  public static TableCustommission GetCustomMission(int stage_id)
  {
    TableStage table_stage = GetTableStage(stage_id);
    // A custom_mission_id of 0 marks a stage that has no custom mission, so the method returns
    // null without touching the mission table.
    if (table_stage.custom_mission_id == 0)
    {
      return null;
    }
    
    TableCustommission table_custom_mission = null;
    TableProxy<TableCustommission> custom_mission_list = ResourceFactory.instance.TableManager.TableCustommission;
    // For example, a stage whose custom_mission_id is 12 returns row 12 of TableCustommission, or
    // null if that table has no row 12.
    if (custom_mission_list.TryGetValue(table_stage.custom_mission_id, out table_custom_mission))
    {
      return table_custom_mission;
    }

    return null;
  }

  public static TableStringmission GetTableStringMission(int string_id)
  {
    TableStringmission table_mission = null;
    TableProxy<TableStringmission> mission_list = ResourceFactory.instance.TableManager.TableStringmission;
    if (mission_list.TryGetValue(string_id, out table_mission))
    {
      return table_mission;
    }

    return null;
  }

  public static TableStringTutorial GetTableStringTutorial(int string_id)
  {
    TableStringTutorial table_tutorial = null;
    TableProxy<TableStringTutorial> tutorial_list = ResourceFactory.instance.TableManager.TableStringTutorial;
    if (tutorial_list.TryGetValue(string_id, out table_tutorial))
    {
      return table_tutorial;
    }

    return null;
  }

  /// <summary>
  /// Reads TableStringUitext, which is a different table from the TableStringUi read by
  /// GetTableStringUi above.
  /// </summary>
  public static TableStringUitext GetTableStringUI(int string_id)
  {
    TableStringUitext table_stringui = null;
    TableProxy<TableStringUitext> id_list = ResourceFactory.instance.TableManager.TableStringUitext;
    if (id_list.TryGetValue(string_id, out table_stringui))
    {
      return table_stringui;
    }

    return null;
  }

  public static TableStringTalk GetTableStringTalk(int string_id)
  {
    TableStringTalk talk_string_item = null;
    TableProxy<TableStringTalk> talk_string_list = ResourceFactory.instance.TableManager.TableStringTalk;
    if (talk_string_list.TryGetValue(string_id, out talk_string_item))
    {
      return talk_string_item;
    }

    return null;
  }

  /// <summary>
  /// The enum member's numeric value becomes the key. A member with value 5 looks up row 5, exactly
  /// as calling the int overload with 5 would.
  /// </summary>
  public static TableStringTalk GetTableStringTalk(KeyTableEnum string_id)
  {
    return GetTableStringTalk((int)string_id);
  }

  /// <summary>
  /// Despite the parameter name, string_id is simply the row key of TableLocalachieve.
  /// </summary>
  public static TableLocalachieve	GetTableLocalAchieve( int string_id )
  {
    TableLocalachieve localachieve_item = null;
    var localachieve_list = ResourceFactory.instance.TableManager.TableLocalachieve;
    if (localachieve_list.TryGetValue(string_id, out localachieve_item))
    {
      return localachieve_item;
    }
    
    return null;
  }

  public static TableLocalachieve	GetTableLocalAchieve( KeyTableEnum string_id )
  {
    return GetTableLocalAchieve((int)string_id);
  }

  /// <summary>
  /// The string table for local achievements is separate from TableLocalachieve, so a row may exist
  /// in one and not the other.
  /// </summary>
  public static TableStringLocalachieve	GetTableStringLocalAchieve( int string_id )
  {
    TableStringLocalachieve stringlocalachieve_item = null;
    var stringlocalachieve_list = ResourceFactory.instance.TableManager.TableStringLocalachieve;
    if (stringlocalachieve_list.TryGetValue(string_id, out stringlocalachieve_item))
    {
      return stringlocalachieve_item;
    }
    
    return null;
  }

  public static TableStringLocalachieve	GetTableStringLocalAchieve( KeyTableEnum string_id )
  {
    return GetTableStringLocalAchieve((int)string_id);
  }

  /// <summary>
  /// The argument is the league row key, even though it is named string_id.
  /// </summary>
  public static TableLeague	GetTableLeague( int string_id )
  {
    TableLeague league_item = null;
    var leguae_list = ResourceFactory.instance.TableManager.TableLeague;
    if (leguae_list.TryGetValue(string_id, out league_item))
    {
      return league_item;
    }
    
    return null;
  }

  public static TableLeague	GetTableLeague( KeyTableEnum string_id )
  {
    return GetTableLeague((int)string_id);
  }

  /// <summary>
  /// Loading strings have their own table; the lookup and null-on-miss behaviour match the other
  /// string getters.
  /// </summary>
  public static TableStringLoading GetTableStringLoading( int string_id)
  {
    TableStringLoading loading_string_item = null;
    var loading_string_list	= ResourceFactory.instance.TableManager.TableStringLoading;
    if (loading_string_list.TryGetValue( string_id, out loading_string_item))
    {
      return loading_string_item;
    }
    
    return null;
  }

  /// <summary>
  /// The enum overload casts to int and defers to the integer lookup above.
  /// </summary>
  public static TableStringLoading GetTableStringLoading( KeyTableEnum string_id)
  {
    return GetTableStringLoading((int)string_id);
  }
}
