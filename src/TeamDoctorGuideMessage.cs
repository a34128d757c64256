/*
 * Acts as the message state of the team doctor guide. On Enter it hides the curtain and slides the
 * doctor in. Once the tween ends, it shows the mal_pung_sun sprites and one random achievement
 * talk line. After 1.5 s it clears them and plays the slide in reverse, then closes the menu when
 * that reverse tween ends. Touches are ignored.
 */
using Syrorex.Common;

using System;
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

[System.Serializable]
public class TeamDoctorGuideMessage : State, ITouchable {
	public GameObject curtain;
	public UILabel l_msg;
	public TweenPosition tween_doctor;
	public UISprite[] mal_pung_sun;

	protected override void DoInit() {

	}

	protected override void DoEnter() {
		if(curtain.activeSelf)
			curtain.SetActive(false);

		InGameHelper.PlayNGUITween(tween_doctor);

		SetMalpungSun(false);
		l_msg.text = string.Empty;

		// The wait equals the tween's delay plus its duration, so the line appears only after the
		// doctor has finished sliding in.
		DelayFunCallScale.Inst.CallBack(Delayed_MalpungSun_Visible, tween_doctor.duration + tween_doctor.delay, new DelayParam(), false);
	}

	private void SetMalpungSun(bool enabled) {
		for(int i = 0; i < mal_pung_sun.Length; i++) {
			mal_pung_sun[i].enabled = enabled;
		}
	}

	private void Delayed_MalpungSun_Visible(DelayParam obj) {
		SetMalpungSun(true);

		// Random.Range with ints excludes the upper bound, so rand is 0 to 18. The loop follows
		// next_string_id that many steps from LIT_ACHIEVE_TEXT: rand 2 shows the third line in the
		// chain.
		int rand = UnityEngine.Random.Range(0, 19);

		TableStringTalk curTable = ExcelAgent.GetTableStringTalk(KeyTableEnum.LIT_ACHIEVE_TEXT);
		for(int i = 0; i < rand; i++) {
			curTable = ExcelAgent.GetTableStringTalk(curTable.next_string_id);
		}

		l_msg.text = LocalizeAgent.Inst.GetTextForTalk(curTable.string_id);

		DelayFunCallScale.Inst.CallBack(Delayed_Invisible, 1.5f, new DelayParam(), false);
	}

	private void Delayed_Invisible(DelayParam obj) {
		tween_doctor.PlayReverse();
		SetMalpungSun(false);
		l_msg.text = string.Empty;

		// Waits the same delay plus duration for the reverse slide to finish before closing.
		DelayFunCallScale.Inst.CallBack(Delayed_Guide_End, tween_doctor.duration + tween_doctor.delay, new DelayParam(), false);
	}

	private void Delayed_Guide_End(DelayParam obj) {
		GlobalUIAgent.instance.CloseMenu(this.gameObject);
	}


	protected override void DoProcess() {
	}

	protected override void DoExit() {

	}

	#region Touch Event System
	public void TouchEvent(int touchID) {
	}
	#endregion
}
