/*
 * Runs the post-match result screen. Activating it pushes its menu type and starts a coroutine
 * that writes the finished game into user data, achievements, analytics, the leaderboard and
 * player unlocks, yielding a frame between most steps, and then fills either the win panel or the
 * lose panel. The win panel shows its rows on a timed coroutine and turns its buttons on last,
 * while the lose panel is filled and its buttons shown at once. The rank worked out while filling
 * the win panel is stored in a field, and the star animation reads it later. The button handlers
 * close this screen, choose the next lobby menu and go back to the lobby; in mission mode, Retry
 * and Continue take the return-to-main path instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;
using ZaltaRix;


public class Menu_GameResult : MonoBehaviour
{
    /// <summary>
    /// Starts as Invalid and is filled in lazily by GetCurrentMenuType.
    /// </summary>
    MenuType _menu_type; 

    // win
    public Transform _transform_win_panel;
    public Transform _tranfsorm_win_label;
    /// <summary>
    /// Rows shown one at a time by DoWinPanelAction; after the row at index 6 appears, the scroll
    /// view springs upward.
    /// </summary>
    public Transform[] _transform_point_summary_in_win;
    public UILabel _label_get_star;
    public UILabel _label_goal;
    public UILabel _label_pilsal_shoot;
    public UILabel _label_time_bonus;
    public UILabel _label_no_miss_bonus;
    public Transform _transform_no_miss_star;
    public UILabel _label_perfect_shoot_bonus;
    public Transform _transform_perfect_shoot_star;
    public UILabel _label_total_point;
    public UILabel _label_coin_from_play;
    public UILabel _label_coin_from_win_reward;
    public UILabel _label_no_damage_bonus_title;
    public UILabel _label_no_damage_time_bonus;
    /// <summary>
    /// Stars at indices below _game_rank are shown; the rest stay hidden.
    /// </summary>
    public Transform[] _transform_rank_star;
    public Transform _transform_game_result;
    public Transform _transform_team_doctor_effect;
    public UILabel _label_cleared_league_debuff;
    public UILabel _label_reward_value;
    public UILabel _label_reward_special;
    public UISprite _sprite_reward_special;
    public UILabel _label_reward_special_value;
    public Transform _transform_btn_set;

    // lose

    public Transform _transform_lose_panel;
    public Transform _transform_lose_label;
    public UILabel _label_goal_in_lose;
    public UILabel _label_pilsal_shoot_in_lose;
    public UILabel _label_get_star_in_lose;
    public UILabel _label_total_point_in_lose;
    public UILabel _label_coin_from_play_in_lose;
    public UILabel _label_no_damage_bonus_title_in_lose;
    public UILabel _label_no_damage_time_bonus_in_lose;
    public Transform _transform_team_doctor_buff_in_lose;
    public UILabel _label_cleared_league_debuff_in_lose;
    public UILabel _label_reward_value_in_lose;
    public Transform _transform_btn_set_in_lose;

    public UIScrollView _scroll_view_at_win_panel;
    public UIScrollView _scroll_view_at_lose_panel;


    /// <summary>
    /// Written by UpdateWinGamePoint and read when DoWinPanelAction starts ShowRankStar, so the win
    /// panel labels must be filled before that coroutine runs. UpdateWinPanel does this by starting
    /// the coroutine last.
    /// </summary>
    int _game_rank;


    /// <summary>
    /// Looks the type up from this transform only while the cached value is Invalid. Once a lookup
    /// returns any other value, later calls return the cache.
    /// </summary>
    MenuType GetCurrentMenuType()
    {
        if (_menu_type == MenuType.Invalid)
            _menu_type = ZaltaRix.UISupportAgent.FindMenuType(transform);

        return _menu_type;
    }

    void SetGameRank(int rank) {
        _game_rank = rank;
    }

    /// <summary>
    /// Subscribes in Awake and unsubscribes in OnDestroy, so the message can send the player to the
    /// lobby for the whole life of the object, even while it is disabled.
    /// </summary>
    void Awake() {
        ZaltaRix.Messenger.AddListener("return_game_result_to_lobby", OnClick_BtnReturnToMain);

    }

    void OnDestroy() {
        ZaltaRix.Messenger.RemoveListener("return_game_result_to_lobby", OnClick_BtnReturnToMain);
    }


    /// <summary>
    /// Hides both panels on every enable, so neither shows until DelayedProcessGameResult chooses
    /// one.
    /// </summary>
    void OnEnable() {
        RemoveAllGamePanel();
    }


    public void OnActivateMenu()
    {
        // 메뉴 활성화
        GlobalUIAgent.instance.PushUIMenu(GetCurrentMenuType());

        StartCoroutine(DelayedProcessGameResult());
    }

    /// <summary>
    /// Choosing the panel, hiding its buttons and blanking the win panel's parts all happen before
    /// the first yield. The screen therefore never shows stale content or usable buttons while the
    /// record is being saved. Each WaitForEndOfFrame spreads the saving work across frames, and the
    /// panels are filled only after every step has run.
    /// </summary>
    IEnumerator DelayedProcessGameResult() {
        UISupportAgent.ResetConsumableItemAfterGamePlay();
        UISupportAgent.UpdateFreeLeasePlayerConditionAtGameResult();

        TableStage table_stage = UISupportAgent.GetTableStage(GlobalUIAgent.instance.selected_stage_id);
        GameRecord game_record = UISupportAgent.GetGameRecordFromUserInfo();
  
        // Win or loss depends only on is_clear_game; every later branch and argument named
        // win_game comes from this value.
        bool win_game = game_record.is_clear_game;
        bool new_league_opened = false;

        ToggleGamePanel(win_game);
        DeactivateBtnSet(win_game);

        if (win_game) {
            _scroll_view_at_win_panel.ResetPosition();
            DisableAllWinPanelComponent();
        }

        yield return new WaitForEndOfFrame();

        GoogleAnalytics.ActionGameResult(win_game, game_record.winning_point);

        int league, stage;
        UISupportAgent.GetLeagueAndStageIndex(table_stage, out league, out stage);
        GoogleAnalytics.ActionGameResultNormal(win_game, league, stage);

        yield return new WaitForEndOfFrame();

        // achieve
        AchieveAgent.SaveGameDataForAchievementFromGameResult(table_stage, game_record, GlobalUIAgent.instance.on_mission_mode);

        yield return new WaitForEndOfFrame();

        AchieveAgent.CheckAchieveCompletionInGameResult();

        yield return new WaitForEndOfFrame();

        UISupportAgent.RecordStageDataToUserData(table_stage, game_record, false);

        yield return new WaitForEndOfFrame();

        UISupportAgent.RecordLeagueDataToUserData();

        yield return new WaitForEndOfFrame();

        // new_league_opened is only set here. It later keeps the lower-league debuff off the reward
        // and hides its label on the win panel, so this step must run before both.
        UISupportAgent.UpdateMaxPlayableLeagueAndStage(table_stage, game_record, win_game, out new_league_opened);

        yield return new WaitForEndOfFrame();

        UISupportAgent.UpdateStageReward(
            table_stage,
            game_record,
            win_game,
            GlobalUIAgent.instance.on_mission_mode,
            new_league_opened);

        yield return new WaitForEndOfFrame();

        AchieveAgent.SendListAchievementToGooglePlay();

        yield return new WaitForEndOfFrame();

        AchieveAgent.SendIncrementAchievementToGooglePlayInGameResult();

        yield return new WaitForEndOfFrame();

        // league score
        if (UISupportAgent.IsTotalLeagueScoreNewRecord()) {
            UISupportAgent.OnUpdateLeagueScore();
            yield return new WaitForEndOfFrame();
        }

        // The leaderboard is reported only when Google Play is connected and the stored maximum
        // total league point is a new record to send.
        if (GooglePlayAgent.IsConnectedToGooglePlay() && AchieveAgent.IsNewRecordToSendTotalLeagueData()) {

            long data = UserDataManager.instance.achieve_component_record.total_league_point_max;
            GooglePlayAgent.ReportLeaderboard(AchieveAgent.GetLeaderboardId_ForTotalPoint(), data);
        }

        yield return new WaitForEndOfFrame();

        // Stays null unless IsNewPlayerUnlocked returns true; only then is the list passed to
        // UnlockManager.
        List<int> list_player_unlocked = null;
        if (UISupportAgent.IsNewPlayerUnlocked(out list_player_unlocked)) {
            UnlockManager.instance.OnOpenedNewPlayer(list_player_unlocked);
        }

        yield return new WaitForEndOfFrame();

        UISupportAgent.UpdatePlayTime(game_record.clear_time);

        // Both panels are filled from the same table_stage and game_record used for saving; only
        // the win panel gets new_league_opened.
        if (win_game)
            UpdateWinPanel(table_stage, game_record, new_league_opened);
        else
            UpdateLosePanel(table_stage, game_record);
    }

    /// <summary>
    /// For players who have not paid, every close counts toward the result-screen ad. An ad is
    /// tried only when the OnNextStage ad is ready and the result-ad condition also holds.
    /// </summary>
    public void OnCloseMenu()
    {
        if (!UISupportAgent.HavePaidInCash()) {
            GlobalUIAgent.instance.IncreaseGameCountToShowAdsAtResult();

            if (AdsAgent.instance.IsAdsReady(AdsPlace.OnNextStage) &&
                GlobalUIAgent.instance.IsConditionToShowResultAd()) {
                AdsAgent.instance.TryShowAds(AdsPlace.OnNextStage);
            }
        }
        else {
            // 인앱 유저들에겐 이러한 처리가 필요없습니다
        }
    }

    /// <summary>
    /// Exactly one panel is active afterward: the win panel when true, the lose panel when false.
    /// </summary>
    void ToggleGamePanel(bool win_game) {
        _transform_win_panel.gameObject.SetActive(win_game);
        _transform_lose_panel.gameObject.SetActive(!win_game);
    }

    void RemoveAllGamePanel() {
        _transform_win_panel.gameObject.SetActive(false);
        _transform_lose_panel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides only the button set of the panel about to be shown; UpdateWinPanel's coroutine or
    /// UpdateLosePanel turns it back on.
    /// </summary>
    void DeactivateBtnSet(bool win_game) {
        if (win_game) {
            ToggleWinPanelBtnSet(false);
        }
        else
            ToggleLosePanelBtnSet(false);
    }

    void ToggleWinPanelBtnSet(bool is_active) {
        _transform_btn_set.gameObject.SetActive(is_active);
    }

    /// <summary>
    /// This uses the lose panel's own button set, _transform_btn_set_in_lose.
    /// </summary>
    void ToggleLosePanelBtnSet(bool is_active)
    {
        _transform_btn_set_in_lose.gameObject.SetActive(is_active);
    }

    /// <summary>
    /// The crowd sound plays at once. All labels are filled in one pass before the reveal starts,
    /// so each row already has its text when it appears. UpdateWinGamePoint must run before
    /// DoWinPanelAction because it sets _game_rank.
    /// </summary>
    void UpdateWinPanel(TableStage table_stage, GameRecord game_record, bool new_league_opened = false) {
        // 크라우드 사운드는 애니메이션 기다리지 않고 바로 재생시킨다
        UISupportAgent.PlayCrowdWinSound();

        UpdateWinPlaySummary(game_record);
        UpdateWinGamePoint(table_stage, game_record);
        // Passes true because this panel is only used for wins, so the win-reward coin label
        // always shows an amount and never "-".
        UpdateWinGameCoin(table_stage, game_record, true);
        UpdateWinGameResult(table_stage, game_record, new_league_opened);

        StartCoroutine(DoWinPanelAction());
    }

    /// <summary>
    /// Timeline: stamp the label, wait 0.25s, reset its scale, then show each summary row 0.18s
    /// apart, then the total, reward and special value 0.2s apart. The stars start in parallel and
    /// the buttons come 0.6s later. With 8 rows the buttons appear after 0.25 + 8×0.18 + 0.2 + 0.2
    /// + 0.2 + 0.6 = 2.89s. The star coroutine is not awaited, so it may still be running when the
    /// buttons appear.
    /// </summary>
    IEnumerator DoWinPanelAction() {
        StampWinLabel();
        yield return new WaitForSeconds(0.25f);

        AdjustWinLabelSize();

        for (int i = 0, count = _transform_point_summary_in_win.Length; i < count; ++i) {
            _transform_point_summary_in_win[i].gameObject.SetActive(true);
            yield return new WaitForSeconds(0.18f);

            // If the array holds 6 rows or fewer, this index is never reached and the view never
            // scrolls.
            if (i == 6) {
                MoveScrollViewUpward(new Vector3(0f, 240f, 0f));
            }
        }

        yield return new WaitForSeconds(0.2f);

        _label_total_point.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);


        _label_reward_value.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);

        _label_reward_special_value.gameObject.SetActive(true);

        // 별
        StartCoroutine(ShowRankStar(_game_rank, 0.2f));

        yield return new WaitForSeconds(0.6f);
        ToggleWinPanelBtnSet(true);
    }

    /// <summary>
    /// Resetting before PlayForward makes a repeat showing restart the scale tween from its first
    /// frame rather than its last.
    /// </summary>
    void StampWinLabel() {
        _tranfsorm_win_label.gameObject.SetActive(true);

        TweenScale tween = _tranfsorm_win_label.GetComponent<TweenScale>();
        tween.ResetToBeginning();
        tween.PlayForward();
    }

    /// <summary>
    /// Runs after the stamp tween has had 0.25s and forces the label to unit scale, whatever scale
    /// the tween left it at.
    /// </summary>
    void AdjustWinLabelSize() {
        _tranfsorm_win_label.localScale = Vector3.one;
    }

    /// <summary>
    /// Blanks every part DoWinPanelAction shows, so each new result animates in from an empty
    /// panel.
    /// </summary>
    void DisableAllWinPanelComponent() {
        _tranfsorm_win_label.gameObject.SetActive(false);

        for (int i = 0, count = _transform_point_summary_in_win.Length; i < count; ++i) {
            _transform_point_summary_in_win[i].gameObject.SetActive(false);
        }

        _label_total_point.gameObject.SetActive(false);
        _label_reward_value.gameObject.SetActive(false);
        _label_reward_special_value.gameObject.SetActive(false);

        ClearRankStar();
    }

    void MoveScrollViewUpward(Vector3 offset) {
        // The vector is passed to NGUI's SpringPanel as the panel's spring target position, with
        // strength 5.
        SpringPanel.Begin(_scroll_view_at_win_panel.panel.cachedGameObject, offset, 5f);
    }

    void UpdateWinPlaySummary(GameRecord game_record) {
        // goal
        _label_get_star.text = GetTextAboutScoreFromStar(game_record);
        _label_goal.text = GetTextAboutScoreFromGoal(game_record);
        _label_pilsal_shoot.text = GetTextAboutScoreFromPilsalShoot(game_record);
    }

    string GetTextAboutScoreFromStar(GameRecord game_record) {
        // Adds the counts of all three star tiers and weights each tier by its own design
        // constant. For example, 2 one-star and 1 three-star pickups give a count of 3 and points
        // of 2×STAR1 + STAR3. The format renders a total of 1500 as "+1,500 (3)" in a
        // comma-grouping culture.
        int all_star_count = game_record.get_star_1_count + game_record.get_star_2_count + game_record.get_star_3_count;

        int star_count_1_point = game_record.get_star_1_count * Constant_Design.WINNING_POINT_STAR1;
        int star_count_2_point = game_record.get_star_2_count * Constant_Design.WINNING_POINT_STAR2;
        int star_count_3_point = game_record.get_star_3_count * Constant_Design.WINNING_POINT_STAR3;

        int total_star_point = star_count_1_point + star_count_2_point + star_count_3_point;

        return string.Format("+{0:n0} ({1})", total_star_point, all_star_count);
    }

    string GetTextAboutScoreFromCoin(GameRecord game_record) {
        // The point part is multiplied by 0, so it always renders as "+0" next to the coin count.
        return string.Format("+{0:n0} ({1})", game_record.get_coin_count * 0, game_record.get_coin_count);
    }

    string GetTextAboutScoreFromPass(GameRecord game_record) {
        return string.Format("+{0:n0} ({1})", game_record.pass_count * Constant_Design.WINNING_POINT_PASS, game_record.pass_count);
    }

    string GetTextAboutScoreFromAttack(GameRecord game_record) {
        // Each attack is worth a flat 200 points here, not a Constant_Design value.
        return string.Format("+{0:n0} ({1})", game_record.attack_count * 200, game_record.attack_count);
    }

    string GetTextAboutScoreFromGoal(GameRecord game_record) {
        // Unlike the other rows, the points come straight from the record's goal_point instead of
        // count × constant.
        return string.Format("+{0:n0} ({1})", game_record.goal_point, game_record.goal_count);
    }

    string GetTextAboutScoreFromPilsalShoot(GameRecord game_record) {
        return string.Format("+{0:n0} ({1})", game_record.pilsal_shoot_count * Constant_Design.WINNING_POINT_ULTRASHOOT, game_record.pilsal_shoot_count);
    }

    string GetTextAboutWinningPoint(GameRecord game_record) {
        return string.Format("+{0:n0}", game_record.winning_point);
    }

    string GetTextAbountWinningPointInLose(GameRecord game_record) {
        // The lose panel shows the winning point with group separators but no leading "+".
        return game_record.winning_point.ToString("n0");
    }

    string GetTextAboutTimeBonus(TableStage table_stage, GameRecord game_record) {
        return UISupportAgent.GetGameResultTimeBonusText(table_stage, game_record);
    }

    string GetTextAboutNoMissBonus(GameRecord game_record) {
        // Shows the bonus constant only when the record counts as a no-miss clear; otherwise "-".
        // UpdateWinGamePoint uses the same check to toggle the star.
        return UISupportAgent.IsNoMissClear(game_record) ? string.Format("+{0:n0}", Constant_Design.BONUS_SCORE_NOMISS)
                                                         : "-";
    }

    string GetTextAboutPerfectShootBonus(GameRecord game_record) {
        return UISupportAgent.IsShootPerfect(game_record) ? string.Format("+{0:n0}", Constant_Design.BONUS_SCORE_PERFECTSHOOT)
                                                         : "-";
    }

    string GetTextAboutCoinReward(TableReward table_reward, GameRecord game_record) {
        return string.Format("+{0:n0}({1})", UISupportAgent.GetCoinFromGamePlay(table_reward, game_record)
            , game_record.get_coin_count);
    }

    string GetTextAboutCoinFromWinGameReward(TableReward table_reward, bool win_game) {
        return win_game ? string.Format("+{0:n0}", UISupportAgent.GetCoinRewardFromWinGame(table_reward))
                        : "-";
    }

    /// <summary>
    /// Besides the bonus labels, this stores the stage rank in _game_rank, which later decides how
    /// many rank stars appear.
    /// </summary>
    void UpdateWinGamePoint(TableStage table_stage, GameRecord game_record) {
        _label_time_bonus.text = GetTextAboutTimeBonus(table_stage, game_record);
        _label_no_miss_bonus.text = GetTextAboutNoMissBonus(game_record);
        _transform_no_miss_star.gameObject.SetActive(UISupportAgent.IsNoMissClear(game_record));
        _label_perfect_shoot_bonus.text = GetTextAboutPerfectShootBonus(game_record);
        _transform_perfect_shoot_star.gameObject.SetActive(UISupportAgent.IsShootPerfect(game_record));

        _label_total_point.text = UISupportAgent.GetTotalPointForStage(table_stage, game_record).ToString("n0");

        SetGameRank(UISupportAgent.GetRankForStage(table_stage, game_record));
    }

    void UpdateWinGameCoin(TableStage table_stage, GameRecord game_record, bool win_game) {
        TableReward table_reward = UISupportAgent.GetTableReward(table_stage.reward_id);
        _label_coin_from_play.text = GetTextAboutCoinReward(table_reward, game_record);
        _label_coin_from_win_reward.text = GetTextAboutCoinFromWinGameReward(table_reward, win_game);

        // Start empty; the out call overwrites both before they are assigned to the labels.
        string no_damage_bonus_text = "";
        string dribble_time_bonus_text = "";
        UISupportAgent.GetNoDamageDribbleTimeRewardText(game_record, win_game, out no_damage_bonus_text, out dribble_time_bonus_text);

        _label_no_damage_bonus_title.text = no_damage_bonus_text;
        _label_no_damage_time_bonus.text = dribble_time_bonus_text;
    }

    void ClearRankStar() {
        for (int i = 0; i < _transform_rank_star.Length; ++i)
            _transform_rank_star[i].gameObject.SetActive(false);
    }

    /// <summary>
    /// Steps through every star, not only the first rank. Each step resets and replays both tweens,
    /// even on hidden stars, then waits one interval, so the total time is Length × interval. For
    /// example, rank 2 with 3 stars at 0.2s shows stars 0 and 1 with a sound at 0s and 0.2s, keeps
    /// star 2 hidden, and ends after 0.6s.
    /// </summary>
    IEnumerator ShowRankStar(int rank, float time_interval) {
        for (int i = 0; i < _transform_rank_star.Length; ++i) {
            Transform t_star = _transform_rank_star[i];
            t_star.gameObject.SetActive(i < rank);

            if (i < rank) {
                UISupportAgent.PlayRankStarSound();
            }

            TweenPosition tween_pos = t_star.GetComponent<TweenPosition>();
            TweenScale tween_scale = t_star.GetComponent<TweenScale>();
            tween_pos.ResetToBeginning();
            tween_scale.ResetToBeginning();

            tween_pos.PlayForward();
            tween_scale.PlayForward();

            yield return new WaitForSeconds(time_interval);
        }
    }

    void UpdateWinGameResult(TableStage table_stage, GameRecord game_record
        , bool new_league_opened = false) {
        _transform_team_doctor_effect.gameObject.SetActive(UISupportAgent.IsCoinBuffFromTeamDoctor());

        // The debuff line appears only when the lower-league debuff applies and no new league
        // opened this game. Its text is the localized format filled with the display percentage.
        if (UISupportAgent.IsDebuffFromPlayingLowerLeague(table_stage) && !new_league_opened) {
            _label_cleared_league_debuff.transform.gameObject.SetActive(true);
            _label_cleared_league_debuff.text = string.Format(LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.TableText_lobby_debuff_text)
                , UISupportAgent.GetDebuffPercentageForDisplay(table_stage));
        }
        else {
            _label_cleared_league_debuff.transform.gameObject.SetActive(false);
        }

        // The win panel passes true together with new_league_opened, while the lose panel passes
        // false for both.
        _label_reward_value.text = UISupportAgent.GetTotalCoinFromGame(table_stage, game_record, true, new_league_opened).ToString("n0");

        // A normal stage shows the sprite, hides the label and shows success_ticket. Any other
        // stage shows the label, hides the sprite and shows success_honor_point.
        _label_reward_special.enabled = !UISupportAgent.IsThisStageNormalStage(table_stage);
        _sprite_reward_special.enabled = UISupportAgent.IsThisStageNormalStage(table_stage);

        TableReward table_reward = UISupportAgent.GetTableReward(table_stage.reward_id);
        _label_reward_special_value.text = UISupportAgent.IsThisStageNormalStage(table_stage)
            ? table_reward.success_ticket.ToString()
            : table_reward.success_honor_point.ToString();
    }

    /// <summary>
    /// Unlike the win panel, there is no timed reveal: all labels are set and the buttons are
    /// enabled in the same frame.
    /// </summary>
    void UpdateLosePanel(TableStage table_stage, GameRecord game_record) {
        UISupportAgent.PlayCrowdLoseSound(); // 크라우드 사운드는 애니메이션 기다리지 않고 바로 재생시킨다

        _scroll_view_at_lose_panel.ResetPosition();

        UpdateLosePlaySummary(game_record);
        UpdateLoseGamePoint(table_stage, game_record);
        UpdateLoseGameResult(table_stage, game_record);

        ToggleLosePanelBtnSet(true);
    }

    void UpdateLosePlaySummary(GameRecord game_record) {
        _label_goal_in_lose.text = GetTextAboutScoreFromGoal(game_record);
        _label_pilsal_shoot_in_lose.text = GetTextAboutScoreFromPilsalShoot(game_record);
        _label_get_star_in_lose.text = GetTextAboutScoreFromStar(game_record);
    }

    void UpdateLoseGamePoint(TableStage table_stage, GameRecord game_record) {
        TableReward table_reward = UISupportAgent.GetTableReward(table_stage.reward_id);
        _label_total_point_in_lose.text = GetTextAbountWinningPointInLose(game_record);
        _label_coin_from_play_in_lose.text = GetTextAboutCoinReward(table_reward, game_record);

        string no_damage_bonus_text = "";
        string dribble_time_bonus_text = "";
        // false is passed for win_game, matching the lose panel's context.
        UISupportAgent.GetNoDamageDribbleTimeRewardText(game_record, false, out no_damage_bonus_text, out dribble_time_bonus_text);

        _label_no_damage_bonus_title_in_lose.text = no_damage_bonus_text;
        _label_no_damage_time_bonus_in_lose.text = dribble_time_bonus_text;
    }

    void UpdateLoseGameResult(TableStage table_stage, GameRecord game_record) {
        _transform_team_doctor_buff_in_lose.gameObject.SetActive(UISupportAgent.IsCoinBuffFromTeamDoctor());

        // Unlike the win panel, this check does not look at new_league_opened; the line appears
        // whenever the lower-league debuff applies.
        if (UISupportAgent.IsDebuffFromPlayingLowerLeague(table_stage)) {
            _label_cleared_league_debuff_in_lose.transform.gameObject.SetActive(true);
            _label_cleared_league_debuff_in_lose.text = string.Format(LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.TableText_lobby_debuff_text)
                , UISupportAgent.GetDebuffPercentageForDisplay(table_stage));
        }
        else {
            _label_cleared_league_debuff_in_lose.transform.gameObject.SetActive(false);
        }

        _label_reward_value_in_lose.text = UISupportAgent.GetTotalCoinFromGame(table_stage, game_record, false, false).ToString("n0");
    }

    void Start()
    {
    }
   
    void Update()
    {
    }




    // 버튼

    public void OnClick_BtnReturnToMain()
    {
        // sound
        UISupportAgent.PlayNextButtonSound();

        // On the win and lose screens, Retry and Continue go through each panel's button set, so
        // this screen must close before the lobby menu is chosen.
        GlobalUIAgent.instance.OnShowGameTipForInGameToOutGame();

        // Ends mission mode before the screen closes, so the lobby opens outside it.
        if (GlobalUIAgent.instance.on_mission_mode)
            GlobalUIAgent.instance.OnEndMissionMode();

        // The order is: close this result panel, pick the lobby menu, then leave the game scene.
        GlobalUIAgent.instance.CloseResultPanel(gameObject);
        GlobalUIAgent.instance.SetMenuToLobby();
        InGameMain.Inst.GoToLobby();
    }

    public void OnClick_BtnRetry()
    {
        // sound
        UISupportAgent.PlayNextButtonSound();

        GlobalUIAgent.instance.OnShowGameTipForInGameToOutGame();

        // In mission mode the call goes to OnClick_BtnReturnToMain, which plays the button sound
        // and shows the game tip again, so both happen twice on this path.
        if (GlobalUIAgent.instance.on_mission_mode) {
            OnClick_BtnReturnToMain();
            return;
        }

        GlobalUIAgent.instance.CloseResultPanel(gameObject);

        // Reads selected_stage_id, which Retry leaves unchanged, so the analytics event reports
        // the stage just played.
        SendActionEnterLockerRoom();

        GlobalUIAgent.instance.SetMenuToGameReady();
        InGameMain.Inst.GoToLobby();
    }

    public void OnClick_BtnContinue() {
        // sound
        UISupportAgent.PlayNextButtonSound();

        GlobalUIAgent.instance.OnShowGameTipForInGameToOutGame();

        if (GlobalUIAgent.instance.on_mission_mode) {
            OnClick_BtnReturnToMain();
            return;
        }

        GlobalUIAgent.instance.CloseResultPanel(gameObject);
        // The selected stage moves to the next one before SendActionEnterLockerRoom, so Continue
        // reports the next stage in analytics.
        GlobalUIAgent.instance.OnChangeSelectedStageToNextStage(GlobalUIAgent.instance.selected_stage_id);

        SendActionEnterLockerRoom();

        // Goes to league selection when UnlockManager reports a newly unlocked league, and to
        // stage selection otherwise.
        if (UnlockManager.instance.unlocked_new_league) {
            GlobalUIAgent.instance.SetMenuToSelectLeague();
        }
        else {
            GlobalUIAgent.instance.SetMenuToSelectStage();
        }

        InGameMain.Inst.GoToLobby();
    }

    void SendActionEnterLockerRoom()
    {
        TableStage table_stage = UISupportAgent.GetTableStage(GlobalUIAgent.instance.selected_stage_id);

        int league, stage;
        GetLeagueAndStageIndex(table_stage, out league, out stage);

        GoogleAnalytics.ActionEnterLockerRoom(GameUIAction.ClickEnterLockerRoom, league, stage);
    }

    /// <summary>
    /// Normal stages take the league's sort_index and the stage sort_index modulo 100; for example,
    /// a sort_index of 305 gives a stage index of 5. Any other stage reports league 0 and its full
    /// sort_index.
    /// </summary>
    void GetLeagueAndStageIndex(TableStage table_stage, out int league_index, out int stage_index)
    {
        if (UISupportAgent.IsThisStageNormalStage(table_stage))
        {
            TableLeague table_league = UISupportAgent.GetTableLeague(table_stage.league_id);
            league_index = table_league.sort_index;
            stage_index = table_stage.sort_index % 100;
        }
        else
        {
            league_index = 0;
            stage_index = table_stage.sort_index;
        }
    }
}
