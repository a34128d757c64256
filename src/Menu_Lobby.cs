/*
 * Drives the main lobby screen each time it is activated. OnActivateMenu refreshes every panel
 * from team, league, mail, ad and Google Play state, and reserves the team doctor guide popup. It
 * then starts an intro tween sequence that shows reserved popups at its end. Messenger events
 * registered in Awake keep the ads banner, mail badge, Google buttons and player name current
 * while the lobby exists. Button handlers close the lobby and open other menus through
 * GlobalUIAgent. OnCloseMenu stops every coroutine, including the trainer and doctor countdowns.
 */
using UnityEngine;
using System.Collections;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common.TableObject;
using System;

public class Menu_Lobby : MonoBehaviour
{
    // Calling instances.
    public UILabel _label_total_score;
    public UILabel _label_first_player_name;
    public UILabel _label_second_player_name;
    /// <summary>
    /// The employ and empty transforms for the trainer and the doctor are a pair. Exactly one of
    /// each pair is active, as set by the Toggle*Employing methods.
    /// </summary>
    public Transform _transform_trainer_on_employ;
    public UITexture _texture_trainer_image;
    public UILabel _label_traienr_name;
    public UILabel _label_trainer_level;
    public UILabel _label_trainer_timer;
    public Transform _transform_trainer_on_empty;
    public Transform _transform_doctor_on_employ;
    public UITexture _texture_doctor_image;
    public UITexture _texture_doctor_bg;
    public UILabel _label_doctor_name;
    public UILabel _label_doctor_timer;
    public Transform _transform_doctor_on_empty;
    public Transform _transform_banner;
    public Transform _transform_banner_free_lease;
    public UILabel _label_energy_custom_count;
    public Transform _transform_btn_leaderboard;
    public Transform _transform_btn_achievement;
    public Transform _transform_btn_google_login;
    /// <summary>
    /// One mark per league slot. UpdateLeagueClearResult lights a prefix of this array, so the
    /// order must match league sort order.
    /// </summary>
    public Transform[] _transform_league_clear;
    public Transform _transform_mail_notification;

    public TweenPosition _tween_pos_left;
    public TweenPosition _tween_pos_bottom;
    public TweenPosition _tween_pos_right;

    public TweenAlpha _tween_alpha_trainer;
    public TweenAlpha _tween_alpha_team_doctor;

    public TweenScale _tween_scale_btn;

    public TweenPosition _tween_pos_total_score;
    public TweenScale _tween_scale_player_1;
    public TweenAlpha _tween_alpha_player_1;
    public TweenScale _tween_scale_player_2;
    public TweenAlpha _tween_alpha_player_2;


    // Inner variables.
    private DateTime _time_last_played;
    /// <summary>
    /// Minutes that must pass before the team doctor guide can open again.
    /// </summary>
    private int _show_panel_interval = 2;

    void Awake()
    {
        CreateMessenger();
    }

    void OnDestroy()
    {
        RemoveMessenger();
    }

    private void CreateMessenger()
    {
        // Each AddListener here has a matching RemoveListener in RemoveMessenger. Any change to an
        // event name or handler must be made in both places, or a handler stays attached to a
        // destroyed lobby.
        Messenger<AdsPlace>.AddListener("on_finish_show_ads", OnFinishShowAds);
        Messenger<int>.AddListener("android_google_play_connection_state_changed", OnAndroidGooglePlayConnectionStateChanged);
        Messenger.AddListener("android_google_play_sign_in_canceled", OnAndroidGooglePlaySignInCanceled);
        Messenger.AddListener("android_google_play_sign_in_complete", OnAndroidGooglePlaySignInComplete);
        Messenger<int>.AddListener("android_google_play_sign_in_failed", OnAndroidGooglePlaySignInFailed);
        Messenger.AddListener("start_using_free_lease_player", OnStartFreeLeasePlayerUsing);
        Messenger.AddListener("update_mail_notification", UpdateNewMailNotification);
        Messenger.AddListener("momve_to_player_manager", OnClick_BtnPlayerManagement);
    }

