/*
 * Runs the out-of-game HUD for energy, coin, cash and custom mission energy, refreshing it on
 * Messenger messages registered in Awake and removed in OnDestroy. Below the auto-recharge cap, a
 * coroutine checks each second how many recharge periods have passed since energy_modified_time.
 * It writes the gain back through ChangeEnergy and shows a countdown in place of the number. The
 * buy-energy button checks the pending recharge, prices the missing energy in coin and opens an
 * ask panel with OnBuyEnergy as its callback. The gold button opens the coin shop, or only
 * broadcasts a message if the shop is already on top.
 */
using UnityEngine;
using System;
using System.Collections;

using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

public class Menu_HudOutGame : MonoBehaviour
{
	public UISprite[] _sprite_energy_sprite = null;
	public UILabel _label_energy = null;
	public UILabel _label_coin = null;
	public UILabel _label_cash = null;

	public Transform _transform_energy_custom_mission = null;
	public UILabel _label_energy_custom_mission = null;

	public TweenPosition _tween_pos = null;
	public TweenScale _tween_coin = null;
	public TweenScale _tween_cup = null;
	
	void Awake ()
	{
		Messenger.AddListener("move_hud_out_game", MovePanelTween);
		Messenger.AddListener("update_energy", UpdateEnergy);
		Messenger.AddListener("update_coin", OnDemandUpdateCoin);
		Messenger.AddListener("update_cash", OnDemandUpdateCash);
		Messenger<bool>.AddListener("toggle_energy_custom_mission", ToggleEnergyCustomMission);
		Messenger.AddListener("update_energy_custom_mission", UpdateEnergyCustomMission);
	}

	void OnDestroy()
	{
		Messenger.RemoveListener("move_hud_out_game", MovePanelTween);
		Messenger.RemoveListener("update_energy", UpdateEnergy);
		Messenger.RemoveListener("update_coin", OnDemandUpdateCoin);
		Messenger.RemoveListener("update_cash", OnDemandUpdateCash);
		Messenger<bool>.RemoveListener("toggle_energy_custom_mission", ToggleEnergyCustomMission);
		Messenger.RemoveListener("update_energy_custom_mission", UpdateEnergyCustomMission);
	}
	
	void Start ()
	{
		// Both bump tweens start at their beginning so neither shows a leftover scale.
		ResetTweenScale();
	}

	void ResetTweenScale()
	{
		_tween_coin.ResetToBeginning();
		_tween_cup.ResetToBeginning();
	}

	public void OnActivateMenu()
	{
		if(UnlockManager.instance.unlocked_new_player.Equals(true))
		{
			UnlockManager.instance.DoProcessForUnlockedNewPlayer();
		}

		UpdateEnergy();
		UpdateCoin();
		UpdateCash();
		UpdateEnergyCustomMission();
	}
	
	void MovePanelTween()
	{
		StartCoroutine(MovePanelTweenWithOneFrameInterval());
	}
	
	IEnumerator MovePanelTweenWithOneFrameInterval()
	{
		// The move tween waits one frame before it restarts.
		yield return null;

		_tween_pos.ResetToBeginning();
		_tween_pos.PlayForward();
	}

	void UpdateEnergy()
	{
		int energy = UserDataManager.instance.account_data.energy;

		UpdateEnergySoccerBallSprite(energy);
		
		// At or above the cap the number is shown. Below it, the label becomes a countdown run by
		// the timer coroutine.
		if(energy >= GameDefine.MAX_ENERGY_ABLE_TO_AUTO_RECHARGE)
		{
			ShowEnergyAmount(energy);
		}
		else
		{
			StartCoroutine(UpdateEnergyTimer(1.0f));
		}
	}
	
	void UpdateEnergySoccerBallSprite(int energy)
	{
		for(int i = 0, end = _sprite_energy_sprite.Length; i < end; i++)
		{
			// Ball i is white when i < energy. With energy 3 and five sprites, the first three are
			// white and the last two gray.
			_sprite_energy_sprite[i].color = (i < energy) ? Color.white : Color.gray;
		}
	}
	
	void ShowEnergyAmount(int energy)
	{
		_label_energy.text = energy.ToString();
	}

