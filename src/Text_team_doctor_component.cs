using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

/// <summary>
/// Labels one team doctor entry; each state of the button has its own label, and all of them are
/// filled whatever state is shown.
/// </summary>
public class Text_team_doctor_component : MonoBehaviour {

	//========== local field variables ==========
	public UILabel _label_btn_on_joining_team;		// 팀 가입중
	public UILabel _label_btn_enter_team;		// 팀 가입 가능한 상태
	public UILabel _label_catch_phrase_for_show_ad;	// 광고 보여주기 유도문구
	
	//========== Work In Unity Event ==========
	void Start () {
		_label_btn_on_joining_team.text 				= 	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_925_team_doctor_on_joining_team);
		_label_btn_enter_team.text						=	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_931_team_doctor_enter_team);
		// The ad phrase is set even when no ad offer is shown; its visibility is handled
		// elsewhere.
		_label_catch_phrase_for_show_ad.text 			= 	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1116_team_doctor_catch_phrase_for_show_ad_to_get_for_free);
	}
}
