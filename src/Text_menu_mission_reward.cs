/*
 * Sets the mission reward popup's honor point caption, clearing description and confirm button
 * from localized text when Unity calls Start. The honor point caption uses the same key 973 as the
 * mission progress panel.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

public class Text_menu_mission_reward : MonoBehaviour {

	//========== local field variables ==========
	public UILabel _label_honor_point;
	public UILabel _label_description_mission_reward;
	public UILabel _label_btn_confirm;
	

	//========== Work In Unity Event ==========
	void Start () {
		_label_honor_point.text 								= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_973_honor_point); 
		_label_description_mission_reward.text					= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1041_mission_description_for_clearing);
		_label_btn_confirm.text 									= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_929_confirm);
	
	}

}
