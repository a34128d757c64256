/*
 * Places pooled 3D soccer-player models into out-of-game menus. There is one selected-player slot,
 * two team slots and two lobby slots, each under its own root. On enable it reads the current menu
 * from GlobalUIAgent, turns on the matching roots and shows the team's players or the selected
 * player; on disable it parks every slot's model under the pool root. Models are created once per
 * player id through ObjectFactory, cached in dictionaries and then re-parented instead of rebuilt.
 * Each placed model is set to the lobby action flow, plays idle and has its ball hidden.
 */
using UnityEngine;
using Syrorex;
using System.Collections;
using System.Collections.Generic;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;

public class OutGameModelObj : MonoBehaviour 
{
	#region Attributes
	public Transform _transform_pc_model_selected;
	public Transform _pc_model_selected_root;
	/// <summary>
	/// Each slot keeps a GameObject and its SoccerPlayer script as a pair. The script is fetched
	/// again whenever a model is placed in that slot.
	/// </summary>
	private GameObject _go_pc_selected;
	private SoccerPlayer _script_pc_selected;
	
	public Transform _transform_team_model_in_ui;
	public Transform _pc_1_team_modeling_root;
	public Transform _pc_2_team_modeling_root;
	private GameObject _go_pc_1_team;
	private SoccerPlayer _script_pc_1_team;
	private GameObject _go_pc_2_team;
	private SoccerPlayer _script_pc_2_team;
	
	public Transform _transform_lobby_model;
	public Transform _pc_1_in_lobby_root;
	public Transform _pc_2_in_lobby_root;
	private GameObject _go_pc_1_in_lobby;
	private SoccerPlayer _script_pc_1_in_lobby;
	private GameObject _go_pc_2_in_lobby;
	private SoccerPlayer _script_pc_2_in_lobby;
	
	// 기타 피드백 처리 이펙트
	public Transform _transform_effect_root;
	public Transform _transform_effect_get_item;	
	
	/// <summary>
	/// The selected slot has its own cache, so a player who is both selected and in the team
	/// appears as two objects. The team and lobby slots share one cache, so the same id in two of
	/// those slots resolves to a single object.
	/// </summary>
	private Dictionary<KeyEnum_TablePlayer, GameObject> _dic_selected_pc = new Dictionary<KeyEnum_TablePlayer, GameObject>();
	private Dictionary<KeyEnum_TablePlayer, GameObject> _dic_team_pc = new Dictionary<KeyEnum_TablePlayer, GameObject>();
	
	/// <summary>
	/// Taken from GlobalUIAgent in Awake. Removed models are parked here, inactive.
	/// </summary>
	private Transform _obj_pool_root;
	#endregion
		
	#region Controls
    public static OutGameModelObj Inst { get; protected set; }
	public static OutGameModelObj GetInstance()
    {
        return Inst;
    }
	public static OutGameModelObj instance
    {
        get { return Inst; }
    }
	#endregion
	
	#region MonoBehaviour_Override
	private void Awake()
	{
		Inst = this;
		_obj_pool_root = GlobalUIAgent.instance.obj_pool_root;

		// The object starts hidden. The setup in OnEnable runs when ToggleOutGameModelObj(true)
		// activates it.
		ToggleOutGameModelObj(false);
	}
	
	private void OnEnable()
	{
		ShowPcModelingAsDefault();

		ToggleEffectGetItem(false);
	}
	
