/*
 * Runs a two-stage popup for getting a team member: an ask panel describes the pending player,
 * trainer or doctor and its price, then a success panel appears once the member is obtained.
 * OnActivateMenu reads the member type and id from GlobalUIAgent, loads the matching table row
 * into one of three fields and fills the ask panel. OnClick_BtnConfirm checks preconditions and
 * routes to a coin payment, an in-app purchase, an ad or a free player lease. In-app purchases and
 * ads finish later through Messenger events registered in Awake, which lead to
 * OnSuccessGetTeamMember. A completed in-app purchase also sets a flag that makes closing the menu
 * offer a cloud save.
 */
using UnityEngine;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

public class Menu_BuyTeamMember : MonoBehaviour
{
    #region [[ inspector fields ]]
    /// <summary>
    /// Scale tween that PopUpAskBuyingPanel replays from its start each time the menu opens.
    /// </summary>
    public TweenScale     _tween_ask_panel;

    /// <summary>
    /// Root of the ask stage; ToggleAskPanel keeps it and _transform_success_buying_panel in
    /// opposite active states.
    /// </summary>
    public Transform      _transform_ask_buying_panel;
    public UILabel        _label_sub_title;
    /// <summary>
    /// Shown only for trainers and doctors; _transform_player_image is its player-only counterpart.
    /// </summary>
    public Transform      _transform_staff_root;
    public UITexture      _texture_staff_image;
    public UITexture      _texture_staff_bg;
    public UILabel        _label_staff_buying_context;
    public Transform      _transform_player_image;
    public UITexture      _texture_player_image;
    public UILabel        _label_player_buying_context;
    /// <summary>
    /// Coin icon beside the price; UpdateBtnCondition hides it for cash, ad and lease cases.
    /// </summary>
    public UISprite       _sprite_buying_means;
    public UILabel        _label_price;
    /// <summary>
    /// Holds the halved cash price only while the player discount applies;
    /// _transform_first_buying_sale is shown under the same condition.
    /// </summary>
    public UILabel        _label_price_dc;
    public Transform      _transform_first_buying_sale;
    
    /// <summary>
    /// Widgets from here down mirror the ask-stage widgets and are filled by
    /// UpdateSuccessBuyingPanel.
    /// </summary>
    public Transform      _transform_success_buying_panel;
    public UILabel        _label_sub_title_in_success;
    public Transform      _transform_staff_root_in_success;
    public UITexture      _texture_staff_image_in_success;
    public UITexture      _texture_staff_bg_in_success;
    public UILabel        _label_staff_buying_context_in_success;
    public Transform      _transform_player_image_in_success;
    public UITexture      _texture_player_image_in_success;
    public UILabel        _label_player_buying_context_in_success;
    /// <summary>
    /// Button set shown in the success panel for players; set two is shown for trainers and doctors
    /// instead.
    /// </summary>
    public Transform      _transform_btn_set_one_in_success;
    public Transform      _transform_btn_set_two_in_success;
    #endregion [[ inspector fields ]]
    #region [[ private fields ]]
    /// <summary>
    /// Set by GetBuyingMemberInfo, and every later switch branches on it; for a matched type only
    /// the table field of that type is non-null.
    /// </summary>
    private TeamMemeberType                 _buying_member_type;
    private TablePlayer                     _table_player;
    private TableTrainer                    _table_trainer;
    private TableDoctor                     _table_doctor;
    /// <summary>
    /// Raised after an in-app purchase unlock and consumed once by OnCloseMenu, which clears it and
    /// opens the save prompt.
    /// </summary>
    private bool                            _asking_save_data_to_google;
    #endregion [[ private fields ]]

    public Menu_BuyTeamMember() 
    {
        
    }

    private void Awake() 
    {
        // Listeners stay registered for the object's whole lifetime, including while the menu is
        // hidden, so each handler filters the events it acts on.
        Messenger<InAppProduct, bool>.AddListener("android_inapp_billing_unlock", OnAndroidInAppBillingUnlock);
        
        Messenger<AdsPlace>.AddListener("on_finish_show_ads", OnFinishShowAds);
        Messenger<TablePlayer>.AddListener("on_buying_player", OnBuyTeamMemberDummy);
        
        
    }

