/*
 * Tracks per-league play statistics and one-off achievements, saves both as encrypted files, and
 * turns newly met achievements into reward messages. LocalAchieveManager.Init loads the saved play
 * totals and the completed-id list, then walks the achievement table chain and keeps a
 * LocalAchieve for each entry not yet completed. After each game, Process adds that game's results
 * to the totals and updates the consecutive-win counters. It then asks each pending LocalAchieve
 * of the selected league, through CheckComplete, whether it is now met, and saves. The caller then
 * reads IsCompleted and GetText and calls Reward, which queues messages and clears the turn's
 * list.
 */
using System.Collections.Generic;
using UnityEngine;
using Syrorex.Common;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

/// <summary>
/// One achievement row from the table, with its condition converted to LOCAL_ACHIEVE_SUCC_CONDITION
/// and its UI and talk texts already localized.
/// </summary>
public class LocalAchieve
{
    public KeyTableEnum local_achieve_id = 0;
    public KeyTableEnum league_id = 0;
    public KeyTableEnum stage_id = 0;
    public LOCAL_ACHIEVE_SUCC_CONDITION success_condition;
    /// <summary>
    /// Threshold compared with &gt;= by the count-based conditions; STAGE_CLEAR and LEAGUE_3STAR do
    /// not read it.
    /// </summary>
    public int succecss_condition_num = 0;
    public string ui_condition_name;
    public string talk_name;
    public int coin_reward = 0;
    public int ticket_reward = 0;
    public int ball_reward = 0;
    /// <summary>
    /// Item reward kind; Reward only sends the item when item_reward_num is above zero.
    /// </summary>
    public KeyTableEnum item_reward_type = 0;
    public int item_reward_num = 0;

    /// <summary>
    /// Copies one table row, casting its integer ids to KeyTableEnum and matching success_condition
    /// against ten fixed strings with exact, case-sensitive Equals. A string outside that set logs
    /// an error and leaves success_condition as it was, while the remaining fields are still
    /// copied.
    /// </summary>
    public void SetLocalAchieve(ZaltaRix.SoccerKingLeague.Common.TableObject.TableLocalachieve table_local_achieve)
    {
        local_achieve_id = (KeyTableEnum)table_local_achieve.local_achieve_id;
        league_id = (KeyTableEnum)table_local_achieve.league_id;
        stage_id = (KeyTableEnum)table_local_achieve.stage_id;

        if (table_local_achieve.success_condition.Equals("stage_clear"))
        {
            success_condition = LOCAL_ACHIEVE_SUCC_CONDITION.STAGE_CLEAR;
        }
        else if (table_local_achieve.success_condition.Equals("league_3star"))
        {
            success_condition = LOCAL_ACHIEVE_SUCC_CONDITION.LEAGUE_3STAR;
        }
        else if (table_local_achieve.success_condition.Equals("goal_count"))
        {
            success_condition = LOCAL_ACHIEVE_SUCC_CONDITION.GOAL_COUNT;
        }
        else if (table_local_achieve.success_condition.Equals("star_count"))
        {
            success_condition = LOCAL_ACHIEVE_SUCC_CONDITION.STAR_COUNT;
        }
        else if (table_local_achieve.success_condition.Equals("ultrashoot_count"))
        {
            success_condition = LOCAL_ACHIEVE_SUCC_CONDITION.ULTRASHOOT_COUNT;
        }
        else if (table_local_achieve.success_condition.Equals("win_count"))
        {
            success_condition = LOCAL_ACHIEVE_SUCC_CONDITION.WIN_COUNT;
        }
        else if (table_local_achieve.success_condition.Equals("straight_win"))
        {
            success_condition = LOCAL_ACHIEVE_SUCC_CONDITION.STRAIGHT_WIN;
        }
        else if (table_local_achieve.success_condition.Equals("straight_win_nomiss"))
        {
            success_condition = LOCAL_ACHIEVE_SUCC_CONDITION.STRAIGHT_WIN_NOMISS;
        }
        else if (table_local_achieve.success_condition.Equals("straight_win_perfectshoot"))
        {
            success_condition = LOCAL_ACHIEVE_SUCC_CONDITION.STRAIGHT_WIN_PERFECTSHOOT;
        }
        else if (table_local_achieve.success_condition.Equals("straight_win_3star"))
        {
            success_condition = LOCAL_ACHIEVE_SUCC_CONDITION.STRAIGHT_WIN_3STAR;
        }
        else
        {
            Debug.LogError("Invalid");
        }
        succecss_condition_num = table_local_achieve.succecss_condition_num;
        // Both texts are stored already resolved through LocalizeAgent, so GetText and Reward use
        // them without another lookup.
        ui_condition_name = LocalizeAgent.Inst.GetTextForLocalAchieve(table_local_achieve.ui_condition_name);
        talk_name = LocalizeAgent.Inst.GetTextForLocalAchieve(table_local_achieve.talk_name);
        coin_reward = table_local_achieve.coin_reward;
        ticket_reward = table_local_achieve.ticket_reward;
        ball_reward = table_local_achieve.ball_reward;
        item_reward_type = (KeyTableEnum)table_local_achieve.item_reward_type;
        item_reward_num = table_local_achieve.item_reward_num;
    }