	private void ShowPcModelingAsDefault()
	{
		// Reads the current menu without popping it. Lobby shows only the lobby root. Player
		// management shows the selected and team roots and uses the player id stored on
		// GlobalUIAgent. Game ready shows only the team roots. Any other menu changes nothing.
		MenuType current_menu_type = GlobalUIAgent.instance.GetCurrentMenuWithoutRemoving();
		
		switch(current_menu_type)
		{
		case MenuType.Menu_Lobby:
		{
				ToggleTransformPanelRoot(false, false, true);
				ShowLobbyFirstPcModeling(UserDataManager.instance.current_team.player_1_id);
				ShowLobbySecondPcModeling(UserDataManager.instance.current_team.player_2_id);
		}
		break;
		
		
		case MenuType.Menu_PlayerManagement:
		{
				ToggleTransformPanelRoot(true, true, false);
                    int selected_player_id = GlobalUIAgent.instance.char_selected_in_menu_player_management;				
				
                    ShowSelectPcModeling((KeyEnum_TablePlayer)selected_player_id);
				ShowTeamFirstPcModeling(UserDataManager.instance.current_team.player_1_id);
				ShowTeamSecondPcModeling(UserDataManager.instance.current_team.player_2_id);
		}
		break;
		
		case MenuType.Menu_GameReady:
		{
				ToggleTransformPanelRoot(false, true, false);

				ShowTeamFirstPcModeling(UserDataManager.instance.current_team.player_1_id);
				ShowTeamSecondPcModeling(UserDataManager.instance.current_team.player_2_id);
		}
		break;
		}
	}
	
	private void ToggleTransformPanelRoot(bool select_pc_model_on, bool team_pc_model_on, bool lobby_on)
	{
		this._transform_pc_model_selected.gameObject.SetActive(select_pc_model_on);
		this._transform_team_model_in_ui.gameObject.SetActive(team_pc_model_on);
		this._transform_lobby_model.gameObject.SetActive(lobby_on);
		
		// Every root change also hides the item-get effect.
		ToggleEffectGetItem(false);
	}
	
	private void OnDisable()
	{
		// Each model returns to the pool, but the slot fields keep their references, so later
		// calls still point at the parked objects.
		RemoveSelectPcModeling();
		RemoveTeamFirstPcModeling();
		RemoveTeamSecondPcModeling();
		
		RemoveLobbyFirstPcModeling();
		RemoveLobbySecondPcModeling();
		
		ToggleEffectGetItem(false);
	}

    #endregion //MonoBehaviour_Override
	#region ModelObj_Toggle_And_Setter
	public void ToggleOutGameModelObj(bool is_active)
	{
		this.gameObject.SetActive(is_active);
	}
	
	public void ShowSelectPcModeling(KeyEnum_TablePlayer player_id)
	{
		// NONE leaves the slot and its current reference untouched.
		if(player_id == KeyEnum_TablePlayer.NONE)
			return;
		
		GameObject pc_modeling = null;
		// The first request for an id creates the model; later requests reuse the cached object,
		// wherever it currently sits.
		if(!this._dic_selected_pc.TryGetValue(player_id, out pc_modeling))
		{
			pc_modeling = ObjectFactory.instance.CreateOutGamePcModeling(player_id, ResourceLayer.Menu);
			this._dic_selected_pc.Add(player_id, pc_modeling);
		}
		
		// Re-parenting and resetting the local position moves the model out of the pool, or out of
		// another slot, into this root.
		pc_modeling.transform.parent = this._pc_model_selected_root;		
		pc_modeling.transform.localPosition = Vector3.zero;
		pc_modeling.transform.localEulerAngles = Vector3.one;
		pc_modeling.SetActive(true);
		
		_go_pc_selected = pc_modeling;

		SetSelectPlayer(pc_modeling);
	}
	
	public void RemoveSelectPcModeling()
	{
		RemovePcModeling(_go_pc_selected);
	}
	
	// 첫번째 여야 하는 캐릭터의 경우 뼈대가 회수되고, 지속적으로 만들어지는 것을 방지한다.
	public void ShowTeamFirstPcModeling(KeyEnum_TablePlayer player_id)
	{
		if(player_id == KeyEnum_TablePlayer.NONE)
			return;
		
		// 처음 로딩 시에는 항상 풀에서 꺼내졌을 것이기 때문에, 캐싱을 했다면 꺼내면 된다.
		GameObject pc_modeling = null;
		// This is the same cache used by the second team slot and the lobby slots, so the object
		// may be pulled out of one of those roots.
		if(!this._dic_team_pc.TryGetValue(player_id, out pc_modeling))
		{
			pc_modeling = ObjectFactory.instance.CreateOutGamePcModeling(player_id, ResourceLayer.Menu);
			this._dic_team_pc.Add(player_id, pc_modeling);
        }
		
		pc_modeling.transform.parent = this._pc_1_team_modeling_root;
		pc_modeling.transform.localPosition = Vector3.zero;
		pc_modeling.transform.localEulerAngles = Vector3.one;
		pc_modeling.SetActive(true);
		
		this._go_pc_1_team = pc_modeling;

		SetTeamFirstPlayer(this._go_pc_1_team);
	}
	
