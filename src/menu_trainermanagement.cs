/*
 * Shows a scrollable grid of trainer rows built from the trainer table, and keeps the rows in step
 * with buying, employing and level-up events. Each row is stored at the same index in three
 * parallel lists: its GameObject, its TrainerComponent script and its trainer id.
 * GetIndexFromListTrainerId maps an id back to that index so each event handler can update the
 * right row. Buying only checks funds and opens a floating buy menu; the "on_buying_trainer"
 * message later marks the trainer as owned. Message listeners are added in Awake and removed in
 * OnDestroy.
 */
using UnityEngine;
using Syrorex;
using Syrorex.Common;
using System.Collections.Generic;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common.TableObject;
using ZaltaRix.SoccerKingLeague.Common;

public class Menu_TrainerManagement : MonoBehaviour 
{
	#region Attributes
	public UIScrollView _scroll_view;
	public UIGrid _grid;
	
	private MenuType _menu_type = MenuType.Invalid;
	private static MsgboxCallback wc = null;
	private static MsgboxCallback wd = null;
	/// <summary>
	/// Rows are never destroyed, so the three lists only grow. Rows beyond the current table count
	/// are deactivated and their id is set to 0.
	/// </summary>
	private List<GameObject> _list_trainer_comp = new List<GameObject>();
	private List<TrainerComponent> _list_trainer_script = new List<TrainerComponent>();
	private List<int> _list_trainer_id = new List<int>();
	#endregion
	
	#region Controls
	/// <summary>
	/// Resolves the menu type from the hierarchy once and caches it. Invalid means not yet looked up.
	/// </summary>
	private MenuType GetCurrentMenuType()
	{
		if(_menu_type == MenuType.Invalid)
			_menu_type = UISupportAgent.FindMenuType(this.transform);
		
		return _menu_type;
	}
	
	public void OnActivateMenu()
	{
		GlobalUIAgent.instance.PushUIMenu(GetCurrentMenuType());
		UpdateTrainerComponents();
	}	
	// Trainer와 TrainerComponent 정보를 비교하여 Component 만들기
	private void UpdateTrainerComponents()
	{
		List<TableTrainer> list_table_trainer = UISupportAgent.GetListTableTrainer();
		List<TrainerData> list_trainer_data = UISupportAgent.GetTrainerData();
		
		// If the table has more trainers than there are rows, every existing row is refreshed and
		// new rows are created for the rest. Otherwise the first table-count rows are refreshed
		// and the rest are hidden. Example: 5 rows and 3 trainers means rows 0 to 2 are updated,
		// and rows 3 and 4 are deactivated with id 0.
		if(list_table_trainer.Count > this._list_trainer_comp.Count)
		{
			//기존 갯수대로 켜주고
			for(int i = 0, count = this._list_trainer_comp.Count; i < count; i++)
			{
				if(!this._list_trainer_comp[i].activeSelf)
					this._list_trainer_comp[i].SetActive(true);
				
				// Row i is rebound to table entry i, so the order of the rows follows the order of
				// the table.
				this._list_trainer_script[i].Create(this.gameObject, list_table_trainer[i]);
				this._list_trainer_id[i] = list_table_trainer[i].trainer_id;
			}
			//기존에 모자르는 만큼의 트레이너 캐릭터 컴포넌트를 만들어줌
			for(int i = this._list_trainer_comp.Count, count = list_table_trainer.Count; i < count; i++)
				this.CreateTrainerComponent(list_table_trainer[i], this._list_trainer_comp, this._list_trainer_script, this._list_trainer_id, this._grid.transform);
		}
		else
		{
			//기존 갯수대로 정보를 갱신하고
			for(int i = 0, count = list_table_trainer.Count; i < count; i++)
			{
				if(!this._list_trainer_comp[i].activeSelf)
					this._list_trainer_comp[i].SetActive(true);
				
				this._list_trainer_script[i].Create(this.gameObject, list_table_trainer[i]);
				this._list_trainer_id[i] = list_table_trainer[i].trainer_id;
			}
			//초과분은 꺼준다.
			for(int i = list_table_trainer.Count, count = this._list_trainer_comp.Count; i < count; i++)
			{
				if(this._list_trainer_comp[i].activeSelf)
					this._list_trainer_comp[i].SetActive(false);
				
				// Id 0 is also the "no trainer" value in OnEmployedTrainerComponent, so no real
				// trainer id can match a hidden row.
				this._list_trainer_id[i] = 0;
			}
		}
		
		// The grid is laid out again after the activation changes, then the scroll view is reset
		// to suit the new content.
		this._grid.Reposition();
		this._scroll_view.ResetPosition();
	}
	
