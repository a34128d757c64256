/*
 * Shows one shop package with two players and a price, and starts buying it on tap. Create fills
 * the title, background, description, each player's icon and name, and the price. A tap is refused
 * if either player is already owned; otherwise the package is recorded as the selection in
 * GlobalUIAgent and the package buy menu opens. PossessedTeamDoctorFreePass scans team doctor
 * data, and on the first entry marked free to use it goes through an ask panel whose action is the
 * same buy step.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague;
using Common = ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix;
using System.Collections.Generic;

public class ShopPackageComponent : MonoBehaviour {
	GameObject _root_obj;
	Common.TableObject.TableShopPackage _table_shop_package;

	public UILabel _label_title;
	public UISprite _sprite_background;
	public UITexture _texture_player_0;
	public UILabel _label_player_0_name;
	public UITexture _texture_player_1;
	public UILabel _label_player_1_name;
	public UILabel _label_description_comp;
	public UILabel _label_price;

	#region Create

	public void Create( GameObject root_obj, Common.TableObject.TableShopPackage table_shop_package ) {
		_root_obj = root_obj;
		_table_shop_package = table_shop_package;

		UpdateTitleAndDescription( table_shop_package );
		UpdatePlayerInfoInPackage( table_shop_package.character01_id, table_shop_package.character02_id );
		UpdatePrice( table_shop_package );
	}

	void UpdateTitleAndDescription( Common.TableObject.TableShopPackage table_shop_package ) {
		_label_title.text = LocalizeAgent.instance.GetTextForShop( table_shop_package.name_id );
		_sprite_background.spriteName = UISupportAgent.GetBackgroundSpriteNameForShopPackage( table_shop_package.package_id );
		_label_description_comp.text = LocalizeAgent.instance.GetTextForShop( table_shop_package.tooltip_id );
	}

	void UpdatePlayerInfoInPackage( int character01_id, int character02_id ) {
		// Slot 0 shows character02_id and slot 1 shows character01_id.
		UpdatePlayerInfo( _texture_player_0, _label_player_0_name, character02_id );
		UpdatePlayerInfo( _texture_player_1, _label_player_1_name, character01_id );
	}

	void UpdatePlayerInfo( UITexture _texture_player, UILabel _label_name, int player_id ) {
		// Each id is expected to resolve to a player row, since its icon and name_id are read
		// directly from it.
		Common.TableObject.TablePlayer table_player = UISupportAgent.GetTablePlayer( player_id );
		_texture_player.mainTexture = UISupportAgent.LoadCharacterGameIcon( table_player );
		_label_name.text = LocalizeAgent.instance.GetTextForPlayer( table_player.name_id );
	}

	void UpdatePrice( Common.TableObject.TableShopPackage table_shop_package ) {
		_label_price.text = UISupportAgent.GetMoneyPriceForShopPackageAsCountry( table_shop_package );
	}

	#endregion

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClick_BtnBuyThisPackage() {
		// Returns before the click sound, so a refused tap only shows the ownership message.
		if( PossessedAnyPlayerInPackage( _table_shop_package ) == true ) {
			return;
		}

		UISupportAgent.PlayNormalButtonSound();
		OnDemandBuyingThisPackage( _table_shop_package.package_id );
	}

	/// <summary>
	/// The int parameter matches the ask panel's action signature, which lets
	/// ReserveProcessForBuyPackage pass this method as the action.
	/// </summary>
	void OnDemandBuyingThisPackage( int package_id ) {
		GlobalUIAgent.instance.ShopOpened( ShopType.Package );
		GlobalUIAgent.instance.SetShopSelected( package_id );
		GlobalUIAgent.instance.OpenMenu( MenuType.Menu_AskBuyPackage, MenuStyle.Floating );
	}

	bool PossessedAnyPlayerInPackage( Common.TableObject.TableShopPackage table_shop_package ) {
		// character02 is checked first, matching slot 0, so when both players are owned only that
		// player is named; the player's localized name is inserted into the message format.
		if( UISupportAgent.IsThisPlayerPossessed( table_shop_package.character02_id ) == true ) {
			Common.TableObject.TablePlayer table_player = UISupportAgent.GetTablePlayer( table_shop_package.character02_id );
			GlobalUIAgent.instance.OpenMsgbox( delegate () {
				return;
			}, MsgboxType.OneBtn, string.Format( LocalizeAgent.instance.GetTextForUIText( Common.KeyTableEnum.ShopUIText_2685 ), LocalizeAgent.instance.GetTextForPlayer( table_player.name_id ) ) );
			return true;
		}

		if( UISupportAgent.IsThisPlayerPossessed( table_shop_package.character01_id ) == true ) {
			Common.TableObject.TablePlayer table_player = UISupportAgent.GetTablePlayer( table_shop_package.character01_id );
			GlobalUIAgent.instance.OpenMsgbox( delegate () {
				return;
			}, MsgboxType.OneBtn, string.Format( LocalizeAgent.instance.GetTextForUIText( Common.KeyTableEnum.ShopUIText_2685 ), LocalizeAgent.instance.GetTextForPlayer( table_player.name_id ) ) );
			return true;
		}

		return false;
	}

	bool PossessedTeamDoctorFreePass() {
		List<TeamDoctorData> list_team_doctor_data = UserDataManager.instance.team_doctor_list;
		// Stops at the first team doctor with free_use, so at most one panel opens; an empty list
		// returns false.
		for( int i = 0; i < list_team_doctor_data.Count; ++i ) {
			if( list_team_doctor_data[i].free_use == true ) {
				ReserveProcessForBuyPackage( _table_shop_package );
				return true;
			}
		}

		return false;
	}

	void ReserveProcessForBuyPackage( Common.TableObject.TableShopPackage table_shop_package ) {
		// Fields are filled one by one here rather than through the constructor used for coin
		// buys, and the menu opens before the panel data is broadcast to it.
		AskPanelBuySomethingFromShop ask_panel_buy_something = new AskPanelBuySomethingFromShop();
		ask_panel_buy_something.title_name = LocalizeAgent.instance.GetTextForUIText( (int)Common.KeyTableEnum.ShopUIText_2688 );
		ask_panel_buy_something.text_description = LocalizeAgent.instance.GetTextForUIText( (int)Common.KeyTableEnum.ShopUIText_2689 );
		ask_panel_buy_something.shop_type = ShopType.Package;
		ask_panel_buy_something.shop_id = table_shop_package.package_id;
		ask_panel_buy_something.action_funtion = OnDemandBuyingThisPackage;
		GlobalUIAgent.instance.OpenMenu( MenuType.Menu_AskPanel, MenuStyle.Floating );
		Messenger<AskPanelBuySomethingFromShop>.Broadcast( "ask_buying_from_shop", ask_panel_buy_something );
	}
}