    /// <summary>
    /// Returns true when the stored condition is met and false otherwise; each branch tests only
    /// its own source. Count conditions compare with &gt;=, so with succecss_condition_num 30 a
    /// goal_count of 30 already passes. The four STRAIGHT_* branches read the manager singleton's
    /// counters, so UpdateStraightConditions must have run first.
    /// </summary>
    public bool CheckComplete(KeyTableEnum league_id, LeaguePlayRecord leaguePlayRecord)
    {
        UserInfo userInfo = UserInfoObj.Inst.userInfo;
        // Met only when the game just played was a clear and the selected stage is this
        // achievement's stage_id.
        if (success_condition == LOCAL_ACHIEVE_SUCC_CONDITION.STAGE_CLEAR && userInfo.is_clear_game)
        {
            if (this.stage_id == UserInfoObj.Inst.userInfo.selected_stage)
            {
                return true;
            }
        }
        else if (success_condition == LOCAL_ACHIEVE_SUCC_CONDITION.LEAGUE_3STAR)
        {
            // Needs every stage of the league at three stars: it passes once the three-star list
            // holds at least the league's max_stage entries, and succecss_condition_num is
            // ignored.
            TableLeague tableLeage = ExcelAgent.GetTableLeague(league_id);

            if (leaguePlayRecord.star_3_stage_list.Count >= tableLeage.max_stage)
            {
                return true;
            }
        }
        else if (success_condition == LOCAL_ACHIEVE_SUCC_CONDITION.GOAL_COUNT)
        {
            if (leaguePlayRecord.goal_count >= succecss_condition_num)
            {
                return true;
            }
        }
        else if (success_condition == LOCAL_ACHIEVE_SUCC_CONDITION.STAR_COUNT)
        {
            if (leaguePlayRecord.star_count >= succecss_condition_num)
            {
                return true;
            }
        }
        else if (success_condition == LOCAL_ACHIEVE_SUCC_CONDITION.ULTRASHOOT_COUNT)
        {
            if (leaguePlayRecord.ultrashoot_count >= succecss_condition_num)
            {
                return true;
            }
        }
        else if (success_condition == LOCAL_ACHIEVE_SUCC_CONDITION.WIN_COUNT)
        {
            // Wins are counted as the number of entries in the league record's cleared-stage list.
            if (leaguePlayRecord.cleard_stage_list.Count >= succecss_condition_num)
            {
                return true;
            }
        }
        else if (success_condition == LOCAL_ACHIEVE_SUCC_CONDITION.STRAIGHT_WIN)
        {
            if (LocalAchieveManager.Inst.straight_win >= succecss_condition_num)
            {
                return true;
            }
        }
        else if (success_condition == LOCAL_ACHIEVE_SUCC_CONDITION.STRAIGHT_WIN_NOMISS)
        {
            if (LocalAchieveManager.Inst.straight_win_nomiss >= succecss_condition_num)
            {
                return true;
            }
        }
        else if (success_condition == LOCAL_ACHIEVE_SUCC_CONDITION.STRAIGHT_WIN_PERFECTSHOOT)
        {
            if (LocalAchieveManager.Inst.straight_win_perfectshoot >= succecss_condition_num)
            {
                return true;
            }
        }
        else if (success_condition == LOCAL_ACHIEVE_SUCC_CONDITION.STRAIGHT_WIN_3STAR)
        {
            if (LocalAchieveManager.Inst.straight_win_3star >= succecss_condition_num)
            {
                return true;
            }
        }
        return false;
    }
}