    private void RemoveMessenger()
    {
        Messenger<AdsPlace>.RemoveListener("on_finish_show_ads", OnFinishShowAds);
        Messenger<int>.RemoveListener("android_google_play_connection_state_changed", OnAndroidGooglePlayConnectionStateChanged);
        Messenger.RemoveListener("android_google_play_sign_in_canceled", OnAndroidGooglePlaySignInCanceled);
        Messenger.RemoveListener("android_google_play_sign_in_complete", OnAndroidGooglePlaySignInComplete);
        Messenger<int>.RemoveListener("android_google_play_sign_in_failed", OnAndroidGooglePlaySignInFailed);
        Messenger.RemoveListener("start_using_free_lease_player", OnStartFreeLeasePlayerUsing);
        Messenger.RemoveListener("update_mail_notification", UpdateNewMailNotification);
        Messenger.RemoveListener("momve_to_player_manager", OnClick_BtnPlayerManagement);
    }

    public void OnActivateMenu()
    {
        // reserve achieve list to be sucessed.
        AchieveAgent.SendListAchievementToGooglePlay();

        // Achievements are loaded only when already connected and the user has not canceled
        // sign-in. The same cancel flag below also keeps an automatic sign-in from starting.
        if (GooglePlayAgent.IsConnectedToGooglePlay() && !GooglePlayAgent.IsUserCanceled())
        {
            GooglePlayAgent.LoadAchievements();
        }

        GoogleAnalytics.SetView(GameView.Lobby);
        UISupportAgent.GetNewMailFromGooglePlay();
        GlobalUIAgent.instance.RefreshMenuStack();
        GlobalUIAgent.instance.ResetMissionMode();
        OutGameModelObj.instance.ToggleOutGameModelObj(true);
        Messenger.Broadcast("move_hud_out_game");
        GlobalUIAgent.instance.SetMissionFlagOnLobby();

        // Advertiswement Setting
        AdsAgent.instance.RegisterPlacement(AdsPlace.OnNextStage, delegate(AdsReturn ret_code) { });

        // Update 
        UpdateLeagueClearResult();
        UpdateTeamMember();
        UpdateEnergyCustomMissionCount();
        UpdateShowAdsBannerState();
        UpdateFreeLeasePlayerBanner();
        UpdateButtonSetForGooglePlay();
        // Expired messages are cleared before the mail badge is computed, so the badge reflects
        // only current mail.
        UISupportAgent.ClearExpiredMessage();
        UpdateNewMailNotification();

        // Reserve popup.
        ReservePopupForMenuLobby();
        
        // Tween
        StartCoroutine(ProgressLobbyTween());

        // Automatically Google Log-in
        if (!GooglePlayAgent.IsConnectedToGooglePlay() && !GooglePlayAgent.IsUserCanceled())
        {
            // Setup runs before SignIn on each automatic attempt. Players who canceled sign-in are
            // not prompted again here, but can still use the login button.
            GooglePlayAgent.Setup(new GoogleplaySavedGame_Impl());
            GooglePlayAgent.SignIn();
        }

        if(GlobalUIAgent.instance.have_log_in_reward)
        {
            // The reward menu opens 0.3 seconds later through a coroutine, so OnCloseMenu cancels
            // it if the lobby closes first.
            StartCoroutine(ShowLogInReward(0.3f));
            GlobalUIAgent.instance.ShowLogInRewardAlarm();
        }
    }

    void ShowTeamDoctorGuideMenu()
    {
        //if the team doctor is being managed currently, return;
        if (GlobalUIAgent.instance.moved_to_player_managing_panel)
            return;

        if (UISupportAgent.IsFirstGame() ||
            IsAbleTimeToShowPanel())
        {
            // After the guide opens, the timestamp is reset, which starts a new
            // _show_panel_interval wait.
            GlobalUIAgent.Inst.OpenMenu(MenuType.Menu_TeamDoctor_Guide, MenuStyle.Exclusive);

            _time_last_played = System.DateTime.Now;
        }
    }