    private void OnDestroy()
    {
        // Removes the same delegates added in Awake, so the Messenger keeps no reference to a
        // destroyed menu.
        Messenger<InAppProduct, bool>.RemoveListener("android_inapp_billing_unlock", OnAndroidInAppBillingUnlock);
        Messenger<AdsPlace>.RemoveListener("on_finish_show_ads", OnFinishShowAds);
        Messenger<TablePlayer>.RemoveListener("on_buying_player", OnBuyTeamMemberDummy);
    }

    private void OnBuyTeamMemberDummy(TablePlayer table_player)
    {

    }

    /// <summary>
    /// Order matters: GetBuyingMemberInfo must load the table row before UpdateAskBuyingPanel
    /// dereferences it. ToggleAskPanel(true) also resets the success stage left over from a
    /// previous opening.
    /// </summary>
    public void OnActivateMenu()
    {
        ToggleAskPanel(true);
        PopUpAskBuyingPanel();
        GetBuyingMemberInfo();
        UpdateAskBuyingPanel();
    }

    private void ToggleAskPanel(bool on_ask_buying_panel)
    {
        _transform_ask_buying_panel.gameObject.SetActive(on_ask_buying_panel);
        _transform_success_buying_panel.gameObject.SetActive(!on_ask_buying_panel);
    }

    private void PopUpAskBuyingPanel()
    {
        _tween_ask_panel.ResetToBeginning();
        _tween_ask_panel.PlayForward();
    }

    /// <summary>
    /// Copies the type and id chosen elsewhere on GlobalUIAgent. For a type that matches no case,
    /// the switch assigns nothing, so the previous table fields remain.
    /// </summary>
    private void GetBuyingMemberInfo()
    {
        _buying_member_type = GlobalUIAgent.instance.team_member_type_to_buy;
        int id = GlobalUIAgent.instance.team_member_id_to_buy;

        switch (_buying_member_type)
        {
            case TeamMemeberType.Player:
                _table_player = UISupportAgent.GetTablePlayer(id);
                _table_trainer = null;
                _table_doctor = null;
                break;
            case TeamMemeberType.Trainer:
                _table_player = null;
                _table_trainer = UISupportAgent.GetTableTrainer(id);
                _table_doctor = null;
                break;
            case TeamMemeberType.Doctor:
                _table_player = null;
                _table_trainer = null;
                _table_doctor = UISupportAgent.GetTableDoctor(id);
                break;
        }
    }

    private void UpdateAskBuyingPanel()
    {
        UpdateSubtitleInAskBuyingPanel(GetSubTitleInBuyingPanel(_buying_member_type));
        UpdateTextureAndContextInAskBuyingPanel(_buying_member_type);
        UpdateBtnCondition(_buying_member_type);
    }

    private void UpdateSubtitleInAskBuyingPanel(string sub_title)
    {
        _label_sub_title.text = sub_title;
    }

    /// <summary>
    /// A player uses a separate subtitle text while a free lease is in progress; otherwise all
    /// three types share text 2212 with their own localized name.
    /// </summary>
    private string GetSubTitleInBuyingPanel(TeamMemeberType team_member_type)
    {
        switch (team_member_type)
        {
            case TeamMemeberType.Player:
                if (GlobalUIAgent.instance.on_progress_lease_player)
                {
                    return string.Format(LocalizeAgent.instance.GetTextForUIText(2434), LocalizeAgent.instance.GetTextForPlayer(_table_player.name_id));
                }

                return string.Format(LocalizeAgent.instance.GetTextForUIText(2212), LocalizeAgent.instance.GetTextForPlayer(_table_player.name_id));
            case TeamMemeberType.Trainer:
                return string.Format(LocalizeAgent.instance.GetTextForUIText(2212), LocalizeAgent.instance.GetTextForTrainer(_table_trainer.name_id));
            case TeamMemeberType.Doctor:
                return string.Format(LocalizeAgent.instance.GetTextForUIText(2212), LocalizeAgent.instance.GetTextForDoctor(_table_doctor.name_id));
            default:
                return string.Empty;
        }
    }

