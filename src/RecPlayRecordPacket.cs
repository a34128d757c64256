/*
 * Keeps per-league play totals: goal, star and ultrashoot counts, plus sorted lists of the stage
 * keys cleared and cleared with three stars. League numbers are 1-based. Each setter first appends
 * a record when the league number exceeds the list size, then reads index league - 1.
 */
using UnityEngine;
using System.Collections.Generic ;
using System.Security.Cryptography;
using Syrorex.Common;
using HttpClientIPhone;

using ZaltaRix.SoccerKingLeague.Common;

public class LeaguePlayRecord
{
	public int goal_count;

	public int star_count;

	public int ultrashoot_count;

	public List<string> cleard_stage_list = new List<string>();

	// 완전 클리어한~
	public List<string> star_3_stage_list = new List<string>();
}


public class TotalPlayRecord
{
	public List<LeaguePlayRecord> league_play_record_list = new List<LeaguePlayRecord>();

	public void SetStageClear(int league, KeyTableEnum clear_stage)
	{
		SetFirstLeagueIfSo(league);
		LeaguePlayRecord league_play_record = GetLeaguePlayRecord(league);
		// The stage is stored as its enum name, duplicates are skipped, and Sort keeps the list in
		// string order.
		if (league_play_record.cleard_stage_list.Contains(clear_stage.ToString()) == false)
		{
			league_play_record.cleard_stage_list.Add(clear_stage.ToString());
			league_play_record.cleard_stage_list.Sort();
		}
	}

	public void SetStar3StageClear(int league, KeyTableEnum clear_stage)
	{
		SetFirstLeagueIfSo(league);
		LeaguePlayRecord league_play_record = GetLeaguePlayRecord(league);
		if (league_play_record.star_3_stage_list.Contains(clear_stage.ToString()) == false)
		{
			league_play_record.star_3_stage_list.Add(clear_stage.ToString());
			league_play_record.star_3_stage_list.Sort();
		}
	}

	public void AddPropertyCount(int league, PLAY_RECORD_TYPE play_record_type, int count)
	{
		SetFirstLeagueIfSo(league);
		LeaguePlayRecord league_play_record = GetLeaguePlayRecord(league);
		if (play_record_type == PLAY_RECORD_TYPE.GOAL)
		{
			league_play_record.goal_count += count;
		}
		else if (play_record_type == PLAY_RECORD_TYPE.STAR)
		{
			league_play_record.star_count += count;
		}
		else if (play_record_type == PLAY_RECORD_TYPE.PILSAL_SHOOT)
		{
			league_play_record.ultrashoot_count += count;
		}
		else
		{
			Debug.LogError("Invalid");	
		}
	}

	/// <summary>
	/// Only one record is appended per call, so leagues must be reached in order; with an empty
	/// list, league 1 creates index 0.
	/// </summary>
	void SetFirstLeagueIfSo(int league)
	{
		if (league > league_play_record_list.Count)
		{
			league_play_record_list.Add(new LeaguePlayRecord());
		}
	}

	public LeaguePlayRecord GetLeaguePlayRecord(int league)
	{
		LeaguePlayRecord league_play_record = null;
		try
		{
			// An out-of-range league, including 0, throws here; the error is logged and null is
			// returned.
			league_play_record = league_play_record_list[league - 1];
		}
		catch (System.Exception e)
		{
			Debug.LogError("e : " + e);
		}
	
		return league_play_record;
	}
}