    bool IsAbleTimeToShowPanel()
    {
        // With the 2-minute default, the guide is allowed again only once more than two minutes
        // have passed since it was last opened.
        return _time_last_played.AddMinutes(_show_panel_interval) < System.DateTime.Now;
    }

    void UpdateLeagueClearResult()
    {
        // The count starts at the sort_index of the highest playable league and drops by one when
        // that league has no play data or is not cleared. For example, sort_index 3 with the
        // league not cleared lights marks 0 and 1.
        var lit_mark_count = UISupportAgent.GetTableLeague(GlobalUIAgent.instance.playable_max_league_id).sort_index;

        var last_play_data = UISupportAgent.GetLeagueData(UISupportAgent.GetTableLeague(GlobalUIAgent.instance.playable_max_league_id).league_id);
        if (last_play_data == null || last_play_data.is_cleared == false)
        {
            --lit_mark_count;
        }

        for (int i = 0, count = _transform_league_clear.Length; i < count; ++i)
        {
            _transform_league_clear[i].gameObject.SetActive(i < lit_mark_count);
        }
    }

    /// <summary>
    /// The trainer and doctor alpha tweens are not reset here. ToggleTeamDoctorTween only enables
    /// or disables them.
    /// </summary>
    void ResetToBeginningAllTween()
    {
        _tween_pos_left.ResetToBeginning();
        _tween_pos_bottom.ResetToBeginning();
        _tween_pos_right.ResetToBeginning();
        _tween_scale_btn.ResetToBeginning();
        _tween_pos_total_score.ResetToBeginning();
        _tween_scale_player_1.ResetToBeginning();
        _tween_alpha_player_1.ResetToBeginning();
        _tween_scale_player_2.ResetToBeginning();
        _tween_alpha_player_2.ResetToBeginning();
    }

    void ToggleTeamDoctorTween()
    {
        // Each alpha tween runs only while its slot is empty, meaning no trainer or no doctor is
        // employed.
        _tween_alpha_trainer.enabled = !UISupportAgent.IsAnyTrainerEmployedInTeam();
        _tween_alpha_team_doctor.enabled = !UISupportAgent.IsAnyTeamDoctorEmployedInTeam();
    }

    IEnumerator ProgressLobbyTween()
    {
        // Waits two frames before resetting and playing the tweens, so the sequence starts after
        // the activation frame.
        yield return null;
        yield return null;
        ResetToBeginningAllTween();
        ToggleTeamDoctorTween();

        _tween_pos_total_score.PlayForward();
        _tween_pos_left.PlayForward();
        _tween_pos_bottom.PlayForward();
        _tween_scale_btn.PlayForward();
        _tween_scale_player_1.PlayForward();
        _tween_alpha_player_1.PlayForward();
        _tween_scale_player_2.PlayForward();
        _tween_alpha_player_2.PlayForward();

        // The right panel starts 0.3 seconds after the others. One frame after that, the reserved
        // popups are shown, so the team doctor guide appears only once the intro has played.
        yield return new WaitForSeconds(0.3f);

        _tween_pos_right.PlayForward();
        yield return null;
        ShowPopupForMenuLobby();
    }

    void ReservePopupForMenuLobby()
    {
        // The guide is only queued here. It is displayed by ShowPopupForMenuLobby at the end of
        // ProgressLobbyTween.
        PopupManager.instance.ReservePopup(ShowTeamDoctorGuideMenu);
    }

    void ShowPopupForMenuLobby()
    {
        PopupManager.instance.ShowPopUpReserved();
    }

    IEnumerator ShowLogInReward(float delayed_time)
    {
        yield return new WaitForSeconds(delayed_time);
        GlobalUIAgent.instance.OpenMenu(MenuType.Menu_LogInReward, MenuStyle.Floating);
    }