	/// <summary>
	/// Creates a row prefab under t_root and appends it to all three lists in one call, so their
	/// indices stay aligned.
	/// </summary>
	private void CreateTrainerComponent(TableTrainer table_trainer, List<GameObject> list_comp, List<TrainerComponent> list_script, List<int> list_id, Transform t_root)
	{
		GameObject go_temp = GuUtil.InstantiateFromResource("01_ui/01_prefabs/trainer_component", "trainer_comp", Vector3.zero, Quaternion.identity, t_root);
		go_temp.transform.localScale = Vector3.one;
		
		list_comp.Add(go_temp);
		
		TrainerComponent script_temp = go_temp.GetComponent<TrainerComponent>();
		list_script.Add(script_temp);
		script_temp.Create(gameObject, table_trainer);
		
		list_id.Add(table_trainer.trainer_id);
	}
	
	/// <summary>
	/// Linear search over the row ids. Returns the first matching index, or -1 when no row matches.
	/// </summary>
	private int GetIndexFromListTrainerId(int trainer_id)
	{
		for(int i = 0, count = this._list_trainer_id.Count; i < count; i++)
		{
			if(this._list_trainer_id[i] == trainer_id)
				return i;
		}
		
		return -1;
	}
	
	public void OnCloseMenu()
	{
		
	}
	#endregion //Controls
	#region MonoBehaviour_Override
	private void Awake()
	{ 
    	// The listeners live from Awake until OnDestroy, so events are received as long as this
    	// object exists, not only while the menu is open.
    	Messenger<TableTrainer>.AddListener("on_buying_trainer", new Callback<TableTrainer>(OnBuyingThisTrainer));
		
		Messenger<int>.AddListener("success_trainer_levelup", new Callback<int>(OnSuccessTrainerLevelUp));
	}
	
	private void OnDestroy()
	{
		// A fresh delegate is built for the same instance method as in Awake; in C#, delegates
		// with the same target and method compare equal.
		Messenger<TableTrainer>.RemoveListener("on_buying_trainer", new Callback<TableTrainer>(OnBuyingThisTrainer));
		
		Messenger<int>.RemoveListener("success_trainer_levelup", new Callback<int>(OnSuccessTrainerLevelUp));
	}
	
	private void Start()
	{
	}

	private void Update()
	{
	}
	#endregion //MonoBehaviour_Override
	#region Events
	public void OnClick_BtnBack()
	{
		CloseMenu();
		
		UISupportAgent.ReturnPreviousMenu(GetCurrentMenuType());
	}	
	
	private void CloseMenu()
	{
		GlobalUIAgent.instance.CloseMenu(gameObject);
	}
	
	/// <summary>
	/// No currency is taken here. The member type and id are stored on GlobalUIAgent, and then the
	/// floating buy menu is opened.
	/// </summary>
	public void OnDemandBuyTrainer(TableTrainer table_trainer)
	{
		if(!CanBuyThisTrainer(table_trainer))
			return;
		
		GlobalUIAgent.instance.SetTeamMemberTypeToBuy(TeamMemeberType.Trainer);
		GlobalUIAgent.instance.SetTeamMemberIdToBuy(table_trainer.trainer_id);
		GlobalUIAgent.instance.OpenMenu(MenuType.Menu_BuyTeamMember, MenuStyle.Floating);
	}
	