	/// <summary>
	/// Places an object that already exists, without touching the cache. OnSwapTeamPcModeling uses
	/// it to move the second model into the first slot.
	/// </summary>
	private void LocateModelToFirstPcPosAndIntialize(GameObject pc_obj, Transform t_root)
	{
		pc_obj.transform.parent = t_root;
		pc_obj.transform.localPosition = Vector3.zero;
		pc_obj.transform.localEulerAngles = Vector3.one;
		pc_obj.SetActive(true);
		
		this._go_pc_1_team = pc_obj;
		
		SetTeamFirstPlayer(pc_obj);
	}

    /// <summary>
    /// Counterpart for the second team slot. The swap uses it to move the old first model here.
    /// </summary>
    private void LocateModelToSecondPcPosAndIntialize(GameObject pc_obj, Transform t_root)
 	{
		pc_obj.transform.parent = t_root;
		pc_obj.transform.localPosition = Vector3.zero;
		pc_obj.transform.localEulerAngles = Vector3.one;
		pc_obj.SetActive(true);
		
		this._go_pc_2_team = pc_obj;
		
		SetTeamSecondPlayer(pc_obj);
	}
	
	public void RemoveTeamFirstPcModeling()
	{
		RemovePcModeling(_go_pc_1_team);
	}
	
	// 첫번째 여야 하는 캐릭터의 경우 뼈대가 회수되고, 지속적으로 만들어지는 것을 방지한다.
	public void ShowTeamSecondPcModeling(KeyEnum_TablePlayer player_id)
	{
		if(player_id == KeyEnum_TablePlayer.NONE)
			return;
		
		// 처음 로딩 시에는 항상 풀에서 꺼내졌을 것이기 때문에, 캐싱을 했다면 꺼내면 된다.
		GameObject pc_modeling = null;
		if(!this._dic_team_pc.TryGetValue(player_id, out pc_modeling))
		{
			pc_modeling = ObjectFactory.instance.CreateOutGamePcModeling(player_id, ResourceLayer.Menu);
			this._dic_team_pc.Add(player_id, pc_modeling);
        }
		
		pc_modeling.transform.parent = this._pc_2_team_modeling_root;
		pc_modeling.transform.localPosition = Vector3.zero;
		pc_modeling.transform.localEulerAngles = Vector3.one;
		pc_modeling.SetActive(true);
		
		this._go_pc_2_team = pc_modeling;

		SetTeamSecondPlayer(this._go_pc_2_team);
	}
	
	public void RemoveTeamSecondPcModeling()
	{
		RemovePcModeling(_go_pc_2_team);
	}
		
	private void SetPlayerFirst(SoccerPlayer script_cached, GameObject pc_go)
	{
		script_cached = pc_go.GetComponent<SoccerPlayer>();
		script_cached.SetActionFlow(ACTION_FLOW.LOBBY);
		script_cached.ChangeAniState("idle", true, false);
	}
	
	/// <summary>
	/// The four slot setters each cache the placed model's SoccerPlayer script, set the lobby
	/// action flow, start the looping idle state and hide the ball.
	/// </summary>
	private void SetSelectPlayer(GameObject pc_go)
	{
		_script_pc_selected = pc_go.GetComponent<SoccerPlayer>();
		_script_pc_selected.SetActionFlow(ACTION_FLOW.LOBBY);
		_script_pc_selected.ChangeAniState("idle", true, false);
		_script_pc_selected.SetVisible_Ball(false);
	}
	