    void UpdateTeamMember()
    {
        // Team ids are cast to int for the table lookups. A lookup that yields null leaves that
        // name blank or shows the empty slot.
        TablePlayer player_1 = UISupportAgent.GetTablePlayer((int)UserDataManager.instance.current_team.player_1_id);
        TablePlayer player_2 = UISupportAgent.GetTablePlayer((int)UserDataManager.instance.current_team.player_2_id);

        TableTrainer trainer = UISupportAgent.GetTableTrainer((int)UserDataManager.instance.current_team.trainer_id);
        TableDoctor doctor = UISupportAgent.GetTableDoctor((int)UserDataManager.instance.current_team.doctor_id);

        UpdateTeamPlayer(player_1, player_2);
        UpdateTrainer(trainer);
        UpdateDoctor(doctor);
    }

    void UpdateTeamPlayer(TablePlayer table_player_1, TablePlayer table_player_2)
    {
        _label_first_player_name.text = table_player_1 == null ? string.Empty : LocalizeAgent.instance.GetTextForPlayer(table_player_1.name_id);

        _label_second_player_name.text = table_player_2 == null ? string.Empty : LocalizeAgent.instance.GetTextForPlayer(table_player_2.name_id);
    }

    void OnStartFreeLeasePlayerUsing()
    {
        // Refreshes only player 1's name, together with the lease banner, after a free lease
        // player starts being used.
        TablePlayer player_1 = UISupportAgent.GetTablePlayer((int)UserDataManager.instance.current_team.player_1_id);
        _label_first_player_name.text = player_1 == null ? string.Empty : LocalizeAgent.instance.GetTextForPlayer(player_1.name_id);

        UpdateFreeLeasePlayerBanner();
    }

    void UpdateTrainer(TableTrainer table_trainer)
    {
        bool on_employing = (table_trainer != null);
        ToggleTrainerEmploying(on_employing);
        if (on_employing)
        {
            UpdateTrainerInfo(table_trainer);
        }
    }

    void ToggleTrainerEmploying(bool on_employing)
    {
        _transform_trainer_on_employ.gameObject.SetActive(on_employing);
        _transform_trainer_on_empty.gameObject.SetActive(!on_employing);
    }

    void UpdateTrainerInfo(TableTrainer table_trainer)
    {
        TrainerData trainer_data = UISupportAgent.GetTrainerData(table_trainer.trainer_id);
        _label_traienr_name.text = LocalizeAgent.instance.GetTextForTrainer(table_trainer.name_id);
        _texture_trainer_image.mainTexture = UISupportAgent.LoadTrainerIcon(table_trainer);

        // ShowTimer counts down from employ_start_time in the label and calls
        // OnDeactivatedThisTrainer as its completion callback.
        StartCoroutine(UISupportAgent.ShowTimer(_label_trainer_timer, trainer_data.employ_start_time, OnDeactivatedThisTrainer));
    }

    public void OnDeactivatedThisTrainer()
    {
        // The state update reads current_team.trainer_id, so it is called before
        // ExpiredTrainerInTeam. Passing null afterwards switches the view to the empty slot.
        UserDataManager.instance.UpdateTrainerState((int)UserDataManager.instance.current_team.trainer_id, false);
        UserDataManager.instance.ExpiredTrainerInTeam();
        UpdateTrainer(null);
    }

    void UpdateDoctor(TableDoctor table_doctor)
    {
        bool on_employing = (table_doctor != null);
        ToggleDoctorEmploying(on_employing);
        if (on_employing)
        {
            UpdateTeamDoctorInfo(table_doctor);
        }
    }

    void ToggleDoctorEmploying(bool on_employing)
    {
        _transform_doctor_on_employ.gameObject.SetActive(on_employing);
        _transform_doctor_on_empty.gameObject.SetActive(!on_employing);
    }

    void UpdateTeamDoctorInfo(TableDoctor table_doctor)
    {
        _label_doctor_name.text = LocalizeAgent.instance.GetTextForDoctor(table_doctor.name_id);
        _texture_doctor_image.mainTexture = UISupportAgent.LoadTeamDoctorIcon(table_doctor);
        _texture_doctor_bg.mainTexture = UISupportAgent.LoadTeamDoctorBgIcon(table_doctor);
        // The size adjustment runs after the image texture is assigned and is keyed by doctor_id.
        UISupportAgent.AdjstDoctorTextureSizeAtLobby(_texture_doctor_image, table_doctor.doctor_id);

        var team_doctor_data = UISupportAgent.GetTeamDoctorData(table_doctor.doctor_id);

        UpdateTimer(table_doctor, team_doctor_data);
    }

