/*
 * Renders one stage entry in a stage list: the team and national emblems, the localized team name,
 * a lock state, and clear-rank stars. Create stores the parent object and stage row, then draws
 * everything once from UISupportAgent data. A click on a playable stage is reported to the parent
 * by SendMessage, carrying the stage id.
 */
using UnityEngine;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

public class StageComponent : MonoBehaviour
{	
	public UITexture _texture_team_emblem;
	public UITexture _texture_national_emblem;
	public UILabel _label_team_name;					
	public UIWidget _widget_stage_comp;
	public Transform _transform_lock;
	public Transform _transform_clear_rank;
	public Transform[] _transform_rank_star;
	public Transform _transform_selected_mark;
	public Transform _transform_played_mark;				

	GameObject _root_obj;
	TableStage _table_stage;

	public void Create(GameObject root_obj, TableStage table_stage)
	{
		_root_obj = root_obj;
		_table_stage = table_stage;

		UpdateStageComponent(table_stage);
	}

	/// <summary>
	/// A stage with no saved data is drawn as not cleared. The selected and played marks start off
	/// in both cases, and only ToggleSelectedMark changes them later.
	/// </summary>
	void UpdateStageComponent(TableStage table_stage)
	{
		StageData stage_data = UISupportAgent.GetStageData(table_stage.stage_id);		

		UpdateStageContext(table_stage);
		UpdateStageLockStage(!UISupportAgent.IsThisStagePlayable(table_stage.stage_id));
		if(stage_data == null)
		{
			// With is_cleared false the rank value is not read, so this 3 has no visible effect.
			UpdateClearResult(false, 3);
			UpdateSelectedMark(false);
			UpdatePlayedMark(false);
		}
		else
		{			
			UpdateClearResult(UISupportAgent.IsThisStageClear(stage_data), stage_data.clear_rank);
			UpdateSelectedMark(false);
			UpdatePlayedMark(false);
		}
	}

	void UpdateStageContext(TableStage table_stage)
	{		
		_texture_team_emblem.mainTexture = UISupportAgent.LoadStageEmblem(table_stage);
		_texture_national_emblem.mainTexture = UISupportAgent.LoadNationalEmblem(table_stage);				
		_label_team_name.text = LocalizeAgent.instance.GetTextForStage(table_stage.name_id);		
	}

	void UpdateStageLockStage(bool is_locked)
	{
		_transform_lock.gameObject.SetActive(is_locked);
		// Locked stages gray out both emblems and the name, in addition to showing the lock
		// object.
		_texture_team_emblem.color = (is_locked) ? Color.gray : Color.white;
		_texture_national_emblem.color = (is_locked) ? Color.gray : Color.white;
		_label_team_name.color = (is_locked) ? Color.gray : Color.white;
	}

	void UpdateClearResult(bool is_cleared, int clear_rank)
	{
		_transform_clear_rank.gameObject.SetActive(is_cleared);
		if(is_cleared)
		{			
			// Shows the first clear_rank stars. For example, a rank of 2 with three stars
			// activates stars 0 and 1 and hides star 2. When the stage is not cleared, the star
			// states are left as they were and only their parent is hidden.
			for(int i=0; i < _transform_rank_star.Length; i++)
			{
				_transform_rank_star[i].gameObject.SetActive((i < clear_rank));
			}			
		}
	}

	void UpdateSelectedMark(bool is_selected)
	{
		_transform_selected_mark.gameObject.SetActive(is_selected);
	}

	void UpdatePlayedMark(bool is_activate)
	{
		_transform_played_mark.gameObject.SetActive(is_activate);
	}

	public void ToggleSelectedMark(bool is_selected)
	{
		UpdateSelectedMark(is_selected);
	}

	public void OnClick_ThisStage()
	{
		// Playability is checked again at click time, so a locked stage sends nothing.
		if(UISupportAgent.IsThisStagePlayable(_table_stage.stage_id))
		{
			// SendMessage with default options expects some component on the parent to handle
			// OnSelectStageComponent.
			_root_obj.SendMessage("OnSelectStageComponent", _table_stage.stage_id);
		}		
	}
}