/// <summary>
/// Saved set of completed achievement ids, stored as the KeyTableEnum names from ToString so the
/// list serializes as plain strings.
/// </summary>
public class CompletedLocalAchieve
{
    public List<string> list_completed_achieve_id = new List<string>();

    /// <summary>
    /// Appends without a duplicate check; CheckLocalAchieveComplete takes an achievement off the
    /// pending list after adding it, so it is not tested again in that session.
    /// </summary>
    public void AddCompletedID(KeyTableEnum id)
    {
        list_completed_achieve_id.Add(id.ToString());
    }

    public bool IsExist(KeyTableEnum id)
    {
        return list_completed_achieve_id.Contains(id.ToString());
    }
}

/// <summary>
/// Scene singleton reached through Inst. Awake must run before Init, because Awake builds the two
/// save-file paths that Init reads.
/// </summary>
public class LocalAchieveManager : MonoBehaviour
{

    private TotalPlayRecord totalPlayRecord = null;
    private CompletedLocalAchieve completedLocalAchieve = null;

    private List<LocalAchieve> local_achieve_table_list = new List<LocalAchieve>();
    /// <summary>
    /// Achievements met since the last Reward call; GetText, IsCompleted and Reward all read it,
    /// and only Reward clears it.
    /// </summary>
    private List<LocalAchieve> this_turn_completed_achieve_list = new List<LocalAchieve>();

    // variables for checking local achieve complete
    public TableStage prvTableStage;
    /// <summary>
    /// League the streak counters belong to; switching to another league zeroes all four counters.
    /// </summary>
    public int cur_league = 0;
    /// <summary>
    /// Consecutive-clear counters kept only in memory, so they start at zero with each new manager
    /// instance.
    /// </summary>
    public int straight_win = 0;
    public int straight_win_nomiss = 0;
    public int straight_win_perfectshoot = 0;
    public int straight_win_3star = 0;

    private string play_record_path = string.Empty;
    private string completed_local_achieve_path = string.Empty;
    private bool isInit = false;

    public static LocalAchieveManager Inst { get; protected set; }


    void Awake()
    {
        Inst = this;
        play_record_path = GuUtil.GetPersistentFilePath("local_achieve_play_record_ver2.xml");
        completed_local_achieve_path = GuUtil.GetPersistentFilePath("local_achieve_complete_list_ver2.xml");
    }

    void OnDestroy()
    {
        Inst = null;
    }

    void Start()
    {
    }

    /// <summary>
    /// Runs once; later calls return at once. The completed list must load before SetLocalAchieve,
    /// which uses it to skip achievements already earned.
    /// </summary>
    public void Init()
    {
        if (isInit == true)
            return;

        SetTotalPlayRecord();
        SetCompltedLocalAchieve();
        SetLocalAchieve();
        isInit = true;
    }

