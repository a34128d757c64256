using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

/// <summary>
/// Labels the pause popup that asks whether to leave the game.
/// </summary>
public class Text_menu_pause_panel : MonoBehaviour {

	//========== local field variables ==========
	public UILabel _label_title;
	public UILabel _label_text_context;

	public UILabel _label_btn_exit;
	public UILabel _label_btn_continue;

	//========== Work In Unity Event ==========
	void Start () {
		_label_title.text 				= 	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_950_popup_pause_game_title);
		_label_text_context.text 	= 	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_951_ask_stop_game_are_you_want_to_exit);

		// The exit button key shares the number 951 with the question text above, so both labels
		// show the same row.
		_label_btn_exit.text 			= 	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_951_ask_stop_game_btn_exit);
		_label_btn_continue.text 		= 	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_953_ask_stop_game_btn_cotinue);
	
	}

}
