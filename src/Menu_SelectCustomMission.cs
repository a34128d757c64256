/*
 * Shows the custom missions as a scrollable grid of pooled mission components, one component per
 * lot of mission stages. On activation it pushes itself onto the global UI menu stack, runs any
 * pending unlock processing, rebuilds the components from the sorted stage table and positions the
 * scroll view. Choosing a stage applies that mission's team restrictions, records the stage with
 * league 0 and swaps this menu for the game-ready menu. The back button closes the menu, returns
 * to the previous one and ends mission mode.
 */
using UnityEngine;
using System.Collections.Generic;

using ZaltaRix.SoccerKingLeague.Common.TableObject;
using ZaltaRix.SoccerKingLeague.Common.DataObject;
using ZaltaRix.SoccerKingLeague.Common.LogicObject;
using ZaltaRix.SoccerKingLeague.Common.UsedData;

using ZaltaRix;
using Syrorex.Common;

public class Menu_SelectCustomMission : MonoBehaviour
{
    public UIScrollView _scroll_view;
    public UIGrid _grid;
    public Transform _transform_focusing_target;
    
    /// <summary>
    /// Cached lazily by GetCurrentMenuType; Invalid means the type has not been looked up yet.
    /// </summary>
    private MenuType _menu_type = MenuType.Invalid;
    /// <summary>
    /// Index i here and in _list_mission_script refer to the same component; the shown code only
    /// adds or deactivates components and never removes them.
    /// </summary>
    private List<GameObject> _list_mission_comp = new List<GameObject>();
    private List<CustomMissionComponent> _list_mission_script = new List<CustomMissionComponent>();
    /// <summary>
    /// Cleared after the first lobby-driven positioning, so only that first pass focuses the first
    /// component.
    /// </summary>
    private bool _on_first_action = true;
    
    // common
    MenuType GetCurrentMenuType ()
	{ 
		if ( _menu_type == MenuType.Invalid ) { _menu_type = UISupportAgent.FindMenuType(transform); }
		return _menu_type;
  	}
  	
  	// life cycle
	public void OnActivateMenu ()
	{ 
		GlobalUIAgent.instance.PushUIMenu(GetCurrentMenuType());
        
        if ( UnlockManager.instance.unlocked_new_custom_mission )
            UnlockManager.instance.DoProcessForUnlockedNewCustomMission();
        
        UpdateMissionStageComponent();
        GlobalUIAgent.instance.SetMissionFlagOnMission();
    }
    
    void UpdateMissionStageComponent ()
    {
        List<TableStage> list_table_stage = UISupportAgent.GetMissionStageSortedList();
        // Each lot becomes one component. With 5 lots and 3 pooled components, the first branch
        // refreshes the 3 existing ones and creates 2 more. With 2 lots, the else branch refreshes
        // 2 and hides the third.
        List<List<TableStage>> table_stage_lots = UISupportAgent.BunchListStageWithDefinedSize(list_table_stage, 3);
        
        int count_for_table_stage_lot = table_stage_lots.Count;
        
        if ( count_for_table_stage_lot > _list_mission_comp.Count )
        {
            for ( int i = 0, count_1 = _list_mission_comp.Count; i < count_1; i++)
            {
                if ( _list_mission_comp[i].activeSelf != true )
                    _list_mission_comp[i].SetActive(true);
                
                _list_mission_script[i].Create(gameObject, table_stage_lots[i]);
            }
            
            // The loop starts at the count taken before any creation. CreateMissionComponent
            // appends to both lists, so each new component lands at index i.
            for ( int i = _list_mission_comp.Count; i < count_for_table_stage_lot; i++)
            {
                CreateMissionComponent(table_stage_lots[i], _list_mission_comp, _list_mission_script, _grid.transform);
            }
        }
        else
        {
            for ( int i = 0; i < count_for_table_stage_lot; i++ )
            {
                if ( _list_mission_comp[i].activeSelf != true ) { _list_mission_comp[i].SetActive(true); }
                _list_mission_script[i].Create(gameObject, table_stage_lots[i]);
            }
            for ( int i = count_for_table_stage_lot, count_1 = _list_mission_comp.Count; i < count_1; i++ )
            {
                if ( _list_mission_comp[i].activeSelf == true ) { _list_mission_comp[i].SetActive(false); }
            }
        }
        
        AdjustComponentPosition();        
    }
    
