/*
 * Drives the popup shown when a free leased player's lease ends, using three panels (default,
 * ask-to-buy, success) of which exactly one is active at a time. The player always comes from
 * GlobalUIAgent.free_lease_player and is looked up again in each step. Going to buy shows the
 * price, struck through with a half-price figure when the discount applies. Confirming checks
 * affordability and connectivity; a coin purchase completes at once, while a cash purchase goes
 * through GooglePlayAgent.BuyProduct and completes when the "android_inapp_billing_unlock" message
 * for the matching product arrives. After a cash purchase, closing the menu offers to save the
 * game to Google Play.
 */
using UnityEngine;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;








public class Menu_EndLeasePlayerFree : MonoBehaviour
{
    //---------------------------------------------------------------------------
    // Property
    
    public Transform _transform_default_panel;
    public UILabel _label_title_in_default;
    public UITexture _texture_player_image_in_default;
    public UILabel _label_context_in_default;

    public Transform _transform_ask_buying_panel;
    public UILabel _label_title_in_ask_buying;
    public UITexture _texture_player_in_ask_buying;
    public UILabel _label_context_in_ask_buying;
    public UILabel _label_price_in_ask_buying;
    public UISprite _buying_means_in_ask_buying;
    public UILabel _label_price_dc_in_ask_buying;
    public Transform _transform_first_buying_sale;

    public Transform _transform_success_buying_panel;
    public UILabel _label_title_in_success_buying;
    public UITexture _texture_player_in_success_buying;
    public UILabel _label_context_in_success_buying;

    /// <summary>
    /// Set only when an in-app purchase completes, and consumed once by OnCloseMenu to show the
    /// save prompt.
    /// </summary>
    bool _asking_save_data_to_google = false;



    //---------------------------------------------------------------------------
    // Basic Method
    public void OnActivateMenu()
    {
        // Every activation starts again from the default panel, whatever panel was showing last
        // time.
        TogglePanelAsDefault();
        UpdateDefaultPanel();
    }     

    // default panel event
    void TogglePanelAsDefault()
    {
        _transform_default_panel.gameObject.SetActive(true);
        _transform_ask_buying_panel.gameObject.SetActive(false);
        _transform_success_buying_panel.gameObject.SetActive(false);
    }

    void TogglePanelForAskBuying()
    {
        _transform_default_panel.gameObject.SetActive(false);
        _transform_ask_buying_panel.gameObject.SetActive(true);
        _transform_success_buying_panel.gameObject.SetActive(false);
    }

    void TogglePanelForSuccessBuying()
    {
        _transform_default_panel.gameObject.SetActive(false);
        _transform_ask_buying_panel.gameObject.SetActive(false);
        _transform_success_buying_panel.gameObject.SetActive(true);
    }

    void UpdateDefaultPanel()
    {
        // Both default texts are localized format strings that take the player's localized name as
        // their argument.
        TablePlayer table_player = UISupportAgent.GetTablePlayer(GlobalUIAgent.instance.free_lease_player);

        _label_title_in_default.text = string.Format(LocalizeAgent.instance.GetTextForUIText(2440), LocalizeAgent.instance.GetTextForPlayer(table_player.name_id));
        _texture_player_image_in_default.mainTexture = UISupportAgent.LoadCharacterGameIcon(table_player);
        _label_context_in_default.text = string.Format(LocalizeAgent.instance.GetTextForUIText(2441), LocalizeAgent.instance.GetTextForPlayer(table_player.name_id));
    }




    // Ask buying panel event
    void UpdateAskBuyingPanel()
    {
        TogglePanelForAskBuying();

        // The subtitle, the picture and context text, and the price button are refreshed
        // separately, each reading the player again.
        UpdateSubtitleInAskBuyingPanel(GetSubTitleInBuyingPanel());
        UpdateTextureAndContextInAskBuyingPanel();
        UpdateBtnConditionInAskBuyingPanel();
    }

    void UpdateSubtitleInAskBuyingPanel(string sub_title)
    {
        _label_title_in_ask_buying.text = sub_title;
    }

    string GetSubTitleInBuyingPanel()
    {
        TablePlayer table_player = UISupportAgent.GetTablePlayer(GlobalUIAgent.instance.free_lease_player);
        return string.Format(LocalizeAgent.instance.GetTextForUIText(2212), LocalizeAgent.instance.GetTextForPlayer(table_player.name_id));
    }

