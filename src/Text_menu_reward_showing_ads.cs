using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

/// <summary>
/// Only the confirm button here needs localized text.
/// </summary>
public class Text_menu_reward_showing_ads : MonoBehaviour {

	//========== local field variables ==========
	public UILabel _label_btn_confirm;

	//========== Work In Unity Event ==========
	void Start () {
		_label_btn_confirm.text 				= 	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_929_confirm);
	
	}
}
