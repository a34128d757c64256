/*
 * Lists mission stages in a grid of pooled entries. On activation, the sorted mission stage list
 * is split into groups of six and each group is bound to one TempMissionStageComp. Prefab
 * instances are created only when the groups outnumber the pool, and surplus entries are hidden.
 * Picking a stage resets the league, records and commits the stage, then swaps to the game-ready
 * menu.
 */
using UnityEngine;
using System.Collections.Generic;

using Syrorex.Common;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.Utility;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

public class Menu_SelectTempMissionStage : MonoBehaviour
{
		#region Field
		public UIScrollView _scroll_view;
		public UIGrid _grid;
		/// <summary>
		/// Kept in step with _list_mission_script, so entry i of both lists is the same instance;
		/// both grow only through CreateTempMissionComponent.
		/// </summary>
		List<GameObject> _list_mission_comp = new List<GameObject> ();
		List<TempMissionStageComp> _list_mission_script = new List<TempMissionStageComp> ();
		#endregion
		
		#region Field UI
		MenuType _menu_type;
		#endregion
		
		#region Local Method
		MenuType GetCurrentMenuType ()
		{
				if (_menu_type == MenuType.Invalid) {
						_menu_type = UISupportAgent.FindMenuType (transform);
				}
				return _menu_type;
		}
		#endregion

		#region Method of Menu Control
		public void OnActivateMenu ()
		{
				GlobalUIAgent.instance.PushUIMenu (GetCurrentMenuType ());

				UpdateMissionStageComponent ();
		}

		/// <summary>
		/// Existing entries are reused before new ones are made. For example, with a pool of 2 and
		/// 3 groups, 2 entries are rebound and 1 is created; with a pool of 5 and 3 groups, 3 are
		/// rebound and 2 are hidden.
		/// </summary>
		void UpdateMissionStageComponent ()
		{
				List<TableStage> list_table_mission_stage = UISupportAgent.GetMissionStageSortedList();
				List<List<TableStage>> list_bunch_table_mission_stage = UISupportAgent.BunchListStageWithDefinedSize(list_table_mission_stage, 6);

				int bunch_size = list_bunch_table_mission_stage.Count;
				if (bunch_size > _list_mission_comp.Count) {
						// add though recycling
						for (int i = 0, size = _list_mission_comp.Count; i < size; ++i) {
								if (!_list_mission_comp [i].activeSelf) {
										_list_mission_comp [i].SetActive (true);
								}
								_list_mission_script [i].Create (gameObject, list_bunch_table_mission_stage [i]); 
						}
						// add though creating 
						for (int i = _list_mission_comp.Count; i < bunch_size; ++i) {
								CreateTempMissionComponent (list_bunch_table_mission_stage [i], _list_mission_comp, _list_mission_script, _grid.transform);
						}
				} else {
						for (int i = 0; i < bunch_size; ++i) {
								if (!_list_mission_comp [i].activeSelf) {
										_list_mission_comp [i].SetActive (true);
								}
								_list_mission_script [i].Create (gameObject, list_bunch_table_mission_stage [i]); 
						}
						// remove though unactivating
						for (int i = bunch_size, list_size = _list_mission_comp.Count; i < list_size; ++i) {
								if (_list_mission_comp [i].activeSelf) {	
										_list_mission_comp [i].SetActive (false);
								}										
						}
			}
				// The grid is laid out again after entries are activated, created or hidden, and
				// then the scroll view is reset.
				_grid.Reposition ();
				_scroll_view.ResetPosition ();
		}

		/// <summary>
		/// Instantiates the prefab under t_root, sets its local scale to one, appends it and its
		/// script to the two lists in the same order, then binds the group.
		/// </summary>
		void CreateTempMissionComponent (List<TableStage> list_table_stage, List<GameObject> list_comp, List<TempMissionStageComp> list_script, Transform t_root)
		{
				GameObject obj_stage_comp = GuUtil.InstantiateFromResource ("01_ui/01_prefabs/temp_mission_stage_comp", "mission_comp", Vector3.zero, Quaternion.identity, t_root);
				obj_stage_comp.transform.localScale = Vector3.one;
				list_comp.Add (obj_stage_comp);

				TempMissionStageComp script_stage_comp = obj_stage_comp.GetComponent<TempMissionStageComp> ();
				list_script.Add (script_stage_comp);
	
				script_stage_comp.Create (gameObject, list_table_stage);
		}

		public void OnCloseMenu ()
		{
				
		}
		#endregion

		#region Unity Method
		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
		#endregion

		#region RPC
		public void OnSelectedMissionStage (TableStage table_stage)
		{
				// The stage id is cast to KeyTableEnum so the log shows the enum name.
				Debug.Log (string.Format ("{0} stage called", (KeyTableEnum)table_stage.stage_id));

				// The league is set to 0 before the stage is recorded and committed, in the same
				// way the game-ready path commits a selection.
				GlobalUIAgent.instance.SetSelectedLeague(0);
				GlobalUIAgent.instance.SetSelectedStage (table_stage.stage_id);
				GlobalUIAgent.instance.SelectStageSelectedByUser ();		// GameReady에서 넘어갔을 때 동일하게 처리

				GlobalUIAgent.instance.CloseMenu (gameObject);
				GlobalUIAgent.instance.OpenMenu (MenuType.Menu_GameReady, MenuStyle.Exclusive);
		}
	#endregion

	#region Menu Control
		/// <summary>
		/// Closes this menu, returns to the previous menu, then ends mission mode on GlobalUIAgent,
		/// in that order.
		/// </summary>
		public void OnClick_BtnBack ()
		{
				CloseMenu ();
				UISupportAgent.ReturnPreviousMenu (GetCurrentMenuType ());
				GlobalUIAgent.instance.OnEndMissionMode ();
		}

		void CloseMenu ()
		{
				GlobalUIAgent.instance.CloseMenu (gameObject);
		}
	#endregion
}