    private void UpdateTimer(TableDoctor table_doctor, TeamDoctorData doctor_data)
    {
        // Free-use doctors have no countdown. Their timer label is cleared and no expiry callback
        // is started.
        if (doctor_data.free_use)
        {
            _label_doctor_timer.text = string.Empty;
        }
        else
        {
            StartCoroutine(UISupportAgent.ShowTimer(_label_doctor_timer, doctor_data.employ_start_time, OnDeactivatedThisDoctor));
        }
    }

    public void OnDeactivatedThisDoctor()
    {
        // Follows the same order as the trainer path: the state update, then the team expiry, then
        // the empty slot view.
        UserDataManager.instance.UpdateTeamDoctorState((int)UserDataManager.instance.current_team.doctor_id, false);
        UserDataManager.instance.ExpiredTeamDoctorInTeam();
        UpdateDoctor(null);
    }

    void UpdateEnergyCustomMissionCount()
    {
        _label_energy_custom_count.text = UISupportAgent.GetStringForDisplayEnergyCustomMission();
    }

    void UpdateShowAdsBannerState()
    {
        var is_ads_ready = AdsAgent.instance.IsAdsReady(AdsPlace.OnFreeCoin);
        var is_able_time_and_cost_to_show = UISupportAgent.IsAbleToShowAdsOnUnityAd();
        var is_banner_no_overlapping_with_lease_field_player = UISupportAgent.IsConditionToShowAdsBannerNotOverlappingLeaseFieldPlayer();
        // The ad banner is shown only when all three checks pass: an ad is ready for OnFreeCoin,
        // the time and cost rules allow showing it, and it would not overlap the lease player
        // banner.
        var conditions = is_ads_ready && is_able_time_and_cost_to_show && is_banner_no_overlapping_with_lease_field_player;

        _transform_banner.gameObject.SetActive(conditions);
    }

    void UpdateFreeLeasePlayerBanner()
    {
        // Shown while leasing a field player can be requested and no lease player has been bought.
        _transform_banner_free_lease.gameObject.SetActive(UISupportAgent.IsAbleToDemandLeaseFieldPlayer() && !UISupportAgent.HaveBoughtLeasePlayer());
    }

    void UpdateButtonSetForGooglePlay()
    {
        var connected = GooglePlayAgent.IsConnectedToGooglePlay();
        // Leaderboard and achievement buttons appear only when connected. The login button appears
        // only when not connected.
        _transform_btn_leaderboard.gameObject.SetActive(connected);
        _transform_btn_achievement.gameObject.SetActive(connected);
        _transform_btn_google_login.gameObject.SetActive(!connected);
    }

    void UpdateNewMailNotification()
    {
        _transform_mail_notification.gameObject.SetActive(UISupportAgent.IsNewMail());
    }

