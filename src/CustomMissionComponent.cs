/*
 * Shows a three-level custom-mission picker. Create stores the stage list, sets each slot's icon
 * and lock mark, focuses the last unlocked stage, and fills the detail board with its success
 * condition, restrictions and best record. Clicking a level moves the focus unless that stage is
 * locked. The enter button sends the focused stage id to the root.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common.TableObject;
using System.Collections.Generic;
using ZaltaRix;

public class CustomMissionComponent : MonoBehaviour {




	GameObject _root_obj;


	public Transform[] _transform_mission_level_selected;
	public Transform[] _transform_mission_level_locked;
	public UITexture[] _texture_mission_level;

	public UILabel _label_sub_title;
	public UILabel _label_mission_success_condition;
	public UILabel _label_restriction_0;
	public UILabel _label_restriction_1;
	public UILabel _label_restriction_2;
	public UILabel _label_best_record;

	/// <summary>
	/// Slot i in each inspector array stands for _list_table_stage[i], so the list order must match
	/// the slot order.
	/// </summary>
	List<TableStage> _list_table_stage = new List<TableStage>();

	/// <summary>
	/// The stage shown on the detail board and sent when the player enters.
	/// </summary>
	int _focused_stage_id;


	public void Create(GameObject root_obj, List<TableStage> list_table_stage){

		_root_obj = root_obj;
		_list_table_stage = list_table_stage;

		UpdateComponentContextAsDefaault (list_table_stage);
	}

	void UpdateComponentContextAsDefaault(List<TableStage> list_table_stage){

		UpdateMissionDifficultyLevel (list_table_stage);

		_focused_stage_id = GetLastPlayableStage(list_table_stage);

		UpdateDifficultyLevelSelectMark (GetTableIndexForStageSelected (_focused_stage_id));
		UpdateMissionStageContextBoard (_focused_stage_id);

	}

	void UpdateMissionDifficultyLevel(List<TableStage> list_table_stage){

		UpdateMissionIconTexture (list_table_stage);
		UpdateMissionLevelLockState (list_table_stage);

	}

	void UpdateMissionIconTexture(List<TableStage> list_table_stage){
		// The loop count comes from the locked-mark array, and the same i indexes the stage list
		// and the texture array, so both need at least that many entries.
		for (int i = 0, icount = _transform_mission_level_locked.Length; i < icount; i++) {
						_texture_mission_level [i].mainTexture 
								= UISupportAgent.LoadCustomMissionIcon (list_table_stage [i]);
				}
	}

	void UpdateMissionLevelLockState(List<TableStage> list_table_stage){
		for (int i = 0, icount = _transform_mission_level_locked.Length; i < icount; i++) {
			bool is_locked = UISupportAgent.IsThisCustomMissionStageLocked(list_table_stage[i].stage_id);
			_transform_mission_level_locked[i].gameObject.SetActive(is_locked);
		}
	}


	void UpdateDifficultyLevelSelectMark(int index_selected){
		for (int i = 0, icount = _transform_mission_level_selected.Length; i < icount; i++) {
			_transform_mission_level_selected[i].gameObject.SetActive (i == index_selected);
		}
	}

	/// <summary>
	/// Starts from the first stage whatever its lock state, then takes each later stage that is
	/// unlocked. For stages A,B,C with only C locked the result is B, and with B locked and C
	/// unlocked it is C. The list must not be empty.
	/// </summary>
	int GetLastPlayableStage(List<TableStage> list_table_stage){
		int last_playable_stage = list_table_stage [0].stage_id;

		for (int i = 1, icount = list_table_stage.Count; i < icount; i++) {
			if(UISupportAgent.IsThisCustomMissionStageLocked(list_table_stage[i].stage_id) == false){
				last_playable_stage = list_table_stage[i].stage_id;
			}
		}
		return last_playable_stage;
	}




	void UpdateMissionStageContextBoard(int stage_id){
		TableStage table_stage = UISupportAgent.GetTableStage (stage_id);
		UpdateMissionStageContextBoard (table_stage);
	}
	/// <summary>
	/// Reads both the custom-mission row and the player's saved stage data for the same stage.
	/// </summary>
	void UpdateMissionStageContextBoard(TableStage table_stage){

		TableCustommission table_custom_mission = UISupportAgent.GetTableCustomMission (table_stage.custom_mission_id);

		StageData stage_data = UISupportAgent.GetStageData (table_stage.stage_id);

		_label_sub_title.text = LocalizeAgent.instance.GetTextForStage (table_stage.name_id);
		// The localized condition text is used as a format string, and its {0} receives the
		// success number with group separators (12000 gives "12,000" in cultures that use commas).
		_label_mission_success_condition.text = string.Format (LocalizeAgent.instance.GetTextForMission (table_custom_mission.ui_condition_name), table_custom_mission.succecss_condition_num.ToString ("n0"));
		// A restriction id of 0 means none. The first row shows "-" in that case, and the other
		// two rows stay blank.
		_label_restriction_0.text = table_custom_mission.ui_restrict_name_0 == 0 ? "-" : LocalizeAgent.instance.GetTextForMission (table_custom_mission.ui_restrict_name_0);
		_label_restriction_1.text = table_custom_mission.ui_restrict_name_1 == 0 ? string.Empty : LocalizeAgent.instance.GetTextForMission (table_custom_mission.ui_restrict_name_1);
		_label_restriction_2.text = table_custom_mission.ui_restrict_name_2 == 0 ? string.Empty : LocalizeAgent.instance.GetTextForMission (table_custom_mission.ui_restrict_name_2);
		// A stage with no saved data has no record yet, so it shows "-".
		_label_best_record.text = stage_data == null ? "-" : stage_data.max_point.ToString ("n0");
	}
	/// <summary>
	/// Returns -1 for an unknown id, and then UpdateDifficultyLevelSelectMark leaves every mark
	/// off.
	/// </summary>
	int GetTableIndexForStageSelected(int stage_id){
		for (int i = 0, icount = _list_table_stage.Count; i < icount; i++) {
			if(_list_table_stage[i].stage_id == stage_id){
				return i;
			}
		}
		return -1;
	}




	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	public void OnClick_SelectMissionLevel_1(){
		MissionLevelComponentSelected (0);
	}
	
	public void OnClick_SelectMissionLevel_2(){
		MissionLevelComponentSelected (1);
	}
	
	public void OnClick_SelectMissionLevel_3(){
		MissionLevelComponentSelected (2);
	}


	/// <summary>
	/// A locked level ignores the click entirely. The mark is redrawn before the same-stage check,
	/// while the sound and the board refresh happen only when the focus actually changes.
	/// </summary>
	void MissionLevelComponentSelected(int index_comp){

		TableStage table_stage = _list_table_stage [index_comp];

		if (UISupportAgent.IsThisCustomMissionStageLocked (table_stage.stage_id)) {
			return;
		}

		UpdateDifficultyLevelSelectMark (index_comp);


		if(_focused_stage_id == table_stage.stage_id){
			return;
		}
		UISupportAgent.PlayNormalButtonSound();
		_focused_stage_id = table_stage.stage_id;
		UpdateMissionStageContextBoard (table_stage);

	}


	/// <summary>
	/// The root receives the focused stage id through an OnEnter_MissionStage receiver.
	/// </summary>
	public void OnClick_EnterMissionStage(){
		_root_obj.SendMessage ("OnEnter_MissionStage", _focused_stage_id);
	}
}