    private void UpdateTextureAndContextInAskBuyingPanel(TeamMemeberType team_member_type)
    {
        // Exactly one of the two image roots is active, chosen by whether the member is a player.
        _transform_staff_root.gameObject.SetActive(team_member_type != TeamMemeberType.Player);
        _transform_player_image.gameObject.SetActive(team_member_type == TeamMemeberType.Player);

        switch (team_member_type)
        {
            case TeamMemeberType.Player:
                _texture_player_image.mainTexture = UISupportAgent.LoadCharacterGameIcon(_table_player);

                if (GlobalUIAgent.instance.on_progress_lease_player)
                {
                    _label_player_buying_context.text = string.Format(LocalizeAgent.instance.GetTextForUIText(2435), LocalizeAgent.instance.GetTextForPlayer(_table_player.name_id), 5);
                }
                else
                {
                    bool buy_coin;
                    bool buy_cash;
                    int price;
                    // Only buy_coin and price feed the text; GetBuyingPlayerConditionText chooses
                    // between the coin and cash wording by buy_coin alone.
                    UISupportAgent.GetFieldPlayerBuyingCondition(_table_player, out buy_coin, out buy_cash, out price);

                    _label_player_buying_context.text = GetBuyingPlayerConditionText(buy_coin, price, _table_player.name_id);
                }
                
                break;
            case TeamMemeberType.Trainer:
                _texture_staff_image.mainTexture = UISupportAgent.LoadTrainerIcon(_table_trainer);

                _label_staff_buying_context.text = string.Format(LocalizeAgent.instance.GetTextForUIText(2215),
                                                                LocalizeAgent.instance.GetTextForTrainer(_table_trainer.name_id),
                                                                3);
                
                break;
            case TeamMemeberType.Doctor:
                _texture_staff_image.mainTexture = UISupportAgent.LoadTeamDoctorIcon(_table_doctor);
                _texture_staff_bg.mainTexture = UISupportAgent.LoadTeamDoctorBgIcon(_table_doctor);
                // Only the ask panel adjusts the doctor texture size, keyed by doctor_id.
                UISupportAgent.AdjstDoctorTextureSizeAtAskingBuying(_texture_staff_image, _table_doctor.doctor_id);

                _label_staff_buying_context.text = string.Format(LocalizeAgent.instance.GetTextForUIText(2215),
                                                                LocalizeAgent.instance.GetTextForDoctor(_table_doctor.name_id),
                                                                3);
                
                break;
        }
    }

    private string GetBuyingPlayerConditionText(bool buy_coin, int price, int name_id)
    {
        if (buy_coin)
        {
            // The "n0" format groups thousands and shows no decimals in the current culture, e.g.
            // 12500 as 12,500 in English.
            return string.Format(LocalizeAgent.instance.GetTextForUIText(2213), price.ToString("n0"), LocalizeAgent.instance.GetTextForPlayer(name_id));
        }
        else
        {
            // Korean passes the price unscaled; every other language passes price * 0.01, so 1990
            // becomes 19.9 before GetCurrencyForGlobalization formats it.
            return string.Format(LocalizeAgent.instance.GetTextForUIText(2214), LocalizeAgent.instance.GetCurrencyForGlobalization(LocalizeAgent.instance._current_language_type == SystemLanguage.Korean ? price : (float)price * 0.01f), LocalizeAgent.instance.GetTextForPlayer(name_id));
        }
    }

