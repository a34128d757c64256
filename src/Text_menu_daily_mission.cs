/*
 * Localizes the static captions and buttons of the daily mission menu once in Start, reading every
 * string from LocalizeAgent.Inst by KeyTableEnum key. It writes text only to labels wired in the
 * Inspector, and the mission values shown beside these captions are not written by this component.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

public class Text_menu_daily_mission : MonoBehaviour {

	public UILabel	_label_title_mission;
	public UILabel 	_label_btn_daily_mission_reward;
	public UILabel 	_label_clear_explanation;
	public UILabel 	_label_not_clear_explanation;
	public UILabel 	_label_next_to_mission;
	public UILabel 	_label_mission_purpose;
	public UILabel  _label_mission_additional_rule;
	public UILabel  _label_mission_reward;

	public UILabel 	_label_btn_easy;
	public UILabel 	_label_btn_normal;
	public UILabel 	_label_btn_hard;
	public UILabel 	_label_btn_start_game;
	// Use this for initialization
	void Start () {

		_label_title_mission.text 				= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Daily_Mission_Title);
		// The reward button label is filled from the help key.
		_label_btn_daily_mission_reward.text			= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Daily_Mission_Help);
		_label_clear_explanation.text 			= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Daily_Mission_Clear);
		_label_not_clear_explanation.text = LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Daily_Mission_Not_Clear);
		// Appends a literal " :" after the looked-up text, so a string "Next" shows as "Next :";
		// this separator is the same in every language.
		_label_next_to_mission.text 			= string.Format("{0} :",LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Daily_Mission_Next_Mission)) ;
		_label_mission_purpose.text 			= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Daily_Mission_Mission_Prupose);
		_label_mission_additional_rule.text 	= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Daily_Mission_Condition);
		_label_mission_reward.text 				= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Result_Reward);

		// The three difficulty buttons each have their own key.
		_label_btn_easy.text					= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Daily_Mission_BTN_Easy);
		_label_btn_normal.text 					= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Daily_Mission_BTN_Normal);
		_label_btn_hard.text 					= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Daily_Mission_BTN_Hard);
		// The start button shares the common game-start key used on other screens.
		_label_btn_start_game.text 				= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Comon_Btn_Game_Start);
	}
	
}
