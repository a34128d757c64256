/*
 * Keeps one scene-wide UI controller reachable through Inst. It opens, tracks and closes menu
 * GameObjects, keeps a back-navigation stack of menu types, drives the connecting and loading
 * overlays, and holds many cross-screen flags and selections that other screens set and read. Each
 * menu is created through ObjectFactory with a fresh uid, stored in _menu_dic by that uid, and
 * listed as either an exclusive or a floating pair of type and uid; every close path ends in
 * CloseMenu(GameObject), which removes the uid from both places. The navigation stack
 * _stack_ui_menu is separate from the open-menu lists: the SetMenuStackFor helpers rebuild it and
 * the back-button handlers consume it. Awake must run before any caller uses Inst, and Start links
 * the connecting overlay.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

public class GlobalUIAgent : MonoBehaviour
{
    /// <summary>
    /// Last uid handed out by GenerateUID; pre-incremented, so the first uid is 1.
    /// </summary>
    long _uid_generator;

    /// <summary>
    /// Cached by the ui_root property on first read; several methods read this field directly and
    /// so depend on that property having been read earlier.
    /// </summary>
    Transform _ui_root;
    Camera _ui_camera;

    /// <summary>
    /// Parent transform for pooled menu objects, created once in Awake.
    /// </summary>
    Transform _obj_pool_root;

    Transform _panel_loading;

    /// <summary>
    /// Every open menu object, keyed by its uid, whether it is exclusive or floating.
    /// </summary>
    Dictionary<long, GameObject> _menu_dic = new Dictionary<long, GameObject>();
    
    /// <summary>
    /// Exclusive menus as (type, uid) pairs in the order they were opened; OpenMenu looks here to
    /// reuse a menu of the same type instead of creating a second one.
    /// </summary>
    List<KeyValuePair<MenuType, long>> _menu_map_stack = new List<KeyValuePair<MenuType, long>>();
    /// <summary>
    /// Floating menus (popups, message boxes, the pause panel) as (type, uid) pairs; the back
    /// button closes all of these before it touches the navigation stack.
    /// </summary>
    List<KeyValuePair<MenuType, long>> _menu_floating_list = new List<KeyValuePair<MenuType, long>>();
    /// <summary>
    /// Navigation history of menu types used for back navigation; it holds types only, not open
    /// objects, and may list menus that are not currently open.
    /// </summary>
    Stack<MenuType> _stack_ui_menu = new Stack<MenuType>();

    /// <summary>
    /// Menu to show when returning from a game, set by the SetMenuTo methods and read through
    /// GetMenuToStartGameContextMenu.
    /// </summary>
    MenuType _menu_target = MenuType.Menu_Lobby;

    bool _is_first_game = true;
    bool _on_start_game = true;

    /// <summary>
    /// Assigned in Awake and cleared in OnDestroy; the two accessors below return the same value.
    /// </summary>
    public static GlobalUIAgent Inst { get; protected set; }

    public static GlobalUIAgent GetInstance()
    {
        return Inst;
    }

    public static GlobalUIAgent instance
    {
        get { return Inst; }
    }

    public bool on_connecting
    {
        get { return _on_connecting; }
    }

    public bool on_msg_box { get; set; }


    /// <summary>
    /// Returns the target chosen by the last SetMenuTo call, or Menu_Lobby if none has been made.
    /// </summary>
    public MenuType GetMenuToStartGameContextMenu()
    {
        return _menu_target;
    }

    /// <summary>
    /// Each SetMenuTo method pairs a target menu with a matching navigation stack so that back
    /// navigation from the target leads through the expected screens; this one leaves only
    /// Menu_Lobby on the stack.
    /// </summary>
    public void SetMenuToLobby()
    {
        _menu_target = MenuType.Menu_Lobby;
        RefreshMenuStack();
    }

    public void SetMenuToSelectStage()
    {
        // The stack built here ends at Menu_SelectLeague, so the stage menu itself is not on it.
        _menu_target = MenuType.Menu_SelectStage;
        SetMenuStackForSelectStage();
    }

    public void SetMenuToGameReady()
    {
        // The target is not pushed: the stack ends Lobby, SelectLeague, SelectStage.
        _menu_target = MenuType.Menu_GameReady;
        SetMenuStackForSelectGameReady();
    }

    public void SetMenuToSelectLeague()
    {
        _menu_target = MenuType.Menu_SelectLeague;
        SetMenuStackForSelectLeague();
    }

    public void SetMenuToSelectMission()
    {
        _menu_target = MenuType.Menu_SelectCustomMission;
        SetMenuStackForSelectMission();
    }

    public void SetMenuToDailyMission()
    {
        _menu_target = MenuType.Menu_DailyMission;
        SetMenuStackForDailyMission();
    }

    public void SetMenuToGameReadyInMission()
    {
        // Same target as SetMenuToGameReady, but here the stack is Lobby, DailyMission, GameReady,
        // so the target sits on top.
        _menu_target = MenuType.Menu_GameReady;
        SetMenuStackForSelectGameReadyInMission();
    }


    public bool is_first_game
    {
        get { return _is_first_game; }
    }

    public void SetFirstGameFlag(bool is_first_game)
    {
        _is_first_game = is_first_game;
    }


    public bool on_start_game
    {
        get { return _on_start_game; }
    }

    public void GameStarted()
    {
        _on_start_game = false;
    }

    /// <summary>
    /// Set by HaveLogInReward and cleared by ShowLogInRewardAlarm, so the alarm is consumed once
    /// per reward.
    /// </summary>
    bool _have_log_in_reward;
    public bool have_log_in_reward
    {
        get { return _have_log_in_reward; }
    }

    public void HaveLogInReward()
    {
        _have_log_in_reward = true;
    }

    public void ShowLogInRewardAlarm()
    {
        _have_log_in_reward = false;
    }


    ShopType _shop_selected;
    public ShopType shop_selected
    {
        get { return _shop_selected; }
    }

    public void ShopOpened(ShopType shop_type)
    {
        _shop_selected = shop_type;
    }

    /// <summary>
    /// ShopType.None marks that no shop tab is remembered.
    /// </summary>
    public void RefreshShop()
    {
        _shop_selected = ShopType.None;
    }


    int _shop_id;
    public int shop_id
    {
        get { return _shop_id; }
    }

    public void SetShopSelected(int shop_id)
    {
        _shop_id = shop_id;
    }


    /// <summary>
    /// Raised when the shop is opened from the player management panel and lowered by OnEndShop;
    /// the setter allows direct writes as well.
    /// </summary>
    bool _shop_need_to_focuse_player;
    public bool shop_need_to_focuse_player
    {
        get { return _shop_need_to_focuse_player; }
        set { _shop_need_to_focuse_player = value; }
    }

    public void OnCalledShopFromPlayerManagerPanel()
    {
        _shop_need_to_focuse_player = true;
    }

    public void OnEndShop()
    {
        _shop_need_to_focuse_player = false;
    }


    int _selected_league_id;
    int _selected_stage_id;

    public int selected_league_id
    {
        get
        {
            return _selected_league_id;
        }
    }

    /// <summary>
    /// Stores the league both here and in UserInfoObj's user info, cast to KeyTableEnum, so the two
    /// stay in step; UserInfoObj.Inst must exist when this is called.
    /// </summary>
    public void SetSelectedLeague(int league_id)
    {
        _selected_league_id = league_id;
        UserInfoObj.Inst.userInfo.selected_league = (ZaltaRix.SoccerKingLeague.Common.KeyTableEnum) league_id;
    }

    public int selected_stage_id
    {
        get
        {
            return _selected_stage_id;
        }
    }

    /// <summary>
    /// Like SetSelectedLeague, writes the stage id both here and into the user info as a
    /// KeyTableEnum.
    /// </summary>
    public void SetSelectedStage(int stage_id)
    {
        _selected_stage_id = stage_id;
        UserInfoObj.Inst.userInfo.selected_stage = (ZaltaRix.SoccerKingLeague.Common.KeyTableEnum) stage_id;
    }

    /// <summary>
    /// Zero is written to both copies as the "no stage selected" value.
    /// </summary>
    public void ResetSelectedStage()
    {
        _selected_stage_id = 0;
        UserInfoObj.Inst.userInfo.selected_stage = 0;
    }


    /// <summary>
    /// True when the stage menu should pick the highest playable stage, false when it keeps the
    /// user's own pick.
    /// </summary>
    bool _select_stage_playable_max;
    public bool select_stage_playable_max
    {
        get { return _select_stage_playable_max; }
    }

    public void SelectStagePlayableMax()
    {
        _select_stage_playable_max = true;
    }

    public void SelectStageSelectedByUser()
    {
        _select_stage_playable_max = false;
    }


    bool _on_action_to_move_next_stage;
    public bool on_action_to_move_next_stage
    {
        get { return _on_action_to_move_next_stage; }
    }

    public void OnDemandActionToMoveNextStage()
    {
        _on_action_to_move_next_stage = true;
    }

    public void OnEndedActionToMoveNextStage()
    {
        _on_action_to_move_next_stage = false;
    }


    int _starting_point_stage_id;
    public int starting_point_stage_id
    {
        get { return _starting_point_stage_id; }
    }

    public void SetStartingPointStageId(int stage_id)
    {
        _starting_point_stage_id = stage_id;
    }


    int _trainer_focused;
    public int trainer_focused
    {
        get { return _trainer_focused; }
    }

    public void SetTrainerFocused(int trainer_id)
    {
        _trainer_focused = trainer_id;
    }


    TeamMemeberType _team_member_type_to_buy;
    public TeamMemeberType team_member_type_to_buy
    {
        get { return _team_member_type_to_buy; }
    }

    public void SetTeamMemberTypeToBuy(TeamMemeberType team_member_type)
    {
        _team_member_type_to_buy = team_member_type;
    }


    int _team_member_id_to_buy;
    public int team_member_id_to_buy
    {
        get { return _team_member_id_to_buy; }
    }

    public void SetTeamMemberIdToBuy(int char_id)
    {
        _team_member_id_to_buy = char_id;
    }


    bool _max_league_and_stage_update;
    public bool max_league_and_stage_update
    {
        get { return _max_league_and_stage_update; }
    }

    public void MaxLeagueAndStageUpdated()
    {
        _max_league_and_stage_update = true;
    }

    public void RefreshMaxLeagueAndStage()
    {
        _max_league_and_stage_update = false;
    }


    bool _on_mission_mode;
    public bool on_mission_mode
    {
        get { return _on_mission_mode; }
    }

    public void OnStartMissionMode()
    {
        _on_mission_mode = true;
    }

    public void OnEndMissionMode()
    {
        _on_mission_mode = false;
    }

    /// <summary>
    /// Same effect as OnEndMissionMode; both only lower the flag.
    /// </summary>
    public void ResetMissionMode()
    {
        _on_mission_mode = false;
    }


    /// <summary>
    /// Starts at construction time, so the first interval is measured from when this component was
    /// created, not from the first ad.
    /// </summary>
    DateTime _last_time_show_ads = DateTime.Now;
    public DateTime last_time_show_ads
    {
        get { return _last_time_show_ads; }
    }

    public void OnShowAds()
    {
        _last_time_show_ads = DateTime.Now;
    }


    /// <summary>
    /// Defaults to true, so a custom mission is treated as opened from the lobby until
    /// SetMissionFlagOnMission is called.
    /// </summary>
    bool _custom_mission_called_from_lobby = true;
    public bool custom_mission_called_from_lobby
    {
        get { return _custom_mission_called_from_lobby; }
    }

    public void SetMissionFlagOnLobby()
    {
        _custom_mission_called_from_lobby = true;
    }

    public void SetMissionFlagOnMission()
    {
        _custom_mission_called_from_lobby = false;
    }


    bool _able_to_lease_doctor_by_coin;
    bool _able_to_lease_doctor_by_see_ad;
    public bool able_to_lease_doctor_by_coin
    {
        get { return _able_to_lease_doctor_by_coin; }
    }

    public bool able_to_lease_doctor_by_see_ad
    {
        get { return _able_to_lease_doctor_by_see_ad; }
    }

    /// <summary>
    /// The two lease flags are always written as opposites: passing true allows only the ad route,
    /// false allows only the coin route.
    /// </summary>
    public void SetConditionToLeaseDoctor(bool able_to_see_ad)
    {
        _able_to_lease_doctor_by_coin = !able_to_see_ad;
        _able_to_lease_doctor_by_see_ad = able_to_see_ad;
    }


    bool _displayed_first_sale_popup;
    public bool displayed_first_sale_popup
    {
        get { return _displayed_first_sale_popup; }
    }

    public void OnShowSalePopup()
    {
        _displayed_first_sale_popup = true;
    }


    bool _displayed_event_popup;
    public bool displayed_event_popup
    {
        get { return _displayed_event_popup; }
    }

    public void OnShowEventPopup()
    {
        _displayed_event_popup = true;
    }


    bool _just_loaded_autosave_data_from_setting;
    public bool just_loaded_auto_save_data_from_setting
    {
        get { return _just_loaded_autosave_data_from_setting; }
    }

    public void ToggleLoadingAutoSaveDataStateFromMenuSetting(bool just_loaded)
    {
        _just_loaded_autosave_data_from_setting = just_loaded;
    }


    bool _just_loaded_autosave_data_from_popup;
    public bool just_loaded_auto_save_data_from_popup
    {
        get { return _just_loaded_autosave_data_from_popup; }
    }

    public void ToggleLoadingAutoSaveDataStateFromPopup(bool just_loaded)
    {
        _just_loaded_autosave_data_from_popup = just_loaded;
    }


    /// <summary>
    /// Milliseconds measured in UpdateAppPlayedTime; it is reset to 0 right after each report, so
    /// it only holds a value inside that call.
    /// </summary>
    long _time_app_playing = 0;
    bool _on_pause_panel = false;
    bool _on_progress_exit_to_outgame;
    bool _on_progress_lease_player;

    bool _just_finished_lease_player;
    bool _on_asking_lease_player_buying;
    /// <summary>
    /// Player id offered as the free lease, fixed at PLAYER_GRIMBOY; no setter exists.
    /// </summary>
    int _free_lease_player = (int)KeyTableEnum.PLAYER_GRIMBOY;
    bool _moved_to_player_managing_panel;

    /// <summary>
    /// Incremented after each game by IncreaseGameCountToShowAdsAtResult and read by
    /// IsConditionToShowResultAd.
    /// </summary>
    int _game_played_count;

    bool _newly_completed_daily_mission;
    TableMissionreward _table_mission_reward;

    bool _on_connecting_for_save_to_google;
    bool _on_half_sale_player;

    /// <summary>
    /// Start of the current play-time interval, reset by OnStartApp and after each
    /// UpdateAppPlayedTime report.
    /// </summary>
    DateTime _time_app_play_recorded = DateTime.Now;
    /// <summary>
    /// Default DateTime value until SetStartTimeDailyMission stores a real time.
    /// </summary>
    DateTime _start_time_daily_mission = new DateTime();

    public bool on_pause_panel
    {
        get { return _on_pause_panel; }
    }

    public void PausePanelOn()
    {
        _on_pause_panel = true;
    }

    public void PausePanelOff()
    {
        _on_pause_panel = false;
    }


    public bool on_progress_exit_to_outgame
    {
        get { return _on_progress_exit_to_outgame; } 
    }

    /// <summary>
    /// While this flag is set, OpenResultPanel returns without opening anything; EnterToInGame
    /// clears it.
    /// </summary>
    public void ExitToOutGameFromPausePanel()
    {
        _on_progress_exit_to_outgame = true;
    }

    public void EnterToInGame()
    {
        _on_progress_exit_to_outgame = false;
    }


    public int free_lease_player
    {
        get { return _free_lease_player; }
    }

    public bool on_progress_lease_player
    {
        get { return _on_progress_lease_player; }
    }

    public void StartedProgressToLeasePlayer()
    {
        _on_progress_lease_player = true;
    }

    public void EndedProgressToLeasePlayer()
    {
        _on_progress_lease_player = false;   
    }

    public bool just_finished_lease_player
    {
        get { return _just_finished_lease_player; } 
    }

    public void JustFinishedLeasePlayer()
    {
        _just_finished_lease_player = true;
    }

    public void ShownEndLesePlayerFreePanel()   // only once
    {
        _just_finished_lease_player = false;
    }

    public bool on_asking_lease_player_buying
    {
        get { return _on_asking_lease_player_buying; }
    }

    /// <summary>
    /// Marks that the end-of-free-lease popup is asking the user to buy;
    /// OnClosedEndLeasePlayerFreePanel clears it.
    /// </summary>
    public void OnPopupEndLeasePlayerFreePanel()
    {
        _on_asking_lease_player_buying = true;
    }

    public void OnClosedEndLeasePlayerFreePanel()
    {
        _on_asking_lease_player_buying = false;
    }


    public bool moved_to_player_managing_panel
    {
        get { return _moved_to_player_managing_panel; }
    }

    public void OnMovedToPlayerManagingPanel()
    {
        _moved_to_player_managing_panel = true;
    }

    public void OnExitFromPlayerManagingPanel()
    {
        _moved_to_player_managing_panel = false;
    }


    public void IncreaseGameCountToShowAdsAtResult()
    {
        _game_played_count++;
    }

    /// <summary>
    /// True when the count is even. It starts at 0, so this is true before any increment; after 1
    /// game it is false, after 2 true, after 3 false.
    /// </summary>
    public bool IsConditionToShowResultAd()
    {
        return _game_played_count % 2 == 0;
    }


    public bool newly_completed_daily_mission
    {
        get { return _newly_completed_daily_mission; }
    }

    public void OnCompletedNewlyDailyMission()
    {
        _newly_completed_daily_mission = true;
    }

    public void OnDisplayedDailyMissionComplete()
    {
        _newly_completed_daily_mission = false;
    }


    public TableMissionreward table_mission_reward
    {
        get { return _table_mission_reward; }
    }

    public void UpdateTableMissionRewardNewlyCompleted(TableMissionreward table_mission_reward)
    {
        _table_mission_reward = table_mission_reward;
    }


    public DateTime start_time_daily_mission
    {
        get { return _start_time_daily_mission; }
    }

    public void SetStartTimeDailyMission(DateTime current_time)
    {
        _start_time_daily_mission = current_time;
    }


    public bool on_connecting_for_save_to_google
    {
        get { return _on_connecting_for_save_to_google; }
    }

    public void OnStartConnectingForSaveToGoogle()
    {
        _on_connecting_for_save_to_google = true;
    }

    public void OnEndConnectingForSaveToGoogle()
    {
        _on_connecting_for_save_to_google = false;
    }


    public bool on_half_sale_player
    {
        get { return _on_half_sale_player; }
    }

    public void SetHalfSalePlayer(bool on_half_sale_player)
    {
        _on_half_sale_player = on_half_sale_player;
    }


    /// <summary>
    /// Called from Start, so play time counts from when this component starts.
    /// </summary>
    public void OnStartApp()
    {
        _time_app_playing = 0;
        _time_app_play_recorded = DateTime.Now;
    }

    /// <summary>
    /// Reports the time since the last recorded moment and starts a new interval. Example: recorded
    /// at 10:00:00.000 and called at 10:00:02.500 adds 2500 ms to UserDataManager, then records
    /// 10:00:02.500 as the new start.
    /// </summary>
    public void UpdateAppPlayedTime()
    {
        _time_app_playing = (long) (DateTime.Now - _time_app_play_recorded).TotalMilliseconds;
        UserDataManager.instance.AddAppPlayedTime(_time_app_playing);

        _time_app_play_recorded = DateTime.Now;
        _time_app_playing = 0;
    }


    public bool is_menu_context { get; set; }


    /// <summary>
    /// Looks up the object named "UI Root" once and caches it; a null field makes the next read
    /// look it up again.
    /// </summary>
    public Transform ui_root
    {
        get
        {
            if (_ui_root == null)
            {
			    _ui_root = GameObject.Find ("UI Root").transform;
            }
            return _ui_root;
        }
    }

    /// <summary>
    /// Finds the child named "Camera" under the UI root on first use and caches its Camera
    /// component.
    /// </summary>
    public Camera ui_camera
    {
        get
        {
            if (_ui_camera == null)
            {
                _ui_camera = ui_root.FindChild("Camera").GetComponent<Camera>();
            }
            return _ui_camera;
        }
    }

    /// <summary>
    /// Set once in Awake by CreateObjectPoolRoot; reads before Awake see null.
    /// </summary>
    public Transform obj_pool_root
    {
        get
        {
            return _obj_pool_root;
        }
    }


    int _char_selected_in_menu_player_management;
    public int char_selected_in_menu_player_management
    {
        get { return _char_selected_in_menu_player_management; }
    }

    public void SetCharSelectedInMenuPlayerManagement(int char_id)
    {
        _char_selected_in_menu_player_management = char_id;
    }


    bool _on_show_char_possessed;
    public bool on_show_char_possessed
    {
        get { return _on_show_char_possessed; }
    }

    public void OnDemandShowCharPossessedFromShop()
    {
        _on_show_char_possessed = true;
    }

    public void OnEndedShowCharPossessedFromShop()
    {
        _on_show_char_possessed = false;
    }
    

    int _playable_max_stage_id;
    public int playable_max_stage_id
    {
        get { return _playable_max_stage_id; }
    }

    public void SetPlayableMaxStageId(int stage_id)
    {
        _playable_max_stage_id = stage_id;
    }


    int _playable_max_league_id;
    public int playable_max_league_id
    {
        get { return _playable_max_league_id; }
    }

    public void SetPlayableMaxLeagueId(int league_id)
    {
        _playable_max_league_id = league_id;
    }


    /// <summary>
    /// Picks, among the leagues and stages in the user's data, the ones with the highest
    /// sort_index, starting from LEAGUE_001 and STAGE_01 as the floor. A table entry replaces the
    /// current pick only when its sort_index is strictly greater, so on a tie the earlier one
    /// stays. Example: floor sort_index 1 and list entries with 3, 5, 5 give the first entry with
    /// 5. A null list or entries with no table row leave the floor in place.
    /// </summary>
    public void SetMaxPlayableLeagueAndStageAtGameStart()
    {
        int temp_league_id = (int)KeyEnum_TableLeague.LEAGUE_001;
        // The floor league's table row must exist, because its sort_index is read without a null
        // check.
        int temp_sort_index = UISupportAgent.GetTableLeague(temp_league_id).sort_index;

        List<LeagueData> league_data_list = UserDataManager.instance.league_data_list;
        if (league_data_list != null)
        {
            int size = league_data_list.Count;
            for (int i = 0; i < size; i++)
            {
                TableLeague temp_table_league = UISupportAgent.GetTableLeague((int) league_data_list[i].league_id);
                if (temp_table_league != null)
                {
                    if (temp_table_league.sort_index > temp_sort_index)
                    {
                        temp_league_id = temp_table_league.league_id;
                        temp_sort_index = temp_table_league.sort_index;
                    }
                }
            }
        }

        instance.SetPlayableMaxLeagueId(temp_league_id);


        int temp_stage_id = (int)KeyEnum_TableStage.STAGE_01;
        // Same scan as above, applied to the stage list with its own floor.
        int temp_sort_index2 = UISupportAgent.GetTableStage(temp_stage_id).sort_index;

        List<StageData> stage_data_list = UserDataManager.instance.stage_data_list;
        if (stage_data_list != null)    
        {
            int size = stage_data_list.Count;
            for (int i = 0; i < size; i++)
            {
                TableStage temp_table_stage = UISupportAgent.GetTableStage((int) stage_data_list[i].stage_id);
                if (temp_table_stage != null)
                {
                    if (temp_table_stage.sort_index > temp_sort_index2)
                    {
                        temp_stage_id = temp_table_stage.stage_id;
                        temp_sort_index2 = temp_table_stage.sort_index;
                    }
                }
            }
        }

        instance.SetPlayableMaxStageId(temp_stage_id);
    }

    /// <summary>
    /// Moves the selection to the next stage of current_stage, whose table row must exist. The
    /// stage id is written even when the next stage has no table row; the league changes only when
    /// that row exists and belongs to a different league than the current stage.
    /// </summary>
    public void OnChangeSelectedStageToNextStage(int current_stage)
    {
        TableStage temp_table_stage = UISupportAgent.GetTableStage(current_stage);
        SetSelectedStage(temp_table_stage.next_stage_id);

        TableStage temp_table_stage2 = UISupportAgent.GetTableStage(temp_table_stage.next_stage_id);
        if (temp_table_stage2 != null)
        {
            if (temp_table_stage.league_id != temp_table_stage2.league_id)
            {
                SetSelectedLeague(temp_table_stage2.league_id);
            }
        }
    }


    /// <summary>
    /// Finds panel_loading under the cached _ui_root on first use, shows it, then broadcasts so
    /// listeners refresh the start tip; _ui_root must already be set by the ui_root property.
    /// </summary>
    public void OnCallingLoadingPanel()
    {
        if (_panel_loading == null)
        {
            _panel_loading = _ui_root.FindChild("panel_loading").transform;
        }
        
        _panel_loading.gameObject.SetActive(true);
        Messenger.Broadcast("update_tip_for_game_start");
    }

    public void OnHidingLoadingPanel()
    {
        if (_panel_loading == null)
        {
            _panel_loading = _ui_root.FindChild("panel_loading").transform;
        }

        _panel_loading.gameObject.SetActive(false);
    }


    /// <summary>
    /// Uses the cached field, not the property, so nothing is hidden if the UI root was never
    /// looked up.
    /// </summary>
    public void SleepOutGameUI()
    {
        if (_ui_root != null)
        {
            _ui_root.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// On the first call the 3D lobby scene is loaded in the background; once it has loaded and
    /// been found, later calls only reactivate it.
    /// </summary>
    public void WakeUpOutGameUI()
    {
        if (_ui_root != null)
        {
            _ui_root.gameObject.SetActive(true);
        }

        if (_go_stadium_background == null)
        {
            StartCoroutine(LoadLobby_3D_Back());
        }
        else
        {
            ActivateUIStadiumBackground();
        }
    }


    GameObject _go_stadium_background;
    /// <summary>
    /// Waits for the additive load of "lobby_3d_back", then keeps the object tagged "Stadium" and
    /// destroys the one tagged "launcher_image".
    /// </summary>
    IEnumerator LoadLobby_3D_Back()
    {
        AsyncOperation async_stadium = Application.LoadLevelAdditiveAsync("lobby_3d_back");
        while (async_stadium.isDone == false)
        {
            yield return null;
        }
        yield return async_stadium;

        _go_stadium_background = GameObject.FindWithTag("Stadium");
        GameObject ui_root_launcher = GameObject.FindWithTag("launcher_image");

        Destroy(ui_root_launcher);
    }

    /// <summary>
    /// Both methods require the stadium background to have finished loading, since they dereference
    /// _go_stadium_background.
    /// </summary>
    private void ActivateUIStadiumBackground()
    {
        _go_stadium_background.SetActive(true);
    }

    public void DeactivateUIStadiumBackground()
    {
        _go_stadium_background.SetActive(false);
    }

    /// <summary>
    /// Resets the navigation history to just Menu_Lobby; every SetMenuStackFor helper starts from
    /// this.
    /// </summary>
    public void RefreshMenuStack()
    {
        _stack_ui_menu.Clear();
        _stack_ui_menu.Push(MenuType.Menu_Lobby);
    }

    public void SetMenuStackForSelectLeague()
    {
        RefreshMenuStack();

        StackMenu(MenuType.Menu_SelectLeague);
    }

    /// <summary>
    /// Pushes Menu_SelectLeague after Lobby, leaving the stack as Lobby, SelectLeague.
    /// </summary>
    public void SetMenuStackForSelectStage()
    {
        RefreshMenuStack();

        StackMenu(MenuType.Menu_SelectLeague);
    }

    public void SetMenuStackForSelectMission()
    {
        RefreshMenuStack();

        StackMenu(MenuType.Menu_SelectCustomMission);
    }

    public void SetMenuStackForDailyMission()
    {
        RefreshMenuStack();

        StackMenu(MenuType.Menu_DailyMission);
    }

    /// <summary>
    /// Builds Lobby, SelectLeague, then SelectStage on top.
    /// </summary>
    public void SetMenuStackForSelectGameReady()
    {
        SetMenuStackForSelectStage();

        StackMenu(MenuType.Menu_SelectStage);
    }

    /// <summary>
    /// Builds Lobby, DailyMission, then GameReady on top.
    /// </summary>
    public void SetMenuStackForSelectGameReadyInMission()
    {
        SetMenuStackForDailyMission();

        StackMenu(MenuType.Menu_GameReady);
    }

    /// <summary>
    /// Only exclusive menus enter the navigation history; floating menus are ignored here.
    /// </summary>
    public void StackMenu(MenuType menu_type, MenuStyle menu_style = MenuStyle.Exclusive)
    {
        if (menu_style == MenuStyle.Exclusive)
        {
            _stack_ui_menu.Push(menu_type);
        }
    }

    /// <summary>
    /// Popping an empty Stack throws; the exception is caught, so popping when empty does nothing.
    /// </summary>
    public void PopMenu()
    {
        try
        {
            _stack_ui_menu.Pop();
        }
        catch (Exception)
        {
            ;
        }
    }

    /// <summary>
    /// Returns MenuType.Invalid instead of throwing when the stack is empty.
    /// </summary>
    public MenuType GetCurrentMenuAndRemove()
    {
        try
        {
            return _stack_ui_menu.Pop();
        }
        catch (Exception)
        {
            return MenuType.Invalid;
        }
    }

    /// <summary>
    /// Peek without removing; MenuType.Invalid on an empty stack.
    /// </summary>
    public MenuType GetCurrentMenuWithoutRemoving()
    {
        try
        {
            return _stack_ui_menu.Peek();
        }
        catch (Exception)
        {
            return MenuType.Invalid;
        }
    }


    /// <summary>
    /// If an exclusive menu of this type is already open, it is sent OnActivateMenu again and no
    /// new object is made. Only the exclusive list is searched, so a floating menu of the same type
    /// does not count. A new menu gets a fresh uid, is registered by uid, and receives
    /// OnActivateMenu one frame later.
    /// </summary>
    public void OpenMenu(MenuType menu_type, MenuStyle menu_style = MenuStyle.Exclusive)
    {
        for (int i=0; i < _menu_map_stack.Count; i++)
        {
            if (_menu_map_stack[i].Key == menu_type)
            {
                ActivateMenu(menu_type);
                return;
            }
        }

        long uid = GenerateUID();
        GameObject menu_obj = ObjectFactory.instance.CreateMenu(menu_type, ResourceLayer.Menu, uid);

        StartCoroutine(RunPendingActivation(menu_obj, menu_type));
        
        _menu_dic.Add(uid, menu_obj);

        if (menu_style == MenuStyle.Exclusive)
        {
            _menu_map_stack.Add(new KeyValuePair<MenuType, long>(menu_type, uid));
        }
        else if (menu_style == MenuStyle.Floating)
        {
            _menu_floating_list.Add(new KeyValuePair<MenuType, long>(menu_type, uid));
        }
    }

    /// <summary>
    /// Follows the same reuse-or-create path as OpenMenu, but builds the object with
    /// CreateInGamePanel.
    /// </summary>
    public void OpenResultPanel(MenuType menu_type, MenuStyle menu_style = MenuStyle.Exclusive)
    {
        // on_progress_exit_to_outgame 상태 체크 - 2015.03.11
        if (_on_progress_exit_to_outgame)       // 인게임 의도하지 않은 상태로 빠짐 상태
        {
            // 결과창을 보지 않는다
            return;
        }

        for (int i = 0; i < _menu_map_stack.Count; i++)
        {
            if (_menu_map_stack[i].Key == menu_type)
            {
                ActivateMenu(menu_type);
                return;
            }
        }

        long uid = GenerateUID();
        GameObject menu_obj = ObjectFactory.instance.CreateInGamePanel(menu_type, ResourceLayer.Menu, uid);  // 일단은 인게임 항목, 베이스 구조
        StartCoroutine(RunPendingActivation(menu_obj, menu_type));

        _menu_dic.Add(uid, menu_obj);

        if (menu_style == MenuStyle.Exclusive)
        {
            _menu_map_stack.Add(new KeyValuePair<MenuType, long>(menu_type, uid));
        }
        else if (menu_style == MenuStyle.Floating)
        {
            _menu_floating_list.Add(new KeyValuePair<MenuType, long>(menu_type, uid));
        }
    }

    /// <summary>
    /// The pause panel is always tracked as floating, so the back button's floating branch closes
    /// it. Reuse is checked only against the exclusive list.
    /// </summary>
    public void OpenPausePanel()
    {
        MenuType menu_type = MenuType.Menu_PausePanel;
        for (int i=0; i < _menu_map_stack.Count; i++)
        {
            if (_menu_map_stack[i].Key == menu_type)
            {
                ActivateMenu(menu_type);
                return;
            }
        }

        long uid = GenerateUID();
        GameObject menu_obj = ObjectFactory.instance.CreateInGamePanel(menu_type, ResourceLayer.Menu, uid);  // 일단은 인게임 항목, 베이스 구조
        StartCoroutine(RunPendingActivation(menu_obj, menu_type));

        _menu_dic.Add(uid, menu_obj);
        _menu_floating_list.Add(new KeyValuePair<MenuType, long>(menu_type, uid));
    }

    // 인게임용
    public void CloseResultPanel(GameObject menu_obj)
    {
        CloseMenu(menu_obj);
    }

    /// <summary>
    /// Every close path ends here. The object must carry a Menu_RootComponent; it is sent
    /// OnCloseMenu first, then handed to ObjectFactory for deletion, and its uid is dropped from
    /// _menu_dic. Only the first list entry with that uid is removed, checking the exclusive list
    /// before the floating list.
    /// </summary>
    public void CloseMenu(GameObject menu_obj)
    {
        Menu_RootComponent temp_com = menu_obj.GetComponent<Menu_RootComponent>();
        menu_obj.SendMessage("OnCloseMenu");

        MenuType menu_type = temp_com.menu_type;
        ObjectFactory.instance.DeleteMenu(menu_type, menu_obj);

        long uid = temp_com.UID;
        _menu_dic.Remove(uid);

        for (int i=0; i < _menu_map_stack.Count; i++)
        {
            if (_menu_map_stack[i].Value == uid)
            {
                _menu_map_stack.RemoveAt(i);
                return;
            }
        }

        for (int i=0; i < _menu_floating_list.Count; i++)
        {
            if (_menu_floating_list[i].Value == uid)
            {
                _menu_floating_list.RemoveAt(i);
                return;
            }
        }
    }

    /// <summary>
    /// Closes the menu registered under uid, or logs a warning when no such uid is open.
    /// </summary>
    public void CloseMenu(long uid)
    {
        GameObject menu_obj;
        if (_menu_dic.TryGetValue(uid, out menu_obj)) { CloseMenu(menu_obj); }
        else { DebugWide.LogWarning("couldn't find the menu to close"); }
    }

    /// <summary>
    /// Closes only one menu of this type: the first exclusive match, or if none, the first floating
    /// match; nothing happens when neither list holds it.
    /// </summary>
    public void CloseMenu(MenuType menu_type)
    {
        for (int i = 0; i < _menu_map_stack.Count; i++)
        {
            if (_menu_map_stack[i].Key == menu_type)
            {
                CloseMenu(_menu_map_stack[i].Value);
                return;
            }
        }

        for (int i=0; i < _menu_floating_list.Count; i++)
        {
            if (_menu_floating_list[i].Key == menu_type)
            {
                CloseMenu(_menu_floating_list[i].Value);
                return;
            }
        }
    }


    /// <summary>
    /// Objects are gathered first and closed afterward, because CloseMenu removes entries from the
    /// same lists that the gathering loops walk. Uids missing from _menu_dic are logged and
    /// skipped.
    /// </summary>
    public void CloseAllMenus()
    {
        List<GameObject> menu_to_close_list = new List<GameObject>();

        for (int i = 0; i < _menu_map_stack.Count; i++)
        {
            long uid = _menu_map_stack[i].Value;
            GameObject menu_obj;

            if (!_menu_dic.TryGetValue(uid, out menu_obj)) { DebugWide.LogWarning("couldn't find the menu to close: " + uid); continue; }

            menu_to_close_list.Add(menu_obj);
        }

        for (int i = 0; i < _menu_floating_list.Count; i++)
        {
            long uid = _menu_floating_list[i].Value;
            GameObject menu_obj;

            if (!_menu_dic.TryGetValue(uid, out menu_obj)) { DebugWide.LogWarning("couldn't find the menu to close: " + uid); continue; }

            menu_to_close_list.Add(menu_obj);
        }

        for (int i = 0; i < menu_to_close_list.Count; i++)
        {
            CloseMenu(menu_to_close_list[i]);
        }
    }


    /// <summary>
    /// Finds the type registered for the object's uid, checking exclusive then floating entries, or
    /// returns MenuType.Invalid.
    /// </summary>
    MenuType GetMenuType(GameObject menu_obj)
    {
        Menu_RootComponent temp_com = menu_obj.GetComponent<Menu_RootComponent>();

        long uid = temp_com.UID;
        for (int i=0; i < _menu_map_stack.Count; i++)
        {
            if (_menu_map_stack[i].Value == uid)
            {
                return _menu_map_stack[i].Key;
            }
        }

        for (int i=0; i < _menu_floating_list.Count; i++)
        {
            if (_menu_floating_list[i].Value == uid)
            {
                return _menu_floating_list[i].Key;
            }
        }

        return MenuType.Invalid;
    }


    /// <summary>
    /// Each call creates a new floating popup on the Global_UI layer, with no check for an existing
    /// menu of the same type, and returns it so the caller can configure it. Activation is delayed
    /// one frame, so that configuration runs before OnActivateMenu.
    /// </summary>
    public GameObject InvokePopupMenu(long invoker_uid, MenuType menu_type)
    {
        long uid = GenerateUID();
        GameObject menu_obj = ObjectFactory.instance.CreateMenu(menu_type, ResourceLayer.Global_UI, uid, is_ignore_reset_pos: true);
        StartCoroutine(RunPendingActivation(menu_obj, menu_type));


        _menu_dic.Add(uid, menu_obj);
        _menu_floating_list.Add(new KeyValuePair<MenuType, long>(menu_type, uid));

        return menu_obj;
    }


    /// <summary>
    /// Sets on_msg_box before the popup exists; nothing in this class lowers it again, other than
    /// through its public setter.
    /// </summary>
    public void OpenMsgbox(MsgboxCallback callback, MsgboxType msgbox_type, string msgbox_text)
    {
        on_msg_box = true;

        GameObject msgbox_top_obj = InvokePopupMenu(0, MenuType.Menu_MsgBox);

        if (msgbox_top_obj)
        {
            Menu_MsgBox script = msgbox_top_obj.GetComponent<Menu_MsgBox>();
            script.Create(callback, msgbox_type, msgbox_text);
        }
    }

    /// <summary>
    /// Both overloads open a new unlock popup and pass either the text or the member info to
    /// Menu_UnlockInfo.Create.
    /// </summary>
    public void OpenUnlockPanel(string msgbox_text)
    {
        GameObject menu_unlock_pannel_prefab = InvokePopupMenu(0, MenuType.Menu_UnlockPanel);

        if (menu_unlock_pannel_prefab)
        {
            Menu_UnlockInfo script = menu_unlock_pannel_prefab.GetComponent<Menu_UnlockInfo>();
            script.Create(msgbox_text);
        }
    }

    public void OpenUnlockPanel(UnlockMemberInfo unlock_member_info)
    {
        GameObject menu_unlock_pannel_prefab = InvokePopupMenu(0, MenuType.Menu_UnlockPanel);

        if (menu_unlock_pannel_prefab)
        {
            Menu_UnlockInfo script = menu_unlock_pannel_prefab.GetComponent<Menu_UnlockInfo>();
            script.Create(unlock_member_info);
        }
    }


    public void CloseMsgbox()
    {

    }


    public void OpenWaiting(bool is_slient_wait = false)
    {

    }

    public void CloseWaiting()
    {

    }

    public void OpenNetworkError()
    {

    }

    public void CloseNetworkError()
    {
    }

    public void OpenLoading()
    {

    }

    public void CloseLoading()
    {
    }


    /// <summary>
    /// Waiting one frame lets the caller finish setting up the new object, such as the Create calls
    /// after InvokePopupMenu, before the menu gets OnActivateMenu.
    /// </summary>
    IEnumerator RunPendingActivation(GameObject menu_obj, MenuType menu_type)
    {
        yield return null;

        menu_obj.SendMessage("OnActivateMenu");
    }

    /// <summary>
    /// Searches exclusive menus only; returns null when the type is not open as exclusive.
    /// </summary>
    public GameObject GetMenuObj(MenuType menu_type)
    {
        for (int i=0; i < _menu_map_stack.Count; i++)
        {
            if (_menu_map_stack[i].Key == menu_type)
            {
                return FindMenuObj(_menu_map_stack[i].Value);
            }
        }

        return null;
    }

    /// <summary>
    /// Sends OnActivateMenu to every exclusive entry of this type, not just the first.
    /// </summary>
    void ActivateMenu(MenuType menu_type)
    {
        for (int i=0; i < _menu_map_stack.Count; i++)
        {
            if (_menu_map_stack[i].Key == menu_type)
            {
                long uid = _menu_map_stack[i].Value;

                GameObject menu_obj = FindMenuObj(uid);
                menu_obj.SendMessage("OnActivateMenu");
            }
        }
    }

    /// <summary>
    /// Returns null when the uid is not registered.
    /// </summary>
    GameObject FindMenuObj(long uid)
    {
        GameObject menu_obj;
        if (_menu_dic.TryGetValue(uid, out menu_obj))
        {
            return menu_obj;
        }

        return null;
    }


    long GenerateUID() { return _uid_generator += 1; }

    public void PushUIMenu(MenuType menu_type)
    {
        _stack_ui_menu.Push(menu_type);
    }

    /// <summary>
    /// On an empty stack it pushes Menu_Lobby and returns it, so the lobby stays on the stack;
    /// otherwise it pops and returns the top.
    /// </summary>
    public MenuType GetStackedUIMenu()
    {
        if (_stack_ui_menu.Count == 0)
        {
            _stack_ui_menu.Push(MenuType.Menu_Lobby);
            return MenuType.Menu_Lobby;
        }
        return _stack_ui_menu.Pop();
    }

    /// <summary>
    /// Unlike GetCurrentMenuWithoutRemoving, this throws on an empty stack, so callers check Count
    /// first.
    /// </summary>
    public MenuType GetStackedUIMenu_WithoutRemoving()
    {
        return _stack_ui_menu.Peek();
    }


    public int GetStackedUIMenuSize()
    {
        return _stack_ui_menu.Count;
    }


    /// <summary>
    /// Whichever instance runs Awake last becomes Inst.
    /// </summary>
    void Awake()
    {
        Inst = this;

        CreateObjectPoolRoot();
    }

    void CreateObjectPoolRoot()
    {
        GameObject obj = new GameObject("menu_obj_pool");
        _obj_pool_root = obj.transform;
    }

    void OnDestroy()
    {
        Inst = null;
    }

    void OnApplicationQuit()
    {
    }

    void OnApplicationPause(bool paused)
    {
    }


    UnityEngine.Transform _ui_connecting;
    BoardOnConnecting _boardOnConnection;
    bool _on_connecting;

    /// <summary>
    /// Links the connecting overlay before anything can toggle it, then starts the play-time
    /// interval.
    /// </summary>
    void Start()
    {
	    LinkUIConnecting();

        OnStartApp();
    }


    /// <summary>
    /// Requires an object named "UI_Connecting" in the scene; the overlay starts hidden and the
    /// flag starts false.
    /// </summary>
    void LinkUIConnecting()
    {
        _ui_connecting = GameObject.Find("UI_Connecting").transform;
        _boardOnConnection = _ui_connecting.GetComponentInChildren<BoardOnConnecting>();

        _ui_connecting.gameObject.SetActive(false);
        _on_connecting = false;
    }


    /// <summary>
    /// Shows the overlay, sets on_connecting, then broadcasts a localized label for listeners to
    /// show. The broadcast runs even if showing the overlay throws, since the catch is empty.
    /// </summary>
    public void OnStartConnecting(bool isLoading = false)
    {
        try
        {
            if (_ui_connecting != null)
            {
                _ui_connecting.gameObject.SetActive(true);
            }
            _on_connecting = true;
        }
        catch (Exception)
        {
            ;
        }

        Messenger<string>.Broadcast("update_connecting_label", LocalizeAgent.instance.GetTextForUIText(2330));
    }


    /// <summary>
    /// Shows the overlay with a different localized label; unlike OnStartConnecting, it leaves
    /// _on_connecting unchanged.
    /// </summary>
    public void OnStartConnectingFromLoadAutoSave()
    {
        try
        {
            if (_ui_connecting != null)
            {
                _ui_connecting.gameObject.SetActive(true);
            }
        }
        catch (Exception)
        {
            ;
        }

        Messenger<string>.Broadcast("update_connecting_label", LocalizeAgent.instance.GetTextForUIText(2338));
    }



    /// <summary>
    /// Both game-tip methods show the same overlay and set on_connecting, differing only in the
    /// message broadcast for the tip direction.
    /// </summary>
    public void OnShowGameTipForInGameToOutGame()
    {
        try
        {
            if (_ui_connecting != null)
            {
                _ui_connecting.gameObject.SetActive(true);
            }
            _on_connecting = true;
        }
        catch (Exception)
        {
            ;
        }

        Messenger.Broadcast("update_game_tip_ingame_to_outgame");
    }

    public void OnShowGameTipForOutGameToInGame()
    {
        try
        {
            if (_ui_connecting != null)
            {
                _ui_connecting.gameObject.SetActive(true);
            }
            _on_connecting = true;
        }
        catch (Exception)
        {
            ;
        }

        Messenger.Broadcast("update_game_tip_outgame_to_ingame");
    }


    /// <summary>
    /// Hides the overlay, clears on_connecting, and broadcasts end_show_connecting.
    /// </summary>
    public void OnEndConnecting()
    {
        try
        {
            if (_ui_connecting != null)
            {
                _ui_connecting.gameObject.SetActive(false);
            }
            _on_connecting = false;
        }
        catch (Exception)
        {
            ;
        }

        Messenger.Broadcast("end_show_connecting");
    }

    /// <summary>
    /// Requires the overlay to have been linked in Start. Ends connecting only if the overlay is
    /// visible, then always shows a one-button message box whose callback does nothing.
    /// </summary>
    public void OnTimeOutConnecting()
    {
        if (_ui_connecting.gameObject.activeSelf)
        {
            OnEndConnecting();
        }

        instance.OpenMsgbox(
            () => { },
            MsgboxType.OneBtn,
            "Network Failed. CONNECTION TIME OUT.");
    }


    public void ShowMsgPopUpForEndAutoSave()
    {
        instance.OpenMsgbox(
            () => { },  // 확인 버튼 누르면
            MsgboxType.OneBtn,
            LocalizeAgent.instance.GetTextForUIText(2304)
            );
    }


    /// <summary>
    /// With any floating menu open, all floating menu types are copied first, because CloseMenu
    /// removes from that list, and each is closed by type. Otherwise, when the stack is empty or
    /// its top is the lobby, a two-button box asks whether to quit the application.
    /// </summary>
    public void BackButtonProcess()
    {
        if (_menu_floating_list.Count > 0)
        {
            List<MenuType> temp_menutype_list = new List<MenuType>();
            foreach (KeyValuePair<MenuType, long> data in _menu_floating_list)
            {
                temp_menutype_list.Add(data.Key);
            }

            for (int i = 0; i < temp_menutype_list.Count; i++)
            {
                instance.CloseMenu(temp_menutype_list[i]);
            }
        }
        else
        {
            if ((_stack_ui_menu == null) || (_stack_ui_menu.Count == 0) || (GetStackedUIMenu_WithoutRemoving()) == MenuType.Menu_Lobby)
            {
                instance.OpenMsgbox(
                    () => { Application.Quit(); },
                    MsgboxType.TwoBtn,
                    LocalizeAgent.instance.GetTextForUIText(2300)
                );
            }
            else
            {
                // Pops twice: the first pop closes the current menu, the second opens the one
                // below it. Example: Lobby, SelectLeague, SelectStage closes SelectStage, opens
                // SelectLeague, and leaves only Lobby on the stack.
                instance.CloseMenu(GetStackedUIMenu());
                instance.OpenMenu(GetStackedUIMenu());
            }
        }
    }

    /// <summary>
    /// The stack must not be empty, since the peek throws. Result screens are sent back to the
    /// lobby through broadcasts; otherwise the pause panel is toggled based on on_pause_panel.
    /// </summary>
    public void BackButtonProcessAtIngame()
    {
        if (GetStackedUIMenu_WithoutRemoving() == MenuType.Menu_GameResult)
        {
            Messenger.Broadcast("return_game_result_to_lobby");
        }
        else if (GetStackedUIMenu_WithoutRemoving() == MenuType.Menu_GameResultDailyMission)
        {
            Messenger.Broadcast("return_custom_mission_result_to_lobby");
        }
        else
        {
            if (!instance.on_pause_panel)
            {
                // Game time is slowed to a near-zero scale rather than exactly 0 before the pause
                // panel opens.
                Time.timeScale = 0.00001f;
                OpenPausePanel();
            }
            else
            {
                Messenger.Broadcast("close_pause_panel");
            }
        }
    }
}
