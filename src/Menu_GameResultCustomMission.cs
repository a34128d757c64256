/*
 * Shows the end-of-match result screen for a custom mission stage, after first applying the
 * match's outcome to the user's data. When the menu is activated, a coroutine reads the stage
 * table and game record and picks the win or lose panel. It then runs the bookkeeping calls one
 * frame apart: items, honor points, achievements, stage records, rewards, unlocks and play time.
 * Only after that does it fill the chosen panel. The win panel reveals its rows on a timer and
 * shows its buttons last, while the lose panel is filled at once; the button handlers close the
 * panel and send the UI to the lobby, the mission's game-ready menu or mission selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

public class Menu_GameResultCustomMission : MonoBehaviour
{
    /// <summary>
    /// Cached menu type; Invalid means it has not been looked up yet.
    /// </summary>
    private MenuType _menu_type = MenuType.Invalid;

    public Transform _transform_win_panel = null;
    public Transform _tranfsorm_win_label = null;
    public Transform[] _transform_point_summary_in_win = null;
    public UILabel _label_get_star = null;
    public UILabel _label_get_coin = null;
    public UILabel _label_pass = null;
    public UILabel _label_attack = null;
    public UILabel _label_goal = null;
    public UILabel _label_pilsal_shoot = null;
    public UILabel _label_play_point = null;
    public UILabel _label_condition_mission = null;
    public UILabel _label_mission_success_bonus = null;
    public Transform _transform_game_result = null;
    public UILabel _label_total_point = null;
    public UILabel _label_reward_value = null;
    public UILabel _label_reward_special_value = null;
    public Transform _transform_btn_set = null;

    public Transform _transform_lose_panel = null;
    public Transform _transform_lose_label = null;
    public Transform _transform_play_summary_in_lose = null;
    public UILabel _label_get_star_in_lose = null;
    public UILabel _label_get_coin_in_lose = null;
    public UILabel _label_pass_in_lose = null;
    public UILabel _label_attack_in_lose = null;
    public UILabel _label_goal_in_lose = null;
    public UILabel _label_pilsal_shoot_in_lose = null;
    public Transform _transform_game_point_in_lose = null;
    public UILabel _label_play_point_in_lose = null;
    public UILabel _label_mission_success_bonus_in_lose = null;
    public UILabel _label_mission_condition_in_lose = null;
    public Transform _transform_game_result_in_lose = null;
    public UILabel _label_total_point_in_lose = null;
    public UILabel _label_reward_value_in_lose = null;
    public UILabel _label_reward_honor_point = null;
    public Transform _transform_btn_set_in_lose = null;

    public UIScrollView _scroll_view_at_win_panel = null;
    public UIScrollView _scroll_view_at_lose_panel = null;

    /// <summary>
    /// Searches for the menu type from this transform on the first call and caches it. If the
    /// search itself returns Invalid, it is simply repeated on the next call.
    /// </summary>
    private MenuType GetCurrentMenuType()
    {
        if (_menu_type == MenuType.Invalid)
        {
            _menu_type = UISupportAgent.FindMenuType(this.transform);
        }

        return _menu_type;
    }

    void Awake()
    {
        // Registered in Awake and removed in OnDestroy, so the listener lasts for the object's
        // whole lifetime, even while it is disabled. Another part of the UI can fire this event to
        // run the same return-to-lobby path as the button.
        Messenger.AddListener("return_custom_mission_result_to_lobby", OnClick_BtnReturnToMain);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("return_custom_mission_result_to_lobby", OnClick_BtnReturnToMain);
    }

    void OnEnable()
    {
        // Hides both panels on every enable, so nothing from a previous result is visible before
        // DelayedProcessGameResult activates one.
        RemoveAllGamePanel();
    }

    public void OnActivateMenu()
    {
        // The menu is pushed onto the UI stack before the result processing starts.
        GlobalUIAgent.instance.PushUIMenu(GetCurrentMenuType());

        StartCoroutine(DelayedProcessGameResult());
    }

    /// <summary>
    /// Every bookkeeping step is separated by a one-frame yield, which spreads the work over many
    /// frames. The panel contents are written only at the very end, once records and rewards have
    /// been updated.
    /// </summary>
    IEnumerator DelayedProcessGameResult()
    {
        // 아이템 개수 차감
        UISupportAgent.ResetConsumableItemAfterGamePlay();

        // 무료 대여 조건 갱신
        UISupportAgent.UpdateFreeLeasePlayerConditionAtGameResult();

        // 모든 처리가 끝난 게임 데이터를 가져온다.
        TableStage table_stage = UISupportAgent.GetTableStage(GlobalUIAgent.instance.selected_stage_id);
        GameRecord game_record = UISupportAgent.GetGameRecordFromUserInfo();

        bool win_game = game_record.is_clear_game;
        // True only for a cleared match that HaveWinThisStage reports as not yet won; a lost match
        // always gives false. It is evaluated before any of the recording calls below run.
        bool first_win = win_game && (UISupportAgent.HaveWinThisStage(table_stage.stage_id) == false);

        ToggleGamePanel(win_game);

        // The active panel's buttons stay hidden while processing runs. The win buttons come back
        // at the end of DoWinPanelAction, and the lose buttons at the end of UpdateLosePanel.
        DeactivateBtnSet(win_game);

        if (win_game)
        {
            // Resetting the scroll and hiding every row lets the staged reveal in DoWinPanelAction
            // start from an empty panel.
            _scroll_view_at_win_panel.ResetPosition();

            DisableAllWinPanelComponent();
        }

        yield return new WaitForEndOfFrame();

        GoogleAnalytics.ActionGameResult(win_game, game_record.winning_point);
        // The stage id is cast to KeyTableEnum so that its enum name, not the number, is sent.
        GoogleAnalytics.ActionGameResultMission(win_game, ((KeyTableEnum)table_stage.stage_id).ToString());

        yield return new WaitForEndOfFrame();

        // Honor points are granted only for a stage that is not a normal stage, and only on its
        // first win.
        if (UISupportAgent.IsThisStageNormalStage(table_stage) == false && first_win)
        {
            TableReward table_reward = UISupportAgent.GetTableReward(table_stage.reward_id);

            yield return new WaitForEndOfFrame();

            AchieveAgent.AddHonorPoint(table_reward.success_honor_point);

            yield return new WaitForEndOfFrame();
        }

        // The leaderboard is reported only when connected, and only when the client's honor point
        // is larger than the leaderboard's. This check runs after any AddHonorPoint call above.
        if (GooglePlayAgent.IsConnectedToGooglePlay() && UISupportAgent.IsLargerHonorPointInClientThanLeaderBoardHonorPoint())
        {
            GooglePlayAgent.ReportLeaderboard(AchieveAgent.GetLeaderboardId_ForHonorPoint(), UserDataManager.instance.achieve_component_record.honor_point_client_backup);
        }

        AchieveAgent.SaveGameDataForAchievementFromGameResult(table_stage, game_record, GlobalUIAgent.instance.on_mission_mode);

        yield return new WaitForEndOfFrame();

        AchieveAgent.CheckAchieveCompletionInGameResult();

        yield return new WaitForEndOfFrame();

        UISupportAgent.RecordStageDataToUserData(table_stage, game_record, GlobalUIAgent.instance.on_mission_mode);

        yield return new WaitForEndOfFrame();

        UISupportAgent.UpdateStageReward(table_stage, game_record, win_game, GlobalUIAgent.instance.on_mission_mode, false);

        yield return new WaitForEndOfFrame();

        AchieveAgent.SendListAchievementToGooglePlay();

        yield return new WaitForEndOfFrame();

        AchieveAgent.SendIncrementAchievementToGooglePlayInGameResult();

        yield return new WaitForEndOfFrame();

        // When a new custom mission opens, the next stage is recorded in user data first and the
        // unlock manager is notified afterwards.
        if (UISupportAgent.IsNewCustomMissionOpened(table_stage, win_game))
        {
            UISupportAgent.RecordNewCustomStageDataToUserData(table_stage.next_stage_id);

            yield return new WaitForEndOfFrame();

            UnlockManager.instance.OnOpenedNewCustomMission(table_stage.next_stage_id);

            yield return new WaitForEndOfFrame();
        }

        List<int> list_player_unlocked = null;
        // The out list receives the unlocked player ids and is passed on only when the call
        // returns true.
        if (UISupportAgent.IsNewPlayerUnlocked(out list_player_unlocked))
        {
            UnlockManager.instance.OnOpenedNewPlayer(list_player_unlocked);
        }

        yield return new WaitForEndOfFrame();

        UISupportAgent.UpdatePlayTime(game_record.clear_time);

        if (win_game)
        {
            UpdateWinPanel(table_stage, game_record, first_win);
        }
        else
        {
            UpdateLosePanel(table_stage, game_record);
        }
    }

    public void OnCloseMenu()
    {
        // An ad is tried only for users who have not paid in cash, and only when one is ready for
        // this place.
        if (!UISupportAgent.HavePaidInCash())
        {
            if (AdsAgent.instance.IsAdsReady(AdsPlace.OnNextStage))
            {
                AdsAgent.instance.TryShowAds(AdsPlace.OnNextStage);
            }
        }
    }

    void ToggleGamePanel(bool win_game)
    {
        _transform_win_panel.gameObject.SetActive(win_game);
        _transform_lose_panel.gameObject.SetActive(win_game == false);
    }

    void RemoveAllGamePanel()
    {
        _transform_win_panel.gameObject.SetActive(false);
        _transform_lose_panel.gameObject.SetActive(false);
    }

    /// <summary>
    /// The default of true only matters if a caller omits the flag; DelayedProcessGameResult always
    /// passes it.
    /// </summary>
    void UpdateWinPanel(TableStage table_stage, GameRecord game_record, bool first_win = true)
    {
        UISupportAgent.PlayCrowdWinSound();

        // The labels are filled while still hidden, and DoWinPanelAction then reveals them.
        UpdateWinPlaySummary(game_record);
        UpdateWinGamePoint(table_stage, game_record);
        UpdateWinGameResult(table_stage, game_record, first_win);

        StartCoroutine(DoWinPanelAction());
    }

    /// <summary>
    /// The timeline is: stamp the label, wait 0.25 s, show each summary row 0.18 s apart, then show
    /// total, reward and special reward 0.2 s apart, then the buttons. For example, eight rows take
    /// 0.25 + 8 × 0.18 + 0.6 = 2.29 s before the buttons appear.
    /// </summary>
    IEnumerator DoWinPanelAction()
    {
        StampWinLabel();

        yield return new WaitForSeconds(0.25f);

        // Sets the scale to one after the stamp tween's 0.25 s, so the final size does not depend
        // on where the tween stands.
        AdjustWinLabelSize();

        for (int i = 0, i_max = _transform_point_summary_in_win.Length; i < i_max; ++i)
        {
            _transform_point_summary_in_win[i].gameObject.SetActive(true);

            yield return new WaitForSeconds(0.18f);

            // Index 6 is the seventh row: after it appears the panel springs upward so later rows
            // come into view. With fewer than seven rows this never happens.
            if (i == 6)
            {
                MoveScrollViewUpward(new Vector3(0.0f, 200.0f, 0.0f));
            }
        }

        yield return new WaitForSeconds(0.2f);

        _label_total_point.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.2f);

        _label_reward_value.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.2f);

        _label_reward_special_value.gameObject.SetActive(true);

        ToggleWinPanelBtnSet(true);
    }

    void StampWinLabel()
    {
        _tranfsorm_win_label.gameObject.SetActive(true);
        // Needs a TweenScale on the label. ResetToBeginning comes before PlayForward so the stamp
        // replays from its start on every result, not from where the last one ended.
        TweenScale tween_script = _tranfsorm_win_label.GetComponent<TweenScale>();
        tween_script.ResetToBeginning();
        tween_script.PlayForward();
    }

    void AdjustWinLabelSize()
    {
        _tranfsorm_win_label.localScale = Vector3.one;
    }

    void DisableAllWinPanelComponent()
    {
        _tranfsorm_win_label.gameObject.SetActive(false);

        for (int i = 0, i_max = _transform_point_summary_in_win.Length; i < i_max; ++i)
        {
            _transform_point_summary_in_win[i].gameObject.SetActive(false);
        }

        _label_total_point.gameObject.SetActive(false);
        _label_reward_value.gameObject.SetActive(false);
        _label_reward_special_value.gameObject.SetActive(false);
    }

    void MoveScrollViewUpward(Vector3 offset)
    {
        // The vector is handed to SpringPanel.Begin as the panel's spring target and is animated
        // with strength 5.
        SpringPanel.Begin(_scroll_view_at_win_panel.panel.cachedGameObject, offset, 5.0f);
    }

    /// <summary>
    /// Both panels share these formatters, so the win and lose summaries show identical text for
    /// the same record.
    /// </summary>
    void UpdateWinPlaySummary(GameRecord game_record)
    {
        _label_get_star.text = GetTextAboutScoreFromStar(game_record);
        _label_get_coin.text = GetTextAboutScoreFromCoin(game_record);
        _label_pass.text = GetTextAboutScoreFromPass(game_record);
        _label_attack.text = GetTextAboutScoreFromAttack(game_record);
        _label_goal.text = GetTextAboutScoreFromGoal(game_record);
        _label_pilsal_shoot.text = GetTextAboutScoreFromPilsalShoot(game_record);
    }

    string GetTextAboutScoreFromStar(GameRecord game_record)
    {
        // The count is the total stars of all three kinds, while the score weights each kind by
        // its own constant.
        int count = game_record.get_star_1_count + game_record.get_star_2_count + game_record.get_star_3_count;

        int score = game_record.get_star_1_count * Constant_Design.WINNING_POINT_STAR1;
        score += game_record.get_star_2_count * Constant_Design.WINNING_POINT_STAR2;
        score += game_record.get_star_3_count * Constant_Design.WINNING_POINT_STAR3;

        // For example, with 2 first-kind stars and 1 third-kind star the count is 3. If the
        // weighted score came to 1500, the text would be "+1,500 (3)", with the group separator
        // taken from the current culture.
        return string.Format("+{0:n0} ({1})", score, count);
    }

    string GetTextAboutScoreFromCoin(GameRecord game_record)
    {
        // The score part is the count multiplied by zero, so the text is always "+0" followed by
        // the count, e.g. "+0 (12)".
        return string.Format("+{0:n0} ({1})", game_record.get_coin_count * 0, game_record.get_coin_count);
    }

    string GetTextAboutScoreFromPass(GameRecord game_record)
    {
        return string.Format("+{0:n0} ({1})", (game_record.pass_count * Constant_Design.WINNING_POINT_PASS), game_record.pass_count);
    }

    string GetTextAboutScoreFromAttack(GameRecord game_record)
    {
        // Five attacks give "+1,000 (5)".
        return string.Format("+{0:n0} ({1})", (game_record.attack_count * 200), game_record.attack_count);
    }

    string GetTextAboutScoreFromGoal(GameRecord game_record)
    {
        // Unlike the other rows, the points come straight from goal_point in the record rather
        // than being computed here from the count.
        return string.Format("+{0:n0} ({1})", game_record.goal_point, game_record.goal_count);
    }

    string GetTextAboutScoreFromPilsalShoot(GameRecord game_record)
    {
        return string.Format("+{0:n0} ({1})", (game_record.pilsal_shoot_count * Constant_Design.WINNING_POINT_ULTRASHOOT), game_record.pilsal_shoot_count);
    }

    string GetTextAboutWinningPoint(GameRecord game_record)
    {
        // Always prefixed with a plus sign; it is used as the play point on both panels.
        return string.Format("+{0:n0}", game_record.winning_point);
    }

    string GetTextAbountWinningPointInLose(GameRecord game_record)
    {
        // Has no plus sign, because it is shown as the lose panel's total.
        return game_record.winning_point.ToString("n0");
    }

    string GetTextAboutTimeBonus(TableStage table_stage, GameRecord game_record)
    {
        return UISupportAgent.GetGameResultTimeBonusText(table_stage, game_record);
    }

    string GetTextAboutNoMissBonus(GameRecord game_record)
    {
        return UISupportAgent.IsNoMissClear(game_record) ? string.Format("+{0:n0}", Constant_Design.BONUS_SCORE_NOMISS) : string.Empty;
    }

    string GetTextAboutPerfectShootBonus(GameRecord game_record)
    {
        return UISupportAgent.IsShootPerfect(game_record) ? string.Format("+{0:n0}", Constant_Design.BONUS_SCORE_PERFECTSHOOT) : string.Empty;
    }

    void UpdateWinGamePoint(TableStage table_stage, GameRecord game_record)
    {
        _label_play_point.text = GetTextAboutWinningPoint(game_record);

        TableCustommission custom_mission = UISupportAgent.GetTableCustomMission(table_stage.custom_mission_id);

        // The localized mission text serves as the format string, and the success condition
        // number, formatted with group separators, fills its {0} slot.
        _label_condition_mission.text = string.Format(LocalizeAgent.instance.GetTextForMission(custom_mission.ui_condition_name), custom_mission.succecss_condition_num.ToString("n0"));

        // A fixed clear bonus is shown on every win, whatever the record holds.
        _label_mission_success_bonus.text = string.Format("+{0:n0}", GameDefine.CLEARBONUS_CUSTOMMISSIONSTAGE);
    }

    void UpdateWinGameResult(TableStage table_stage, GameRecord game_record, bool first_win = true)
    {
        _label_total_point.text = UISupportAgent.GetTotalPointForCustomMissionStage(table_stage, game_record).ToString("n0");

        // The win panel passes true as the third argument, while the lose panel passes false for
        // the same call.
        _label_reward_value.text = UISupportAgent.GetTotalCoinFromGame(table_stage, game_record, true, false).ToString("n0");

        TableReward table_reward = UISupportAgent.GetTableReward(table_stage.reward_id);
        // A first win shows the reward table's honor point value; any repeat win shows "-".
        _label_reward_special_value.text = first_win ? table_reward.success_honor_point.ToString() : "-";
    }

    /// <summary>
    /// Hides the button set only on the panel that is about to be shown.
    /// </summary>
    void DeactivateBtnSet(bool win_game)
    {
        if (win_game)
        {
            ToggleWinPanelBtnSet(false);
        }
        else
        {
            ToggleLosePanelBtnSet(false);
        }
    }

    void ToggleWinPanelBtnSet(bool is_active)
    {
        _transform_btn_set.gameObject.SetActive(is_active);
    }

    void ToggleLosePanelBtnSet(bool is_active)
    {
        _transform_btn_set_in_lose.gameObject.SetActive(is_active);
    }

    /// <summary>
    /// Unlike the win panel, the lose panel is filled in one call with no timed reveal, and its
    /// buttons are shown right away at the end.
    /// </summary>
    void UpdateLosePanel(TableStage table_stage, GameRecord game_record)
    {
        UISupportAgent.PlayCrowdLoseSound();

        _scroll_view_at_lose_panel.ResetPosition();

        UpdateLosePlaySummary(game_record);
        UpdateCustomGemeConditionInLosePanel(table_stage);
        UpdateLoseGamePoint(game_record);
        UpdateLoseMissionBonus();
        UpdateLoseGameResult(table_stage, game_record);

        ToggleLosePanelBtnSet(true);
    }

    void UpdateLosePlaySummary(GameRecord game_record)
    {
        _label_get_star_in_lose.text = GetTextAboutScoreFromStar(game_record);
        _label_get_coin_in_lose.text = GetTextAboutScoreFromCoin(game_record);
        _label_pass_in_lose.text = GetTextAboutScoreFromPass(game_record);
        _label_attack_in_lose.text = GetTextAboutScoreFromAttack(game_record);
        _label_goal_in_lose.text = GetTextAboutScoreFromGoal(game_record);
        _label_pilsal_shoot_in_lose.text = GetTextAboutScoreFromPilsalShoot(game_record);
    }

    void UpdateLoseGamePoint(GameRecord game_record)
    {
        _label_play_point_in_lose.text = GetTextAboutWinningPoint(game_record);
    }

    /// <summary>
    /// A lost mission earns no success bonus, so the label shows "-".
    /// </summary>
    void UpdateLoseMissionBonus()
    {
        _label_mission_success_bonus_in_lose.text = "-";
    }

    void UpdateCustomGemeConditionInLosePanel(TableStage table_stage)
    {
        TableCustommission custom_mission = UISupportAgent.GetTableCustomMission(table_stage.custom_mission_id);

        // The localized mission text is used as a format string with the condition number as {0}.
        _label_mission_condition_in_lose.text = string.Format(LocalizeAgent.instance.GetTextForMission(custom_mission.ui_condition_name), custom_mission.succecss_condition_num);
    }

    void UpdateLoseGameResult(TableStage table_stage, GameRecord game_record)
    {
        _label_total_point_in_lose.text = GetTextAbountWinningPointInLose(game_record);
        _label_reward_value_in_lose.text = UISupportAgent.GetTotalCoinFromGame(table_stage, game_record, false, false).ToString("n0");
        // The lose panel never shows honor points.
        _label_reward_honor_point.text = "-";
    }

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Shared by the lobby button and the messenger event. Mission mode is ended before the panel
    /// closes, and the lobby menu is set before InGameMain leaves the match.
    /// </summary>
    public void OnClick_BtnReturnToMain()
    {
        UISupportAgent.PlayNextButtonSound();

        GlobalUIAgent.instance.OnShowGameTipForInGameToOutGame();

        if (GlobalUIAgent.instance.on_mission_mode)
        {
            GlobalUIAgent.instance.OnEndMissionMode();
        }

        GlobalUIAgent.instance.CloseResultPanel(this.gameObject);

        GlobalUIAgent.instance.SetMenuToLobby();

        InGameMain.Inst.GoToLobby();
    }

    /// <summary>
    /// Logs a locker-room entry for the selected stage, then sets the mission's game-ready menu so
    /// that the lobby transition lands on it.
    /// </summary>
    public void OnClick_BtnRetry()
    {
        UISupportAgent.PlayNextButtonSound();

        GlobalUIAgent.instance.OnShowGameTipForInGameToOutGame();

        GlobalUIAgent.instance.CloseResultPanel(this.gameObject);

        SendActionEnterLockerRoom();

        GlobalUIAgent.instance.SetMenuToGameReadyInMission();

        InGameMain.Inst.GoToLobby();
    }

    /// <summary>
    /// Same close-and-leave sequence as retry, but it targets the mission selection menu instead.
    /// </summary>
    public void OnClick_BtnContinue()
    {
        UISupportAgent.PlayNextButtonSound();

        GlobalUIAgent.instance.OnShowGameTipForInGameToOutGame();

        GlobalUIAgent.instance.CloseResultPanel(this.gameObject);

        GlobalUIAgent.instance.SetMenuToSelectMission();

        InGameMain.Inst.GoToLobby();
    }

    void SendActionEnterLockerRoom()
    {
        // Rereads the stage from the globally selected stage id rather than reusing anything
        // computed during result processing.
        TableStage table_stage = UISupportAgent.GetTableStage(GlobalUIAgent.instance.selected_stage_id);

        int league_index = 0;
        int stage_index = 0;
        GetLeagueAndStageIndex(table_stage, out league_index, out stage_index);

        GoogleAnalytics.ActionEnterLockerRoom(GameUIAction.ClickEnterLockerRoom, league_index, stage_index);
    }

    /// <summary>
    /// Normal stages report the league's sort index and the last two digits of the stage's sort
    /// index. Other stages report league 0 and the stage's full sort index.
    /// </summary>
    void GetLeagueAndStageIndex(TableStage table_stage, out int league_index, out int stage_index)
    {
        if (UISupportAgent.IsThisStageNormalStage(table_stage))
        {
            // 일반 스테이지일 경우

            TableLeague table_league = UISupportAgent.GetTableLeague(table_stage.league_id);

            league_index = table_league.sort_index;
            // For example, a sort index of 1203 gives stage_index 3.
            stage_index = table_stage.sort_index % 100;
        }
        else
        {
            league_index = 0;   // 리그가 아니라서 0을 대입
            // A non-normal stage with sort index 1203 reports stage_index 1203 unchanged.
            stage_index = table_stage.sort_index;
        }
    }
}
