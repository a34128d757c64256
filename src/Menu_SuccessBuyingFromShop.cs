/*
 * Shows the confirmation panel after a shop purchase. OnActivateMenu reads the selected shop id
 * from GlobalUIAgent and fills the title, icon and message from that shop row. The confirm button
 * plays a sound, shows the connecting state, and auto-saves the game. When the save callback
 * fires, it clears the connecting state and closes this menu.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

public class Menu_SuccessBuyingFromShop : MonoBehaviour {
    public UILabel _label_title;
    public UITexture _texture_icon_image;
    public UILabel _label_context;

    #region Member functions of MonoBehaviour
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
    }
    #endregion

    #region Functions for Menu
    public void OnActivateMenu() {
        ShopType type = GlobalUIAgent.instance.shop_selected;
        int shop_id = GlobalUIAgent.instance.shop_id;

        // The panel is filled from the coin purchase table row looked up by shop_id.
        UpdateSuccessBuyingCoin(shop_id);
    }

    private void UpdateSuccessBuyingEnergy(int shop_id) {
        TableShopEnergy table_energy = ZaltaRix.UISupportAgent.GetTableShopEnergy(shop_id);

        _label_title.text = LocalizeAgent.instance.GetTextForUIText(2225);
        _texture_icon_image.mainTexture = ZaltaRix.UISupportAgent.LoadShopEnergyIcon(table_energy);
        // Shows the base amount plus the bonus without number formatting: with 100 and 20 the
        // label gets 120.
        _label_context.text = string.Format(LocalizeAgent.instance.GetTextForUIText(2226), table_energy.shopitem_amount + table_energy.shopitem_amount_bonus );
    }

    private void UpdateSuccessBuyingCash(int shop_id) {

    }

    private void UpdateSuccessBuyingCoin(int shop_id) {
        TableGooglePurchase table_coin = ZaltaRix.UISupportAgent.GetTableGooglePurchase(shop_id);
        // With a base of 1000 and a bonus of 500, acquired_coins is 1500; the "n0" format then
        // shows it with group separators and no decimals, for example 1,500.
        int acquired_coins = table_coin.shopitem_amount + table_coin.shopitem_amount_bonus;

        _label_title.text = LocalizeAgent.instance.GetTextForUIText(2227);
        _texture_icon_image.mainTexture = ZaltaRix.UISupportAgent.LoadShopCoinIcon(table_coin);
        _label_context.text = string.Format(LocalizeAgent.instance.GetTextForUIText(2228), acquired_coins.ToString( "n0" ));
    }

    public void OnCloseMenu() {

    }
    #endregion

    #region Public functions
    public void OnClick_ConfirmButton() {
        ZaltaRix.UISupportAgent.PlayNormalButtonSound();
        GlobalUIAgent.instance.OnStartConnecting(false);

        // The menu closes in the callback whatever is_success holds. OnEndConnecting pairs with
        // the OnStartConnecting call above, so the connecting state is cleared before the menu
        // closes.
        ZaltaRix.GooglePlayAgent.AutoSaveGame(((bool is_success) => {
            GlobalUIAgent.instance.OnEndConnecting();
            GlobalUIAgent.instance.CloseMenu( this.gameObject );
        }));
    }
    #endregion
}
