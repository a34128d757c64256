/*
 * Localizes the button captions of a message box with a one-button and a two-button layout. Labels
 * for both layouts are set in the same Start call, and both confirm buttons share key 929.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

public class Text_menu_msgbox : MonoBehaviour {

	//========== local field variables ==========
	public UILabel _label_btn_confirm_in_one_btn_set;
	public UILabel _label_btn_confirm_in_two_btn_set;
	public UILabel _label_btn_cancel_in_two_btn_set;
	

		//========== Work In Unity Event ==========
	void Start () {
		_label_btn_confirm_in_one_btn_set.text 					= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_929_confirm);
		_label_btn_confirm_in_two_btn_set.text 					= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_929_confirm);
		_label_btn_cancel_in_two_btn_set.text 					= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_930_cancle);
	}
}
