/*
 * Shows up to as many mission stage slots as the scene provides, one per stage in the given list,
 * each labeled with the stage's localized name. A click on slot n goes through
 * OnSelectedMissionStage, which sends the nth stage row to the parent object. There are click
 * handlers for slots 0 to 5.
 */
using UnityEngine;
using System.Collections.Generic;
using ZaltaRix.SoccerKingLeague.Common.TableObject;
using ZaltaRix;

public class TempMissionStageComp : MonoBehaviour 
{
	public Transform[] transform_mission_stage_comp;

	GameObject _root_obj;
	List<TableStage> _list_table_stage = new List<TableStage>();

	public void Create(GameObject root_obj, List<TableStage> list_table_stage)
	{
		_root_obj = root_obj;
		// Keeps the caller's list reference, so later changes to that list affect which stages
		// clicks send.
		_list_table_stage = list_table_stage;

		UpdateComponent(list_table_stage);
	}

	void UpdateComponent(List<TableStage> list_table_stage)
	{
		int ct = transform_mission_stage_comp.Length;
		for(int i = 0; i < ct; i++)
		{
			// Slot i is active only while the list has more than i entries. For example, three
			// stages with six slots leaves slots 3 to 5 hidden.
			transform_mission_stage_comp[i].gameObject.SetActive(list_table_stage.Count > i);
			if(list_table_stage.Count > i)
			{
				// FindChild looks for a direct child named Label, which each slot is expected to
				// have with a UILabel on it.
				transform_mission_stage_comp[i].FindChild("Label").GetComponent<UILabel>().text = LocalizeAgent.instance.GetTextForStage(list_table_stage[i].name_id);
			}			
		}		
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void OnClick_Comp_0()
	{
		OnSelectedMissionStage(0);
	}

	public void OnClick_Comp_1()
	{
		OnSelectedMissionStage(1);
	}

	public void OnClick_Comp_2()
	{
		OnSelectedMissionStage(2);
	}

	public void OnClick_Comp_3()
	{
		OnSelectedMissionStage(3);
	}

	public void OnClick_Comp_4()
	{
		OnSelectedMissionStage(4);
	}

	public void OnClick_Comp_5()
	{
		OnSelectedMissionStage(5);
	}

	void OnSelectedMissionStage(int index)
	{
		// Ignores clicks on slots with no matching stage, which can happen if the list shrank
		// after Create.
		if (index >= _list_table_stage.Count)
		{
			return;
		}

		_root_obj.SendMessage("OnSelectedMissionStage", _list_table_stage[index]);
	}
}
