/*
 * Fills the settings panel's captions with localized text when Unity calls Start. These are the
 * subtitle, the music, effect sound, notification and vibration options, and the save data,
 * recover data, coupon and confirm buttons. The text is written once, and no option state is read
 * or changed here.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

public class Text_menu_setting : MonoBehaviour {

	//========== local field variables ==========
	public UILabel _label_sub_title;
	public UILabel _label_play_music;
	public UILabel _label_play_effect_sound;
	public UILabel _label_notification;
	public UILabel _label_vibration;

	public UILabel _label_btn_save_data;
	/// <summary>
	/// The field is spelled _lable_btn_recover_data, so Inspector wiring and any script reference
	/// must use that exact spelling.
	/// </summary>
	public UILabel _lable_btn_recover_data;
	public UILabel _label_btn_coupon_event;
	public UILabel _label_btn_confirm;
	

	//========== Work In Unity Event ==========
	void Start () {
		_label_sub_title.text 				= 	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1011_setting_subtitle);
		_label_play_music.text 				= 	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1012_setting_playing_music);
		_label_play_effect_sound.text 		= 	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1013_setting_playing_effect_sound);
		_label_notification.text 			= 	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1014_setting_notification);
		_label_vibration.text 				= 	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1015_setting_vibration);

		_label_btn_save_data.text 			= 	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1102_setting_btn_save_data);
		_lable_btn_recover_data.text 		= 	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1101_setting_btn_recover_data);
		// The coupon button reuses the coupon title key 1241 rather than a key of its own.
		_label_btn_coupon_event.text 		= 	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1241_admin_coupon_title);
		_label_btn_confirm.text 			= 	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_929_confirm);
	
	}

}