    private void SetTotalPlayRecord()
    {
        if (GuUtil.IsFileExistInAssets(play_record_path))
        {
            // If decrypting fails the error is logged and a fresh record with five league slots
            // is started instead.
            try
            {
                totalPlayRecord = GuUtil.DecryptObject<TotalPlayRecord>(play_record_path);
            }
            catch (System.Exception e)
            {
                Debug.LogError("e : " + e);
                totalPlayRecord = new TotalPlayRecord();
                for (int i = 0; i < GameDefine.MAX_LEAGUE_COUNT; i++)
                {
                    totalPlayRecord.league_play_record_list.Add(new LeaguePlayRecord());
                }
            }
        }
        else
        {
            // No save file yet: start with an empty record holding one LeaguePlayRecord per league
            // up to GameDefine.MAX_LEAGUE_COUNT.
            totalPlayRecord = new TotalPlayRecord();

            for (int i = 0; i < GameDefine.MAX_LEAGUE_COUNT; i++)
            {
                totalPlayRecord.league_play_record_list.Add(new LeaguePlayRecord());
            }
        }
    }

    private void SetCompltedLocalAchieve()
    {
        // A missing file and an unreadable one both give an empty completed list, so every
        // achievement is treated as pending.
        if (GuUtil.IsFileExistInAssets(completed_local_achieve_path))
        {
            try
            {
                completedLocalAchieve = GuUtil.DecryptObject<CompletedLocalAchieve>(completed_local_achieve_path);
            }
            catch (System.Exception e)
            {
                Debug.LogError("e : " + e);
                completedLocalAchieve = new CompletedLocalAchieve();
            }
        }
        else
        {
            completedLocalAchieve = new CompletedLocalAchieve();
        }
    }

    /// <summary>
    /// Walks the table as a linked chain from local_achieve_201, following next_id until a row
    /// points at itself. For a chain 201 → 202 → 203 → 203 with 202 completed, the list ends up
    /// holding 201 and 203. Completed rows are skipped but still followed, so later rows are
    /// reached.
    /// </summary>
    private void SetLocalAchieve()
    {
        //local achieve
        KeyTableEnum local_achieve_id = KeyTableEnum.local_achieve_201;
        while (true)
        {
            TableLocalachieve table_local_achieve = ExcelAgent.GetTableLocalAchieve(local_achieve_id);
            if (this.completedLocalAchieve.IsExist((KeyTableEnum)table_local_achieve.local_achieve_id))
            {
                if (table_local_achieve.next_id == table_local_achieve.local_achieve_id)
                {
                    break;
                }
                local_achieve_id = (KeyTableEnum)(table_local_achieve.next_id);
                continue;
            }
            LocalAchieve local_achieve = new LocalAchieve();
            local_achieve.SetLocalAchieve(table_local_achieve);
            this.local_achieve_table_list.Add(local_achieve);
            if (table_local_achieve.next_id == table_local_achieve.local_achieve_id)
            {
                break;
            }
            else
            {
                local_achieve_id = (KeyTableEnum)(table_local_achieve.next_id);
            }
        }
    }

    public void Reset()
    {
    }

    /// <summary>
    /// Call once after each game. Play totals are saved before the achievement check, and
    /// prvTableStage is captured last so the next call can tell whether stages were played in
    /// order.
    /// </summary>
    public void Process()
    {
        UpdateTotalPlayRecord();
        SaveTotalPlayRecord();

        UpdateStraightConditions();
        CheckLocalAchieveComplete();
        SaveCompletedLocalAchieve();

        prvTableStage = ExcelAgent.GetTableStage((int)UserInfoObj.Inst.userInfo.selected_stage);
    }

    /// <summary>
    /// Adds the game's results to the selected league's record. The star count is the sum of the
    /// three star counters, so 1, 1 and 0 add 2. A rank of 3 from UISupportAgent also marks the
    /// stage as a three-star clear.
    /// </summary>
    private void UpdateTotalPlayRecord()
    {
        UserInfo userInfo = UserInfoObj.Inst.userInfo;

        int league_id = InGameCalc.GetLeagueInteger(userInfo);
        if (userInfo.is_clear_game == true)
        {
            totalPlayRecord.SetStageClear(league_id, userInfo.selected_stage);
        }
        
        TableStage tableStage = UISupportAgent.GetTableStage(GlobalUIAgent.instance.selected_stage_id);
        GameRecord gameRecord = UISupportAgent.GetGameRecordFromUserInfo();
        int rank = UISupportAgent.GetRankForStage(tableStage, gameRecord);
        if (rank == 3)
        {
            totalPlayRecord.SetStar3StageClear(league_id, userInfo.selected_stage);
        }

        totalPlayRecord.AddPropertyCount(league_id, PLAY_RECORD_TYPE.GOAL, userInfo.goal_count);
        totalPlayRecord.AddPropertyCount(league_id, PLAY_RECORD_TYPE.STAR, userInfo.get_star_1_count + userInfo.get_star_2_count + userInfo.get_star_3_count);
        totalPlayRecord.AddPropertyCount(league_id, PLAY_RECORD_TYPE.PILSAL_SHOOT, userInfo.pilsal_shoot_count);
    }

