/*
 * Runs a shop with three tabs, for players, coin purchases and packages, whose item rows are
 * pooled: existing rows are refilled, only the shortfall is instantiated from a Resources prefab,
 * and extra rows are hidden. The selected tab lives in GlobalUIAgent.shop_selected. A tab switch
 * stores the choice through ShopOpened, then rebuilds from the stored value. When opened for a
 * given player, that player's index in the last fetched player list is used to spring the scroll
 * panel toward a marker after a short delay. Purchase and tab requests arrive as Messenger
 * broadcasts, registered in Awake and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Syrorex.Common;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

public class Menu_Shop : MonoBehaviour
{
    MenuType _menu_type;
    /// <summary>
    /// Caches the menu type after the first lookup. MenuType.Invalid marks a value that has not
    /// been looked up yet.
    /// </summary>
    private MenuType GetCurrentMenuType() { if (_menu_type == MenuType.Invalid) { _menu_type = UISupportAgent.FindMenuType(transform); } return _menu_type; }

    public GameObject _go_tab_player_overlay;
    public GameObject _go_tab_gold_overlay;
    public GameObject _go_tab_package_overlay;

    public UIScrollView _scroll_view;
    public UIGrid _grid;

    public UIScrollView _scroll_view_package;
    public UIGrid _grid_package;

    /// <summary>
    /// Row pool shared by the player and coin tabs. The two lists are parallel by index: each
    /// script is the ShopComponent on the game object at the same index.
    /// </summary>
    List<GameObject> _list_shop_comp = new List<GameObject>();
    List<ShopComponent> _list_shop_script = new List<ShopComponent>();
    /// <summary>
    /// Replaced only when the player tab is refreshed, so after switching to coins it still holds
    /// the earlier player list. Index lookup and focus-marker choice both read it.
    /// </summary>
    List<TablePlayer> _list_table_player = new List<TablePlayer>();

    /// <summary>
    /// A separate parallel pool for the package tab, filled the same way as the row pool above.
    /// </summary>
    List<GameObject> _list_shop_package_comp = new List<GameObject>();
    List<ShopPackageComponent> _list_shop_package_script = new List<ShopPackageComponent>();

    /// <summary>
    /// World-space markers that the focused row is lined up with: forward for the first row,
    /// backward for the last two, center for all others.
    /// </summary>
    public Transform _transform_focusing_target_forward;
    public Transform _transform_focusing_target_center;
    public Transform _transform_focusing_target_backward;

    public void OnActivateMenu()
    {
        // Pushes this menu's type to GlobalUIAgent, then rebuilds the stored tab. Focusing runs
        // after the rebuild because it needs the player list and rows that the rebuild fills.
        GlobalUIAgent.instance.PushUIMenu(GetCurrentMenuType());

        RefeshShopMenu(GlobalUIAgent.instance.shop_selected);

        if (GlobalUIAgent.instance.shop_selected == ShopType.Player
            && GlobalUIAgent.instance.shop_need_to_focuse_player)
        {
            // An index of -1 means the player is not in the shop list, so the scroll view is reset
            // to its start instead. Otherwise the coroutine waits 0.15 seconds before reading the
            // row's position.
            int player_index = GetPlayerIndexFromFieldPlayerList(GlobalUIAgent.instance.char_selected_in_menu_player_management);
            if (player_index >= 0)
            {
                StartCoroutine(DelayedMoveScrollViewToTargetFocusing(player_index, 0.15f));
            }
            else if (player_index == -1)
            {
                _scroll_view.ResetPosition();
            }
        }
    }

    private void RefeshShopMenu(ShopType shop_type)
    {
        // Tab overlays and scroll views are switched first, then the rows are rebuilt for the
        // chosen type.
        ToggleTapState(shop_type);
        ToggleScrollView(shop_type);

        UpdateShopComponent(shop_type);
    }

    private void ToggleTapState(ShopType shop_type)
    {
        _go_tab_player_overlay.SetActive(shop_type == ShopType.Player);
        _go_tab_gold_overlay.SetActive(shop_type == ShopType.Coin);
        _go_tab_package_overlay.SetActive(shop_type == ShopType.Package);
    }

    private void ToggleScrollView(ShopType shop_type)
    {
        // The player and coin tabs share one scroll view and grid; only packages use the second
        // pair.
        _scroll_view.gameObject.SetActive(shop_type == ShopType.Player || shop_type == ShopType.Coin);
        _scroll_view_package.gameObject.SetActive(shop_type == ShopType.Package);
    }

    /// <summary>
    /// Each branch fetches a sorted list from UISupportAgent. Only the player branch keeps its list
    /// in a field, because focusing and marker choice read it later.
    /// </summary>
    private void UpdateShopComponent(ShopType shop_type)
    {
        if(shop_type == ShopType.Coin)
        {
            List<TableGooglePurchase> list_gp = UISupportAgent.GetTableGooglePurchaseSortedList();
            UpdateShopComponent<TableGooglePurchase>(list_gp);
        }
        else if(shop_type == ShopType.Player)
        {
            _list_table_player = UISupportAgent.GetPlayerSortedListForShop();
            UpdateShopComponent<TablePlayer>(_list_table_player);
        }
        else if(shop_type == ShopType.Package)
        {
            List<TableShopPackage> list_package = UISupportAgent.GetTableShopPackageSortedList();
            UpdateShopPackageComponent<TableShopPackage>(list_package);
        }
    }

    /// <summary>
    /// With more data than rows, every existing row is reactivated and refilled, then rows are
    /// instantiated for the rest. Otherwise the first Count rows are refilled and the remaining
    /// rows are hidden. For example, 5 rows and 8 items refills rows 0-4 and creates 5-7; 5 rows
    /// and 3 items refills 0-2 and hides 3-4. Only TablePlayer and TableGooglePurchase items reach
    /// Create.
    /// </summary>
    private void UpdateShopComponent<T>(List<T> list_data)
    {
        if (list_data.Count > _list_shop_comp.Count)
        {
            for (int i = 0, j = _list_shop_comp.Count; i < j; i++)
            {
                if (!_list_shop_comp[i].activeSelf)
                {
                    _list_shop_comp[i].SetActive(true);
                }

                if(list_data[i] is TablePlayer)
                {
                    _list_shop_script[i].Create(gameObject, list_data[i] as TablePlayer);
                }
                else if(list_data[i] is TableGooglePurchase)
                {
                    _list_shop_script[i].Create(gameObject, list_data[i] as TableGooglePurchase);
                }
            }

            for (int i = _list_shop_comp.Count; i < list_data.Count; i++)
            {
                CreateShopComponent<T>(list_data[i], _list_shop_comp, _list_shop_script, _grid.transform, i);
            }
        }
        else
        {
            for (int i = 0; i < list_data.Count; i++)
            {
                if (!_list_shop_comp[i].activeSelf)
                {
                    _list_shop_comp[i].SetActive(true);
                }

                if (list_data[i] is TablePlayer)
                {
                    _list_shop_script[i].Create(gameObject, list_data[i] as TablePlayer);
                }
                else if (list_data[i] is TableGooglePurchase)
                {
                    _list_shop_script[i].Create(gameObject, list_data[i] as TableGooglePurchase);
                }
            }

            for (int i = list_data.Count, j = _list_shop_comp.Count; i < j; i++)
            {
                if (_list_shop_comp[i].activeSelf)
                {
                    _list_shop_comp[i].SetActive(false);
                }
            }
        }
        
        // After any change, the grid lays out the active rows again and the scroll view moves back
        // to its start.
        _grid.Reposition();
        _scroll_view.ResetPosition();
    }

    /// <summary>
    /// Instantiates the shop row prefab under t_root, names it by index and sets its local scale to
    /// one. The object and its ShopComponent are appended together, so both pool lists keep
    /// matching indices.
    /// </summary>
    private void CreateShopComponent<T>(T shop_data, List<GameObject> list_comp, List<ShopComponent> list_script, Transform t_root, int index)
    {
        GameObject go_shop_comp = GuUtil.InstantiateFromResource("01_ui/01_prefabs/shop_component"
                                                               , string.Format("shop_comp_{0}", index)
                                                               , Vector3.zero
                                                               , Quaternion.identity
                                                               , t_root);
        go_shop_comp.transform.localScale = Vector3.one;
        list_comp.Add(go_shop_comp);

        ShopComponent shop_script = go_shop_comp.GetComponent<ShopComponent>();
        list_script.Add(shop_script);

        if(shop_data is TablePlayer)
        {
            shop_script.Create(gameObject, shop_data as TablePlayer);
        }
        else if(shop_data is TableGooglePurchase)
        {
            shop_script.Create(gameObject, shop_data as TableGooglePurchase);
        }
    }

    /// <summary>
    /// Linear search of the last player list. Returns the first index whose player_id matches, or
    /// -1 if none does.
    /// </summary>
    private int GetPlayerIndexFromFieldPlayerList(int player_id)
    {
        for (int i = 0, j = _list_table_player.Count; i < j; i++)
        {
            if (_list_table_player[i].player_id == player_id)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns the world position of the pooled row at player_index. This relies on rows and
    /// _list_table_player sharing indices after a player-tab refresh.
    /// </summary>
    public Vector3 GetVectorForSelectedFieldPlayerComponent(int player_index)
    {
        return _list_shop_comp[player_index].transform.position;
    }

    /// <summary>
    /// Waits delay_time seconds, then reads the row's world position and starts the scroll toward
    /// its marker.
    /// </summary>
    IEnumerator DelayedMoveScrollViewToTargetFocusing(int char_index, float delay_time)
    {
        yield return new WaitForSeconds(delay_time);
        var posGameObject = GetVectorForSelectedFieldPlayerComponent(char_index);
        MoveScrollViewToTargetFocusing(posGameObject, char_index);
    }

    /// <summary>
    /// Converts both the marker and the row into the panel's local space, then moves the panel by
    /// their difference with y and z set to zero, so only x changes. For example, a row at x 620
    /// and a marker at x 120 give an interval of 500, so the panel springs to its current x minus
    /// 500 at strength 7.5.
    /// </summary>
    public void MoveScrollViewToTargetFocusing(Vector3 posGameObject, int char_index)
    {
        var t = _scroll_view.panel.cachedTransform;
        var localPosCenter = t.InverseTransformPoint(GetTargetPosition(char_index));
        var localPosGameObject = t.InverseTransformPoint(posGameObject);
        var moveInterval = localPosGameObject - localPosCenter;
        moveInterval.y = 0;
        moveInterval.z = 0;
        SpringPanel.Begin(_scroll_view.panel.cachedGameObject, t.localPosition - moveInterval, 7.5f);
    }

    /// <summary>
    /// Index 0 or below uses the forward marker, and the last two indices of the player list use
    /// the backward marker. For example, with 10 players, indices 8 and 9 go backward and 1 through
    /// 7 use the center marker.
    /// </summary>
    private Vector3 GetTargetPosition(int comp_index)
    {
        if(comp_index <= 0)
        {
            return _transform_focusing_target_forward.position;
        }
        else if(comp_index >= _list_table_player.Count - 2)
        {
            return _transform_focusing_target_backward.position;
        }
        else
        {
            return _transform_focusing_target_center.position;
        }
    }

    /// <summary>
    /// Same pooling rule as UpdateShopComponent, but over the package pool and package grid. Only
    /// TableShopPackage items reach Create.
    /// </summary>
    private void UpdateShopPackageComponent<T>(List<T> list_data)
    {
        if (list_data.Count > _list_shop_package_comp.Count)
        {
            for (int i = 0, j = _list_shop_package_comp.Count; i < j; i++)
            {
                if (!_list_shop_package_comp[i].activeSelf)
                {
                    _list_shop_package_comp[i].SetActive(true);
                }

                if (list_data[i] is TableShopPackage)
                {
                    _list_shop_package_script[i].Create(gameObject, list_data[i] as TableShopPackage);
                }
            }

            for (int i = _list_shop_package_comp.Count; i < list_data.Count; i++)
            {
                CreateShopPackageComponent<T>(list_data[i], _list_shop_package_comp, _list_shop_package_script, _grid_package.transform, i);
            }
        }
        else
        {
            for (int i = 0; i < list_data.Count; i++)
            {
                if (!_list_shop_package_comp[i].activeSelf)
                {
                    _list_shop_package_comp[i].SetActive(true);
                }

                if (list_data[i] is TableShopPackage)
                {
                    _list_shop_package_script[i].Create(gameObject, list_data[i] as TableShopPackage);
                }
            }

            for (int i = list_data.Count, j = _list_shop_package_comp.Count; i < j; i++)
            {
                if (_list_shop_package_comp[i].activeSelf)
                {
                    _list_shop_package_comp[i].SetActive(false);
                }
            }
        }

        _grid_package.Reposition();
        _scroll_view_package.ResetPosition();
    }

    /// <summary>
    /// Same steps as CreateShopComponent, but with the package prefab and ShopPackageComponent.
    /// Names still use the shop_comp_ prefix with the index.
    /// </summary>
    private void CreateShopPackageComponent<T>(T shop_data, List<GameObject> list_comp, List<ShopPackageComponent> list_script, Transform t_root, int index)
    {
        GameObject go_shop_comp = GuUtil.InstantiateFromResource("01_ui/01_prefabs/shop_package_component"
                                                               , string.Format("shop_comp_{0}", index)
                                                               , Vector3.zero
                                                               , Quaternion.identity
                                                               , t_root);
        go_shop_comp.transform.localScale = Vector3.one;
        list_comp.Add(go_shop_comp);

        ShopPackageComponent shop_script = go_shop_comp.GetComponent<ShopPackageComponent>();
        list_script.Add(shop_script);

        if (shop_data is TableShopPackage)
        {
            shop_script.Create(gameObject, shop_data as TableShopPackage);
        }
    }

    private void Awake()
    {
        // These listeners last for the object's lifetime. OnSuccssBuyingCoin has no active-object
        // check, unlike OnBuyingThisCharacter.
        Messenger<InAppProduct, BillingResult, GoogleProductTemplate>.AddListener("android_inapp_billing_consume_product", OnSuccssBuyingCoin);
        Messenger<TablePlayer>.AddListener("on_buying_player", OnBuyingThisCharacter);

        Messenger.AddListener("on_demand_shop_gold", OnTap_ShopGold);
    }

    private void OnDestroy()
    {
        Messenger<InAppProduct, BillingResult, GoogleProductTemplate>.RemoveListener("android_inapp_billing_consume_product", OnSuccssBuyingCoin);
        Messenger<TablePlayer>.RemoveListener("on_buying_player", OnBuyingThisCharacter);

        Messenger.RemoveListener("on_demand_shop_gold", OnTap_ShopGold);
    }

    public void OnCloseMenu()
    {
        GlobalUIAgent.instance.OnEndShop();
    }
    
    private void Start() { }

    private void Update() { }

    /// <summary>
    /// Asks GlobalUIAgent to refresh the shop, closes this menu with the click sound, then returns
    /// to the previous menu for this menu type.
    /// </summary>
    public void OnClick_BtnBack()
    {
        GlobalUIAgent.instance.RefreshShop();

        CloseMenu();

        UISupportAgent.ReturnPreviousMenu(GetCurrentMenuType());
    }    

    private void CloseMenu()
    {
        UISupportAgent.PlayNormalButtonSound();
        GlobalUIAgent.instance.CloseMenu(gameObject);
    }

    public void OnTap_ShopGold()
    {
        // Returns early when coins are already selected, so repeated taps or the
        // on_demand_shop_gold message do not rebuild the rows. Otherwise the rebuild reads back
        // the value just stored.
        if (GlobalUIAgent.instance.shop_selected == ShopType.Coin)
        {
            return;
        }
        GlobalUIAgent.instance.ShopOpened(ShopType.Coin); // open할 shop type을 공유해두자.
        RefeshShopMenu(GlobalUIAgent.instance.shop_selected);
    }

    public void OnTap_ShopPlayer()
    {
        if (GlobalUIAgent.instance.shop_selected == ShopType.Player)
        {
            return;
        }
        GlobalUIAgent.instance.ShopOpened(ShopType.Player);
        RefeshShopMenu(GlobalUIAgent.instance.shop_selected);
    }

    public void OnTap_ShopPackage()
    {
        if (GlobalUIAgent.instance.shop_selected == ShopType.Package)
        {
            return;
        }
        GlobalUIAgent.instance.ShopOpened(ShopType.Package);
        RefeshShopMenu(GlobalUIAgent.instance.shop_selected);
    }

    private void OnSuccssBuyingCoin(InAppProduct inapp_product, BillingResult builling_result, GoogleProductTemplate google_product_result)
    {
        // Maps the consumed product enum to a purchase-table key and looks up that row. The row is
        // credited through UISupportAgent.OnBuyCoin before the sound plays and the success menu
        // opens.
        int consumed_product_key = UISupportAgent.ConvertInAppProductEnumToTableKeyForm(inapp_product);
        TableGooglePurchase table_google_purchase = UISupportAgent.GetTableGooglePurchase(consumed_product_key);
        UISupportAgent.OnBuyCoin(table_google_purchase);
        UISupportAgent.PlayPurchaseButtonSound();

        GlobalUIAgent.instance.OpenMenu(MenuType.Menu_SuccessBuyingFromShop, MenuStyle.Floating);
    }

    private void OnBuyingThisCharacter(TablePlayer table_player)
    {
        // A pooled, inactive shop keeps this listener, so it leaves the purchase to the active menu.
        if (false == gameObject.activeSelf)
            return;

        // The price is paid before the ownership check. The player is added only if not already
        // possessed, while the rows, sound and played time are updated in both cases.
        PayCharacterPrice(table_player);
        
        int player_id = table_player.player_id;
        
        if (!UISupportAgent.IsThisPlayerPossessed(player_id))
        {
            UserDataManager.instance.AddNewPlayer(player_id);
        }
        OnBoughtPlayerOnShop(table_player);
        UISupportAgent.PlayGetCharacterButtonSound();
        GlobalUIAgent.instance.UpdateAppPlayedTime();
    }

    private void PayCharacterPrice(TablePlayer table_player)
    {
        // The out parameters report whether coins or medals apply, and the price. Only the coin
        // case deducts here and broadcasts update_coin; otherwise nothing is removed in this
        // method.
        bool is_possessed_to_buy_by_coin, is_possessed_to_buy_by_medal;
        int price = 0;
        UISupportAgent.GetFieldPlayerBuyingCondition(table_player, out is_possessed_to_buy_by_coin, out is_possessed_to_buy_by_medal, out price);
        if (is_possessed_to_buy_by_coin)
        {
            UserDataManager.instance.RemoveCoin(price);
            Messenger.Broadcast("update_coin");
        }
    }

    private void OnBoughtPlayerOnShop(TablePlayer table_player)
    {
        // Every pooled ShopComponent, active or hidden, is passed the player that was bought.
        for (int i = 0, j = _list_shop_script.Count; i < j; i++)
        {
            _list_shop_script[i].OnEndBuyingPlayerOnShop(table_player);
        }
    }

    public void OnDemandMoveToThisPlayer(int player_id)
    {
        // Closes the shop, then opens player management as an Exclusive menu. The selected player
        // is set, and the possessed view requested, only after that menu is opened.
        CloseMenu();
        GlobalUIAgent.instance.OpenMenu(MenuType.Menu_PlayerManagement, MenuStyle.Exclusive);
        GlobalUIAgent.instance.SetCharSelectedInMenuPlayerManagement(player_id);
        GlobalUIAgent.instance.OnDemandShowCharPossessedFromShop();
    }
}
