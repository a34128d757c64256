/*
 * Localizes the ad-watching consent prompt in Start: the message text, the reject button and the
 * watch-ad button, each from its own key (1175, 1176 and 1177).
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

public class Text_menu_show_ad_ask : MonoBehaviour {

	//========== local field variables ==========
	public UILabel _label_text_msg;
	public UILabel _label_btn_reject;
	public UILabel _label_btn_look_ad;

	//========== Work In Unity Event ==========
	void Start () {
		_label_text_msg.text 				= 	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1175_ad_watching_reward_consent_msg);
		_label_btn_reject.text 				= 	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1176_ad_watching_reward_btn_reject);
		_label_btn_look_ad.text 			= 	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1177_ad_watching_reward_btn_watch_ad);

	}

}
