/*
 * Sets the custom mission selection panel's title from localized key 1030 once, when Unity calls
 * Start on this component.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common; 

public class Text_menu_select_custom_mission : MonoBehaviour {

	//========== local field variables ==========
	public UILabel _label_title;
	
	//========== Work In Unity Event ==========
	void Start () {
		_label_title.text 				= 	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1030_custom_mission_subtitle);
	
	}
}