    public void OnCloseMenu()
    {
        OutGameModelObj.instance.ToggleOutGameModelObj(false);
        // Stops the trainer and doctor countdowns, the intro tween sequence and any pending log-in
        // reward. OnActivateMenu starts them again on the next activation.
        base.StopAllCoroutines();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnClick_BtnStartGame()
    {
        UISupportAgent.PlayNextButtonSound();
        // The lobby closes before the exclusive league menu opens. OnClick_BtnSelectLeague follows
        // the same steps.
        GlobalUIAgent.instance.CloseMenu(this.gameObject);
        GlobalUIAgent.instance.OpenMenu(MenuType.Menu_SelectLeague, MenuStyle.Exclusive);
        GoogleAnalytics.SelectUIAction(GameUIAction.ClickEnterLeagueGame);
    }

    public void OnClick_BtnSelectLeague()
    {
        UISupportAgent.PlayNextButtonSound();
        GlobalUIAgent.instance.CloseMenu(this.gameObject);
        GlobalUIAgent.instance.OpenMenu(MenuType.Menu_SelectLeague, MenuStyle.Exclusive);
        GoogleAnalytics.SelectUIAction(GameUIAction.ClickEnterLeagueGame);
    }

    public void OnClick_BtnTournament()
    {
        UISupportAgent.PlayNextButtonSound();
        // Mission mode is started before the daily mission menu opens. OnActivateMenu resets it
        // when the lobby returns.
        GlobalUIAgent.instance.OnStartMissionMode();
        GlobalUIAgent.instance.CloseMenu(this.gameObject);
        GlobalUIAgent.instance.OpenMenu(MenuType.Menu_DailyMission, MenuStyle.Exclusive);
        GoogleAnalytics.SelectUIAction(GameUIAction.ClickEnterMission);
    }

    public void OnClick_BtnPlayerManagement()
    {
        UISupportAgent.PlayNormalButtonSound();

        GlobalUIAgent.instance.CloseMenu(this.gameObject);
        GlobalUIAgent.instance.OpenMenu(MenuType.Menu_PlayerManagement, MenuStyle.Exclusive);

        GoogleAnalytics.SetView(GameView.ManagePlayer);
    }

    public void OnClick_BtnTrainerManagement()
    {
        UISupportAgent.PlayNormalButtonSound();

        GlobalUIAgent.instance.CloseMenu(this.gameObject);
        GlobalUIAgent.instance.OpenMenu(MenuType.Menu_TrainerManagement, MenuStyle.Exclusive);
    }

    public void OnClick_BtnTeamDoctorManagement()
    {
        UISupportAgent.PlayNormalButtonSound();

        GlobalUIAgent.instance.CloseMenu(this.gameObject);
        GlobalUIAgent.instance.OpenMenu(MenuType.Menu_TeamDoctorManagement, MenuStyle.Exclusive);

        GoogleAnalytics.SetView(GameView.SelectTeamDoctor);
    }

    public void OnClick_BtnMailBox()
    {
        UISupportAgent.PlayNormalButtonSound();
        // Floating menus such as the mailbox and settings open over the lobby without closing it.
        GlobalUIAgent.instance.OpenMenu(MenuType.Menu_MailBox, MenuStyle.Floating);
        GoogleAnalytics.SelectUIAction(GameUIAction.ClickMailbox);
    }

    public void OnClick_BtnMission()
    {
        UISupportAgent.PlayNormalButtonSound();
        OnClick_Achievement();
    }

    public void OnClick_BtnSetting()
    {
        UISupportAgent.PlayNormalButtonSound();
        GlobalUIAgent.instance.OpenMenu(MenuType.Menu_Setting, MenuStyle.Floating);
        GoogleAnalytics.SelectUIAction(GameUIAction.ClickOption);
    }

    public void OnClick_Leaderboard()
    {
        UISupportAgent.PlayNormalButtonSound();
        GooglePlayAgent.ShowLeaderboardUI();
        GoogleAnalytics.SelectUIAction(GameUIAction.ClickLeaderboard);
    }

    public void OnClick_Achievement()
    {
        UISupportAgent.PlayNormalButtonSound();
        GooglePlayAgent.ShowAchievementUI();
        GoogleAnalytics.SelectUIAction(GameUIAction.ClickAchievement);
    }

    public void OnClick_GoogleLogIn()
    {
        // No sound plays here. The button set is updated later, when the connection state message
        // arrives.
        GooglePlayAgent.SignIn();
    }


    public void OnClick_InsertCoupon()
    {
        UISupportAgent.PlayNormalButtonSound();
        GlobalUIAgent.instance.OpenMenu(MenuType.Menu_AskPanel, MenuStyle.Floating);
        // Opens the ask panel first, then broadcasts the request whose confirm action is
        // ResetSavedData.
        AskPanelDoSomething data = new AskPanelDoSomething("저장 데이타 리셋", "지금 까지의 유저 데이타를 모두 초기화시키고 종료됩니다. 실행하시겠습니까?", ResetSavedData);
        Messenger<AskPanelDoSomething>.Broadcast("ask_doing_something", data);

    }

    void ResetSavedData()
    {
        // Clears both user data stores and then quits the application.
        UserDataManager.instance.ResetSavedUserData();
        LocalAchieveManager.Inst.ResetSavedUserData();
        Application.Quit();
    }

    public void OnClick_ShowAdsBanner()
    {
        UISupportAgent.PlayNormalButtonSound();
        AdsAgent.instance.TryShowAds(AdsPlace.OnFreeCoin);
        // The coin reward is not granted here. It is granted in OnSuccessGetRewardForShowAd when
        // "on_finish_show_ads" arrives for OnFreeCoin.
        GlobalUIAgent.instance.OnShowAds();
        GoogleAnalytics.SelectUIAction(GameUIAction.ClickAdsCoinFromLobby);
    }

    public void OnClick_LeaseFreePlayer()
    {
        UISupportAgent.PlayNormalButtonSound();
        GlobalUIAgent.instance.StartedProgressToLeasePlayer();
        // The buy menu's member type and the free lease player id are set before the buy menu
        // opens.
        GlobalUIAgent.instance.SetTeamMemberTypeToBuy(TeamMemeberType.Player);
        GlobalUIAgent.instance.SetTeamMemberIdToBuy(GlobalUIAgent.instance.free_lease_player);
        GlobalUIAgent.instance.OpenMenu(MenuType.Menu_BuyTeamMember, MenuStyle.Floating);
    }

    void OnFinishShowAds(AdsPlace ads_place)
    {
        // Only OnFreeCoin ads grant the lobby reward. Finishes from other placements, or while
        // this object is inactive, are ignored.
        if (ads_place != AdsPlace.OnFreeCoin)
            return;

        if (!this.gameObject.activeSelf) return;

        OnSuccessGetRewardForShowAd();
    }

    void OnAndroidGooglePlayConnectionStateChanged(int state)
    {
        // The state value is ignored. The buttons are rebuilt one frame later through
        // UpdateGooglebuttonSet, and only while the lobby is active.
        if (this.gameObject.activeSelf)
        {
            StartCoroutine(UpdateGooglebuttonSet());
        }
    }

    void OnAndroidGooglePlaySignInCanceled()
    {

    }

    void OnAndroidGooglePlaySignInComplete()
    {

    }

    void OnAndroidGooglePlaySignInFailed(int ret_code)
    {

    }

    IEnumerator UpdateGooglebuttonSet()
    {
        yield return null;
        UpdateButtonSetForGooglePlay();
    }

    void OnSuccessGetRewardForShowAd()
    {
        UISupportAgent.DoProcessAfterSeeingAdsForCoin();

        GlobalUIAgent.instance.OpenMenu(MenuType.Menu_RewardShowingAds, MenuStyle.Floating);
        OutGameEffectObj.instance.OnSuccessGetItem();
        // Coins are added and "update_coin" is broadcast so other displays refresh. Ads are then
        // prepared again, and the banner is re-evaluated, which can hide it until the next ad is
        // ready.
        UserDataManager.instance.AddCoin(UISupportAgent.GetRewardsForSeeingAdsAsCoin());
        Messenger.Broadcast("update_coin");

        UISupportAgent.PrepareAdsForLobby();

        // Updates.
        UpdateShowAdsBannerState();
    }

    public void OnClick_BtnShop()
    {
        // The shop is set to the Package type before the exclusive shop menu opens.
        GlobalUIAgent.instance.ShopOpened(ShopType.Package);
        UISupportAgent.PlayNormalButtonSound();
        GlobalUIAgent.instance.CloseMenu(this.gameObject);
        GlobalUIAgent.instance.OpenMenu(MenuType.Menu_Shop, MenuStyle.Exclusive);
    }

    public void OnClick_BtnInputCoupon()
    {
        GlobalUIAgent.instance.OpenMenu(MenuType.Menu_CouponEvent, MenuStyle.Floating);
    }
}