	/// <summary>
	/// Coin is checked first, so cash is never checked when the coin flag is set. If neither flag
	/// is set, the method returns false with no message. A shortfall opens a one-button message box
	/// whose callback does nothing.
	/// </summary>
	private bool CanBuyThisTrainer(TableTrainer table_trainer)
	{	
		bool is_coin = false;bool is_cash = false;int price = 0;
		UISupportAgent.GetTrainerBuyingCondition(table_trainer, out is_coin, out is_cash, out price);
		
		// 코인으로 구입하는지를 판단.
		if(is_coin)
		{
			// 코인이 충분한지에 대한 판단.
			if(UISupportAgent.IsCoinEnough(price))
				return true;
			else
			{
				GlobalUIAgent.instance.OpenMsgbox(
						delegate()
						{}
					, MsgboxType.OneBtn
					, "코인이 부족합니다.");
				return false;
			}
		}
		// 캐시로 구입하는지를 판단.
		else if(is_cash)
		{
			// 캐시가 충분한지에 대한 판단.
			if(UISupportAgent.IsCashEnough(price))
				return true;
			else
			{
				GlobalUIAgent.instance.OpenMsgbox(
						delegate()
						{}
					, MsgboxType.OneBtn
					, "컵이 부족합니다.");
				return false;
			}
		}
		else
			return false;
	}
	
	/// <summary>
	/// Handler for "on_buying_trainer". It marks the trainer as owned in UserDataManager, then
	/// switches the matching row to its activated state.
	/// </summary>
	private void OnBuyingThisTrainer(TableTrainer table_trainer)
	{
		UserDataManager.instance.UpdateTrainerState(table_trainer.trainer_id, true);
		OnActivatedTrainerComponent(table_trainer.trainer_id);
	}
	
	/// <summary>
	/// Marks the trainer as no longer owned, then lets UserDataManager handle the expired trainer
	/// in the team.
	/// </summary>
	private void OnEndedEmployingThisTrainer(TableTrainer table_trainer)
	{
		UserDataManager.instance.UpdateTrainerState(table_trainer.trainer_id, false);
		
		UserDataManager.instance.ExpiredTrainerInTeam();
	}	
	
	private void OnActivatedTrainerComponent(int trainer_id)
	{
		int index = GetIndexFromListTrainerId(trainer_id);
		
		this._list_trainer_script[index].OnActivatedThisTrainer();
	}
	
	/// <summary>
	/// Coin and cash are tested by two separate ifs. Each deduction broadcasts its own update
	/// message.
	/// </summary>
	private void PayCharacterPrice(TableTrainer table_trainer)
	{
		bool is_coin = false;bool is_cash = false;int price = 0;
		UISupportAgent.GetTrainerBuyingCondition(table_trainer, out is_coin, out is_cash, out price);
		
		// 코인으로 구입하는지를 판단.
		if(is_coin)
		{
			UserDataManager.instance.RemoveCoin(price);
			
			Messenger.Broadcast("update_coin");
		}
		// 캐시로 구입하는지를 판단.
		if(is_cash)
		{
			UserDataManager.instance.RemoveCash(price);
			
			Messenger.Broadcast("update_cash");
		}
	}
	
	public void OnDemandEmployTrainer(TableTrainer table_trainer)
	{
		// This must run before SetTrainerInTeam, because OnEmployedTrainerComponent reads the
		// team's current trainer id to find the previous trainer.
		OnEmployedTrainerComponent(table_trainer.trainer_id);

		UserDataManager.instance.SetTrainerInTeam(table_trainer.trainer_id);
	}
	
	private void OnEmployedTrainerComponent(int trainer_id)
	{
		int n_previous_trainer_id = (int)UserDataManager.instance.current_team.trainer_id;
		
		// 0 means no trainer is employed yet, so there is no row to dismiss.
		if(n_previous_trainer_id != 0)
		{		
			int index = GetIndexFromListTrainerId(n_previous_trainer_id);
		
			this._list_trainer_script[index].OnDismissedThisTrainer();
		}
		
		int index_current = GetIndexFromListTrainerId(trainer_id);
		
		this._list_trainer_script[index_current].OnEmployedThisTrainer();
	}
	
	/// <summary>
	/// Handler for "success_trainer_levelup". It plays the level-up state on the row with the
	/// matching id.
	/// </summary>
	private void OnSuccessTrainerLevelUp(int trainer_id)
	{
		int index = GetIndexFromListTrainerId(trainer_id);
		
		this._list_trainer_script[index].OnLevelUpThisTrainer();
	}	
	#endregion
}
