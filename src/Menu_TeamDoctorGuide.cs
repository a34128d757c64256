/*
 * Runs a small state machine for the team doctor guide, with two states keyed by string: tutorial
 * and message. Start registers both states and initializes each with this menu's game object.
 * Every frame, Update runs the current state's Process and forwards a left mouse press as
 * TouchEvent(0) to a state that implements ITouchable. OnActivateMenu clears the current state,
 * sets the portrait, and enters the tutorial on the first game or the message state otherwise.
 * OnCloseMenu exits the state and then shows any reserved pop-ups.
 */
using Syrorex.Common;

using System.Collections.Generic;
using UnityEngine;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common.TableObject;


public class Menu_TeamDoctorGuide : MonoBehaviour {
	const string state_str_tutorial = "tutorial";
	const string state_str_message = "message";

	public UITexture s_team_doctor;
	public TeamDoctorGuideTutorial tutorial;
	public TeamDoctorGuideMessage message;

	private State cur_state;

	private List<State> list_state = new List<State>();
	private Dictionary<string, State> dic_state = new Dictionary<string, State>();

	// Use this for initialization
	void Start() {
		// These keys must match the strings passed to ChangeState; an unregistered key makes the
		// dictionary lookup throw.
		dic_state[state_str_tutorial] = tutorial;
		tutorial.SetStateType(state_str_tutorial);
		list_state.Add(tutorial);

		dic_state[state_str_message] = message;
		message.SetStateType(state_str_message);
		list_state.Add(message);

		for(int i = 0; i < list_state.Count; i++) {
			list_state[i].Init(this.gameObject);
		}
	}

	// Update is called once per frame
	void Update() {
		if(cur_state != null) {
			cur_state.Process();
		}

		#region Event System System
		if(Input.GetMouseButtonDown(0) && cur_state != null) {
			if(cur_state is ITouchable) {
				((ITouchable)cur_state).TouchEvent(0);
			}
		}
		#endregion
	}

	private void Reset() {
		cur_state = null;
	}

	public void OnActivateMenu() {
		// Clearing cur_state without calling Exit makes the next ChangeState only Enter the new
		// state.
		Reset();

		SetPortait();

		if(UISupportAgent.IsFirstGame()) {
			ChangeState(state_str_tutorial);
		} else {
			ChangeState(state_str_message);
		}
	}

	/// <summary>
	/// Uses the doctor employed in the team, or otherwise a random owned doctor flagged on_employ.
	/// If there are none, it returns before the texture is set.
	/// </summary>
	private void SetPortait() {
		List<TeamDoctorData> list_doctor_data = UISupportAgent.GetTeamDoctorData();
		int table_team_doctor_id = -1;

		TableDoctor tableDoctor = null;

		if(UISupportAgent.IsAnyTeamDoctorEmployedInTeam()) {
			tableDoctor = ExcelAgent.GetTableDoctor((int)UserDataManager.instance.current_team.doctor_id);
		} else {
			List<int> table_doctor_ids = new List<int>();
			for(int i = 0; i < list_doctor_data.Count; i++) {
				if(list_doctor_data[i].on_employ) {
					table_doctor_ids.Add((int)list_doctor_data[i].char_table_id);
				}
			}

			// 갖고있는 닥터가 하나도 없으면 꺼져있는 창으로 스킵한다.
			if(table_doctor_ids.Count == 0)
				return;

			table_doctor_ids.Shuffle();

			tableDoctor = ExcelAgent.GetTableDoctor(table_doctor_ids[0]);
		}

		s_team_doctor.mainTexture = UISupportAgent.LoadTeamDoctorIcon(tableDoctor);
	}


	/// <summary>
	/// The old state's Exit always runs before the new state's Enter, so a state can undo its own
	/// setup before the next one starts.
	/// </summary>
	private void ChangeState(string state) {
		if(cur_state == null) {
			cur_state = dic_state[state];
			cur_state.Enter();
		} else {
			cur_state.Exit();

			cur_state = dic_state[state];
			cur_state.Enter();
		}
	}

	public void OnCloseMenu() {
		// Expects OnActivateMenu to have entered a state first, because cur_state is used without
		// a null check.
		cur_state.Exit();
		PopupManager.instance.ShowPopUpReserved();
	}
}