    /// <summary>
    /// Fills the price button. A lease shows fixed text. A player shows its coin or cash price,
    /// with the discount when it applies. Trainers and doctors show either the ad text or a fixed
    /// coin price, depending on ad readiness.
    /// </summary>
    private void UpdateBtnCondition(TeamMemeberType team_member_type)
    {
        bool buy_coin = false;
        bool buy_cash = false;
        int price = 0;

        switch (team_member_type)
        {
            case TeamMemeberType.Player:
                if (GlobalUIAgent.instance.on_progress_lease_player)
                {
                    _sprite_buying_means.transform.gameObject.SetActive(false);
                    _sprite_buying_means.spriteName = string.Empty;
                    _label_price.text = LocalizeAgent.instance.GetTextForUIText(2436);
                    _label_price_dc.text = string.Empty;
                    _transform_first_buying_sale.gameObject.SetActive(false);
                }
                else
                {
                    // Same helper as in the context text, so the button and the description agree
                    // on coin versus cash and on price.
                    UISupportAgent.GetFieldPlayerBuyingCondition(_table_player, out buy_coin, out buy_cash, out price);

                    // The discount applies only to cash purchases (players with no coin price) and
                    // only when the global discount condition also holds.
                    bool on_assign_dc_price = buy_cash && UISupportAgent.IsBuyingPlayerDCCondition();
                    int dc_price = 0;
                    if (on_assign_dc_price)
                    {
                        // Integer halving truncates: a price of 1999 gives a dc_price of 999,
                        // which is shown as 9.99 outside Korean.
                        dc_price = price / 2;
                    }

                    _sprite_buying_means.spriteName = UISupportAgent.GetSpriteNameForBuyingMeans(buy_coin, buy_cash);
                    // The icon shows only for coin purchases; cash prices carry their currency
                    // inside the text.
                    _sprite_buying_means.transform.gameObject.SetActive(buy_coin);
                    // A cash purchase is priced in currency, a coin purchase as a plain coin
                    // count.
                    _label_price.text = GetTextForPriceButton(price, buy_cash, on_assign_dc_price);
                    // Scaled the same way as the struck-through price from GetTextForPriceButton.
                    // For example, 1999 outside Korean appears as a struck 19.99 beside 9.99.
                    _label_price_dc.text = on_assign_dc_price ? LocalizeAgent.instance.GetCurrencyForGlobalization(LocalizeAgent.instance._current_language_type == SystemLanguage.Korean ? dc_price : (float)dc_price * 0.01f) : string.Empty;
                    _transform_first_buying_sale.gameObject.SetActive(on_assign_dc_price);
                }
                
                break;
            case TeamMemeberType.Trainer:
            case TeamMemeberType.Doctor:
                // Trainers share the doctor ad place. ads_ready is handed to
                // SetConditionToLeaseDoctor, and DoProcessGettingTeamMember later branches on
                // GlobalUIAgent's able_to_lease_doctor_by_see_ad and able_to_lease_doctor_by_coin
                // instead of asking AdsAgent again.
                bool ads_ready = AdsAgent.instance.IsAdsReady(AdsPlace.OnLeaseTeamDoctor);
                GlobalUIAgent.instance.SetConditionToLeaseDoctor(ads_ready);

                if (ads_ready)
                {
                    _sprite_buying_means.transform.gameObject.SetActive(false);
                    _sprite_buying_means.spriteName = string.Empty;
                    _label_price.text = LocalizeAgent.instance.GetTextForUIText(2216);
                }
                else
                {
                    _sprite_buying_means.transform.gameObject.SetActive(true);
                    _sprite_buying_means.spriteName = "icon_coin";
                    // This 500 matches use_coin in DoProcessGettingTeamMember, so changing one
                    // means changing the other.
                    _label_price.text = 500.ToString();
                }

                _label_price_dc.text = string.Empty;
                _transform_first_buying_sale.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Cash prices are scaled like the other currency labels, and a discounted cash price is
    /// wrapped in NGUI's [s] strikethrough tags. Coin prices use thousand grouping. The result is
    /// inserted into text 2133.
    /// </summary>
    private string GetTextForPriceButton(int price, bool buy_cash, bool is_dc_condition)
    {
        string cost;
        if (buy_cash)
        {
            bool korean_language = LocalizeAgent.instance._current_language_type == SystemLanguage.Korean;

            if (is_dc_condition)
            {
                cost = string.Format("[s]{0}[/s]",
                                     LocalizeAgent.instance.GetCurrencyForGlobalization(korean_language ? price : (float)price * 0.01f));
            }
            else
            {
                cost = LocalizeAgent.instance.GetCurrencyForGlobalization(korean_language ? price : (float)price * 0.01f);
            }
        }
        else
        {
            cost = price.ToString("n0");
        }

        return string.Format(LocalizeAgent.instance.GetTextForUIText(2133), cost);
    }

    private void ShowSuccessEffect()
    {
        // Plays the shared get-item effect when the success panel opens.
        OutGameEffectObj.instance.OnSuccessGetItem();
    }

    /// <summary>
    /// Reached only after a member is confirmed or a lease is applied. It mirrors
    /// UpdateAskBuyingPanel on the success widgets and relies on the same table fields.
    /// </summary>
    private void UpdateSuccessBuyingPanel()
    {
        UpdateSubtitleInSuccessBuyingPanel(GetSubTitleInSuccessBuyingPanel(_buying_member_type));
        UpdateTextureAndContextInSuccessBuyingPanel(_buying_member_type);
        UpdateBtnSetInSuccessPanel(_buying_member_type);
    }

    private void UpdateSubtitleInSuccessBuyingPanel(string sub_title)
    {
        _label_sub_title_in_success.text = sub_title;
    }

    private string GetSubTitleInSuccessBuyingPanel(TeamMemeberType team_member_type)
    {
        switch (team_member_type)
        {
            case TeamMemeberType.Player:
                if (GlobalUIAgent.instance.on_progress_lease_player)
                {
                    return string.Format(LocalizeAgent.instance.GetTextForUIText(2437), LocalizeAgent.instance.GetTextForPlayer(_table_player.name_id));
                }

                return string.Format(LocalizeAgent.instance.GetTextForUIText(2217), LocalizeAgent.instance.GetTextForPlayer(_table_player.name_id));
            case TeamMemeberType.Trainer:
                return string.Format(LocalizeAgent.instance.GetTextForUIText(2217), LocalizeAgent.instance.GetTextForTrainer(_table_trainer.name_id));
            case TeamMemeberType.Doctor:
                return string.Format(LocalizeAgent.instance.GetTextForUIText(2217), LocalizeAgent.instance.GetTextForDoctor(_table_doctor.name_id));
            default:
                return string.Empty;
        }
    }

    private void UpdateTextureAndContextInSuccessBuyingPanel(TeamMemeberType team_member_type)
    {
        _transform_staff_root_in_success.gameObject.SetActive(team_member_type != TeamMemeberType.Player);
        _transform_player_image_in_success.gameObject.SetActive(team_member_type == TeamMemeberType.Player);

        switch (team_member_type)
        {
            case TeamMemeberType.Player:
                _texture_player_image_in_success.mainTexture = UISupportAgent.LoadCharacterGameIcon(_table_player);
                if (GlobalUIAgent.instance.on_progress_lease_player)
                {
                    _label_player_buying_context_in_success.text = string.Format(LocalizeAgent.instance.GetTextForUIText(2438), LocalizeAgent.instance.GetTextForPlayer(_table_player.name_id), 5);
                }
                else
                {
                    // A normal player purchase uses text 2278 with only the name; the lease text
                    // also receives 5 as a second argument.
                    _label_player_buying_context_in_success.text = string.Format(LocalizeAgent.instance.GetTextForUIText(2278), LocalizeAgent.instance.GetTextForPlayer(_table_player.name_id));
                }
                break;
            case TeamMemeberType.Trainer:
                _texture_staff_image_in_success.mainTexture = UISupportAgent.LoadTrainerIcon(_table_trainer);

                _label_staff_buying_context_in_success.text = string.Format(LocalizeAgent.instance.GetTextForUIText(2279),
                                                                            LocalizeAgent.instance.GetTextForTrainer(_table_trainer.name_id));
                break;
            case TeamMemeberType.Doctor:
                _texture_staff_image_in_success.mainTexture = UISupportAgent.LoadTeamDoctorIcon(_table_doctor);
                _texture_staff_bg_in_success.mainTexture = UISupportAgent.LoadTeamDoctorBgIcon(_table_doctor);

                _label_staff_buying_context_in_success.text = string.Format(LocalizeAgent.instance.GetTextForUIText(2279),
                                                                            LocalizeAgent.instance.GetTextForDoctor(_table_doctor.name_id));
                break;
        }
    }

    private void UpdateBtnSetInSuccessPanel(TeamMemeberType team_member_type)
    {
        _transform_btn_set_one_in_success.gameObject.SetActive(team_member_type == TeamMemeberType.Player);
        _transform_btn_set_two_in_success.gameObject.SetActive(team_member_type != TeamMemeberType.Player);
    }

    /// <summary>
    /// Ends any free lease still marked in progress, whether or not it was applied. If an in-app
    /// unlock raised _asking_save_data_to_google, it clears the flag and opens the save prompt
    /// once.
    /// </summary>
    public void OnCloseMenu()
    {
        if (GlobalUIAgent.instance.on_progress_lease_player)
        {
            GlobalUIAgent.instance.EndedProgressToLeasePlayer();
        }

        UISupportAgent.PlayNormalButtonSound();

        if (_asking_save_data_to_google)
        {
            _asking_save_data_to_google = false;
            DoProcessForSaveGame();
        }
    }

	void Start () 
    {
	
	}

    private void Update()
    {
        
    }

    /// <summary>
    /// Entry point of the confirm button; the button sound plays only after IsAbleToProgressBuying
    /// passes.
    /// </summary>
    public void OnClick_BtnConfirm()
    {
        if (!IsAbleToProgressBuying())
        {
            return;
        }

        UISupportAgent.PlayNormalButtonSound();
        DoProcessGettingTeamMember();
    }

    /// <summary>
    /// Shared completion path for coin, in-app and ad acquisitions: the purchase is recorded first,
    /// then the success panel is shown.
    /// </summary>
    private void OnSuccessGetTeamMember()
    {
        ConfirmedBuyingTeamMember();
        OnSuccessBuyingPanel();
    }

    /// <summary>
    /// Only non-lease players are checked here. Trainers, doctors and leases always pass, and their
    /// ad or coin conditions are handled in DoProcessGettingTeamMember.
    /// </summary>
    private bool IsAbleToProgressBuying()
    {
        switch (_buying_member_type)
        {
            case TeamMemeberType.Player:
                if (GlobalUIAgent.instance.on_progress_lease_player)
                {
                    return true;
                }
                else
                {
                    return IsAbleToBuyPlayer();
                }
            case TeamMemeberType.Trainer:
                break;
            case TeamMemeberType.Doctor:
                break;
        }

        return true;
    }

    /// <summary>
    /// Cash purchases need an internet connection, a Google Play connection and in-app billing.
    /// These are checked in that order, so the first failure decides the message, and the first two
    /// share text 2219. Coin purchases only need IsCoinEnough(price).
    /// </summary>
    private bool IsAbleToBuyPlayer()
    {
        bool buy_coin;
        bool buy_cash;
        int price;
        UISupportAgent.GetFieldPlayerBuyingCondition(_table_player, out buy_coin, out buy_cash, out price);

        if (buy_cash)
        {
            if (!GooglePlayAgent.IsInternetConnected())
            {
                GlobalUIAgent.instance.OpenMsgbox(() => { }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2219));
                return false;
            }

            if (!GooglePlayAgent.IsConnectedToGooglePlay())
            {
                GlobalUIAgent.instance.OpenMsgbox(() => { }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2219));
                return false;
            }

            if (!GooglePlayAgent.IsEnableToUseInAppBilling())
            {
                GlobalUIAgent.instance.OpenMsgbox(() => { }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2220));
                return false;
            }           
        }
        else
        {
            if (!UISupportAgent.IsCoinEnough(price))
            {
                return false; 
            }
        }

