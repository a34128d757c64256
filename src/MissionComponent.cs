/*
 * Shows one mission row built from a list of stage rows and a reward item. The first stage
 * supplies the icon, title and description, and its id is the one sent on tap. The first three
 * stages each drive one clear mark, in the order easy, normal, hard. The selected mark starts
 * hidden and is switched from outside through ToggleSelectedMark.
 */
using UnityEngine;
using System.Collections.Generic;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague;
using Common = ZaltaRix.SoccerKingLeague.Common;

public class MissionComponent : MonoBehaviour {
	public UITexture _texture_mission;
	public UILabel _label_title;
	public UILabel _label_contents;
	public UITexture _texture_reward_icon;

	public Transform _transform_clear_easy;
	public Transform _transform_clear_normal;
	public Transform _transform_clear_hard;

	public Transform _transform_selected_mark;

	GameObject _root_obj;
	int _reward_item_id;
	List<Common.TableObject.TableStage> _list_stage_data = new List<Common.TableObject.TableStage>();

	/// <summary>
	/// Create the specified root_obj, list_stage_data and reward_item_id.
	/// </summary>
	/// <param name="root_obj">Root object.</param>
	/// <param name="list_stage_data">List stage data.</param>
	/// <param name="reward_item_id">Reward item identifier.</param>
	public void Create( GameObject root_obj, List<Common.TableObject.TableStage> list_stage_data, int reward_item_id ) {
		_root_obj = root_obj;
		_list_stage_data = list_stage_data;
		_reward_item_id = reward_item_id;
		UpdateComponentBasicContent( list_stage_data[0], reward_item_id );
	}

	void UpdateComponentBasicContent( Common.TableObject.TableStage table_stage, int reward_item_id ) {
		UdpateBasicContent( table_stage, reward_item_id );
		UpdateClearRecord();
		ToggleSelectedMark( false );
	}

	void UdpateBasicContent( Common.TableObject.TableStage table_stage, int reward_item_id ) {
		Common.TableObject.TableCustommission table_custom_mission = UISupportAgent.GetTableCustomMission( table_stage.custom_mission_id );
		_texture_mission.mainTexture = UISupportAgent.LoadCustomMissionIcon( table_stage );

		string original_name_text = LocalizeAgent.instance.GetTextForStage( table_stage.name_id );
		// The title keeps only the text before the first hyphen, so "Alpha-Easy" becomes "Alpha";
		// text with no hyphen is used whole.
		int idx = original_name_text.IndexOf( "-" );
		_label_title.text = ( idx < 0 == true ? original_name_text : original_name_text.Substring( 0, idx ) );

		_label_contents.text = LocalizeAgent.instance.GetTextForStage( table_stage.tooltip_id );
		_texture_reward_icon.mainTexture = UISupportAgent.LoadDisposableItemIcon( UISupportAgent.GetTableItem( reward_item_id ) );
	}

	void UpdateClearRecord() {
		// Each mark is shown only when its own stage is cleared, so any mix of the three marks can
		// appear.
		_transform_clear_easy.gameObject.SetActive( UISupportAgent.IsThisMissionCleared( _list_stage_data[0].stage_id ) );
		_transform_clear_normal.gameObject.SetActive( UISupportAgent.IsThisMissionCleared( _list_stage_data[1].stage_id ) );
		_transform_clear_hard.gameObject.SetActive( UISupportAgent.IsThisMissionCleared( _list_stage_data[2].stage_id ) );
	}

	public void ToggleSelectedMark( bool is_active ) {
		_transform_selected_mark.gameObject.SetActive( is_active );
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClickThisComponent() {
		// Only the first stage's id is sent, whichever difficulty marks are shown.
		_root_obj.SendMessage( "OnSelctedThisMission", _list_stage_data[ 0 ].stage_id );
	}
}
