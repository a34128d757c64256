/*
 * Gives the unlock info popup's single confirm button the shared confirm key 929, set once in
 * Start.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

public class Text_menu_unlock_info : MonoBehaviour {

	//========== local field variables ==========
	public UILabel _label_btn_confirm_in_one_btn_set;
	

	//========== Work In Unity Event ==========
	void Start () {
		_label_btn_confirm_in_one_btn_set.text 					= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_929_confirm);
	
	}
}
