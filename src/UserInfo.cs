/*
 * UserInfo is a serializable record of the player's currency, selected league, stage and team
 * keys, play counters, result flags and consumable item list. UserInfoObj holds one such record
 * and publishes itself through the static Inst. It converts the record to and from JSON with
 * LitJson.
 */
using UnityEngine;
using System.Text;
using LitJson;
using ZaltaRix.SoccerKingLeague.Common;
using System.Collections.Generic;

[System.Serializable]
public class UserInfo
{
	public int gold;
	public int cash;

	public KeyTableEnum selected_league;
	public KeyTableEnum selected_stage;
	public KeyTableEnum team_player_1_id;
	public KeyTableEnum team_player_2_id;	
	public KeyTableEnum team_trainer_id;
	public KeyTableEnum team_doctor_id;

	public int winning_point;
	public int clear_time;
	public int goal_count;
	public int no_goal_count;
	public int attack_count;
	public int pass_count;
	public int get_star_1_count;
	public int get_star_2_count;
	public int get_star_3_count;
	public int get_coin_count;
	public int damaged_count;
	public int pilsal_shoot_count;
	public int goal_point;
	public int no_damage_dribble_max_time;
	public bool finished_with_1hp;
	public bool finished_by_ultrashoot;
	public bool finished_not_using_ultrashoot;
	public bool is_clear_game;

	public List<KeyTableEnum> consumable_item_list;

	/// <summary>
	/// A newly constructed record starts with an empty string here rather than null.
	/// </summary>
	public string google_email = string.Empty;
}

public class UserInfoObj : MonoBehaviour
{
	public UserInfo userInfo;
	/// <summary>
	/// Set by whichever instance ran Awake last and cleared when that instance is destroyed, so it
	/// is null before any Awake and after OnDestroy.
	/// </summary>
	static public UserInfoObj Inst { get; protected set; }
	
	void Awake()
	{
		Inst = this;
	}

	void OnDestroy()
	{
		Inst = null;
	}

	void Start ()
	{
	}

	public string GetJsonString()
	{
		StringBuilder sb = new StringBuilder();
		
		// The writer appends into sb, so the JSON text is read back from sb once ToJson returns.
		JsonWriter writer = new JsonWriter(sb);
		JsonMapper.ToJson(userInfo, writer);
		
		return sb.ToString();
	}

	public void SerializeToUserInfo(string jsonString)
	{
		// Replaces the whole record with a new object built from the text; values in the old
		// record are not merged in.
		userInfo = JsonMapper.ToObject<UserInfo>(jsonString);
	}
}
