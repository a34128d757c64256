/*
 * Localizes the buttons of a team-member purchase flow in Start, taking each string from
 * LocalizeAgent.Inst by KeyTableEnum key. The assignments run top to bottom, so one unassigned
 * label throws and leaves every later label unchanged.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

public class Text_menu_buy_team_member : MonoBehaviour {


	public UILabel	_label_btn_canceal_in_ask_buy_panel;
	public UILabel	_label_btn_one_btn_set_confirm_in_succsee_buying_panel;	
	public UILabel	_label_btn_confirm_in_success_buying_panel;
	public UILabel	_label_btn_enter_team_in_success_buying_panel;
	public UILabel _label_btn_first_sale;

	// Use this for initialization
	void Start () {

		_label_btn_canceal_in_ask_buy_panel.text									= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Comon_Btn_Cancel);
		// This label gets the same confirm key as the success-panel confirm button below, so the
		// one-button and two-button success layouts read alike.
		_label_btn_one_btn_set_confirm_in_succsee_buying_panel.text					= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Comon_Btn_Confirm);

		_label_btn_confirm_in_success_buying_panel.text								= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Comon_Btn_Confirm);
		_label_btn_enter_team_in_success_buying_panel.text							= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Land_Of_Team);

		_label_btn_first_sale.text														= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Comon_First_Sale) ;
	}
	
}
