/*
 * Writes localized strings into the mailbox panel when Unity starts this component: the title, the
 * empty-mailbox sign, the confirm buttons and the reward item names. The main panel and the
 * message popup share confirm key 929. The reward popup's confirm button uses a separate key,
 * text_44_confirm, so its wording can differ from the other two.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

public class Text_menu_mailbox : MonoBehaviour {

	//========== local field variables ==========
	public UILabel _label_title;
	public UILabel _label_no_message_sign;
	public UILabel _label_btn_confirm;


	public UILabel _label_btn_confirm_in_msg_popup;
	public UILabel _label_coin_name;
	public UILabel _label_ticket_name;
	public UILabel _label_energy_name;
	public UILabel _label_free_team_doctor_ticket_name;
	public UILabel _label_btn_confirm_in_reward_popup;

	//========== Work In Unity Event ==========
	void Start () {
		_label_title.text 										= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_902_mail_box);
		_label_no_message_sign.text 							= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_945_no_message_sign);
		_label_btn_confirm.text 								= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_929_confirm);
		_label_btn_confirm_in_msg_popup.text 					= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_929_confirm);
		// From here on the lookups go through LocalizeAgent.instance rather than
		// LocalizeAgent.Inst, as written, each still taking a KeyTableEnum key.
		_label_coin_name.text 									= LocalizeAgent.instance.GetTextForUIText(KeyTableEnum.text_main_933_coin_name); 
		_label_ticket_name.text 								= LocalizeAgent.instance.GetTextForUIText(KeyTableEnum.text_main_ticket_name);
		_label_energy_name.text 								= LocalizeAgent.instance.GetTextForUIText(KeyTableEnum.text_main_932_energy_name);
		_label_free_team_doctor_ticket_name.text 				= LocalizeAgent.instance.GetTextForUIText(KeyTableEnum.text_main_1015_admin_reward_get_free_team_doctor_ability_ticket);
		_label_btn_confirm_in_reward_popup.text 				= LocalizeAgent.instance.GetTextForUIText(KeyTableEnum.text_44_confirm);
	}


}