    void CreateMissionComponent ( List<TableStage> list_table_stage, List<GameObject> list_comp, List<CustomMissionComponent> list_script, Transform t_root )
    {
        GameObject go = GuUtil.InstantiateFromResource("01_ui/01_prefabs/custom_mission_component", "mission_comp", Vector3.zero, Quaternion.identity, t_root);
        go.transform.localScale = Vector3.one;
        
        list_comp.Add(go);
        CustomMissionComponent comp = go.GetComponent<CustomMissionComponent>();
        list_script.Add(comp);
        comp.Create(gameObject, list_table_stage);
    }
    
    void AdjustComponentPosition ()
    {
        // Positioning only happens when the menu was opened from the lobby; otherwise the scroll
        // view keeps its current state.
        if ( GlobalUIAgent.instance.custom_mission_called_from_lobby == true )
        {
            if ( _on_first_action == true )
            {
                // On the first pass the grid is laid out, content is anchored top right and the
                // view springs toward the first component. Later passes only re-anchor at the top
                // left and reset.
                _grid.Reposition();
                _scroll_view.contentPivot = UIWidget.Pivot.TopRight;
                _scroll_view.ResetPosition();
                
                MoveScrollViewToTargetFocusing(_list_mission_comp[0].transform.position);
                _on_first_action = false;
            }
            else
            {
                _scroll_view.contentPivot = UIWidget.Pivot.TopLeft;
                _scroll_view.ResetPosition();
            }
        }
    }
    
    public void MoveScrollViewToTargetFocusing (Vector3 posGameObject)
    {
        Transform t_cur_panel = _scroll_view.panel.cachedTransform;
        // Both points are converted into the panel's local space and only the x difference is
        // kept, so the panel slides horizontally. If the target is at local x 100 and the item at
        // x 400, the difference is 300, so the panel springs to localPosition.x minus 300 with
        // strength 7.5, bringing the item under the target.
        Vector3 localTarget = t_cur_panel.InverseTransformPoint(_transform_focusing_target.position);
        Vector3 localC = t_cur_panel.InverseTransformPoint(posGameObject);
        Vector3 localD = localC - localTarget;
        localD.y = 0f;
        localD.z = 0f;
        
        SpringPanel.Begin(_scroll_view.panel.cachedGameObject, t_cur_panel.localPosition - localD, 7.5f);
    }
  	
  	public void OnCloseMenu () { }
		
	// Use this for initialization
	void Start () 
    { 
        
    }
	
	// Update is called once per frame
	void Update () 
    {
        
	}
	
	public void OnEnter_MissionStage ( int stage_id )
	{
		TableStage table_stage = UISupportAgent.GetTableStage(stage_id);
		OnEnter_MissionStage(table_stage);
	}
	
	public void OnEnter_MissionStage ( TableStage table_stage )
	{
		UISupportAgent.PlayNextButtonSound();
		
		// Team restrictions are applied before the stage is selected and the game-ready menu
		// opens.
		DoProcessForStageCondition(table_stage);
		
		// League is set to 0, which Menu_SelectLeague treats as no league to scroll to.
		GlobalUIAgent.instance.SetSelectedLeague(0);
		GlobalUIAgent.instance.SetSelectedStage(table_stage.stage_id);
		GlobalUIAgent.instance.SelectStageSelectedByUser();
		
		GlobalUIAgent.instance.CloseMenu(gameObject);
		
		GlobalUIAgent.instance.OpenMenu(MenuType.Menu_GameReady, MenuStyle.Exclusive);
	}
	
	void DoProcessForStageCondition ( TableStage table_stage )
	{
		TableCustommission tcm = UISupportAgent.GetTableCustomMission(table_stage.custom_mission_id);
		// A player restriction forces the mission's player_id into the first team slot, and a
		// sub-player restriction clears the second slot. The two checks are independent, so both
		// can apply.
		if ( UISupportAgent.IsPlayerRestriction(tcm) == true )	{ UserDataManager.instance.SetFirstPlayerInTeam(tcm.player_id); }
		if ( UISupportAgent.IsRestrictionForSubPlayer(tcm) )	{ UserDataManager.instance.RemoveSecondPlayerInTeam(); }
	}

	public void OnClick_BtnBack () 
    { 
        CloseMenu(); 
        UISupportAgent.ReturnPreviousMenu(GetCurrentMenuType());
        // Mission mode ends only after the previous menu has been restored.
        GlobalUIAgent.instance.OnEndMissionMode();
    }
	
    void CloseMenu ()
    {
        UISupportAgent.PlayNormalButtonSound();
        GlobalUIAgent.instance.CloseMenu(gameObject); 
    }
}
