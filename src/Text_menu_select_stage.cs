/*
 * Localizes the stage selection panel's title and its enter-game-ready button in Start. An
 * unassigned title label throws before the button label is set.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common; 

public class Text_menu_select_stage : MonoBehaviour {

	//========== local field variables ==========
	public UILabel _label_title;
	public UILabel _label_btn_enter_game_ready;

	//========== Work In Unity Event ==========
	void Start () {
		_label_title.text 				= 	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1010_stage_title);
		_label_btn_enter_game_ready.text = LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_enter_game_ready);
	
	}
}
