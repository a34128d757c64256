/*
 * Shows a team doctor portrait that slides in, reads out a series of achievement messages and then
 * closes itself. On activation it enables both panels, picks a portrait and queues the messages
 * from LocalAchieveManager before calling Reward. It then starts the position tween and schedules
 * two delayed calls: one shows the components once the tween's delay has passed, the other closes
 * the menu when the tween ends. The messages change one by one, spread evenly over the tween's
 * duration. The mailbox button opens the mailbox and turns this banner's panels off.
 */
using Syrorex.Common;

using System.Collections.Generic;
using UnityEngine;

using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;


public class Menu_TeamDoctorButtom : MonoBehaviour {
	public UIPanel front_panel;
	public UIPanel back_panel;

	public UITexture s_team_doctor;
	public UISprite s_back;

	public UILabel l_msg;
	public UILabel l_btn_gomailbox;
	public UILabel l_check_mailbox;

	public TweenPosition tween_position;

	private int msg_count;
	/// <summary>
	/// Filled by SetText and drained by Delayed_Change_Text; msg_count keeps the original total so
	/// the spacing between messages stays fixed while the queue shrinks.
	/// </summary>
	private Queue<string> que_msg = new Queue<string>();

	// Use this for initialization
	void Start() {
		// The portrait, background and message stay hidden until Delayed_Components_EnableTrue
		// runs after the tween's start delay.
		SetCompoentsVisible(false);

		l_msg.text = string.Empty;

		l_check_mailbox.text = LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.LIT_CHECK_MAILBOX);
		l_btn_gomailbox.text = LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.LIT_GOTO_MAILBOX);
	}

	private void SetCompoentsVisible(bool is_enable) {
		s_team_doctor.enabled = is_enable;
		s_back.enabled = is_enable;
		l_msg.enabled = is_enable;
	}

	// Update is called once per frame
	void Update() {
	}

	#region Portrait and messages
	public void OnActivateMenu() {
		SetPanelEnable(true);

		SetPortait();
		SetText();

		// Runs after SetText, so the messages are read from LocalAchieveManager before Reward is
		// called.
		LocalAchieveManager.Inst.Reward();

		InGameHelper.PlayNGUITween(tween_position);
		// With a tween delay of 0.5 s and a duration of 3 s, the components appear at 0.5 s and
		// the menu closes at 3.5 s.
		DelayFunCallScale.Inst.CallBack(Delayed_Components_EnableTrue, tween_position.delay, new DelayParam(), false);
		DelayFunCallScale.Inst.CallBack(Delayed_Close, tween_position.duration + tween_position.delay, new DelayParam(), false);
	}

	private void Delayed_Components_EnableTrue(DelayParam param) {
		SetCompoentsVisible(true);
	}

	private void Delayed_Close(DelayParam obj) {
		GlobalUIAgent.instance.CloseMenu(this.gameObject);
	}

	private void SetPortait() {
		List<TeamDoctorData> list_doctor_data = UISupportAgent.GetTeamDoctorData();
		TableDoctor tableDoctor = null;

		// 우선 기용 된 닥터가 있는지 본다.
		if(UISupportAgent.IsAnyTeamDoctorEmployedInTeam()) {
			// 기용 된 닥터가 있으면 그 테이블을 가져온다.
			tableDoctor = ExcelAgent.GetTableDoctor((int)UserDataManager.instance.current_team.doctor_id);
		} else {
			// 기용 된 닥터가 없으면, 가지고만 있는 닥터들 중에 랜덤으로.
			List<int> table_doctor_ids = new List<int>();

			// This branch runs only when no doctor is set in the current team; it collects the
			// table ids of the owned doctors flagged on_employ.
			for(int i = 0; i < list_doctor_data.Count; i++) {
				if(list_doctor_data[i].on_employ) {
					table_doctor_ids.Add((int)list_doctor_data[i].char_table_id);
				}
			}

			// 갖고있는 닥터가 하나도 없으면 꺼져있는 창으로 스킵한다.
			if(table_doctor_ids.Count == 0)
				return;

			// Shuffling and then taking index 0 picks one of the collected doctors at random.
			table_doctor_ids.Shuffle();

			tableDoctor = ExcelAgent.GetTableDoctor(table_doctor_ids[0]);
		}

		// On the early return above, the texture is not assigned and keeps whatever it held
		// before.
		s_team_doctor.mainTexture = UISupportAgent.LoadTeamDoctorIcon(tableDoctor);
	}

	private void SetText() {
		string[] texts = LocalAchieveManager.Inst.GetText();
		if(texts == null)
			return;

		for(int i = 0; i < texts.Length; i++) {
			que_msg.Enqueue(texts[i]);
		}

		msg_count = texts.Length;
		// The first message is shown with zero delay; each later one is chained from
		// Delayed_Change_Text.
		DelayFunCallScale.Inst.CallBack(Delayed_Change_Text, 0f, new DelayParam(), false);
	}

	private void Delayed_Change_Text(DelayParam obj) {
		l_msg.text = que_msg.Dequeue();

		// Each later message waits duration / msg_count: with 3 messages and a 3-second tween, the
		// text changes every second. The chain stops once the queue is empty.
		if(que_msg.Count > 0)
			DelayFunCallScale.Inst.CallBack(Delayed_Change_Text, tween_position.duration / msg_count, new DelayParam(), false);
	}
	#endregion

	public void OnCloseMenu() {
		InGameHelper.StopNGUITween(tween_position);

		l_msg.text = string.Empty;
	}


	public void OnGotoMailBox() {
		GlobalUIAgent.Inst.OpenMenu(MenuType.Menu_MailBox, MenuStyle.Floating);
		// Only the panels are disabled here; OnActivateMenu turns them back on the next time it
		// runs.
		SetPanelEnable(false);
	}


	private void SetPanelEnable(bool is_enable) {
		front_panel.enabled = is_enable;
		back_panel.enabled = is_enable;
	}
}
