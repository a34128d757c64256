/*
 * Fills the lobby screen's fixed labels with localized text once, when Unity calls Start on this
 * component. Each UILabel field is wired in the Inspector. Start asks LocalizeAgent.Inst for the
 * string of one KeyTableEnum key and writes it to that label's text. Nothing here sets the labels
 * again, so a language change after Start leaves them showing the strings they got at start.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

public class Text_menu_lobby : MonoBehaviour {

	//========== local field variables ==========
	public UILabel _label_leader_board;
	public UILabel _label_achieve;
	public UILabel _label_mail_box;
	public UILabel _label_setting;
	public UILabel _label_google_login;

	public UILabel _label_trainer;
	public UILabel _label_scout_trainer_text;

	public UILabel _label_team_doctor;
	public UILabel _label_scout_team_doctor_text;

	public UILabel _label_btn_player_management;

	public UILabel _label_btn_trainer;
	public UILabel _label_btn_team_doctor;

	public UILabel _label_btn_enter_league_game;
	public UILabel _label_btn_enter_mission;
	public UILabel _label_btn_shop;

	//========== Work In Unity Event ==========
	void Start () {
		// Assignments run top to bottom. If any field is left unassigned in the Inspector, its
		// line throws a NullReferenceException and every label after it keeps whatever text the
		// scene gave it.
		_label_leader_board.text 							= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_900_leader_board); 
		_label_achieve. text 								= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_901_achieve); 
		_label_mail_box. text 								= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_902_mail_box); 
		_label_setting. text 								= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_903_setting);
		_label_google_login.text 							= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_904_google_login);

		_label_trainer. text 								= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_905_trainer); 
		_label_scout_trainer_text. text 					= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_906_scout_trainer_text);
		_label_team_doctor. text 							= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_907_team_doctor); 
		_label_scout_team_doctor_text.text 					= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_908_scout_team_doctor_text);
		_label_btn_player_management.text 					= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_909_player_management);

		// These two buttons reuse keys 905 and 907 from the trainer and team doctor headline
		// labels above, so editing those rows changes both the headline and the button.
		_label_btn_trainer. text 							= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_905_trainer); 
		_label_btn_team_doctor. text 						= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_907_team_doctor); 

		_label_btn_enter_league_game.text 					= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_910_enter_league_mode);
		_label_btn_enter_mission.text 						= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_911_enter_mission_mode);
		_label_btn_shop.text 								= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_912_shop);
	
	}

}
