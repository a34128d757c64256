/*
 * Runs a two-stage shop package popup: an ask panel that shows the package's two players, a
 * description and a price, then a reward panel that steps through what the purchase granted.
 * OnActivateMenu loads the package row for GlobalUIAgent's shop id into _table_shop_package. The
 * buy button, the purchase checks and the reward panel all read that row afterwards. A purchase
 * passes connectivity and billing checks before GooglePlayAgent.BuyProduct, and success is handled
 * later when a billing message arrives. Rewards are queued in a list, and each confirm click shows
 * and removes the next one until none remain and the menu closes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

public class Menu_AskBuyPackage : MonoBehaviour 
{
	#region Object List

	public Transform _transform_ask_buying_panel;
	public TweenScale _tween_ask_panel;
	public UILabel _label_title;
	public UITexture _texture_player_0;
	public UILabel _label_player_0_name;
	public UITexture _texture_player_1;
	public UILabel _label_player_1_name;
	public UILabel _label_description;
	public UILabel _label_price;

	public Transform _transform_success_buying_panel;
	public TweenScale _tween_success_buying_panel;
	public UILabel _label_title_in_success_buying;
	public Transform _transform_player_comp;
	public Transform _transform_coin_comp;
	public Transform _transform_team_doctor_comp;
	public UITexture _texture_player_in_success_buying;
	public UILabel _label_description_in_success_buying;

	#endregion Object List

	#region Data

	/// <summary>
	/// Package row shared by the ask panel, the buy button and the reward panel. It is replaced on
	/// each OnActivateMenu, so a purchase result is shown against the package most recently loaded.
	/// </summary>
	TableShopPackage _table_shop_package = new TableShopPackage();

	/// <summary>
	/// Queue of rewards still to show. Entries are removed as they are displayed, and once the
	/// queue is empty or holds only None entries, the next confirm closes the menu.
	/// </summary>
	List<SuccessBuyingPackageInfo> _list_data_show_package_gained = new List<SuccessBuyingPackageInfo>();

	/// <summary>
	/// One reward row. component_id carries the player id for Player entries and component_count
	/// the coin amount for Coin entries; both are zero for FreeUseTeamDoctor.
	/// </summary>
	private class SuccessBuyingPackageInfo
	{
		public PackageComponentType package_component_type;
		public int component_id;
		public int component_count;
	}

	/// <summary>
	/// None marks a package slot that grants nothing. Such rows stay in the queue but
	/// ShowStackedPackageComponentGained skips them.
	/// </summary>
	private enum PackageComponentType
	{
		None,
		Player,
		Coin,
		FreeUseTeamDoctor
	}

	#endregion Data

	#region All Of Event Area

	void Awake()
	{
		// Subscribed for the whole lifetime of the object, not only while the menu is open.
		// OnDestroy removes the same handler so a destroyed menu is not called back.
		Messenger<InAppProduct, bool>.AddListener("android_inapp_billing_package", OnAndroidInAppBillingPackage);
	}

	void OnDestroy()
	{
		Messenger<InAppProduct, bool>.RemoveListener("android_inapp_billing_package", OnAndroidInAppBillingPackage);
	}

	void OnAndroidInAppBillingPackage(InAppProduct inapp_product, bool is_use_ui)
	{
		// Purchases reported without UI are ignored here. The product argument is not examined, so
		// any package purchase message with is_use_ui true opens the reward panel for the
		// currently loaded package.
		if (is_use_ui == false)
			return;

		OnSuccessBuyingPackage();
	}

	#endregion All Of Event Area

	#region Logic Area

	public void OnActivateMenu ()
	{
		ToggleAskPanel(true);

		// Must run before UpdateAskBuyingPanel and before any buy click, since both read
		// _table_shop_package.
		GetBuyingPackageInfo();

		UpdateAskBuyingPanel(_table_shop_package);

		StartCoroutine(PopUpPanel(_tween_ask_panel));
	}

	/// <summary>
	/// Shows exactly one of the two panels: true selects the ask panel, false the reward panel.
	/// </summary>
	void ToggleAskPanel(bool on_asking_buying)
	{
		_transform_ask_buying_panel.gameObject.SetActive(on_asking_buying);
		_transform_success_buying_panel.gameObject.SetActive(!on_asking_buying);
	}

	void PopUpAskBuyingPanel()
	{
		_tween_ask_panel.ResetToBeginning();
		_tween_ask_panel.PlayForward();
	}

	/// <summary>
	/// Plays the tween once from its start. After delay plus duration (for example 0.1 + 0.3 = 0.4
	/// seconds) it snaps the scale to one and disables the tween, so the tween stays idle until the
	/// next popup.
	/// </summary>
	IEnumerator PopUpPanel(TweenScale tween_scale)
	{
		tween_scale.enabled = true;

		tween_scale.ResetToBeginning();
		tween_scale.PlayForward();

		yield return new WaitForSeconds(tween_scale.delay + tween_scale.duration);

		tween_scale.transform.localScale = Vector3.one;

		tween_scale.enabled = false;
	}

	// Asking Panel

	void GetBuyingPackageInfo()
	{
		_table_shop_package = UISupportAgent.GetTableShopPackage(GlobalUIAgent.instance.shop_id);
	}

	void UpdateAskBuyingPanel(TableShopPackage table_shop_package)
	{
		_label_title.text = LocalizeAgent.instance.GetTextForShop(table_shop_package.name_id);

		// The package's character02 fills the first player slot and character01 the second, the
		// same order used when building the reward queue.
		TablePlayer table_player_00 = UISupportAgent.GetTablePlayer(table_shop_package.character02_id);

		_texture_player_0.mainTexture = UISupportAgent.LoadCharacterGameIcon(table_player_00);
		_label_player_0_name.text = LocalizeAgent.instance.GetTextForPlayer(table_player_00.name_id);

		TablePlayer table_player_01 = UISupportAgent.GetTablePlayer(table_shop_package.character01_id);

		_texture_player_1.mainTexture = UISupportAgent.LoadCharacterGameIcon(table_player_01);
		_label_player_1_name.text = LocalizeAgent.instance.GetTextForPlayer(table_player_01.name_id);

		// The localized package name is the single format argument of the UI template.
		_label_description.text = string.Format(LocalizeAgent.instance.GetTextForUIText(KeyTableEnum.ShopUIText_2691), LocalizeAgent.instance.GetTextForShop(table_shop_package.name_id));
		_label_price.text = UISupportAgent.GetMoneyPriceForShopPackageAsCountry(table_shop_package);
	}

	// After Buying Success Panel

	void UpdateSuccesBuyingPanel(TableShopPackage table_shop_package)
	{
		// The previous queue is emptied and then replaced by a new four-entry list built for this
		// package.
		_list_data_show_package_gained.Clear();
		_list_data_show_package_gained = GetListAboutPackageContents(table_shop_package);
		// Shows the first reward immediately; the later ones wait for confirm clicks.
		ShowStackedPackageComponentGained(_list_data_show_package_gained);
	}

	List<SuccessBuyingPackageInfo> GetListAboutPackageContents(TableShopPackage table_shop_package)
	{
		// Always four entries in a fixed order: second character, first character, bonus coins,
		// free team doctor. A zero slot becomes None, e.g. character02_id 12, character01_id 0,
		// bonus_coin_amount 500, free_teamdoctor 0 gives Player, None, Coin, None.
		return new List<SuccessBuyingPackageInfo>()
		{
			ConvertPackageInfoAsPackageContentsData(table_shop_package.character02_id, 0, false),
			ConvertPackageInfoAsPackageContentsData(table_shop_package.character01_id, 0, false),
			ConvertPackageInfoAsPackageContentsData(0, table_shop_package.bonus_coin_amount, false),
			ConvertPackageInfoAsPackageContentsData(0, 0, (table_shop_package.free_teamdoctor != 0)),
		};
	}

	SuccessBuyingPackageInfo ConvertPackageInfoAsPackageContentsData(int player_id, int coin_amount, bool free_use_team_doctor)
	{
		return new SuccessBuyingPackageInfo()
		{
			package_component_type = GetPackageComponentType(player_id, coin_amount, free_use_team_doctor),
			component_id = player_id,
			component_count = coin_amount
		};
	}

	/// <summary>
	/// Checks in priority order, so a nonzero player id wins over coins and coins win over the
	/// doctor flag. Coins count only when positive, so a zero or negative amount yields None.
	/// </summary>
	PackageComponentType GetPackageComponentType(int player_id, int coin_amount, bool free_use_team_doctor)
	{
		if (player_id != 0)
			return PackageComponentType.Player;

		if (coin_amount > 0)
			return PackageComponentType.Coin;

		if (free_use_team_doctor == true)
			return PackageComponentType.FreeUseTeamDoctor;

		return PackageComponentType.None;
	}

	void ShowStackedPackageComponentGained(List<SuccessBuyingPackageInfo> list_data)
	{
		if (list_data != null)
		{
			// Shows the first non-None entry, removes it and returns at once, so the index shift
			// from RemoveAt does not matter. With the queue Player, None, Coin, None, the first
			// call shows the player and the second shows the coins. The third call finds only None
			// entries and closes the menu.
			for (int i=0; i<list_data.Count; i++)
			{
				if (list_data[i].package_component_type == PackageComponentType.None)
					continue;

				DisplayStackedPackageComponentInfo(list_data[i]);

				list_data.RemoveAt(i);

				return;
			}
		}

		// Reached when the list is null, empty or holds only None entries.
		ClosePanel();
	}
		
	void DisplayStackedPackageComponentInfo(SuccessBuyingPackageInfo package_info)
	{
		PackageComponentType comp_type = package_info.package_component_type;

		// The component groups are switched before the labels are filled and before the popup
		// tween starts.
		TogglePackageComponent(comp_type);

		UpdateSuccessPanelContentsAsPackageComponentType(package_info);

		StartCoroutine(PopUpPanel(_tween_success_buying_panel));
	}

	void TogglePackageComponent(PackageComponentType comp_type)
	{
		// One group is active for each component kind; None hides all three.
		_transform_player_comp.gameObject.SetActive(comp_type == PackageComponentType.Player);
		_transform_coin_comp.gameObject.SetActive(comp_type == PackageComponentType.Coin);
		_transform_team_doctor_comp.gameObject.SetActive(comp_type == PackageComponentType.FreeUseTeamDoctor);
	}

	void UpdateSuccessPanelContentsAsPackageComponentType(SuccessBuyingPackageInfo package_info)
	{
		switch (package_info.package_component_type)
		{
		case PackageComponentType.Player:
			UpdatePlayerInfoInSuccessPanel(package_info.component_id);
			break;
		case PackageComponentType.Coin:
			UpdateCoinInfoInSuccessPanel(package_info.component_count);
			break;
		case PackageComponentType.FreeUseTeamDoctor:
			UpdateFreeUseTeamDoctor();
			break;
		default:
			break;
		}
	}

	void UpdatePlayerInfoInSuccessPanel(int player_id)
	{
		TablePlayer table_player = UISupportAgent.GetTablePlayer(player_id);

		_texture_player_in_success_buying.mainTexture = UISupportAgent.LoadCharacterGameIcon(table_player);

		// The title and the description both format the same localized player name into different
		// UI templates.
		string text_player_name = string.Format(LocalizeAgent.instance.GetTextForUIText(KeyTableEnum.AppUIText_2217), LocalizeAgent.instance.GetTextForPlayer(table_player.name_id));
		string text_player_gain = string.Format(LocalizeAgent.instance.GetTextForUIText(KeyTableEnum.AppUIText_2278), LocalizeAgent.instance.GetTextForPlayer(table_player.name_id));

		InsertTitleAndDescriptionInSuccessPanel(text_player_name, text_player_gain);
	}

	void UpdateCoinInfoInSuccessPanel(int coin_amount)
	{
		string text_coin_name = LocalizeAgent.instance.GetTextForUIText(KeyTableEnum.AppUIText_2227);
		// The coin amount is the single format argument of the gain text.
		string text_coin_gain = string.Format(LocalizeAgent.instance.GetTextForUIText(KeyTableEnum.AppUIText_2228), coin_amount);

		InsertTitleAndDescriptionInSuccessPanel(text_coin_name, text_coin_gain);
	}

	void UpdateFreeUseTeamDoctor()
	{
		string text_free_use_team_title = LocalizeAgent.instance.GetTextForUIText(KeyTableEnum.ShopUIText_2686);
		string text_free_use_team_gain = LocalizeAgent.instance.GetTextForUIText(KeyTableEnum.ShopUIText_2687);

		InsertTitleAndDescriptionInSuccessPanel(text_free_use_team_title, text_free_use_team_gain);
	}

	void InsertTitleAndDescriptionInSuccessPanel(string title_text, string description_text)
	{
		_label_title_in_success_buying.text = title_text;
		_label_description_in_success_buying.text = description_text;
	}

	#endregion Logic Area

	#region OnClick Area

	public void OnCloseMenu ()
	{
		// Cancels pending PopUpPanel waits, so their scale reset and tween disable do not run
		// after the menu closes.
		StopAllCoroutines();
	}

	#endregion OnClick Area

	#region Logic Area

	void Start () 
	{
	}
	
	void Update () 
	{
	}

	public void OnClick_BtnBuyThisPackage()
	{
		// Buys the package loaded by OnActivateMenu. The result is not returned here; it is
		// handled through the billing message.
		OnBuyingPackage(_table_shop_package.package_id);
	}

	public void OnClick_BtnCanceal()
	{
		ClosePanel();
	}

	public void OnClick_BtnConfirmInSuccessPanel()
	{
		// Each confirm advances the reward queue by one entry; once the queue is exhausted this
		// closes the menu.
		ShowStackedPackageComponentGained(_list_data_show_package_gained);
	}

	void ClosePanel()
	{
		GlobalUIAgent.instance.CloseMenu(gameObject);
	}

	void OnBuyingPackage(int package_id)
	{
		// Called before the checks, so play time is updated even when the purchase is refused.
		GlobalUIAgent.instance.UpdateAppPlayedTime();

		// offline_check
		if (GooglePlayAgent.IsInternetConnected() == false)
		{
			GlobalUIAgent.instance.OpenMsgbox(() => { return; }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(KeyTableEnum.AppUIText_2219));
			return;
		}

		// google_play_check
		if (GooglePlayAgent.IsConnectedToGooglePlay() == false)
		{
			GlobalUIAgent.instance.OpenMsgbox(() => { return; }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(KeyTableEnum.AppUIText_2219));
			return;
		}

		// available_to_buy_check
		if (GooglePlayAgent.IsEnableToUseInAppBilling() == false)
		{
			GlobalUIAgent.instance.OpenMsgbox(() => { return; }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(KeyTableEnum.AppUIText_2220));
			return;
		}

		// Maps the package id to its billing product. Success is handled by
		// OnAndroidInAppBillingPackage when the package message arrives, not here.
		InAppProduct inapp_product_package = UISupportAgent.GetInAppProductEnumForBuyingPackage(_table_shop_package.package_id);

		GooglePlayAgent.BuyProduct(inapp_product_package);
	}

	/// <summary>
	/// The reward panel is filled from the package table that the ask panel loaded. The package
	/// itself is granted by UserDataManager, which hears the same purchase message.
	/// </summary>
	void OnSuccessBuyingPackage()
	{
		OutGameEffectObj.instance.OnSuccessGetItem();

		// Hides the ask panel and shows the reward panel before the queue is built and its first
		// entry displayed.
		ToggleAskPanel(false);

		UpdateSuccesBuyingPanel(_table_shop_package);
	}

	#endregion Logic Area
}
