/*
 * Fills the mission progress panel's labels with localized text once in Start: a title, a
 * description, a subtitle for each difficulty and a confirm button. The easy, normal and hard rows
 * each have their own subtitle key. All three honor point labels read the same key 973, so one
 * translated row sets all three.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

public class Text_menu_mission_progress : MonoBehaviour {

	//========== local field variables ==========
	public UILabel _label_title_mission_progress;
	public UILabel _label_description_mission_progress;
	public UILabel _label_subtitle_mission_easy;
	public UILabel _label_honor_point_mission_easy;
	public UILabel _label_subtitle_mission_normal;
	public UILabel _label_honor_point_mission_normal;
	public UILabel _label_subtitle_mission_hard;
	public UILabel _label_honor_point_mission_hard;

	public UILabel _label_btn_confirm;

	//========== Work In Unity Event ==========
	void Start () {
		// An unassigned label field throws here and stops the remaining assignments, leaving those
		// labels with their scene text.
		_label_title_mission_progress.text 					= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1031_mission_subtitle);
		_label_description_mission_progress.text 			= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1034_mission_description);
		_label_subtitle_mission_easy.text 					= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1037_mission_easy);
		_label_honor_point_mission_easy.text 				= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_973_honor_point);
		_label_subtitle_mission_normal.text 				= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1038_mission_normal);
		_label_honor_point_mission_normal.text 				= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_973_honor_point);
		_label_subtitle_mission_hard.text 					= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1039_mission_hard);
		_label_honor_point_mission_hard.text 				= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_973_honor_point);

		_label_btn_confirm.text								= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_929_confirm);
	
	}


}
