/*
 * Sets the shop title and its player, coin and package tab labels in Start. The title reuses key
 * 912 from the lobby shop button, the player tab reuses key 909, and the coin tab reuses the coin
 * name key 933.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

public class Text_menu_shop : MonoBehaviour {

	//========== local field variables ==========
	public UILabel _label_title;
	public UILabel _label_tab_player;
	public UILabel _label_tab_coin;
	public UILabel _label_tab_package;

	//========== Work In Unity Event ==========
	void Start () {
		_label_title.text 					= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_912_shop);
		_label_tab_player.text 				= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_909_player_management);
		_label_tab_coin.text 				= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_933_coin_name);
		_label_tab_package.text 			= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1298_package);		
	
	}

}
