/*
 * Runs the pre-match screen. It shows the selected stage, the current team's two players, trainer
 * and doctor, and a grid of consumable items split into groups of four. It also lets the player
 * toggle items, then checks energy, charges coins for the chosen items and starts the match. Awake
 * builds the item components once and subscribes to messages, OnActivateMenu refreshes every
 * section and replays the entrance tweens, and OnCloseMenu stops all coroutines.
 * _list_item_shop_script and _list_item_shop are parallel lists that share one index per item
 * group.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZaltaRix;
using Syrorex.Common;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

public class Menu_GameReady : MonoBehaviour {

	#region ui member

	/// <summary>
	/// Slides the game section in; DoActionOnPanelActivating rewinds it and plays it again on every
	/// activation.
	/// </summary>
	public TweenPosition _tween_game_section;

	public UILabel _label_league_name;
	public UILabel _label_stage_name;
	public UILabel _label_stage_record;
	public Transform _transform_Label_stage_record;
	public UILabel _label_stage_desc;

	public UILabel _label_first_player_name;
	public Transform _transform_lease_board_first_player;
	public UILabel _label_lease_board_first_player;
	public UILabel _label_second_player_name;
	public Transform _transform_lease_board_second_player;
	public UILabel _label_lease_board_second_player;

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

	/// <summary>
	/// Item shop counterpart of _tween_game_section, played at the same moment.
	/// </summary>
	public TweenPosition _tween_item_shop_section;
	public UIGrid _grid_item_shop;
	public Transform _transform_selected_item;
	public UILabel _label_item_name;
	public UILabel _label_item_description;
	public UISprite _sprite_buying_means;
	public UILabel _label_price;
	public UILabel _btn_buy_label;
	public Transform _transform_selected_item_nothing;

	public Transform _transform_btn_free_coin;

	#endregion
	private MenuType _menu_type = MenuType.Invalid;
	/// <summary>
	/// Parallel to _list_item_shop: entry i here displays group i there. CreateItemShopComponent
	/// appends to both together, and every loop in this class pairs them by index.
	/// </summary>
	private List<ItemShopComponent> _list_item_shop_script = new List<ItemShopComponent>();
	private List<List<TableItem>> _list_item_shop = new List<List<TableItem>>();
	
	#region interface for open and close this UI

	/// <summary>
	/// Looked up once and cached. Invalid means not yet resolved.
	/// </summary>
	private MenuType GetCurrentMenuType()
	{
		if (_menu_type == MenuType.Invalid)
		{
			_menu_type = UISupportAgent.FindMenuType(this.transform);
		}

		return _menu_type;
	}

	/// <summary>
	/// Called each time the screen opens. Locked item selections are released and stocked items
	/// auto-used for the selected stage before UpdateContentAsDefault runs, so the components
	/// redraw that state. The free coin button is shown only when IsAbleToShowAd passes.
	/// </summary>
	public void OnActivateMenu()
	{
		GoogleAnalytics.SetView(GameView.LockerRoom);
		GlobalUIAgent.instance.PushUIMenu(GetCurrentMenuType());

		TableStage table_stage = UISupportAgent.GetTableStage(GlobalUIAgent.instance.selected_stage_id);
		UISupportAgent.ReleaseItemConsumableSelectionForLockedItem(table_stage);
		UISupportAgent.AutoUseForStockedItem(table_stage);
		
		OutGameModelObj.instance.ToggleOutGameModelObj(true);
		
		UpdateContentAsDefault ();
		
		StartCoroutine(DoActionOnPanelActivating(0.2f));
		
		ToggelButtonFreeCoin(IsAbleToShowAd());
	}
	
	private void CheckSpriteComponent()
	{
		UISprite[] component_sprite_list = this.gameObject.GetComponentsInChildren<UISprite>();
		foreach (UISprite component_sprite in component_sprite_list)
		{
		}
	}

    private void CheckSectionRootPosition()
    {
    }

	/// <summary>
	/// No item is focused on entry, so the focused item panel is blanked rather than left showing
	/// an earlier selection.
	/// </summary>
	private void UpdateContentAsDefault()
	{
		UpdateGameSectionAsDefault();
		UpdateItemSectionAsDefault();
		
		ResetFocusedItemBasicInfo();
	}
	
	/// <summary>
	/// Waits one frame, then rewinds and plays both section tweens and hides every item component.
	/// After time_interval (0.2 s from OnActivateMenu) it starts the staggered item tweens.
	/// </summary>
	IEnumerator DoActionOnPanelActivating(float time_interval)
	{
		yield return null;
		
		_tween_game_section.ResetToBeginning();
		_tween_item_shop_section.ResetToBeginning();
		
		_tween_game_section.PlayForward();
		_tween_item_shop_section.PlayForward();

		ResetItemShopCompnentTween();
		
		yield return new WaitForSeconds(time_interval);
		
		StartCoroutine(StartShopComponentTween(0.15f));
	}
	
	void ResetItemShopCompnentTween()
	{
		for (int i = 0; i < _list_item_shop_script.Count; i++)
		{
			_list_item_shop_script[i].DeactivateAllItem();
		}
	}
	
	/// <summary>
	/// Starts each component's tween in list order, time_interval apart; with three components and
	/// 0.15 s the last starts 0.3 s after the first. OnCloseMenu's StopAllCoroutines leaves any not
	/// yet started.
	/// </summary>
	IEnumerator StartShopComponentTween(float time_interval)
	{
		for (int i = 0; i < _list_item_shop_script.Count; i++)
		{
			_list_item_shop_script[i].StartItemTween();
			yield return new WaitForSeconds(time_interval);
		}
	}

	#endregion
	
	#region game section

	/// <summary>
	/// The stage shown is whatever GlobalUIAgent holds as selected, not a value passed in.
	/// </summary>
	void UpdateGameSectionAsDefault()
	{
		int selected_stage_id = GlobalUIAgent.instance.selected_stage_id;
		UpdateGameSummary(selected_stage_id);
		
		UpdateTeamInfo();
	}

	void UpdateGameSummary(int selected_stage_id)
	{
		TableStage table_stage = UISupportAgent.GetTableStage(selected_stage_id);
		_label_stage_name.text = LocalizeAgent.instance.GetTextForStage(table_stage.name_id);

		StageData stage_data = UISupportAgent.GetStageData(table_stage.stage_id);

		// In mission mode the description is the mission's clear condition; otherwise it is the
		// stage's localized tooltip.
		string stage_desc = (GlobalUIAgent.instance.on_mission_mode) ? GetStageClearCondition(table_stage) : LocalizeAgent.instance.GetTextForStage(table_stage.tooltip_id);
		UpdateStageDescription(stage_desc, true);
	}

	private string GetStageClearCondition(TableStage table_stage)
	{
		TableCustommission table_custom_mission = UISupportAgent.GetTableCustomMission(table_stage.custom_mission_id);
		// Fills the localized condition template with the success count formatted "n0", e.g. 1500
		// becomes "1,500" under an English culture.
		return string.Format(LocalizeAgent.instance.GetTextForMission(table_custom_mission.ui_condition_name), table_custom_mission.succecss_condition_num.ToString("n0"));
	}
	
	private void UpdateStageDescription(string stage_description, bool is_active)
	{
		// When inactive the label is only hidden; its previous text is left in place.
		_label_stage_desc.transform.gameObject.SetActive(is_active);
		if (is_active)
		{
			_label_stage_desc.text = stage_description;
		}
	}
	
	private void UpdateStageClearRecord(StageData stage_data, bool is_active)
	{
		_transform_Label_stage_record.gameObject.SetActive(is_active);
		_label_stage_record.transform.gameObject.SetActive(is_active);
		if (is_active)
		{
			_label_stage_record.text = (stage_data == null) ? "-" : (stage_data.max_point == 0) ? "-" : stage_data.max_point.ToString("n0");
		}
	}
	
	/// <summary>
	/// The team stores ids that are cast to int for the table lookups. The update methods below
	/// treat a null trainer, doctor or second player as an empty slot.
	/// </summary>
	void UpdateTeamInfo()
	{
		TablePlayer table_first_player = UISupportAgent.GetTablePlayer((int)UserDataManager.instance.current_team.player_1_id);
		TablePlayer table_second_player = UISupportAgent.GetTablePlayer((int)UserDataManager.instance.current_team.player_2_id);
		TableTrainer table_trainer = UISupportAgent.GetTableTrainer((int)UserDataManager.instance.current_team.trainer_id);
		TableDoctor table_doctor = UISupportAgent.GetTableDoctor((int)UserDataManager.instance.current_team.doctor_id);
		
		UpdateFieldPlayersInfo(table_first_player, table_second_player);
		UpdateTrainer(table_trainer);
		UpdateDoctor(table_doctor);
	}
	
	/// <summary>
	/// Sets both name labels and shows a lease board only for a player on lease. Its text is a
	/// localized template filled with GetPlayableGameCountForLeasePlayer.
	/// </summary>
	private void UpdateFieldPlayersInfo(TablePlayer table_first_player, TablePlayer table_second_player)
	{
		_label_first_player_name.text = (table_first_player == null) ? string.Empty : LocalizeAgent.instance.GetTextForPlayer(table_first_player.name_id);
		if (UISupportAgent.IsThisPlayerOnLease(table_first_player.player_id))
		{
			_transform_lease_board_first_player.gameObject.SetActive(true);
			_label_lease_board_first_player.text = string.Format(LocalizeAgent.instance.GetTextForUIText(2439), UISupportAgent.GetPlayableGameCountForLeasePlayer());
		}
		else
		{
			_transform_lease_board_first_player.gameObject.SetActive(false);
		}

		_label_second_player_name.text = (table_second_player == null) ? string.Empty : LocalizeAgent.instance.GetTextForPlayer(table_second_player.name_id);
		// The second slot may be empty; then its name is blank and its lease board is hidden.
		if ((table_second_player != null) && UISupportAgent.IsThisPlayerOnLease(table_second_player.player_id))
		{
			_transform_lease_board_second_player.gameObject.SetActive(true);
			_label_lease_board_second_player.text = string.Format(LocalizeAgent.instance.GetTextForUIText(2439), UISupportAgent.GetPlayableGameCountForLeasePlayer());
		}
		else
		{
			_transform_lease_board_second_player.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// A null trainer shows the empty placeholder and skips filling the info panel.
	/// </summary>
	private void UpdateTrainer(TableTrainer table_trainer)
	{
		bool on_employing = (table_trainer != null);
		
		ToggleTrainerEmploying(on_employing);
		
		if (on_employing)
		{
			UpdateTrainerInfo(table_trainer);
		}
	}
	
	private void ToggleTrainerEmploying(bool on_employing)
	{
		_transform_trainer_on_employ.gameObject.SetActive(on_employing);
		_transform_trainer_on_empty.gameObject.SetActive(!on_employing);
	}
	
	/// <summary>
	/// Fills the employed trainer's name, icon and level, e.g. level 3 shows "Lv. 3". It then
	/// starts a countdown from employ_start_time on this behaviour, passing
	/// OnDeactivatedThisTrainer as the expiry callback.
	/// </summary>
	private void UpdateTrainerInfo(TableTrainer table_trainer)
	{
		TrainerData trainer_data = UISupportAgent.GetTrainerData(table_trainer.trainer_id);
		_label_traienr_name.text = LocalizeAgent.instance.GetTextForTrainer(table_trainer.name_id);

		_texture_trainer_image.mainTexture = UISupportAgent.LoadTrainerIcon(table_trainer);
		
		_label_trainer_level.text = string.Format("Lv. {0}", trainer_data.level);
		
		StartCoroutine(UISupportAgent.ShowTimer(_label_trainer_timer, trainer_data.employ_start_time, OnDeactivatedThisTrainer));
	}
	
	/// <summary>
	/// Expiry callback for the trainer timer. The trainer_id is read from the team before
	/// ExpiredTrainerInTeam runs, then the panel switches to the empty placeholder.
	/// </summary>
	public void OnDeactivatedThisTrainer()
	{
		UserDataManager.instance.UpdateTrainerState((int)UserDataManager.instance.current_team.trainer_id, false);
		UserDataManager.instance.ExpiredTrainerInTeam();
		
		UpdateTrainer(null);
	}
	
	private void UpdateDoctor(TableDoctor table_doctor)
	{
		bool on_employing = (table_doctor != null);
		
		ToggleDoctorEmploying(on_employing);
		
		if (on_employing)
		{
			UpdateTeamDoctorInfo(table_doctor);
		}
	}
	
	private void ToggleDoctorEmploying(bool on_employing)
	{
		_transform_doctor_on_employ.gameObject.SetActive(on_employing);
		_transform_doctor_on_empty.gameObject.SetActive(!on_employing);
	}
	
	/// <summary>
	/// The size adjustment runs after the icon texture is assigned, using the doctor's id.
	/// </summary>
	private void UpdateTeamDoctorInfo(TableDoctor table_doctor)
	{
		_label_doctor_name.text = LocalizeAgent.instance.GetTextForDoctor(table_doctor.name_id);
		
		_texture_doctor_image.mainTexture = UISupportAgent.LoadTeamDoctorIcon(table_doctor);
		_texture_doctor_bg.mainTexture = UISupportAgent.LoadTeamDoctorBgIcon(table_doctor);
		UISupportAgent.AdjstDoctorTextureSizeAtLobby(_texture_doctor_image, table_doctor.doctor_id);
		
		TeamDoctorData doctor_data = UISupportAgent.GetTeamDoctorData(table_doctor.doctor_id);
		
		UpdateTimer(table_doctor, doctor_data);
	}
	
	private void UpdateTimer(TableDoctor table_doctor, TeamDoctorData doctor_data)
	{
		// A free-use doctor has no expiry, so no countdown is started and the timer label is
		// blank.
		if (doctor_data.free_use)
		{
			_label_doctor_timer.text = string.Empty;
		}
		else
		{
			StartCoroutine(UISupportAgent.ShowTimer(_label_doctor_timer, doctor_data.employ_start_time, OnDeactivatedThisDoctor));
		}
	}

	/// <summary>
	/// Doctor counterpart of OnDeactivatedThisTrainer: marks the doctor inactive using the team's
	/// doctor_id, clears it from the team, and shows the empty placeholder.
	/// </summary>
	public void OnDeactivatedThisDoctor()
	{
		UserDataManager.instance.UpdateTeamDoctorState((int)UserDataManager.instance.current_team.doctor_id, false);
		UserDataManager.instance.ExpiredTeamDoctorInTeam();
		
		UpdateDoctor(null);
	}
	
	#endregion
	
	
	#region item section

	
	void InitiateConsumableItem()
	{
		List<TableItem> table_item_list = UISupportAgent.GetListTableItemOfTypeConsumable();
		int table_item_length = table_item_list.Count;
		
		// Ceiling division by four: 10 items give 10 / 4 + 1 = 3 groups, while 8 items give
		// exactly 2.
		int item_shop_length = ((table_item_length % 4) == 0) ? table_item_length / 4 : (table_item_length / 4) + 1;
		
		for (int i = 0; i < item_shop_length; i++)
		{
			// Each group requests up to four items starting at i * 4, so groups never overlap.
			List<TableItem> list_table_item = UISupportAgent.GetListExtranctedFromWholeList<TableItem>(table_item_list, i * 4, 4);
			CreateItemShopComponent(list_table_item, _grid_item_shop.transform);
		}
		
		// Runs once after all components are added, so the grid lays them out in one pass.
		_grid_item_shop.Reposition();
	}
	
	private void CreateItemShopComponent(List<TableItem> list_table_item, Transform t_root)
	{
		// Loads the prefab from Resources under t_root, then resets the local scale to one.
		GameObject object_item_shop = GuUtil.InstantiateFromResource("01_ui/01_prefabs/item_shop_component", "item_shop_comp", Vector3.zero, Quaternion.identity, t_root);
		object_item_shop.transform.localScale = Vector3.one;
		ItemShopComponent component_item_shop = object_item_shop.GetComponent<ItemShopComponent>();
		
		// The component receives this menu's GameObject and its group. The same group is stored at
		// the same index in _list_item_shop.
		component_item_shop.Create(this.gameObject, list_table_item);
		_list_item_shop_script.Add(component_item_shop);
		_list_item_shop.Add(list_table_item);
	}

	/// <summary>
	/// Buying state is refreshed before locked state.
	/// </summary>
	void UpdateItemSectionAsDefault()
	{
		UpdateItemComponentBuyingState ();
		UpdateItemComponentLockedState();
	}

	/// <summary>
	/// Also subscribed to "update_item_consumable" in Awake, so any broadcast of that message
	/// re-applies stocked items and redraws every group.
	/// </summary>
	void UpdateItemComponentBuyingState()
	{
		TableStage table_stage = UISupportAgent.GetTableStage (GlobalUIAgent.instance.selected_stage_id);
		UISupportAgent.AutoUseForStockedItem (table_stage);
		for (int i = 0, size = _list_item_shop_script.Count; i < size; i++)
		{
			_list_item_shop_script[i].InitalizeItemState(_list_item_shop[i]);
		}
	}

	void UpdateItemComponentLockedState()
	{
		for (int i = 0, size = _list_item_shop_script.Count; i < size; i++)
		{
			_list_item_shop_script[i].InitalizeItemLockedState();
		}
	}
	
	private void UpdateFocusedItemBasicInfo(TableItem table_item)
	{
		_label_item_name.text = LocalizeAgent.instance.GetTextForItem (table_item.name_id);

		_label_item_description.text = LocalizeAgent.instance.GetTextForItem (table_item.tooltip_id);
		
		bool is_display_buying_condition;
		bool is_coin;
		int price;
		// Returns through out parameters whether to show a payment sprite, whether the payment is
		// coins, and the price. The sprite name is chosen from the first two.
		UISupportAgent.GetItemBuyingCondition(table_item, out is_display_buying_condition, out is_coin, out price);
		_sprite_buying_means.transform.gameObject.SetActive(is_display_buying_condition);
		_sprite_buying_means.spriteName = UISupportAgent.GetSpriteNameForBuyingMeans(is_display_buying_condition, is_coin);
		_label_price.text = price.ToString ();

		// The buy button text switches on whether the item is already bought.
		_btn_buy_label.text = UISupportAgent.IsThisConsumableItemBought(table_item.item_id) ? LocalizeAgent.instance.GetTextForUIText(2125) : LocalizeAgent.instance.GetTextForUIText(2124);
	}
	
	private void ResetFocusedItemBasicInfo()
	{
		_label_item_name.text = string.Empty;

		_label_item_description.text = string.Empty;

		_sprite_buying_means.transform.gameObject.SetActive (false);
		_sprite_buying_means.spriteName = string.Empty;
		
		_label_price.text = string.Empty;

		_btn_buy_label.text = string.Empty;
	}
	#endregion
	
	#region free coin by seeing ads

	private bool IsAbleToShowAd()
	{
		// Both conditions must hold: an ad ready for the free coin placement and permission from
		// GetIsAbleToShowAdsOnUnityAd's source.
		return AdsAgent.instance.IsAdsReady(AdsPlace.OnFreeCoin) && UISupportAgent.IsAbleToShowAdsOnUnityAd();
	}
	
	private void ToggelButtonFreeCoin(bool is_active)
	{
		_transform_btn_free_coin.gameObject.SetActive(is_active);
	}
	
	#endregion
	
	#region user action

	/// <summary>
	/// Stops every coroutine on this behaviour, including the tween stagger and the trainer and
	/// doctor countdowns started here.
	/// </summary>
	public void OnCloseMenu()
	{
		OutGameModelObj.instance.ToggleOutGameModelObj(false);
		this.StopAllCoroutines();
	}
	#endregion
	
	
	#region unity method
	/// <summary>
	/// Runs once per instance, so the item components are built once and then only refreshed on
	/// later activations.
	/// </summary>
	void Awake()
	{
		InitiateConsumableItem();

		// Each listener added here is removed in OnDestroy with the same message name and handler.
		Messenger<AdsPlace>.AddListener("on_finish_show_ads", OnFinishShowAds);

		Messenger.AddListener("update_item_consumable", UpdateItemComponentBuyingState);
	}

	void OnDestroy()
	{
		Messenger<AdsPlace>.RemoveListener("on_finish_show_ads", OnFinishShowAds);

		Messenger.RemoveListener("update_item_consumable", UpdateItemComponentBuyingState);
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	#endregion
	
	#region ui action handler
	
	/// <summary>
	/// Closes this screen first, then returns to the menu before it, looked up by this menu's type.
	/// </summary>
	public void OnClick_BtnBack()
	{
		CloseMenu();
		
		UISupportAgent.ReturnPreviousMenu(GetCurrentMenuType());
	}
	
	private void CloseMenu()
	{
		UISupportAgent.PlayNormalButtonSound();
		GlobalUIAgent.instance.CloseMenu(this.gameObject);
	}

	/// <summary>
	/// Entry is checked first because CalculateCoinForConsumableItem deducts coins; if energy were
	/// checked afterwards, a refused entry could still spend them. Either check failing returns
	/// before any other change. Only then are analytics sent, bought items saved, the stage
	/// started, the menus closed and the game flow moved on.
	/// </summary>
	public void OnClick_BtnGameStart()
	{
		if (!IsAbleToEnterGame())
		{
			return;
		}

		if (!CalculateCoinForConsumableItem())
		{
			return;
		}

		GlobalUIAgent.instance.OnShowGameTipForOutGameToInGame ();
		GoogleAnalytics.SetView(GameView.PlayGame);
		SendActionPlayGame ();

		UISupportAgent.SetBoughtConsumableItemListToUserInfo();

		UISupportAgent.PlayNextButtonSound();
		UISupportAgent.OnStartGame(GlobalUIAgent.instance.selected_stage_id);

		GlobalUIAgent.instance.CloseMenu(this.gameObject);
		GlobalUIAgent.instance.CloseMenu(MenuType.Menu_HudOutGame);

		GlobalUIAgent.instance.DeactivateUIStadiumBackground();

		GlobalUIAgent.instance.CloseAllMenus();

		// When the transition reports back, the out-game UI is put to sleep 0.5 s later through
		// DelayFunCallScale.
		GameFlowAgent.instance.Transit(GameFlowState.ModNormalStage, ret=>{
			DelayFunCallScale.Inst.CallBack(Delayed_SleepOutGameUI, 0.5f);
		});
	}


	/// <summary>
	/// Delayed callback from OnClick_BtnGameStart; the DelayParam is not read.
	/// </summary>
	void Delayed_SleepOutGameUI(DelayParam obj)
	{
		GlobalUIAgent.instance.OnHidingLoadingPanel();
		GlobalUIAgent.instance.SleepOutGameUI();
	}
	
	/// <summary>
	/// In mission mode only custom mission energy counts, and a shortfall shows a one-button
	/// message. In normal mode a shortfall opens a floating ask panel: buy a full refill if coins
	/// cover it, otherwise go to the shop. Any shortfall returns false, so the player must press
	/// start again afterwards.
	/// </summary>
	private bool IsAbleToEnterGame()
	{
		if (GlobalUIAgent.instance.on_mission_mode)
		{
			if (UISupportAgent.IsEnergyForCustomMissionEnough ())
			{
				return true;
			}

			GlobalUIAgent.instance.OpenMsgbox(delegate(){return ;}, MsgboxType.OneBtn, string.Format("{0} {1}", LocalizeAgent.instance.GetTextForUIText(2274), LocalizeAgent.instance.GetTextForUIText(2275)));
			return false;
		}

		if (UISupportAgent.IsEnergyEnough ())
		{
			return true;
		}

		int need_energy = GetEnergyNeededToFullCharge ();
		// Refill cost is the missing energy times the exchange rate, e.g. 5 missing at a rate of
		// 10 costs 50 coins.
		int need_coin = need_energy * GameDefine.ENERGY_GOLD_EXCHAGE_RATE;
		if(UISupportAgent.IsCoinEnough(need_coin))
		{
			AskPanelBuyEnergy data = new AskPanelBuyEnergy(LocalizeAgent.instance.GetTextForUIText(2130), string.Format("{0} {1}", LocalizeAgent.instance.GetTextForUIText(2272),string.Format(LocalizeAgent.instance.GetTextForUIText(2136), need_coin, need_energy)), need_energy, need_coin, OnBuyEnergy);		
			// The ask panel is opened first and then receives its data through the broadcast.
			GlobalUIAgent.instance.OpenMenu(MenuType.Menu_AskPanel, MenuStyle.Floating);
			Messenger<AskPanelBuyEnergy>.Broadcast("ask_panel_buying_energy",data);
		}
		else
		{
			//move to shop
			AskPanelDoSomething data = new AskPanelDoSomething(LocalizeAgent.instance.GetTextForUIText(2331), string.Format("{0} {1} {2}", LocalizeAgent.instance.GetTextForUIText(2272), LocalizeAgent.instance.GetTextForUIText(2332), LocalizeAgent.instance.GetTextForUIText(2333)), OnMoveToShop);
			GlobalUIAgent.instance.OpenMenu(MenuType.Menu_AskPanel, MenuStyle.Floating);
			Messenger<AskPanelDoSomething>.Broadcast("ask_doing_something",data);
		}

		return false;
	}

	int GetEnergyNeededToFullCharge()
	{
		// Counts energy regenerated since the last stored change using local time. For example,
		// with a recharge interval of 300 s and 1000 s elapsed, floor(3.33) gives 3; stored energy
		// 2 becomes 5, and a maximum of 10 leaves 5 needed.
		System.TimeSpan timespan = System.DateTime.Now - UserDataManager.instance.account_data.energy_modified_time;
		int generation_time = Mathf.FloorToInt((float)timespan.TotalSeconds / GameDefine.ENERGY_RECHARGE_SECONDS);

		int current_energy = UserDataManager.instance.account_data.energy + generation_time;
		return GameDefine.MAX_ENERGY_ABLE_TO_AUTO_RECHARGE - current_energy;
	}

	/// <summary>
	/// Confirm handler for the energy ask panel. It passes the refill maximum to ChangeEnergy and
	/// removes the price in coins. The broadcasts let other screens redraw energy and coins.
	/// </summary>
	void OnBuyEnergy(int price)
	{
		UserDataManager.instance.ChangeEnergy(GameDefine.MAX_ENERGY_ABLE_TO_AUTO_RECHARGE);
		UISupportAgent.PlayPurchaseButtonSound();
		UserDataManager.instance.RemoveCoin(price);
		Messenger.Broadcast("update_energy");
		Messenger.Broadcast("update_coin");
	}

	/// <summary>
	/// Closes the menu on top of the UI stack, then opens the shop as an exclusive menu.
	/// </summary>
	void OnMoveToShop()
	{
		MenuType stacked_ui_menu_type = GlobalUIAgent.instance.GetStackedUIMenu_WithoutRemoving();
		GlobalUIAgent.instance.CloseMenu(stacked_ui_menu_type);
		GlobalUIAgent.instance.OpenMenu(MenuType.Menu_Shop, MenuStyle.Exclusive);
	}

	/// <summary>
	/// Sums coin prices only for selected items that must be paid for. For example, with three
	/// selected items, one tutorial-required, one with 2 in storage and one priced 300, the total
	/// is 300. Coins are checked before anything is deducted, so a shortfall changes nothing.
	/// </summary>
	bool CalculateCoinForConsumableItem()
	{
		List<KeyEnum_TableItem> selected_consumable_item = new List<KeyEnum_TableItem>();
		foreach (KeyValuePair<KeyEnum_TableItem, bool> key_value in UserDataManager.instance.consumable_item_dic)
		{
			if (key_value.Value)
			{
				selected_consumable_item.Add(key_value.Key);
			}
		}
		
		int stage_id = GlobalUIAgent.instance.selected_stage_id;
		int total_coin = 0;

		Dictionary<KeyEnum_TableItem, int> item_storage = UserDataManager.instance.consumable_item_storage;
		for (int i = 0, size = selected_consumable_item.Count; i < size; i++)
		{
			if (UISupportAgent.IsThisItemMustHaveForTutorial((int)selected_consumable_item[i], stage_id))
			{
				continue;
			}

			// The storage dictionary's indexer requires an entry for every selected item; a stored
			// count above zero means the item costs no coins.
			if (item_storage[selected_consumable_item[i]] > 0)
			{
				continue;
			}

			TableItem table_item = UISupportAgent.GetTableItem((int)selected_consumable_item[i]);
			total_coin += table_item.price_coin;
		}
		
		if (!UISupportAgent.IsCoinEnough(total_coin))
		{
			GlobalUIAgent.instance.OpenMsgbox(delegate(){return ;}, MsgboxType.OneBtn, string.Format("{0} {1}", LocalizeAgent.instance.GetTextForUIText(2442), LocalizeAgent.instance.GetTextForUIText(2443)));
			return false;
		}

		// A zero total skips the deduction and the coin broadcast, but stored items are still
		// consumed below.
		if (total_coin > 0)
		{
			UserDataManager.instance.RemoveCoin(total_coin);
			Messenger.Broadcast("update_coin");
		}

		UserDataManager.instance.OnUsedConsumableItemFromStorage(selected_consumable_item);

		return true;
	}

	/// <summary>
	/// Collects the player names, league and stage index, and item flags for the play-game
	/// analytics event. An empty second slot is sent as an empty name.
	/// </summary>
	void SendActionPlayGame()
	{
		string first_player_name, second_player_name;
		TablePlayer table_first_player = UISupportAgent.GetTablePlayer((int)UserDataManager.instance.current_team.player_1_id);
		TablePlayer table_second_player = UISupportAgent.GetTablePlayer((int)UserDataManager.instance.current_team.player_2_id);
		
		first_player_name = LocalizeAgent.instance.GetTextForPlayer(table_first_player.name_id);
		second_player_name = (table_second_player == null) ? string.Empty : LocalizeAgent.instance.GetTextForPlayer(table_second_player.name_id);

		TableStage table_stage = UISupportAgent.GetTableStage(GlobalUIAgent.instance.selected_stage_id);
		int league_id;
		int stage_level;
		UISupportAgent.GetLeagueAndStageIndex(table_stage, out league_id, out stage_level);

		bool is_use_change_player;
		bool is_use_health_drink;
		bool is_use_shooting_powerup;
		bool is_use_rush_startup;
		bool is_use_time_bonus;
		bool is_use_one_more_attack;
		bool is_use_half_gauge;
		
		GetConsumableItemUsingState(out is_use_change_player, out is_use_health_drink, out is_use_shooting_powerup, out is_use_rush_startup, out is_use_time_bonus, out is_use_one_more_attack, out is_use_half_gauge);
		GoogleAnalytics.ActionPlayGame(first_player_name, second_player_name, league_id, stage_level, is_use_change_player, is_use_health_drink, is_use_shooting_powerup, is_use_rush_startup, is_use_time_bonus, is_use_one_more_attack, is_use_half_gauge);
	}

	/// <summary>
	/// Reads seven selection flags by key, so consumable_item_dic must contain every one of these
	/// keys or the indexer throws.
	/// </summary>
	private void GetConsumableItemUsingState(out bool is_use_change_player, out bool is_use_health_drink, out bool is_use_shooting_powerup, out bool is_use_rush_startup, out bool is_use_time_bonus, out bool is_use_one_more_attack, out bool is_use_half_gauge)
	{
		Dictionary<KeyEnum_TableItem, bool> consumable_item_dic = UserDataManager.instance.consumable_item_dic;
		is_use_change_player = consumable_item_dic[KeyEnum_TableItem.CHANGE_PLAYER];
		is_use_health_drink = consumable_item_dic[KeyEnum_TableItem.HEALTH_DRINK];
		is_use_shooting_powerup = consumable_item_dic[KeyEnum_TableItem.SHOOTING_POWERUP];
		is_use_rush_startup = consumable_item_dic[KeyEnum_TableItem.RUSH_STARTUP];
		is_use_time_bonus = consumable_item_dic[KeyEnum_TableItem.TIME_BONUS];
		is_use_one_more_attack = consumable_item_dic[KeyEnum_TableItem.ONE_MORE_ATTACK];
		is_use_half_gauge = consumable_item_dic[KeyEnum_TableItem.HALF_GAUGE];
	}

	/// <summary>
	/// Tutorial-required items cannot be toggled; a message is shown instead.
	/// OnChangeConsumableItemSelectionState overwrites both out flags, and when no toggle happened
	/// the method returns with no mark or sound change.
	/// </summary>
	public void OnSelectConsumableItem(int item_id)
	{
		GoogleAnalytics.SelectUIAction(GameUIAction.ClickItem);

		UISupportAgent.PlayNormalButtonSound();

		if(UISupportAgent.IsThisItemMustHaveForTutorial(item_id, GlobalUIAgent.instance.selected_stage_id))
		{
			GlobalUIAgent.instance.OpenMsgbox(delegate(){return ;}, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2566));
			return;
		}

		bool is_toggling = true;
		bool selected = true;
		
		UISupportAgent.OnChangeConsumableItemSelectionState(item_id, out is_toggling, out selected);
		
		if (!is_toggling)
		{
			return;
		}
		
		int shop_item_comp_index = GetShopItemCompIndexHavingSelctedItem(item_id);
		// Finds the component whose group holds the item and flips its bought mark to match the
		// new state.
		_list_item_shop_script[shop_item_comp_index].ToggleBoughtMarkAtItemIndex(item_id, selected);
		
		TableItem table_item = UISupportAgent.GetTableItem(item_id);
		// Selecting shows the item's details in the focused panel, and deselecting blanks it.
		if (selected)
		{
			UpdateFocusedItemBasicInfo(table_item);
		}
		else
		{
			ResetFocusedItemBasicInfo();
		}
		
		UISupportAgent.PlayPurchaseButtonSound();
	}
	
	/// <summary>
	/// Linear search through the groups; returns the index of the first group containing item_id,
	/// or -1 when none does.
	/// </summary>
	int GetShopItemCompIndexHavingSelctedItem(int item_id)
	{
		for (int i = 0; i < _list_item_shop.Count; i++)
		{
			List<TableItem> list_table_item = _list_item_shop[i];

			for (int j = 0; j < list_table_item.Count; j++)
			{
				if (list_table_item[j].item_id == item_id)
				{
					return i;
				}
			}
		}

		return -1;
	}

	public void OnClick_BtnGoToPlayerManagement()
	{
		// Blocked only in mission mode when the stage's custom mission restricts players.
		if (IsDisableToGoToPlayerManagement(GlobalUIAgent.instance.selected_stage_id))
		{
			GlobalUIAgent.instance.OpenMsgbox(delegate(){return ;}, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2285));
			return;
		}

		UISupportAgent.PlayNormalButtonSound();
		GlobalUIAgent.instance.CloseMenu (this.gameObject);
		GlobalUIAgent.instance.OpenMenu (MenuType.Menu_PlayerManagement, MenuStyle.Exclusive);
		GoogleAnalytics.SetView (GameView.ManagePlayerInLockerRoom);
	}
	
	private bool IsDisableToGoToPlayerManagement(int stage_id)
	{
		// Outside mission mode, player management is always allowed.
		if (!GlobalUIAgent.instance.on_mission_mode)
		{
			return false;
		}
		
		TableStage table_stage = UISupportAgent.GetTableStage(stage_id);
		TableCustommission table_custom_mission = UISupportAgent.GetTableCustomMission(table_stage.custom_mission_id);
		
		return UISupportAgent.IsPlayerRestriction(table_custom_mission);
	}
	
	/// <summary>
	/// Swaps this screen for trainer management with no restriction check, unlike the player
	/// management button.
	/// </summary>
	public void OnClick_BtnGoToTrainerManagement()
	{
		UISupportAgent.PlayNormalButtonSound();
		GlobalUIAgent.instance.CloseMenu (this.gameObject);
		GlobalUIAgent.instance.OpenMenu (MenuType.Menu_TrainerManagement, MenuStyle.Exclusive);
	}
	
	public void OnClick_BtnGoToTeamDoctorManagement()
	{
		UISupportAgent.PlayNormalButtonSound();
		GlobalUIAgent.instance.CloseMenu (this.gameObject);
		GlobalUIAgent.instance.OpenMenu (MenuType.Menu_TeamDoctorManagement, MenuStyle.Exclusive);
		GoogleAnalytics.SetView (GameView.SelectTeamDoctorInLockerRoom);
	}
	
	/// <summary>
	/// Only requests the ad; the coin reward is granted later when the "on_finish_show_ads" message
	/// reaches OnFinishShowAds.
	/// </summary>
	public void OnClick_ButtonShowAd()
	{
		UISupportAgent.PlayNormalButtonSound();
		AdsAgent.instance.TryShowAds(AdsPlace.OnFreeCoin);

		GlobalUIAgent.instance.OnShowAds();
		GoogleAnalytics.SelectUIAction(GameUIAction.ClickAdsCoinFromGameReady);
	}

	/// <summary>
	/// Handles only the free coin placement, and only while this GameObject's own active flag is
	/// set, so a finish broadcast received while this screen is inactive grants nothing here.
	/// </summary>
	void OnFinishShowAds(AdsPlace ads_place)
	{
		if (ads_place != AdsPlace.OnFreeCoin)
		{
			return ;
		}

		if (!gameObject.activeSelf)
		{
			return ;
		}

		OnSuccessGetRewardForShowAd ();
	}
	
	/// <summary>
	/// Grants the ad reward, shows the reward panel and effect, adds the coins and broadcasts the
	/// new balance. It then prepares the next ad and re-checks readiness to decide whether the
	/// button stays visible.
	/// </summary>
	void OnSuccessGetRewardForShowAd()
	{
		UISupportAgent.DoProcessAfterSeeingAdsForCoin();
		UISupportAgent.PlayPurchaseButtonSound();
		GlobalUIAgent.instance.OpenMenu(MenuType.Menu_RewardShowingAds, MenuStyle.Floating);
		
		OutGameEffectObj.instance.OnSuccessGetItem ();
		UserDataManager.instance.AddCoin(UISupportAgent.GetRewardsForSeeingAdsAsCoin());

		Messenger.Broadcast("update_coin");
		
		UISupportAgent.PrepareAdsForLobby();

		ToggelButtonFreeCoin(IsAbleToShowAd());
	}
	#endregion
}
