/*
 * Shows the leagues as a scrollable grid of pooled league components built from the sorted league
 * table. On activation it records an analytics view, pushes itself onto the global UI menu stack,
 * runs pending league unlock processing and rebuilds the components. It then lays out the grid
 * and, when the selected league is far enough down the list, springs the view to that league.
 * Entering a league records it, closes this menu, selects the highest playable stage and opens
 * stage selection exclusively.
 */
using UnityEngine;
using System.Collections.Generic;

using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;
using ZaltaRix.SoccerKingLeague.Common.DataObject;
using ZaltaRix.SoccerKingLeague.Common.LogicObject;
using ZaltaRix.SoccerKingLeague.Common.UsedData;

using ZaltaRix;
using Syrorex.Common;

public class Menu_SelectLeague : MonoBehaviour
{
    public UIScrollView _scroll_view;							// league 간 이동을 위한 scroll view
    public UIGrid		_grid;
    public Transform	_transform_target_focusing;
    
    /// <summary>
    /// Cached lazily by GetCurrentMenuType; Invalid means the type has not been looked up yet.
    /// </summary>
    private MenuType _menu_type = MenuType.Invalid;
    /// <summary>
    /// Index i here and in _list_league_script is the same component and shows the league at
    /// position i of the sorted table.
    /// </summary>
    private List<GameObject> _list_league_comp = new List<GameObject>();        // 리그 컴포넌트 게임오브젝트
    private List<LeagueComponent> _list_league_script = new List<LeagueComponent>();    // 리그 컴포넌트 스크립트
    
    // common
    MenuType GetCurrentMenuType ()
	{ 
		if ( _menu_type == MenuType.Invalid ) { _menu_type = UISupportAgent.FindMenuType(transform); }
		return _menu_type;
  	}
  	
  	// life cycle
	public void OnActivateMenu ()
	{ 
		GoogleAnalytics.SetView(GameView.SelectLeague);
		GlobalUIAgent.instance.PushUIMenu(GetCurrentMenuType());

		if ( UnlockManager.instance.unlocked_new_league ) 
			UnlockManager.instance.DoProcessForUnlockedNewLeague();
        
		UpdateLeagueComponent();
    }

    void UpdateLeagueComponent ()
    {
        List<TableLeague> list_table_league = UISupportAgent.GetTableLeagueSortedList();
        
        // Existing components are refreshed first, and only the shortfall is instantiated. Surplus
        // components are deactivated, not destroyed. With 7 leagues and 4 components, 3 are
        // created; with 3 leagues, the fourth is hidden.
        int count_for_table_league = list_table_league.Count;
        
        if ( count_for_table_league > _list_league_comp.Count )
        {
            for ( int i = 0, count_1 = _list_league_comp.Count; i < count_1; i++)
            {
                if ( _list_league_comp[i].activeSelf != true )
                    _list_league_comp[i].SetActive(true);
                
                _list_league_script[i].Create(gameObject, list_table_league[i]);
            }
            
            // The loop starts at the count before creation; CreateLeagueComponent appends, so each
            // new component lands at index i.
            for ( int i = _list_league_comp.Count; i < count_for_table_league; i++)
            {
                CreateLeagueComponent(list_table_league[i], _list_league_comp, _list_league_script, _grid.transform);
            }
        }
        else
        {
            for ( int i = 0; i < count_for_table_league; i++ )
            {
                if ( _list_league_comp[i].activeSelf != true ) { _list_league_comp[i].SetActive(true); }
                _list_league_script[i].Create(gameObject, list_table_league[i]);
            }
            for ( int i = count_for_table_league, count_1 = _list_league_comp.Count; i < count_1; i++ )
            {
                if ( _list_league_comp[i].activeSelf == true ) { _list_league_comp[i].SetActive(false); }
            }
        }
        
        AdjustScrollViewPosition();
    }
    