    private void SaveTotalPlayRecord()
    {
        GuUtil.EncryptObject<TotalPlayRecord>(totalPlayRecord, play_record_path);
    }

    /// <summary>
    /// Skipped until Process has run once, since prvTableStage is null before that. A cleared game
    /// extends the streaks only when the selected stage is the previous stage's next_stage_id; a
    /// loss or an out-of-order stage zeroes all four. Each sub-streak resets on its own when its
    /// test fails (damage for nomiss, no_goal_count for perfectshoot, rank below 3 for 3star) while
    /// straight_win still grows. Example: straight_win 2, next stage cleared with one hit taken
    /// gives 3 and straight_win_nomiss 0.
    /// </summary>
    private void UpdateStraightConditions()
    {
        if (prvTableStage == null)
            return;

        UserInfo userInfo = UserInfoObj.Inst.userInfo;
        if (this.cur_league != (int)userInfo.selected_league)
        {
            this.cur_league = (int)userInfo.selected_league;
            this.straight_win = 0;
            this.straight_win_nomiss = 0;
            this.straight_win_perfectshoot = 0;
            this.straight_win_3star = 0;
        }
        if (userInfo.is_clear_game == true)
        {
            if (prvTableStage.next_stage_id == (int)userInfo.selected_stage)
            {
                this.straight_win += 1;
                if (userInfo.damaged_count == 0)
                {
                    this.straight_win_nomiss += 1;
                }
                else
                {
                    this.straight_win_nomiss = 0;
                }

                if (userInfo.no_goal_count == 0)
                {
                    this.straight_win_perfectshoot += 1;
                }
                else
                {
                    this.straight_win_perfectshoot = 0;
                }

                TableStage tableStage = UISupportAgent.GetTableStage(GlobalUIAgent.instance.selected_stage_id);
                GameRecord gameRecord = UISupportAgent.GetGameRecordFromUserInfo();
                int rank = UISupportAgent.GetRankForStage(tableStage, gameRecord);
                if (rank == 3)
                {
                    this.straight_win_3star += 1;
                }
                else
                {
                    this.straight_win_3star = 0;
                }
            }
            else
            {
                this.straight_win = 0;
                this.straight_win_nomiss = 0;
                this.straight_win_perfectshoot = 0;
                this.straight_win_3star = 0;
            }
        }
        else
        {
            this.straight_win = 0;
            this.straight_win_nomiss = 0;
            this.straight_win_perfectshoot = 0;
            this.straight_win_3star = 0;
        }
    }

    /// <summary>
    /// Only achievements whose league_id equals the selected league are tested, against that
    /// league's play record. Met ones are marked completed and collected for this turn. They leave
    /// the pending list in a second loop, so the first loop's indexing stays intact.
    /// </summary>
    private void CheckLocalAchieveComplete()
    {
        UserInfo userInfo = UserInfoObj.Inst.userInfo;
        int league_id = InGameCalc.GetLeagueInteger(userInfo);
        LeaguePlayRecord leaguePlayRecord = totalPlayRecord.GetLeaguePlayRecord(league_id);
        for (int i = 0; i < local_achieve_table_list.Count; ++i)
        {
            if (local_achieve_table_list[i].league_id != userInfo.selected_league)
                continue;

            if (local_achieve_table_list[i].CheckComplete(userInfo.selected_league, leaguePlayRecord))
            {
                this.this_turn_completed_achieve_list.Add(local_achieve_table_list[i]);
                this.completedLocalAchieve.AddCompletedID(local_achieve_table_list[i].local_achieve_id);
            }
        }

        // List.Remove on an entry already removed in an earlier turn returns false and leaves the
        // list unchanged.
        for (int i = 0; i < this_turn_completed_achieve_list.Count; ++i)
        {
            local_achieve_table_list.Remove(this_turn_completed_achieve_list[i]);
        }
    }

