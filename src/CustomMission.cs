/*
 * Holds the rules of a custom mission and tracks its progress. SetInit resets all state, marks the
 * mission active, then reads the table row's success condition, fail condition and up to three
 * restriction strings. Gameplay code reports events through CheckSucc and CheckFail, which count
 * only the configured type and switch to the RESULT state when the goal or fail limit is reached,
 * while IsRestricted answers which restriction flags apply.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

public class CustomMission : Syrorex.Common.BaseBehaviourManual
{
    public bool IsEverSet { get; protected set; }
	public bool IsCustomMissionMode { get; protected set; }
    public float Succ_Count { get; protected set; }
    public float Cur_Succ_Count { get; protected set; }
	public bool IsComplete { get; protected set; }

	private CUSTOM_MISSION_SUCC_TYPE curSuccType;
	private CUSTOM_MISSION_FAIL_TYPE curFailType;
	private int fail_count;
	private int cur_fail_count;
	/// <summary>
	/// Bit flags combined with |= in SetRestrictInfo; DoReset clears them to NONE.
	/// </summary>
	private CUSTOM_MISSION_RESTRICT_TYPE restrict_type;
	private string ui_title_string;

	protected override void DoAwake()
	{
		Reset();
	}

	protected override void DoReset()
	{
		IsEverSet = false;
        IsCustomMissionMode = false;
        Succ_Count = 0f;
        Cur_Succ_Count = 0f;
		IsComplete = false;
		curFailType = CUSTOM_MISSION_FAIL_TYPE.NONE;
		fail_count = 0;
		cur_fail_count = 0;
		restrict_type = CUSTOM_MISSION_RESTRICT_TYPE.NONE;
	}

	protected override void DoStart()
	{

	}

	public void SetInit(TableCustommission table_custom_mission)
	{
        // Reset runs first so counters, flags and restrictions from a previous mission do not
        // carry over into the new one.
        Reset();

        IsEverSet = true;
		IsCustomMissionMode = true;

		SetSuccessInfo(table_custom_mission);
		SetFailInfo(table_custom_mission);
		SetRestrictInfo(table_custom_mission);
    }

	private void SetSuccessInfo(TableCustommission table_custom_mission)
	{
		// Only these exact table strings are recognized; any other logs an error.
		switch(table_custom_mission.success_condition)
		{
		case "winning_point":
			curSuccType = CUSTOM_MISSION_SUCC_TYPE.WINNING_POINT;
			break;
		case "ultrashoot":
			curSuccType = CUSTOM_MISSION_SUCC_TYPE.ULTRASHOOT;
			break;
		case "survival":
			curSuccType = CUSTOM_MISSION_SUCC_TYPE.SURVIVAL;
			break;
		case "get_star":
			curSuccType = CUSTOM_MISSION_SUCC_TYPE.GET_STAR;
			break;
		case "goal_success":
			curSuccType = CUSTOM_MISSION_SUCC_TYPE.GOAL_SUCCESS;
			break;
		case "get_coin":
			curSuccType = CUSTOM_MISSION_SUCC_TYPE.GET_COIN;
			break;
		case "attack_npc":
			curSuccType = CUSTOM_MISSION_SUCC_TYPE.ATTACK_NPC;
			break;
		case "get_goal_point":
			curSuccType = CUSTOM_MISSION_SUCC_TYPE.GET_GOAL_POINT;
			break;
		case "shoot_target":
			curSuccType = CUSTOM_MISSION_SUCC_TYPE.SHOOT_TARGET;
			break;
		default:
			Debug.LogError("Invalid");
			break;
		}

		Succ_Count = table_custom_mission.succecss_condition_num;

		// The localized template gets Succ_Count as its first format argument, so a template such
		// as "Score {0} goals" with a target of 3 becomes "Score 3 goals".
		ui_title_string = string.Format(LocalizeAgent.Inst.GetTextForMission(table_custom_mission.ui_condition_name), Succ_Count);

		// For survival missions the target also sets the timer through
		// InGameCalc.SetTimerByMission.
		if(curSuccType == CUSTOM_MISSION_SUCC_TYPE.SURVIVAL)
		    InGameCalc.SetTimerByMission(Succ_Count);
	}

	private void SetFailInfo(TableCustommission table_custom_mission)
	{
		if(string.IsNullOrEmpty(table_custom_mission.fail_condition))
			return;

		if(table_custom_mission.fail_condition.Equals("get_damage"))
		{
			curFailType = CUSTOM_MISSION_FAIL_TYPE.GET_DAMAGE;
		}

		fail_count = table_custom_mission.fail_condition_num;
	}

	private void SetRestrictInfo(TableCustommission table_custom_mission)
	{
		if(IsIncludeRestrictString(table_custom_mission, "no_ingame_item"))
		{
			restrict_type |= CUSTOM_MISSION_RESTRICT_TYPE.NO_INGAME_ITEM;
		}
		if(IsIncludeRestrictString(table_custom_mission, "no_ultrashoot"))
		{
			restrict_type |= CUSTOM_MISSION_RESTRICT_TYPE.NO_ULTRASHOOT;
		}
		if(IsIncludeRestrictString(table_custom_mission, "no_attack"))
		{
			restrict_type |= CUSTOM_MISSION_RESTRICT_TYPE.NO_ATTACK;
		}
		if(IsIncludeRestrictString(table_custom_mission, "no_2nd_player"))
		{
			restrict_type |= CUSTOM_MISSION_RESTRICT_TYPE.NO_2ND_PLAYER;
		}
		if(IsIncludeRestrictString(table_custom_mission, "no_star"))
		{
			restrict_type |= CUSTOM_MISSION_RESTRICT_TYPE.NO_STAR;
		}
		if(IsIncludeRestrictString(table_custom_mission, "attack_fullcharge_turn"))
		{
			restrict_type |= CUSTOM_MISSION_RESTRICT_TYPE.ATTACK_FULLCHARGE_TURN;
		}
		if(IsIncludeRestrictString(table_custom_mission, "attack_charge_goal"))
		{
			restrict_type |= CUSTOM_MISSION_RESTRICT_TYPE.ATTACK_CHARGE_GOAL;
		}
		if(IsIncludeRestrictString(table_custom_mission, "dark_mode"))
		{
			restrict_type |= CUSTOM_MISSION_RESTRICT_TYPE.DARK_MODE;
		}
		if(IsIncludeRestrictString(table_custom_mission, "reduce_winning_point"))
		{
			restrict_type |= CUSTOM_MISSION_RESTRICT_TYPE.REDUCE_WINNING_POINT;
		}
	}

	private bool IsIncludeRestrictString(TableCustommission table_custom_mission, string str)
	{
		// A match needs exact, case-sensitive equality with one of the three restriction slots;
		// null or empty slots are skipped.
		if((!string.IsNullOrEmpty(table_custom_mission.restrict_0) && table_custom_mission.restrict_0.Equals(str))
		|| (!string.IsNullOrEmpty(table_custom_mission.restrict_1) && table_custom_mission.restrict_1.Equals(str))
		|| (!string.IsNullOrEmpty(table_custom_mission.restrict_2) && table_custom_mission.restrict_2.Equals(str)))
		{
			return true;
		}

		return false;
	}

	public bool IsRestricted(CUSTOM_MISSION_RESTRICT_TYPE t)
	{
		// True only when every bit of t is set, so a combined mask asks whether all of its
		// restrictions apply at once.
		if((restrict_type & t) == t)
		{
			return true;
		}

		return false;
	}

	public string GetTitleString()
	{
        return ui_title_string.ToString();
    }

	public void CheckSucc(CUSTOM_MISSION_SUCC_TYPE t, float value, bool isGotoResult = true)
	{
		// Reports of another success type, or any report outside mission mode, leave the count
		// unchanged.
		if(curSuccType != t)
			return;

		if(!IsCustomMissionMode)
			return;

		Cur_Succ_Count += value;

		// With Succ_Count 3 and reports of 1, the third report sets IsComplete. The move to RESULT
		// is skipped during the PILSAL_SHOOT state or when isGotoResult is false, leaving
		// IsComplete for later code to read.
		if(Cur_Succ_Count >= Succ_Count)
		{
			IsComplete = true;

			if(InGameMain.Inst.CurGameState.GameStateType != GAME_STATE_TYPE.PILSAL_SHOOT)
			{
				if(isGotoResult)
				{
					InGameMain.Inst.ChangeState(GAME_STATE_TYPE.RESULT);
				}
			}
		}
	}

	public void CheckFail(CUSTOM_MISSION_FAIL_TYPE t, int value)
	{
		if(curFailType != t)
			return;

		if(!IsCustomMissionMode)
			return;

		cur_fail_count += value;

		// Reaching the fail limit marks the mission incomplete and ends it by switching to RESULT.
		if(cur_fail_count >= fail_count)
		{
			IsComplete = false;
			InGameMain.Inst.ChangeState(GAME_STATE_TYPE.RESULT);
		}
	}

	/// <summary>
	/// Only lowers the progress total; it can go below zero, and since completion is checked only
	/// in CheckSucc it does not clear IsComplete.
	/// </summary>
	public void MinusSuccCount(int point)
	{
		Cur_Succ_Count -= point;
	}
}
