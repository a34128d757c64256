/*
 * Localizes the buttons of the lease-end popup and its follow-up purchase panels once in Start.
 * Both cancel buttons share the common cancel key.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

public class Text_menu_end_lease_player_free : MonoBehaviour {

	public UILabel	_label_btn_cancel_in_default_panel;
	public UILabel	_label_btn_confirm_in_default_panel;
	public UILabel	_label_btn_cancel_in_ask_buying_panel;
	public UILabel	_label_first_buying_sale;
	public UILabel	_label_btn_confirm_in_success_buying_panel;


	// Use this for initialization
	void Start () {
			

		_label_btn_cancel_in_default_panel.text			= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Comon_Btn_Cancel);
		// The default panel's confirm button uses the lease-end continue key, not the common
		// confirm key used by the success panel below.
		_label_btn_confirm_in_default_panel.text		= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_LeaseEnd_Continue);

		_label_btn_cancel_in_ask_buying_panel.text		= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Comon_Btn_Cancel);
		_label_first_buying_sale.text					= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Comon_First_Sale);
		_label_btn_confirm_in_success_buying_panel.text	= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Comon_Btn_Confirm);

	}
	
}
