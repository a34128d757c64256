/*
 * Drives a generic confirm/cancel popup for one of three requests: buying from a shop, buying
 * energy, or a plain action. Each kind arrives as its own message carrying a payload class with a
 * title, a description and a callback. The panel keeps only the latest payload and clears the
 * other two. Confirm plays a sound, runs that payload's callback with its own argument and closes
 * the panel; cancel only closes it.
 */
using UnityEngine;

using ZaltaRix;

namespace ZaltaRix
{
	/// <summary>
	/// Payload for a shop purchase prompt; on confirm, action_funtion is called with shop_id.
	/// </summary>
	public class AskPanelBuySomethingFromShop
	{
		public string title_name;
		public string text_description;
		public ShopType shop_type;
		public int shop_id;
		public ActionBuyingFromShop action_funtion;

		public AskPanelBuySomethingFromShop() { }

		public AskPanelBuySomethingFromShop
			(
				string title_name, 
				string text_description, 
				ShopType shop_type, 
				int shop_id, 
				ActionBuyingFromShop action_funtion
			)
		{
			this.title_name = title_name;
			this.text_description = text_description;
			this.shop_type = shop_type;
			this.shop_id = shop_id;
			this.action_funtion = action_funtion;
		}
	}

	/// <summary>
	/// Payload for an energy purchase prompt; on confirm, action_funtion is called with
	/// price_energy, and Menu_AskPanel never reads energy_count_to_buy.
	/// </summary>
	public class AskPanelBuyEnergy
	{
		public string title_name;
		public string text_description;
		public int energy_count_to_buy;
		public int price_energy;
		public ActionBuyingFromShop action_funtion;

		public AskPanelBuyEnergy() { }

		public AskPanelBuyEnergy (
				string title_name, 
				string text_description,
				int energy_count_to_buy,
				int price_energy,
				ActionBuyingFromShop action_funtion
			)
		{
			this.title_name = title_name;
			this.text_description = text_description;
			this.energy_count_to_buy = energy_count_to_buy;
			this.price_energy = price_energy;
			this.action_funtion = action_funtion;
		}
	}

	/// <summary>
	/// Payload for a plain confirmation; action_funtion takes no arguments.
	/// </summary>
	public class AskPanelDoSomething
	{
		public string title_name;
		public string text_description;
		public ActionDoSomething action_funtion;

		public AskPanelDoSomething() { }

		public AskPanelDoSomething
			(
				string title_name, 
				string text_description, 
				ActionDoSomething action_funtion
			)
		{
			this.title_name = title_name;
			this.text_description = text_description;
			this.action_funtion = action_funtion;
		}
	}
}

public class Menu_AskPanel : MonoBehaviour 
{
	#region Object List

	public TweenScale _tween_popup;
	public UILabel _label_sub_title;
	public UILabel _label_description;

	#endregion Object List

	#region Data

	/// <summary>
	/// At most one of these three is non-null at a time, because each RefreshDataSet overload sets
	/// one and clears the others.
	/// </summary>
	AskPanelBuySomethingFromShop _buying_from_shop_data;
	AskPanelDoSomething _doing_something_data;
	AskPanelBuyEnergy _buying_energy;

	#endregion Data

	#region All Of Event Area

	void Awake()
	{
		// Subscribed for the object's lifetime, so each message replaces the stored payload and
		// the labels whether or not the panel is open.
		Messenger<AskPanelBuySomethingFromShop>.AddListener("ask_buying_from_shop", OnAskingBuySomethingFromShop);
		Messenger<AskPanelDoSomething>.AddListener("ask_doing_something", OnAskingDoingSomething);
		Messenger<AskPanelBuyEnergy>.AddListener("ask_panel_buying_energy", OnAskingBuyingEnergy);
	}

	void OnDestroy()
	{
		Messenger<AskPanelBuySomethingFromShop>.RemoveListener("ask_buying_from_shop", OnAskingBuySomethingFromShop);
		Messenger<AskPanelDoSomething>.RemoveListener("ask_doing_something", OnAskingDoingSomething);
		Messenger<AskPanelBuyEnergy>.RemoveListener("ask_panel_buying_energy", OnAskingBuyingEnergy);
	}

	#endregion All Of Event Area

	#region Logic Area

	public void OnActivateMenu() 
	{ 
		// Restarts the popup tween from its start on every activation.
		PopUpPanel();
	} 
	
	void PopUpPanel()
	{
		_tween_popup.ResetToBeginning();
		_tween_popup.PlayForward();
	}

	public void OnAskingBuySomethingFromShop(AskPanelBuySomethingFromShop buying_data)
	{
		RefreshDataSet(buying_data);
		UpdatePanelBasicInfo(buying_data.title_name, buying_data.text_description);
	}
	
	public void OnAskingDoingSomething(AskPanelDoSomething doing_data)
	{
		RefreshDataSet(doing_data);
		UpdatePanelBasicInfo(doing_data.title_name, doing_data.text_description);
	}

	public void OnAskingBuyingEnergy(AskPanelBuyEnergy buying_data)
	{
		RefreshDataSet(buying_data);
		UpdatePanelBasicInfo(buying_data.title_name, buying_data.text_description);
	}

	/// <summary>
	/// One overload per payload type; whichever was called last decides which callback confirm
	/// runs.
	/// </summary>
	void RefreshDataSet(AskPanelBuySomethingFromShop buying_from_shop_data)
	{
		_buying_from_shop_data = buying_from_shop_data;
		_doing_something_data = null;
		_buying_energy = null;
	}

	void RefreshDataSet(AskPanelDoSomething doing_data)
	{
		_buying_from_shop_data = null;
		_doing_something_data = doing_data;
		_buying_energy = null;
	}

	void RefreshDataSet(AskPanelBuyEnergy buying_energy)
	{
		_buying_from_shop_data = null;
		_doing_something_data = null;
		_buying_energy = buying_energy;
	}

	void UpdatePanelBasicInfo(string title, string context)
	{
		_label_sub_title.text = title;
		_label_description.text = context;
	}

	#endregion Logic Area

	#region OnClick Area

	void Start () 
	{
	}
	
	void Update () 
	{
	}

	public void OnClick_BtnConfirm()
	{
		UISupportAgent.PlayNormalButtonSound();

		// The callback runs before the menu closes; if no payload was ever received, confirm only
		// closes the panel.
		DoCallbackFunction();

		CloseMenu();
	}

	void DoCallbackFunction()
	{
		// Checked in a fixed order, but because only one field is set, the order does not change
		// the outcome.
		if (_buying_from_shop_data != null)
		{
			_buying_from_shop_data.action_funtion(_buying_from_shop_data.shop_id);
			return;
		}

		if (_doing_something_data != null)
		{
			_doing_something_data.action_funtion();
			return;
		}

		if (_buying_energy != null)
		{
			_buying_energy.action_funtion(_buying_energy.price_energy);
			return;
		}
	}

	public void OnClick_BtnCanceal()
	{
		CloseMenu();
	}

	/// <summary>
	/// Both confirm and cancel end here, which plays the button sound and asks GlobalUIAgent to
	/// close this menu.
	/// </summary>
	void CloseMenu()
	{
		UISupportAgent.PlayNormalButtonSound();

		GlobalUIAgent.instance.CloseMenu(gameObject);
	}

	#endregion OnClick Area
}
