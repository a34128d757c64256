/*
 * Acts as the tutorial state of the team doctor guide. On Enter it shows the curtain and slides
 * the doctor in. Once the tween ends, it shows the mal_pung_sun sprites and the first tutorial
 * talk line. Each touch then advances along the next_string_id chain. When the chain ends at 0, it
 * slides the doctor out and closes the menu. Exit reports the end of the UI tutorial.
 */
using Syrorex.Common;

using System;
using UnityEngine;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

[System.Serializable]
public class TeamDoctorGuideTutorial : State, ITouchable {
	public GameObject curtain;
	public UILabel l_msg;
	public TweenPosition tween_doctor;
	public UISprite[] mal_pung_sun;

	/// <summary>
	/// Stays false from Enter until the first line is shown, so taps during the slide-in are
	/// ignored.
	/// </summary>
	private bool is_touch_ready;
	private ZaltaRix.SoccerKingLeague.Common.TableObject.TableStringTalk curTableStringTalk;

	protected override void DoInit() {

	}

	protected override void DoEnter() {
		is_touch_ready = false;
		if(!curtain.activeSelf)
			curtain.SetActive(true);

		InGameHelper.PlayNGUITween(tween_doctor);

		SetMalpungSun(false);
		l_msg.text = string.Empty;

		DelayFunCallScale.Inst.CallBack(Delayed_MalpungSun_Visible, tween_doctor.duration + tween_doctor.delay, new DelayParam(), false);
	}

	private void SetMalpungSun(bool enabled) {
		for(int i = 0; i < mal_pung_sun.Length; i++) {
			mal_pung_sun[i].enabled = enabled;
		}
	}

	private void Delayed_MalpungSun_Visible(DelayParam obj) {
		SetMalpungSun(true);

		is_touch_ready = true;
		curTableStringTalk = ExcelAgent.GetTableStringTalk(KeyTableEnum.LIT_TEAM_DOCTOR_TUTORIAL);

		ShowText();
	}


	protected override void DoProcess() {
	}

	/// <summary>
	/// Runs when Menu_TeamDoctorGuide changes state or closes the menu.
	/// </summary>
	protected override void DoExit() {
		UISupportAgent.OnUITutorialEnd();
	}

	#region Touch Event System
	public void TouchEvent(int touchID) {
		if(!is_touch_ready)
			return;

		// A next_string_id of 0 marks the last line. The doctor then slides out, and the menu
		// closes after the reverse tween's delay plus duration.
		if(curTableStringTalk.next_string_id == 0) {
			tween_doctor.PlayReverse();
			SetMalpungSun(false);
			l_msg.text = string.Empty;

			DelayFunCallScale.Inst.CallBack(Delayed_Guide_End, tween_doctor.duration + tween_doctor.delay, new DelayParam(), false);
		} else {
			curTableStringTalk = ExcelAgent.GetTableStringTalk(curTableStringTalk.next_string_id);
			ShowText();
		}
	}

	private void Delayed_Guide_End(DelayParam obj) {
		GlobalUIAgent.instance.CloseMenu(this.gameObject);
	}

	private void ShowText() {
		l_msg.text = LocalizeAgent.Inst.GetTextForTalk(curTableStringTalk.string_id);
	}
	#endregion
}