        return true;
    }

    private bool IsAbleToLeaseStaff()
    {
        if (!AdsAgent.instance.IsAdsReady(AdsPlace.OnLeaseTeamDoctor))
        {
            GlobalUIAgent.instance.OpenMsgbox(() => { }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2221));
            return false;
        }

        return true;
    }

    /// <summary>
    /// Performs the acquisition chosen by type. Lease and coin player paths finish immediately,
    /// while cash and ad paths wait for events.
    /// </summary>
    private void DoProcessGettingTeamMember()
    {
        switch (_buying_member_type)
        {
            case TeamMemeberType.Player:
                // A lease skips ConfirmedBuyingTeamMember, so no on_buying_player broadcast is
                // sent; it goes straight to the success panel.
                if (GlobalUIAgent.instance.on_progress_lease_player)
                {
                    ProcessForLeaseFreePlayer();
                    OnSuccessBuyingPanel();
                    return;
                }


                bool buy_coin;
                bool buy_cash;
                int price;
                UISupportAgent.GetFieldPlayerBuyingCondition(_table_player, out buy_coin, out buy_cash, out price);

                // The cash branch returns with no result here; completion arrives through
                // android_inapp_billing_unlock in OnAndroidInAppBillingUnlock.
                if (buy_cash)
                {
                    InAppProduct inapp_product = UISupportAgent.GetInAppProductEnumForBuyingPlayer(_table_player.player_id);
                    GooglePlayAgent.BuyProduct(inapp_product);
                }
                else
                {
                    // The coin branch completes at once through OnSuccessGetTeamMember, whose
                    // ConfirmedBuyingTeamMember broadcasts on_buying_player.
                    OnSuccessGetTeamMember();
                }

                break;
            case TeamMemeberType.Trainer:
            case TeamMemeberType.Doctor:
                // The ad branch completes later through on_finish_show_ads in OnFinishShowAds. If
                // neither GlobalUIAgent flag is set, nothing happens.
                if (GlobalUIAgent.instance.able_to_lease_doctor_by_see_ad)
                {
                    AdsAgent.instance.TryShowAds(AdsPlace.OnLeaseTeamDoctor);
                }
                else if (GlobalUIAgent.instance.able_to_lease_doctor_by_coin)
                {
                    int use_coin = 500;
                    if (UISupportAgent.IsCoinEnough(use_coin))
                    {
                        // Coins are removed before update_coin is broadcast, so anything
                        // refreshing on that event sees the reduced balance.
                        UserDataManager.instance.RemoveCoin(use_coin);
                        Messenger.Broadcast("update_coin");

                        OnSuccessGetTeamMember();
                    }
                    else
                    {
                        // Not enough coins leaves the ask panel open with message 2223.
                        GlobalUIAgent.instance.OpenMsgbox(() => { }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2223));
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Marks the free lease as started, adds GlobalUIAgent.free_lease_player to the user's players
    /// and makes it first in the team and in the lobby model, then announces
    /// start_using_free_lease_player.
    /// </summary>
    private void ProcessForLeaseFreePlayer()
    {
        UserDataManager.instance.OnStartFreeLeasePlayerUsing();
        UserDataManager.instance.AddNewPlayer(GlobalUIAgent.instance.free_lease_player);
        UserDataManager.instance.SetFirstPlayerInTeam(GlobalUIAgent.instance.free_lease_player);

        OutGameModelObj.instance.OnChangeFirstPlayerInLobby(GlobalUIAgent.instance.free_lease_player);
        Messenger.Broadcast("start_using_free_lease_player");
    }

    /// <summary>
    /// Ignores the unlock while a lease-player purchase is being asked, when it is not meant for
    /// UI, when no player row is loaded (trainer or doctor), or when the product maps to a
    /// different player id.
    /// </summary>
    private void OnAndroidInAppBillingUnlock(InAppProduct inapp_product, bool is_use_ui)
    {
        if (GlobalUIAgent.instance.on_asking_lease_player_buying) { return; }

        if (!is_use_ui) { return; }
        if (_table_player == null) { return; }

        int player_id = UISupportAgent.ConvertInAppProductEnumToTableKeyForm(inapp_product);
        if (player_id != _table_player.player_id) { return; }

        OnSuccessGetTeamMember();

        // Set after the success panel is shown; the save prompt waits until OnCloseMenu.
        _asking_save_data_to_google = true;
    }

    /// <summary>
    /// Opens the floating ask menu, then fills it through ask_doing_something with the title,
    /// description and ProcessSaveCurrentGame as its action.
    /// </summary>
    private void DoProcessForSaveGame()
    {
        AskPanelDoSomething ask_panel = new AskPanelDoSomething();
        ask_panel.title_name = LocalizeAgent.instance.GetTextForUIText(2292);
        ask_panel.text_description = LocalizeAgent.instance.GetTextForUIText(2308);
        ask_panel.action_funtion = ProcessSaveCurrentGame;

        GlobalUIAgent.instance.OpenMenu(MenuType.Menu_AskPanel, MenuStyle.Floating);
        Messenger<AskPanelDoSomething>.Broadcast("ask_doing_something", ask_panel);
    }

    /// <summary>
    /// Without a Google Play connection it shows 2455 and saves nothing. Otherwise the connecting
    /// overlay stays up until AutoSaveGame calls back. The callback then logs the purchase to
    /// analytics with the player's name and shows 2309.
    /// </summary>
    private void ProcessSaveCurrentGame()
    {
        if (!GooglePlayAgent.IsConnectedToGooglePlay())
        {
            GlobalUIAgent.instance.OpenMsgbox(() => { }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2455));
            return;
        }

        GlobalUIAgent.instance.OnStartConnecting(false);
        GooglePlayAgent.AutoSaveGame((bool is_success) =>
            {
                GlobalUIAgent.instance.OnEndConnecting();
                GoogleAnalytics.BuyPlayer(LocalizeAgent.instance.GetTextForPlayer(_table_player.name_id));
                GlobalUIAgent.instance.OpenMsgbox(() => { }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2309));
            });
    }

    /// <summary>
    /// Acts only on the doctor ad place, which trainers also use, and only while this menu's object
    /// is active, so an ad finished elsewhere grants no member.
    /// </summary>
    private void OnFinishShowAds(ZaltaRix.AdsPlace ads_place)
    {
        if (ads_place != AdsPlace.OnLeaseTeamDoctor) { return; }

        if (!gameObject.activeSelf) { return; }

        OnSuccessGetTeamMember();
    }

    /// <summary>
    /// A player purchase may release the free-lease condition, then updates achievement data and
    /// broadcasts on_buying_player. Trainers and doctors only broadcast their own event with the
    /// table row.
    /// </summary>
    private void ConfirmedBuyingTeamMember()
    {
        switch (_buying_member_type)
        {
            case TeamMemeberType.Player:

                if (UISupportAgent.IsConditionRelaseFreeLeaseForBuyingPlayer(_table_player))
                {
                    UserDataManager.instance.OnBuyFreeLeasePlayer();
                }

                AchieveAgent.SaveGameDataRelatedToAchieveFromBuyPlayer();
                AchieveAgent.SendIncrementAchievementToGooglePlayInBuyingPlayer();
                Messenger<TablePlayer>.Broadcast("on_buying_player", _table_player);

                break;
            case TeamMemeberType.Trainer:

                Messenger<TableTrainer>.Broadcast("on_buying_trainer", _table_trainer);

                break;
            case TeamMemeberType.Doctor:

                Messenger<TableDoctor>.Broadcast("on_buying_doctor", _table_doctor);
                
                break;
        }
    }

    /// <summary>
    /// Hides the ask stage before filling the success widgets.
    /// </summary>
    private void OnSuccessBuyingPanel()
    {
        ToggleAskPanel(false);
        ShowSuccessEffect();
        UpdateSuccessBuyingPanel();
    }

    public void OnClick_BtnClose()
    {
        // Closes without further action; entering a doctor into the team goes through
        // OnClick_BtnEnterTeam.
        GlobalUIAgent.instance.CloseMenu(gameObject);
    }

    public void OnClick_BtnEnterTeam()
    {
        // Only a doctor is put in the team through the doctors screen; a player or trainer has no
        // _table_doctor.
        if (_buying_member_type == TeamMemeberType.Doctor)
            Messenger<TableDoctor>.Broadcast("doctor_entering_to_team", _table_doctor);
        GlobalUIAgent.instance.CloseMenu(gameObject);
    }
}