	IEnumerator UpdateEnergyTimer(float timer_interval)
	{

		yield return null;

		while(UserDataManager.instance.account_data.energy < GameDefine.MAX_ENERGY_ABLE_TO_AUTO_RECHARGE)
		{
			TimeSpan elapsed_time = DateTime.Now - UserDataManager.instance.account_data.energy_modified_time;
			// Energy gained is the floor of elapsed seconds over ENERGY_RECHARGE_SECONDS, so less
			// than one full period adds nothing.
			int energy_increased = Mathf.FloorToInt((float)elapsed_time.TotalSeconds / GameDefine.ENERGY_RECHARGE_SECONDS);

			if(energy_increased > 0)
			{
				// The new value is clamped to the cap before it is stored, so a long absence
				// cannot push it past the cap.
				UserDataManager.instance.ChangeEnergy(Mathf.Clamp(UserDataManager.instance.account_data.energy + energy_increased, 0, GameDefine.MAX_ENERGY_ABLE_TO_AUTO_RECHARGE));
				
				if(UserDataManager.instance.account_data.energy >= GameDefine.MAX_ENERGY_ABLE_TO_AUTO_RECHARGE)
				{
					ShowEnergyAmount(UserDataManager.instance.account_data.energy);
				}
				else
				{
					// The countdown runs to one period after energy_modified_time.
					TimeSpan timer_clock = UserDataManager.instance.account_data.energy_modified_time.AddSeconds(GameDefine.ENERGY_RECHARGE_SECONDS) - DateTime.Now;
					RefreshTimer(timer_clock);
				}

				UpdateEnergySoccerBallSprite(UserDataManager.instance.account_data.energy);
			}
			else
			{
				TimeSpan timer_clock = UserDataManager.instance.account_data.energy_modified_time.AddSeconds(GameDefine.ENERGY_RECHARGE_SECONDS) - DateTime.Now;
				RefreshTimer(timer_clock);
			}

			yield return new WaitForSeconds(timer_interval);
		}
	}
	
	void RefreshTimer(TimeSpan timer)
	{
		// Shows minutes and two-digit seconds, so 4 min 7 s is "4:07". Only the Minutes and
		// Seconds parts are used, so any whole hours are left out.
		_label_energy.text = string.Format("{0}:{1:D2}", timer.Minutes, timer.Seconds);
	}

	void OnDemandUpdateCoin()
	{
		// The coin icon's tween plays in reverse, then forward after 0.12 s. The cup tween in
		// DoActionCupTween plays forward and then in reverse.
		StartCoroutine(DoActionCoinTween(0.12f));
		
		UpdateCoin();
	}
	
	void UpdateCoin()
	{
		_label_coin.text = UserDataManager.instance.account_data.coin.ToString("n0");
	}
	
	IEnumerator DoActionCoinTween(float time_interval)
	{
		_tween_coin.ResetToBeginning();
		_tween_coin.PlayReverse();
		
		yield return new WaitForSeconds(time_interval);

		_tween_coin.PlayForward();
	}

	void OnDemandUpdateCash()
	{
		StartCoroutine(DoActionCupTween(0.12f));
		
		UpdateCash();
	}

	void UpdateEnergyCustomMission()
	{
		_label_energy_custom_mission.text = UISupportAgent.GetStringForDisplayEnergyCustomMission();
	}
	
	void ToggleEnergyCustomMission(bool is_actiive)
	{
		_transform_energy_custom_mission.gameObject.SetActive(is_actiive);
	}
	
	void UpdateCash()
	{
		_label_cash.text = UserDataManager.instance.account_data.cash.ToString("n0");
	}
	
	IEnumerator DoActionCupTween(float time_interval)
	{
		_tween_cup.ResetToBeginning();
		_tween_cup.PlayForward();

		yield return new WaitForSeconds(time_interval);

		_tween_cup.PlayReverse();
	}

	public void OnCloseMenu()
	{
		// Stops the energy timer and any bump tweens still running when the HUD closes.
		StopAllCoroutines();
	}

	public void OnClick_BtnBuyEnergy()
	{
		UISupportAgent.PlayNormalButtonSound();

		// The full check counts pending recharge too, so energy that would already have refilled
		// cannot be bought.
		if(IsEnergyFull().Equals(true))
		{
			GlobalUIAgent.instance.OpenMsgbox(delegate() { }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2266));
			return;
		}

		int energy_to_charge = GetEnergyNeededToFullCharge();
		// The price is the missing energy times ENERGY_GOLD_EXCHAGE_RATE, and buying is refused if
		// the coin falls short.
		int coin_required = energy_to_charge * GameDefine.ENERGY_GOLD_EXCHAGE_RATE;

