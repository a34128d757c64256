/*
 * Runs the daily mission menu: each activation loads the day's mission sets (each holding easy,
 * normal and hard stages), fills one scroll-list component per set, picks a focused set and
 * difficulty tab, and shows that stage's clear condition, extra rules, reward and clear marks.
 * _list_mission_data, the two parallel component lists, _focused_mission_index and _tab_state are
 * the shared state that every refresh reads. A coroutine counts down to the next local midnight
 * once per second and then re-runs OnActivateMenu, so a new day reloads the sets. Set clicks from
 * the components and the difficulty buttons both end in UpdateStageSectionAsSelectedState, which
 * also records the selected stage that starting a game later reads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

using UnityEngine;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common.TableObject;
using Syrorex.Common;

public class Menu_DailyMission : MonoBehaviour
{
    //--------------------------------------------------
    // Property
    private MenuType _menu_type = MenuType.Invalid;

    /// <summary>
    /// Rewritten on every UpdateTodayStageDataSet call; true only when UISupportAgent reports that
    /// the mission day has changed.
    /// </summary>
    private bool _changed_mission_day = false;

    /// <summary>
    /// Index into _list_mission_data of the set shown in the detail section; it survives reopening
    /// the menu unless the menu is opened from the lobby.
    /// </summary>
    private int _focused_mission_index = 0;

    public UIScrollView _scroll_mission;
    public UIGrid _grid_mission;
    public UILabel _label_timer_to_next_mission;

    public UILabel _label_mission_title;
    public UILabel _label_mission_clear_condition;
    public UILabel _label_additional_rule;
    public UITexture _texture_reward;
    public UILabel _label_reward_content;

      

    public Transform _transform_clear_easy;     // 난이도 쉬움
    public Transform _transform_focused_easy;
    public Transform _transform_clear_normal;   // 난이도 보통
    public Transform _transform_focused_normal;
    public Transform _transform_clear_hard;     // 난이도 어려움
    public Transform _transform_focused_hard;

    /// <summary>
    /// Parallel to _list_mission_script: entry i here is the GameObject whose MissionComponent is
    /// entry i there. Both lists only grow, in CreateMissionComponent, and surplus entries are
    /// deactivated rather than removed.
    /// </summary>
    private List<UnityEngine.GameObject> _list_mission_comp = new List<UnityEngine.GameObject>();
    private List<MissionComponent> _list_mission_script = new List<MissionComponent>();

    // 일일 미션 데이터 쉬움, 보통, 어려움 뭉텅으로 들어간다.
    private List<MissionDataSet> _list_mission_data = new List<MissionDataSet>();

    /// <summary>
    /// Cast to int it indexes list_stage_data (Easy 0, Normal 1, Hard 2), so it must hold one of
    /// those three before UpdateStageSectionAsSelectedState runs; None is -1.
    /// </summary>
    DifficultyTabState _tab_state = DifficultyTabState.None;





    //--------------------------------------------------
    // method
    MenuType GetCurrentMenuType()
    {
        // Lazy lookup, done once and then served from the cached field.
        if(_menu_type == MenuType.Invalid)
            _menu_type = UISupportAgent.FindMenuType(transform);

        return _menu_type;
    }

    /// <summary>
    /// Order matters: the data is loaded first because the default focus reads it, components are
    /// filled before the selection mark is drawn, and the detail section comes last. Each call
    /// starts one more timer coroutine; OnCloseMenu stops them.
    /// </summary>
    public void OnActivateMenu()
    {
        GlobalUIAgent.instance.PushUIMenu(GetCurrentMenuType());

        UpdateTodayStageDataSet();

        SetMissionSetIndexAndDifficultyAsDefault();

        UpdateMissionStageComponent();

        UpdateSelectionMarkInMissionComponentScroll(_focused_mission_index);

        StartCoroutine(DoProcessTimer());

        UpdateStageSectionAsSelectedState(_focused_mission_index, _tab_state);

        // 데일리 미션에 들어가면 클리어한 미션은 플래그 끄기
        GlobalUIAgent.instance.SetMissionFlagOnMission();
    }    

    void UpdateTodayStageDataSet()
    {
        DateTime current_time = DateTime.Now;
   
        // When a day change is reported, the played time is updated and mission progress and clear
        // flags are reset before the new sets are fetched.
        _changed_mission_day = UISupportAgent.IsDateChangedForMission(current_time);

        // 데이터 변경
        if(_changed_mission_day == true)
        {
            UserDataManager.instance.UpdateMissionPlayedTime(current_time);

            // 미션 리셋
            UserDataManager.instance.ResetMissionData();
            UserDataManager.instance.ResetClearMissionFlag();

            // 쉬움,보통,어려움 미션 세트로 가져옴
            // 게임을 시작하면서 아무때나 갱신하려면 호출해줄 것
            _list_mission_data = UISupportAgent.GetDailyMissionStageList();
        }
        else  // 미션세트가 변경되지 않았을 때 리스트가 비어있으면 데이터 변경
        {
            // On the same day a non-empty list is reused, so the sets are fetched at most once per
            // day while this object lives.
            if(_list_mission_data.Count == 0)    // 모든 데이터를 3개 기준으로 삼았기에 가능하다.
                _list_mission_data = UISupportAgent.GetDailyMissionStageList();
        }
    }

    /// <summary>
    /// Resets focus only when the lobby flag is set; otherwise the previous set and tab are kept.
    /// It reads index 0, so it needs at least one mission set.
    /// </summary>
    void SetMissionSetIndexAndDifficultyAsDefault()
    {
        // 외부에서 미션 메뉴를 호출했으면 초기화주고 다른 방법으로 열었으면 그대로 두자
        // 다른 메뉴 갔다 왔을 때 그대로 둘라고 이렇게 한다
        if(GlobalUIAgent.instance.custom_mission_called_from_lobby == true)
        {
            _focused_mission_index = 0;

            MissionDataSet target_mission = _list_mission_data[_focused_mission_index];
            // The auto-focus index becomes the tab; for example, with easy cleared and normal not,
            // it returns 1 and the Normal tab opens.
            _tab_state = (DifficultyTabState)GetStageIindexInMissionSetForAutoFocused(target_mission);
        }
    }
   
    void UpdateSelectionMarkInMissionComponentScroll(int index_mission_focused)
    {
        // Marks exactly one component when the index is in range; an out-of-range index clears
        // every mark.
        for(int i=0, i_max = _list_mission_script.Count; i<i_max; ++i)
            _list_mission_script[i].ToggleSelectedMark(index_mission_focused == i);
    }

    /// <summary>
    /// Reuses components before making new ones. Example: 3 sets and 2 components refresh both and
    /// create a third; 2 sets and 3 components refresh two and hide the third.
    /// </summary>
    void UpdateMissionStageComponent()
    {
        int mission_data_count = _list_mission_data.Count;
        int mission_comp_count = _list_mission_comp.Count;

        // 데이터가 컴포넌트보다 많을 때
        if(mission_data_count > mission_comp_count)
        {
            // 있는 데이터까지는 갱신해줌
            for(int i=0; i<mission_comp_count; ++i)
            {
                if(_list_mission_comp[i].activeSelf == false)
                    _list_mission_comp[i].SetActive(true);

                _list_mission_script[i].Create(this.gameObject, _list_mission_data[i].list_stage_data, _list_mission_data[i].reward_item_id);
            }

            // 부족한 컴포넌트는 새로 만들어 준다.
            for(int i=mission_comp_count; i<mission_data_count; ++i)
            {
                CreateMissionComponent(_list_mission_data[i].list_stage_data, 
                                       _list_mission_data[i].reward_item_id, 
                                       _list_mission_comp, 
                                       _list_mission_script, 
                                       _grid_mission.transform);
            }
        }        
        // 컴포넌트가 데이터보다 많거나 같을 때
        else
        {
            for(int i=0; i<mission_data_count; ++i)
            {
                if(_list_mission_comp[i].activeSelf == false)
                    _list_mission_comp[i].SetActive(true);

                _list_mission_script[i].Create(this.gameObject, _list_mission_data[i].list_stage_data, _list_mission_data[i].reward_item_id);
            }            

            // 사용안하는 컴포넌트는 꺼줌
            for(int i=mission_data_count, i_max=mission_comp_count; i<i_max; ++i)
            {
                if(_list_mission_comp[i].activeSelf == true)
                    _list_mission_comp[i].SetActive(false);
            }
        }

        AdjustMissionComponentPosition();
    }

    void CreateMissionComponent(List<TableStage> list_table_stage, int reward_item_id, List<GameObject> list_comp, List<MissionComponent> list_script, Transform t_root)
    {
        // The prefab is instantiated under t_root, which is the grid's transform in this file, and
        // its local scale is then forced to one.
        GameObject game_obj = GuUtil.InstantiateFromResource("01_ui/01_prefabs/mission_comp", "mission_comp",
                                                             Vector3.zero, Quaternion.identity, t_root);
        game_obj.transform.localScale = Vector3.one;
        // Adding the object and its script in the same call keeps the two lists index-aligned.
        list_comp.Add(game_obj);

        MissionComponent script = game_obj.GetComponent<MissionComponent>();
        list_script.Add(script);
        // The script receives this menu's GameObject along with the set's stages and reward item.
        script.Create(gameObject, list_table_stage, reward_item_id);
    }

    void AdjustMissionComponentPosition()
    {
        // 로비 UI Slide 문제를 해결하기 위해서 정렬을 초기화 해주어야 한다.
        if(GlobalUIAgent.instance.custom_mission_called_from_lobby == true)
        {
            // Runs only on the lobby-opened path: the grid is re-laid out and the scroll view
            // returned to its start.
            _grid_mission.Reposition();
            _scroll_mission.ResetPosition();
        }
    }

    IEnumerator DoProcessTimer()
    {
        DateTime current_time = DateTime.Now;
        // Midnight that begins the next local day; at 22:15:30 the expiry is 00:00:00 the next day
        // and the first label reads 1:44:30.
        DateTime expired_time = new DateTime(current_time.Year, current_time.Month, current_time.Day).AddDays(1);

        // The loop ends once the clock reaches the expiry. OnActivateMenu then sees the day
        // change, reloads the sets and starts a fresh timer.
        while(expired_time > current_time)
        {
            UpdateMissionTimer(expired_time - current_time);
            yield return new WaitForSeconds(1);

            current_time = DateTime.Now;
        }

        // 시간이 다했으면 UI를 갱신시켜 주어야 한다.
        OnActivateMenu();

        yield return null;
    }

    void UpdateMissionTimer(TimeSpan timer)
    {
        // Hours is not zero-padded, while minutes and seconds are; the span stays under one day
        // here, so Hours is 0 to 23.
        _label_timer_to_next_mission.text = string.Format("{0}:{1:d2}:{2:d2}",
                                                          timer.Hours, timer.Minutes, timer.Seconds);
    }

    /// <summary>
    /// Picks the stage by tab index and stores its id globally, where DoProcessForStageCondition
    /// reads it. It then refreshes the clear marks, the detail text and the tab focus markers.
    /// </summary>
    void UpdateStageSectionAsSelectedState(int index_mission, DifficultyTabState tab_state)
    {
        MissionDataSet target_mission = _list_mission_data[index_mission];
        TableStage target_stage = target_mission.list_stage_data[(int)tab_state];

        GlobalUIAgent.instance.SetSelectedStage(target_stage.stage_id);

        UpdateClearState(target_mission);

        // The reward count depends only on the difficulty index, not on the set.
        UpdateStageContents(target_stage, target_mission.reward_item_id, GetItemCountForRewardMissionClear((int)tab_state));
        ToggleSelectedGrade(tab_state);
    }

    void UpdateStageContents(TableStage table_stage, int reward_item_id, int reward_item_count)
    {
        TableCustommission table_mission = UISupportAgent.GetTableCustomMission(table_stage.custom_mission_id);
        TableItem reward_item = UISupportAgent.GetTableItem(reward_item_id);

        _label_mission_title.text = LocalizeAgent.instance.GetTextForStage(table_stage.name_id);
        // The localized condition is used as a format string with the success count inserted; with
        // "n0", 1500 becomes "1,500" under a culture that groups thousands with commas.
        _label_mission_clear_condition.text = string.Format(LocalizeAgent.instance.GetTextForMission(table_mission.ui_condition_name), table_mission.succecss_condition_num.ToString("n0"));
        _label_additional_rule.text = GetTextForMissionAdditionalRule(table_mission);
        _texture_reward.mainTexture = UISupportAgent.LoadDisposableItemIcon(reward_item);
        _label_reward_content.text = string.Format("{0} x {1}", LocalizeAgent.instance.GetTextForItem(reward_item.name_id), reward_item_count);

    }

    string GetTextForMissionAdditionalRule(TableCustommission table_custom_mission)
    {
        // Tracks whether a line already exists, so later rules get a newline separator before
        // them.
        bool is_added_rule_text = false;

        bool is_empty_all_condition = true;
        StringBuilder builder = new StringBuilder();
        // A zero id means no rule text. Nonzero ids are appended in order, one per line; with only
        // slots 0 and 2 set, the result is "A\nC". When all three are zero, the result is "-".
        if(table_custom_mission.ui_restrict_name_0 != 0)
        {
            builder.Append(LocalizeAgent.instance.GetTextForMission(table_custom_mission.ui_restrict_name_0));
            is_added_rule_text = true;
            is_empty_all_condition = false;
        }
        
        if(table_custom_mission.ui_restrict_name_1 != 0)
        {
            if(is_added_rule_text == true)
                builder.Append("\n");

            builder.Append(LocalizeAgent.instance.GetTextForMission(table_custom_mission.ui_restrict_name_1));
            is_added_rule_text = true;
            is_empty_all_condition = false;
        }

        if(table_custom_mission.ui_restrict_name_2 != 0)
        {
            if(is_added_rule_text == true)
                builder.Append("\n");

            builder.Append(LocalizeAgent.instance.GetTextForMission(table_custom_mission.ui_restrict_name_2));
            is_empty_all_condition = false;
        }

        // 여기 들어왔다는 것은 모든 조건이 텍스트에서 지정되지 않았을 때,
        // 디폴트 '-'를 해준다.
        if(is_empty_all_condition == true)
            builder.Append("-");

        return builder.ToString();
    }

    int GetItemCountForRewardMissionClear(int index_focused_stage)
    {
        // Any index outside 0 to 2 gives a count of 0.
        switch(index_focused_stage)
        {
        case 0: return Constant_Design.REWARD_ITEM_COUNT_FOR_EASY_MISSION_CLEAR;       // easy
        case 1: return Constant_Design.REWARD_ITEM_COUNT_FOR_NORMAL_MISSION_CLEAR;       // normal
        case 2: return Constant_Design.REWARD_ITEM_COUNT_FOR_HARD_MISSION_CLEAR;      // hard
        }

        return 0;
    }

    void ToggleSelectedGrade(int index_focused_stage)
    {
        _transform_focused_easy.gameObject.SetActive(index_focused_stage == 0);
        _transform_focused_normal.gameObject.SetActive(index_focused_stage == 1);
        _transform_focused_hard.gameObject.SetActive(index_focused_stage == 2);
    }

    /// <summary>
    /// Only the current tab's marker stays active; None hides all three.
    /// </summary>
    void ToggleSelectedGrade(DifficultyTabState tab_state)
    {
        _transform_focused_easy.gameObject.SetActive(tab_state == DifficultyTabState.Easy);
        _transform_focused_normal.gameObject.SetActive(tab_state == DifficultyTabState.Normal);
        _transform_focused_hard.gameObject.SetActive(tab_state == DifficultyTabState.Hard);
    }
    
    void UpdateClearState(MissionDataSet mission_data)
    {
        // Reads list_stage_data entries 0 to 2 as easy, normal and hard, so every set needs at
        // least three stages.
        _transform_clear_easy.gameObject.SetActive(UISupportAgent.IsThisMissionCleared(mission_data.list_stage_data[0].stage_id));
        _transform_clear_normal.gameObject.SetActive(UISupportAgent.IsThisMissionCleared(mission_data.list_stage_data[1].stage_id));
        _transform_clear_hard.gameObject.SetActive(UISupportAgent.IsThisMissionCleared(mission_data.list_stage_data[2].stage_id));
    }

    /// <summary>
    /// Stopping the coroutines keeps the midnight timer of a closed menu from calling
    /// OnActivateMenu.
    /// </summary>
    public void OnCloseMenu()
    {
        // 현재 실행하고 있는 모든 코루틴을 꺼줌
        // C# 에서는 모든 콜백을 끄는 방법은 "StopAllCoroutines" 밖에 없지 않을까..
        StopAllCoroutines();
    }
    


    //--------------------------------------------------
    // method: Life Cycle

    void Start()
    {
    }

    void Update()
    {
    }



    // 미션 컴포넌트에서 날라옴
    void OnSelctedThisMission(int selected_stage_id)
    {
        // 테이블 내부에 1-1, 2-1 모드에 따라서 구분되어 있으므로,
        // 이에 맞춰서 idx 값을 가져와서 집어넣어 준다.
        int selected_idx = -1;
        // A set is matched by its first (easy) stage id, so a click matches only when the
        // component reports that id.
        for(int i=0, i_max = _list_mission_data.Count; i<i_max; ++i)
        {
            if(_list_mission_data[i].list_stage_data[0].stage_id == selected_stage_id)
            {
                selected_idx = i;
                break;
            }
        }

        // 이상한 데이터가 들어옴
        if(selected_idx < 0)
            return;

        // 같은 인덱스를 또 누르는 것은 막자
        if(selected_idx == _focused_mission_index)
            return;

        // Reached only for a valid set that differs from the current focus, so the sound plays
        // only when the view actually changes.
        UISupportAgent.PlayNormalButtonSound();

        _focused_mission_index = selected_idx;
        UpdateSelectionMarkInMissionComponentScroll(_focused_mission_index);

        MissionDataSet target_mission = _list_mission_data[_focused_mission_index];
        // Switching sets re-applies the auto-focus rule; the tab chosen on the previous set is not
        // kept.
        _tab_state = (DifficultyTabState)GetStageIindexInMissionSetForAutoFocused(target_mission);

        UpdateStageSectionAsSelectedState(_focused_mission_index, _tab_state);
    }

    /// <summary>
    /// Same rule as the index version but returns the stage id; with clear states [true, false,
    /// false] it returns the normal stage's id. An empty stage list reaches Count - 1 = -1 as an
    /// index.
    /// </summary>
    int GetStageIdInMissionSetForAutoFocused(MissionDataSet mission_data)
    {
        // 자동 포커싱 규칙
        // 순서대로 검사해서 가장 낮은 난이도 clear하지 않은 것을 먼저 보여준다. 
        // 다 깼으면 제일 마지막, 가장 높은 난이도를 보여준다.
        for(int i=0; i<mission_data.list_stage_data.Count; ++i)
        {
            if(UISupportAgent.IsThisMissionCleared(mission_data.list_stage_data[i].stage_id) == false)
                return mission_data.list_stage_data[i].stage_id;
        }

        return mission_data.list_stage_data[mission_data.list_stage_data.Count - 1].stage_id;
    }

    /// <summary>
    /// Returns the first uncleared index. Clear states [true, true, false] give 2, and all cleared
    /// also gives the last index, 2 for three stages.
    /// </summary>
    int GetStageIindexInMissionSetForAutoFocused(MissionDataSet mission_data)
    {
        // 자동 포커싱 규칙
        // 순서대로 검사해서 가장 낮은 난이도 clear하지 않은 것을 먼저 보여준다. 
        // 다 깼으면 제일 마지막, 가장 높은 난이도를 보여준다.
        for(int i=0; i<mission_data.list_stage_data.Count; ++i)
        {
            if(UISupportAgent.IsThisMissionCleared(mission_data.list_stage_data[i].stage_id) == false)
                return i;
        }

        return mission_data.list_stage_data.Count - 1;
    }


    public void OnTap_BtnDifficultyEasy()
    {
        // Tapping the tab that is already open is ignored, with no sound and no refresh; the
        // normal and hard handlers follow the same pattern.
        if(_tab_state == DifficultyTabState.Easy)
            return;

        UISupportAgent.PlayNormalButtonSound();

        _tab_state = DifficultyTabState.Easy;

        UpdateStageSectionAsSelectedState(_focused_mission_index, _tab_state);
    }

    public void OnTap_BtnDifficultyNormal()
    {
        if(_tab_state == DifficultyTabState.Normal)
            return;

        UISupportAgent.PlayNormalButtonSound();

        _tab_state = DifficultyTabState.Normal;

        UpdateStageSectionAsSelectedState(_focused_mission_index, _tab_state);
    }

    public void OnTap_BtnDifficultyHard()
    {
        if(_tab_state == DifficultyTabState.Hard)
            return;

        UISupportAgent.PlayNormalButtonSound();

        _tab_state = DifficultyTabState.Hard;

        UpdateStageSectionAsSelectedState(_focused_mission_index, _tab_state);
    }

    public void OnClick_BtnBack()
    {
        // The menu closes, control returns to the previous menu, and mission mode ends in that
        // order.
        CloseMenu();
        UISupportAgent.ReturnPreviousMenu(GetCurrentMenuType());

        GlobalUIAgent.instance.OnEndMissionMode();
    }

    void CloseMenu()
    {
        UISupportAgent.PlayNormalButtonSound();
        GlobalUIAgent.instance.CloseMenu(gameObject);
    }

    public void OnClick_BtnStartGame()
    {
        UISupportAgent.PlayNextButtonSound();   
        // The restrictions step below reads the selected stage id that the last
        // UpdateStageSectionAsSelectedState stored; the game-ready menu then opens exclusively,
        // and the start time is recorded.
        CloseMenu();

        DoProcessForStageCondition();       

        GlobalUIAgent.instance.OpenMenu(MenuType.Menu_GameReady, MenuStyle.Exclusive);
        GlobalUIAgent.instance.SetStartTimeDailyMission(DateTime.Now);
    }

    // 제한사항 있는 스테이지면 퀵플레이어로 선수를 제거하고 게임을 시작해 준다.
    void DoProcessForStageCondition()
    {
        // Uses the stage id from the most recent selection in this menu.
        TableStage stage_data = UISupportAgent.GetTableStage(GlobalUIAgent.instance.selected_stage_id);
        TableCustommission mission_data = UISupportAgent.GetTableCustomMission(stage_data.custom_mission_id);

        // 첫 번째 선수 제한 조건
        if(UISupportAgent.IsPlayerRestriction(mission_data) == true)
        {
            // Places the mission's required player first in the team.
            UserDataManager.instance.SetFirstPlayerInTeam(mission_data.player_id);
        }

        // 두 번째 선수 제한 조건
        if(UISupportAgent.IsRestrictionForSubPlayer(mission_data) == true)
        {
            UserDataManager.instance.RemoveSecondPlayerInTeam();            
        }
    }

    public void OnClick_BtnShowMissionReward()
    {
        UISupportAgent.PlayNormalButtonSound();

        // Opens over this menu as a floating menu without closing it.
        GlobalUIAgent.instance.OpenMenu(MenuType.Menu_MissionProgress, MenuStyle.Floating);
    }

    


    /// <summary>
    /// The values double as list indices through an int cast; only None falls outside the stage
    /// range.
    /// </summary>
    private enum DifficultyTabState
    {
        None = -1,

        Easy,
        Normal,
        Hard,
    }
}