    void UpdateTextureAndContextInAskBuyingPanel()
    {
        TablePlayer table_player = UISupportAgent.GetTablePlayer(GlobalUIAgent.instance.free_lease_player);
        _texture_player_in_ask_buying.mainTexture = UISupportAgent.LoadCharacterGameIcon(table_player);

        bool buy_coin;
        bool buy_cash;
        int price;
        // Only buy_coin and price are used here; buy_coin decides whether the coin or the currency
        // wording is used.
        UISupportAgent.GetFieldPlayerBuyingCondition(table_player, out buy_coin, out buy_cash, out price);

        _label_context_in_ask_buying.text = GetBuyingPlayerConditionText(buy_coin, price, table_player.name_id);
    }

    string GetBuyingPlayerConditionText(bool buy_coin, int price, int name_id)
    {
        if(buy_coin == true)
        {
            return string.Format(LocalizeAgent.instance.GetTextForUIText(2213), price.ToString("n0"), LocalizeAgent.instance.GetTextForPlayer(name_id));
        }
        else
        {
            // Korean passes the integer price as is; other languages pass price * 0.01, so 1100
            // becomes 11 before GetCurrencyForGlobalization formats it.
            return string.Format(LocalizeAgent.instance.GetTextForUIText(2214), LocalizeAgent.instance.GetCurrencyForGlobalization(LocalizeAgent.instance._current_language_type == SystemLanguage.Korean ? price : price * 0.01f), LocalizeAgent.instance.GetTextForPlayer(name_id));
        }
    }

    void UpdateBtnConditionInAskBuyingPanel()
    {
        TablePlayer table_player = UISupportAgent.GetTablePlayer(GlobalUIAgent.instance.free_lease_player);

        bool buy_coin = false;
        bool buy_cash = false;
        int original_cost = 0;
        UISupportAgent.GetFieldPlayerBuyingCondition(table_player, out buy_coin, out buy_cash, out original_cost);

        // The discount applies only to cash purchases that also meet UISupportAgent's condition;
        // integer halving gives 1100 to 550 and 1099 to 549.
        bool is_dc_condition = buy_cash == true && UISupportAgent.IsBuyingPlayerDCCondition();
        int dc_cost = 0;
        if(is_dc_condition == true)
            dc_cost = original_cost / 2;
        
        _buying_means_in_ask_buying.spriteName = UISupportAgent.GetSpriteNameForBuyingMeans(buy_coin, buy_cash);
        _label_price_in_ask_buying.text = GetTextForPriceButton(original_cost, buy_cash, is_dc_condition);
        // With no discount, the discount label is emptied and the sale marker hidden, both driven
        // by the same flag.
        _label_price_dc_in_ask_buying.text = is_dc_condition ? LocalizeAgent.instance.GetCurrencyForGlobalization(LocalizeAgent.instance._current_language_type == SystemLanguage.Korean ? dc_cost : dc_cost * 0.01f) : string.Empty;
        _transform_first_buying_sale.gameObject.SetActive(is_dc_condition);
    }

    string GetTextForPriceButton(int price, bool buy_cash, bool is_dc_condition)
    {
        string str_price;
        if(buy_cash == true)
        {
            bool is_korean = LocalizeAgent.instance._current_language_type == SystemLanguage.Korean;

            // With a discount, the original price is wrapped in [s]...[/s], which NGUI labels
            // render as strikethrough when encoding is on; the discounted price is shown in its
            // own label.
            if(is_dc_condition == true)
                str_price = string.Format("[s]{0}[/s]", LocalizeAgent.instance.GetCurrencyForGlobalization(is_korean ? price : price * 0.01f));
            else
                str_price = LocalizeAgent.instance.GetCurrencyForGlobalization(is_korean ? price : price * 0.01f);
        }            
        else
            str_price = price.ToString("n0");

        return string.Format(LocalizeAgent.instance.GetTextForUIText(2133), str_price);
    }

    void ShowSuccessEffect()
    {
        OutGameEffectObj.instance.OnSuccessGetItem();
    }
    
    public void OnCloseMenu()
    {
        // The flag is cleared before prompting, so the save offer appears once per purchase.
        if(_asking_save_data_to_google == true)
        {
            _asking_save_data_to_google = false;
            DoProcessForSaveGame();
        }
    }