		if (UISupportAgent.IsCoinEnough(coin_required).Equals(false))
		{
			GlobalUIAgent.instance.OpenMsgbox(delegate () { }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2223));
			return;
		}

		AskPanelBuyEnergy ask_panel_buy_energy = new AskPanelBuyEnergy(LocalizeAgent.instance.GetTextForUIText(2130),
			string.Format(LocalizeAgent.instance.GetTextForUIText(2136), coin_required, energy_to_charge),
			energy_to_charge,
			coin_required,
			OnBuyEnergy);

		// The ask panel menu is opened first, and then the purchase request is broadcast to it.
		GlobalUIAgent.instance.OpenMenu(MenuType.Menu_AskPanel, MenuStyle.Floating);
		Messenger<AskPanelBuyEnergy>.Broadcast("ask_panel_buying_energy", ask_panel_buy_energy);

		GoogleAnalytics.SelectUIAction(GameUIAction.ClickChargeAP);
	}

	bool IsEnergyFull()
	{
		if(UserDataManager.instance.account_data.energy >= GameDefine.MAX_ENERGY_ABLE_TO_AUTO_RECHARGE)
		{
			return true;
		}
		
		TimeSpan elapsed_time = DateTime.Now - UserDataManager.instance.account_data.energy_modified_time;
		
		int energy_increased = Mathf.FloorToInt((float)elapsed_time.TotalSeconds / GameDefine.ENERGY_RECHARGE_SECONDS);

		return (UserDataManager.instance.account_data.energy + energy_increased >= GameDefine.MAX_ENERGY_ABLE_TO_AUTO_RECHARGE);
	}

	int GetEnergyNeededToFullCharge()
	{
		TimeSpan elapsed_time = DateTime.Now - UserDataManager.instance.account_data.energy_modified_time;
		
		int energy_increased = Mathf.FloorToInt((float)elapsed_time.TotalSeconds / GameDefine.ENERGY_RECHARGE_SECONDS);

		int account_energy = UserDataManager.instance.account_data.energy + energy_increased;

		// Missing energy is the cap minus stored energy plus pending recharge. With a cap of 5, 2
		// stored and 1 pending, it is 2.
		return (GameDefine.MAX_ENERGY_ABLE_TO_AUTO_RECHARGE - account_energy);
	}

	void OnBuyEnergy(int price)
	{
		// Energy is set straight to the cap, the price is removed from coin, and then the coin
		// bump and energy display refresh.
		UserDataManager.instance.ChangeEnergy(GameDefine.MAX_ENERGY_ABLE_TO_AUTO_RECHARGE);

		UISupportAgent.PlayPurchaseButtonSound();

		UserDataManager.instance.RemoveCoin(price);
		OnDemandUpdateCoin();
		UpdateEnergy();
	}

	public bool IsThisShopAbleToOpen(ShopType shop_type)
	{
		// Returns true unless the shop is the top menu and already showing this shop type.
		if(GlobalUIAgent.instance.GetStackedUIMenu_WithoutRemoving().Equals(MenuType.Menu_Shop).Equals(false))
		{
			return true;
		}

		return (shop_type.Equals(GlobalUIAgent.instance.shop_selected).Equals(false));
	}
	
	public bool IsShopAlreadyOpen()
	{
		return GlobalUIAgent.instance.GetStackedUIMenu_WithoutRemoving().Equals(MenuType.Menu_Shop);
	}

	public void OnClick_BtnBuyGold()
	{
		// With the shop already on top, the button only broadcasts "on_demand_shop_gold".
		// Otherwise it records the coin shop, closes the top menu and opens the shop exclusively.
		if(IsShopAlreadyOpen().Equals(true))
		{
			Messenger.Broadcast("on_demand_shop_gold");
			return;
		}

		GlobalUIAgent.instance.ShopOpened(ShopType.Coin);
		
		UISupportAgent.PlayNormalButtonSound();

		MenuType current_menu = GlobalUIAgent.instance.GetStackedUIMenu_WithoutRemoving();
		GlobalUIAgent.instance.CloseMenu(current_menu);
		GlobalUIAgent.instance.OpenMenu(MenuType.Menu_Shop, MenuStyle.Exclusive);

		GoogleAnalytics.SelectUIAction(GameUIAction.ClickChargeGold);
	}
}