    private void SaveCompletedLocalAchieve()
    {
        GuUtil.EncryptObject<CompletedLocalAchieve>(completedLocalAchieve, completed_local_achieve_path);
    }

    /// <summary>
    /// Deletes only the two save files; the records loaded in memory and isInit are left unchanged.
    /// </summary>
    public void ResetSavedUserData()
    {
        GuUtil.DeleteFile(play_record_path);
        GuUtil.DeleteFile(completed_local_achieve_path);
    }

    /// <summary>
    /// Returns the talk texts of this turn's achievements in completion order, or null rather than
    /// an empty array when none were met.
    /// </summary>
    public string[] GetText()
    {
        if (this_turn_completed_achieve_list.Count == 0)
            return null;

        string[] text_array = new string[this_turn_completed_achieve_list.Count];
        for (int i = 0; i < this_turn_completed_achieve_list.Count; ++i)
        {
            text_array[i] = this_turn_completed_achieve_list[i].talk_name;
        }

        return text_array;
    }

    public bool IsCompleted()
    {
        if (this_turn_completed_achieve_list.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// For each of this turn's achievements, queues one message per reward kind whose amount is
    /// above zero, all keyed by its ui_condition_name. ball_reward is sent under the type string
    /// "ap", and items under the string UISupportAgent gives for item_reward_type. A null message
    /// is skipped. The list is cleared at the end, so afterwards IsCompleted returns false and
    /// GetText returns null.
    /// </summary>
    public void Reward()
    {
        for (int i = 0; i < this_turn_completed_achieve_list.Count; ++i)
        {
            LocalAchieve localAchieve = this_turn_completed_achieve_list[i];
            string localachieve_key_string = localAchieve.ui_condition_name;
            string item_type_string = string.Empty;
            int item_num = 0;
            
            if (localAchieve.coin_reward > 0)
            {
                item_type_string = "coin";
                item_num = localAchieve.coin_reward;
                MessageData messageData = UISupportAgent.GetMessageData(localachieve_key_string, item_type_string, item_num);
                if (messageData != null)
                {
                    UserDataManager.instance.AddNewMessageDatas(new MessageData[] { messageData });
                }
            }

            if (localAchieve.ticket_reward > 0)
            {
                item_type_string = "ticket";
                item_num = localAchieve.ticket_reward;
                MessageData messageData = UISupportAgent.GetMessageData(localachieve_key_string, item_type_string, item_num);
                if (messageData != null)
                {
                    UserDataManager.instance.AddNewMessageDatas(new MessageData[] { messageData });
                }
            }

            if (localAchieve.ball_reward > 0)
            {
                item_type_string = "ap";
                item_num = localAchieve.ball_reward;
                MessageData messageData = UISupportAgent.GetMessageData(localachieve_key_string, item_type_string, item_num);
                if (messageData != null)
                {
                    UserDataManager.instance.AddNewMessageDatas(new MessageData[] { messageData });
                }
            }

            if (localAchieve.item_reward_num > 0)
            {
                item_type_string = UISupportAgent.GetItemStringByType(localAchieve.item_reward_type);
                item_num = localAchieve.item_reward_num;
                MessageData messageData = UISupportAgent.GetMessageData(localachieve_key_string, item_type_string, item_num);
                if (messageData != null)
                {
                    UserDataManager.instance.AddNewMessageDatas(new MessageData[] { messageData });
                }
            }
        }
        this_turn_completed_achieve_list.Clear();
    }
}