    void AdjustScrollViewPosition ()
    {
		// The grid is laid out and the view reset before focusing, so the component position read
		// by GetTargetPosition is current.
		_grid.Reposition();
        _scroll_view.ResetPosition();
        
        if ( IsThisLeagueNeededToMoveScroll(GlobalUIAgent.instance.selected_league_id) )
        {
            int league_index = GetLeagueIndex(GlobalUIAgent.instance.selected_league_id);
            MoveScrollViewToTargetFocusing(GetTargetPosition(league_index));
        }
    }
    
    int GetLeagueIndex ( int league_id )
    {
        // sort_index is treated as 1-based: sort_index 5 maps to list index 4. This holds only if
        // the sorted table puts each league at its sort_index minus 1.
        return (UISupportAgent.GetTableLeague(league_id).sort_index - 1);
    }
    
    bool IsThisLeagueNeededToMoveScroll ( int league_id )
    {
        // 0 means no league is selected, so the view stays at its reset position.
        if ( league_id == 0 ) { return false; }
        else
        {
            TableLeague tl = UISupportAgent.GetTableLeague(league_id);
            // Only leagues sorted at or after LEAGUE_005 trigger scrolling; earlier ones stay at
            // the reset position.
            return ( tl.sort_index >= UISupportAgent.GetTableLeague((int)KeyEnum_TableLeague.LEAGUE_005).sort_index );
        }
    }
    
    public void MoveScrollViewToTargetFocusing ( Vector3 posGameObject )
    {
        Transform t_cur_panel = _scroll_view.panel.cachedTransform;
        Vector3 localTarget = t_cur_panel.InverseTransformPoint(_transform_target_focusing.position);
        Vector3 localC = t_cur_panel.InverseTransformPoint(posGameObject);
        // Only the x offset is kept, so the panel slides horizontally. With the target at local x
        // 100 and the component at x 400, the panel springs to localPosition.x minus 300.
        Vector3 localD = localC - localTarget;
        localD.y = 0f;
        localD.z = 0f;
        
        // assign target position
        SpringPanel.Begin(_scroll_view.panel.cachedGameObject, t_cur_panel.localPosition - localD, 7.5f);
    }
    
    Vector3 GetTargetPosition ( int league_index )
    {
        return _list_league_comp[league_index].transform.position;
    }
    
    void CreateLeagueComponent ( TableLeague table_league, List<GameObject> list_comp, List<LeagueComponent> list_script, Transform t_root )
    {
        GameObject go = GuUtil.InstantiateFromResource("01_ui/01_prefabs/league_component", "league_comp", Vector3.zero, Quaternion.identity, t_root);
        go.transform.localScale = Vector3.one;
        
        list_comp.Add(go);
        LeagueComponent comp = go.GetComponent<LeagueComponent>();
        list_script.Add(comp);
        comp.Create(gameObject, table_league);
    }
  	
  	public void OnCloseMenu () 
    { 
        // Stops every coroutine started on this component when the menu closes.
        StopAllCoroutines();
    }
		
	// Use this for initialization
	void Start () 
    { 
        
    }
	
	// Update is called once per frame
	void Update () 
    {
        
	}

	public void OnClick_BtnBack () 
    { 
        // Closes with the normal button sound, then hands control back to the previous menu.
        CloseMenu(); 
        UISupportAgent.ReturnPreviousMenu(GetCurrentMenuType());
    }
	
    void CloseMenu ()
    {
        UISupportAgent.PlayNormalButtonSound();
        GlobalUIAgent.instance.CloseMenu(gameObject); 
    }
    
    public void OnClick_BtnLeagueSelected ()
    {
        
    }
    
    public void OnEnterLeague ( int selected_league )
    {
		// The league is recorded first, then this menu closes, the highest playable stage is
		// selected and the stage menu opens.
		GlobalUIAgent.instance.SetSelectedLeague(selected_league);
		
		GlobalUIAgent.instance.CloseMenu(gameObject);
		GlobalUIAgent.instance.SelectStagePlayableMax();
		
		UISupportAgent.PlayNextButtonSound();
		GlobalUIAgent.instance.OpenMenu(MenuType.Menu_SelectStage, MenuStyle.Exclusive);
    }
}