	private void SetTeamFirstPlayer(GameObject pc_go)
	{
		_script_pc_1_team = pc_go.GetComponent<SoccerPlayer>();
		_script_pc_1_team.SetActionFlow(ACTION_FLOW.LOBBY);
		_script_pc_1_team.ChangeAniState("idle", true, false);
		_script_pc_1_team.SetVisible_Ball(false);
	}
	
	private void SetTeamSecondPlayer(GameObject pc_go)
	{
		_script_pc_2_team = pc_go.GetComponent<SoccerPlayer>();
		_script_pc_2_team.SetActionFlow(ACTION_FLOW.LOBBY);
		_script_pc_2_team.ChangeAniState("idle", true, false);
		_script_pc_2_team.SetVisible_Ball(false);
	}	
	
	private void SetLobbyFirstPlayer(GameObject pc_go)
	{
		_script_pc_1_in_lobby = pc_go.GetComponent<SoccerPlayer>();
		_script_pc_1_in_lobby.SetActionFlow(ACTION_FLOW.LOBBY);
		_script_pc_1_in_lobby.ChangeAniState("idle", true, false);
		_script_pc_1_in_lobby.SetVisible_Ball(false);
	}
	
	private void SetLobbySecondPlayer(GameObject pc_go)
	{
		_script_pc_2_in_lobby = pc_go.GetComponent<SoccerPlayer>();
		_script_pc_2_in_lobby.SetActionFlow(ACTION_FLOW.LOBBY);
		_script_pc_2_in_lobby.ChangeAniState("idle", true, false);
		_script_pc_2_in_lobby.SetVisible_Ball(false);
	}
	
	public void ShowLobbyFirstPcModeling(KeyEnum_TablePlayer player_id)
	{
		if(player_id == KeyEnum_TablePlayer.NONE)
			return;
		
		// 처음 로딩 시에는 항상 풀에서 꺼내졌을 것이기 때문에, 캐싱을 했다면 꺼내면 된다.
		GameObject pc_modeling = null;
		// The lobby slots draw from the team cache, so a team player shown in the lobby is the
		// same object as in the team view.
		if(!this._dic_team_pc.TryGetValue(player_id, out pc_modeling))
		{
			pc_modeling = ObjectFactory.instance.CreateOutGamePcModeling(player_id, ResourceLayer.Menu);
			this._dic_team_pc.Add(player_id, pc_modeling);
		}
		
		pc_modeling.transform.parent = this._pc_1_in_lobby_root;
		pc_modeling.transform.localPosition = Vector3.zero;
		pc_modeling.transform.localEulerAngles = Vector3.one;
		pc_modeling.SetActive(true);
		
		this._go_pc_1_in_lobby = pc_modeling;

		SetLobbyFirstPlayer(this._go_pc_1_in_lobby);
	}
	
	public void ShowLobbySecondPcModeling(KeyEnum_TablePlayer player_id)
	{
		if(player_id == KeyEnum_TablePlayer.NONE)
			return;
		
		// 처음 로딩 시에는 항상 풀에서 꺼내졌을 것이기 때문에, 캐싱을 했다면 꺼내면 된다.
		GameObject pc_modeling = null;
		if(!this._dic_team_pc.TryGetValue(player_id, out pc_modeling))
		{
			pc_modeling = ObjectFactory.instance.CreateOutGamePcModeling(player_id, ResourceLayer.Menu);
			this._dic_team_pc.Add(player_id, pc_modeling);
        }
		
		pc_modeling.transform.parent = this._pc_2_in_lobby_root;
		pc_modeling.transform.localPosition = Vector3.zero;
		pc_modeling.transform.localEulerAngles = Vector3.one;
		pc_modeling.SetActive(true);
		
		this._go_pc_2_in_lobby = pc_modeling;

		SetLobbySecondPlayer(this._go_pc_2_in_lobby);
	}
	
	public void RemoveLobbyFirstPcModeling()
	{
		RemovePcModeling(_go_pc_1_in_lobby);
	}
		
	public void RemoveLobbySecondPcModeling()
	{
		RemovePcModeling(_go_pc_2_in_lobby);
	}
	
