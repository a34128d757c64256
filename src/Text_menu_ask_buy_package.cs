/*
 * Localizes the cancel button of the purchase prompt and the confirm button of the success panel
 * once in Start, using the shared common button keys.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

public class Text_menu_ask_buy_package : MonoBehaviour {

	public UILabel	_label_btn_cancel_in_ask_buying_panel;
	public UILabel	_label_btn_confirm_in_success_buying_panel;
	// Use this for initialization
	void Start () {
		_label_btn_cancel_in_ask_buying_panel.text			= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Comon_Btn_Cancel);
		_label_btn_confirm_in_success_buying_panel.text		= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Comon_Btn_Confirm);

	}
	
}
