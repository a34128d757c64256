/*
 * Fills the coupon event popup's title, description and two buttons with localized text in Start.
 * The confirm button is read from the same title key as the heading, so both show one string.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

public class Text_menu_coupon_event : MonoBehaviour {

	public UILabel	_label_title_coupon_event;
	public UILabel	_label_description_coupon_event;
	public UILabel	_label_btn_cancel;
	public UILabel _label_btn_confirm;

		
	// Use this for initialization
	void Start () {
		_label_title_coupon_event.text		= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Coupon_Event_Title);
		_label_description_coupon_event.text		= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Coupon_Event_Description);
		_label_btn_cancel.text								= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Comon_Btn_Cancel);
		_label_btn_confirm.text								= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Coupon_Event_Title);
	}
	
}