	/// <summary>
	/// Slots that were never filled are null and are skipped. The model stays in its cache, parked
	/// inactive under the pool root, so the next Show call for that id reactivates the same object.
	/// </summary>
	private void RemovePcModeling(GameObject pc_modeling)
	{
		if(pc_modeling == null)
			return;
		
		pc_modeling.transform.parent = this._obj_pool_root;
		pc_modeling.SetActive(false);
	}
	#endregion //ModelObj_Toggle_And_Setter
	
	#region Events
	public void OnChangeSelectPcModel(int char_id)
	{
		// The current model is parked before the new one is shown. With the same id, the same
		// cached object comes straight back.
		RemovePcModeling(_go_pc_selected);
		ShowSelectPcModeling((KeyEnum_TablePlayer)char_id);
	}
	
	public void OnChangeTeamFirstPcModel(int char_id)
	{
		RemovePcModeling(_go_pc_1_team);
		ShowTeamFirstPcModeling((KeyEnum_TablePlayer)char_id);
	}
	
	public void OnChangeTeamSecondPcModel(int char_id)
	{
		RemovePcModeling(_go_pc_2_team);
		ShowTeamSecondPcModeling((KeyEnum_TablePlayer)char_id);
	}
	
	public void OnRemoveTeamSecondPcModel()
	{
		RemovePcModeling(_go_pc_2_team);
		// Unlike the other removals, this one also clears the reference, so later removals treat
		// the second team slot as empty.
		_go_pc_2_team = null;
	}
	
	public void OnSwapTeamPcModeling()
	{
		// The first model is saved before the first slot is overwritten. The two objects then
		// trade roots and cached scripts, and nothing is created or pooled.
		GameObject old_first_model = this._go_pc_1_team;
		
		LocateModelToFirstPcPosAndIntialize(_go_pc_2_team, this._pc_1_team_modeling_root);
		LocateModelToSecondPcPosAndIntialize(old_first_model, this._pc_2_team_modeling_root);
	}
	
	public void OnChangeFirstPlayerInLobby(int char_id)
	{
		RemovePcModeling(_go_pc_1_in_lobby);
		ShowLobbyFirstPcModeling((KeyEnum_TablePlayer)char_id);	
	}
	
	public void OnDragFirstPlayerInLobby(float delta)
	{
		if(this._go_pc_1_in_lobby == null)
			return;
			
		// Transform.Rotate takes the angle in degrees, so a drag delta of 10 turns the model -10
		// degrees around the world up axis.
		float n_speed = -1;
		this._go_pc_1_in_lobby.transform.Rotate(Vector3.up, n_speed * delta);
	}
	
	public void OnDragSecondPlayerInLobby(float delta)
	{
		if(this._go_pc_2_in_lobby == null)
			return;
			
		float n_speed = -1;
		this._go_pc_2_in_lobby.transform.Rotate(Vector3.up, n_speed * delta);
	}
	#endregion //Events

	#region GetItem_Effect
	/// <summary>
	/// Turns the shared effect root on or off. When turning off, the item-get child is hidden as
	/// well.
	/// </summary>
	public void ToggleEffectGetItem(bool is_active)
	{
		_transform_effect_root.gameObject.SetActive(is_active);
		
		//Hide all children
		if(!is_active)
		{
			this._transform_effect_get_item.gameObject.SetActive(false);
		}
	}
	
	public void OnSuccessGetItem()
	{
		ToggleEffectGetItem(true);
		StartCoroutine(ShowGetItem(1f));
	}
	
	/// <summary>
	/// Shows the item effect for showing_time seconds (1 from OnSuccessGetItem), then hides it. The
	/// root stays on until ToggleEffectGetItem(false) is called.
	/// </summary>
	private IEnumerator ShowGetItem(float showing_time)
	{		
		_transform_effect_get_item.gameObject.SetActive(true);
		
		yield return new WaitForSeconds(showing_time);
		_transform_effect_get_item.gameObject.SetActive(false);
	}	
	#endregion
}
