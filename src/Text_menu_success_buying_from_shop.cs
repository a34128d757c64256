/*
 * Sets the purchase-success popup's confirm button caption from the shared confirm key 929 when
 * Unity calls Start.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

public class Text_menu_success_buying_from_shop : MonoBehaviour {

	//========== local field variables ==========
	public UILabel _label_btn_confirm;
	

	//========== Work In Unity Event ==========
	void Start () {

		_label_btn_confirm.text 				= 	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_929_confirm);
	
	}

}