    void DoProcessForSaveGame()
    {
        // The ask panel gets a title, a description and ProcessSaveCurrentGame as its confirm
        // action; the menu is opened before the data is broadcast to it.
        AskPanelDoSomething ask_panel_data = new AskPanelDoSomething();
        ask_panel_data.title_name = LocalizeAgent.instance.GetTextForUIText(2292);
        ask_panel_data.text_description = LocalizeAgent.instance.GetTextForUIText(2308);
        ask_panel_data.action_funtion = ProcessSaveCurrentGame;

        GlobalUIAgent.instance.OpenMenu(MenuType.Menu_AskPanel, MenuStyle.Floating);
        Messenger<AskPanelDoSomething>.Broadcast("ask_doing_something", ask_panel_data);        
    }

    void ProcessSaveCurrentGame()
    {
        // Without a Google Play connection, only a message box is shown and nothing is saved.
        if(GooglePlayAgent.IsConnectedToGooglePlay() == false)
        {
            GlobalUIAgent.instance.OpenMsgbox(() => { return; }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2455));
            return;
        }

        // The connecting indicator stays up until the save callback runs; the callback ignores
        // is_success and logs analytics and shows the same message either way.
        GlobalUIAgent.instance.OnStartConnecting(false);
        GooglePlayAgent.AutoSaveGame((is_success) =>
        {
            GlobalUIAgent.instance.OnEndConnecting();

            // The analytics event reports the localized name of the KeyTableEnum.PLAYER_GRIMBOY
            // player.
            TablePlayer buying_player = UISupportAgent.GetTablePlayer((int)KeyTableEnum.PLAYER_GRIMBOY);
            GoogleAnalytics.BuyPlayer(LocalizeAgent.instance.GetTextForPlayer(buying_player.name_id));

            GlobalUIAgent.instance.OpenMsgbox(() => { return; }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2309));
        });
    }

    // Success buying panel event
    void UpdateSuccessBuyingPanel()
    {
        TablePlayer table_player = UISupportAgent.GetTablePlayer(GlobalUIAgent.instance.free_lease_player);

        UpdateSubtitleInSuccessBuyingPanel(GetSubTitleInSuccessBuyingPanel(table_player));
        UpdateTextureAndContextInSuccessBuyingPanel(table_player);
    }

    void UpdateSubtitleInSuccessBuyingPanel(string sub_title)
    {
        _label_title_in_success_buying.text = sub_title;
    }

    string GetSubTitleInSuccessBuyingPanel(TablePlayer table_player)
    {
        return string.Format(LocalizeAgent.instance.GetTextForUIText(2217), LocalizeAgent.instance.GetTextForPlayer(table_player.name_id));
    }

    void UpdateTextureAndContextInSuccessBuyingPanel(TablePlayer table_player)
    {
        _texture_player_in_success_buying.mainTexture = UISupportAgent.LoadCharacterGameIcon(table_player);
        _label_context_in_success_buying.text = string.Format(LocalizeAgent.instance.GetTextForUIText(2278), LocalizeAgent.instance.GetTextForPlayer(table_player.name_id));
    }



    //---------------------------------------------------------------------------
    // Life Cycle
    void Awake()
    {
        // The listener is added in Awake and removed in OnDestroy, so it keeps receiving messages
        // while the menu is disabled; the handler therefore checks on_asking_lease_player_buying
        // first.
        Messenger<InAppProduct, bool>.AddListener("android_inapp_billing_unlock", OnAndroidInAppBillingUnlock);
    }

    void OnEnable()
    {
        // Tells the global agent the popup is showing; OnDisable sends the matching close notice.
        GlobalUIAgent.instance.OnPopupEndLeasePlayerFreePanel();
    }

    void OnDestroy()
    {
        Messenger<InAppProduct, bool>.RemoveListener("android_inapp_billing_unlock", OnAndroidInAppBillingUnlock);
    }

    void OnDisable()
    {
        GlobalUIAgent.instance.OnClosedEndLeasePlayerFreePanel();
    }

    void Start()
    {
    }

    void Update()
    {
    }



    //---------------------------------------------------------------------------
    // Button event
    public void OnClick_ClosePanel()
    {
        UISupportAgent.PlayNormalButtonSound();

        GlobalUIAgent.instance.CloseMenu(gameObject);
    }

    public void OnClick_GoToBuyThisPlayer()
    {
        UISupportAgent.PlayNormalButtonSound();

        TogglePanelForAskBuying();
        UpdateAskBuyingPanel();
    }

    public void OnClick_ConfirmBuyThisPlayer()
    {
        // A failed check returns before the sound plays. The cash failures show their own message
        // boxes, but a coin shortfall shows nothing from this file.
        if(IsAbleToBuyPlayer() == false)
           return;

        UISupportAgent.PlayNormalButtonSound();

        DoProcessGettingTeamMember();
    }



    //---------------------------------------------------------------------------
    // Buying process
    bool IsAbleToBuyPlayer()
    {
        TablePlayer table_player = UISupportAgent.GetTablePlayer(GlobalUIAgent.instance.free_lease_player);

        bool buy_coin = false;
        bool buy_cash = false;
        int original_cost = 0;
        UISupportAgent.GetFieldPlayerBuyingCondition(table_player, out buy_coin, out buy_cash, out original_cost);

        // 구매모드가 코인이 아니면서 인터넷이 연결되지 않았거나 연결이 지원되지 않으면 구매 가능 false 리턴
        if(buy_cash == true)
        {
            if(GooglePlayAgent.IsConnectedToGooglePlay() == false)
            {
                GlobalUIAgent.instance.OpenMsgbox(() => { return; }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2219));
                return false;
            }
            else if(GooglePlayAgent.IsEnableToUseInAppBilling() == false)
            {
                GlobalUIAgent.instance.OpenMsgbox(() => { return; }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2220));
                return false;
            }
        }
        else
        {
            if(UISupportAgent.IsCoinEnough(original_cost) == false)
            {
                return false;
            }
        }

        return true;
    }

    void DoProcessGettingTeamMember()
    {
        TablePlayer table_player = UISupportAgent.GetTablePlayer(GlobalUIAgent.instance.free_lease_player);

        bool buy_coin = false;
        bool buy_cash = false;
        int original_cost = 0;
        UISupportAgent.GetFieldPlayerBuyingCondition(table_player, out buy_coin, out buy_cash, out original_cost);

        // Cash waits for the billing unlock message, while the coin path goes straight to the
        // success handling.
        if(buy_cash == true)
        {
            InAppProduct in_app_product = UISupportAgent.GetInAppProductEnumForBuyingPlayer(table_player.player_id);
            GooglePlayAgent.BuyProduct(in_app_product);
        }
        else
        {
            OnSuccessGetTeamMember();
        }
    }
    
    void OnAndroidInAppBillingUnlock(InAppProduct in_app_product, bool is_ui_use)
    {        
        // Acts only while the global buying flag is set and the product is the one mapped to this
        // player; any other product is ignored.
        if(GlobalUIAgent.instance.on_asking_lease_player_buying == true)
        {
            TablePlayer table_player = UISupportAgent.GetTablePlayer(GlobalUIAgent.instance.free_lease_player);
            if(in_app_product != UISupportAgent.GetInAppProductEnumForBuyingPlayer(table_player.player_id))
                return;
            OnSuccessGetTeamMember();

            // Set after the success panel is shown, so the save prompt comes when the menu closes.
            _asking_save_data_to_google = true;
        }
    }

    void OnSuccessGetTeamMember()
    {
        // The player is granted first, then the success panel is shown and filled.
        OnBuyingThisCharacter();

        TogglePanelForSuccessBuying();        
        UpdateSuccessBuyingPanel();
    }

    void OnBuyingThisCharacter()
    {
        TablePlayer table_player = UISupportAgent.GetTablePlayer(GlobalUIAgent.instance.free_lease_player);
        int player_id = table_player.player_id;

        // The player is added only if not already owned, but OnBuyFreeLeasePlayer and the
        // achievement updates run in both cases.
        if(UISupportAgent.IsThisPlayerPossessed(player_id) == false)
            UserDataManager.instance.AddNewPlayer(player_id);

        UserDataManager.instance.OnBuyFreeLeasePlayer();

        UISupportAgent.PlayGetCharacterButtonSound();

        // Saves achievement-related data locally before sending the increment to Google Play.
        AchieveAgent.SaveGameDataRelatedToAchieveFromBuyPlayer();
        AchieveAgent.SendIncrementAchievementToGooglePlayInBuyingPlayer();
    }
}
