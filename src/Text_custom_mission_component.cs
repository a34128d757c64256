/*
 * Fills four labels of a custom mission screen with localized strings in Start, each fetched from
 * LocalizeAgent.Inst by a KeyTableEnum key; an unassigned label throws there and leaves the later
 * labels unset.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;


public class Text_custom_mission_component : MonoBehaviour {

	public UILabel	_label_btn_enter;
	public UILabel _label_mission_target;
	public UILabel _label_restriction_condition;
	public UILabel	_label_best_record ;

	// Use this for initialization
	void Start () {
		_label_btn_enter.text	        = LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Comon_Btn_Game_Start);
		_label_mission_target.text      = LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Daily_Mission_Mission_Prupose);
		_label_restriction_condition.text       = LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Daily_Mission_Condition);
		_label_best_record.text        = LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Challenge_Record) ;

	}
	
}
