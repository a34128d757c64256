/*
 * Puts localized text on the player management panel when Unity calls Start: the title, the main
 * and sub match buttons, the first-sale notices and the go-to-shop buttons. The labels stand for
 * several player states, but the text does not vary by state here. Both first-sale labels get key
 * 1120, and all three go-to-shop buttons get key 1045, so different wording for each state would
 * need different keys.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

public class Text_menu_player_management : MonoBehaviour {

	//========== local field variables ==========
	public UILabel _label_title;
	

	public UILabel _label_btn_main_match;
	public UILabel _label_btn_sub_match;

	public UILabel _label_text_first_sale;			// 이 선수는 리스를 받았고 첫 세일도가 적용중인 상태
	public UILabel _label_text_first_sale_for_lease_player;	// 선수 구매하면 첫 50% 할인
	public UILabel _label_btn_go_to_shop_possessed_with_lease;		// 상점에서 보자. 보유가능상태
	public UILabel _label_btn_go_to_shop_not_possessed_able_to_buy;			// 상점에서 보자. 보유불가상태
	public UILabel _label_btn_go_to_shop_not_possessed_disable_to_buy;			// 상점에서 보자. 보유불가상태

	//========== Work In Unity Event ==========
	void Start () {
		_label_title.text 									= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_991_player_management_title); 
		_label_btn_main_match.text 							= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1060_box_player_main_match);
		_label_btn_sub_match.text 							= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1061_box_player_sub_match);

		_label_text_first_sale.text							= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1120_avaliable_first_sale_for_buying);
		_label_text_first_sale_for_lease_player.text		= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_1120_avaliable_first_sale_for_buying);
		// These three lookups use LocalizeAgent.instance instead of the Inst used in the lines
		// above.
		_label_btn_go_to_shop_possessed_with_lease.text			= LocalizeAgent.instance.GetTextForUIText(KeyTableEnum.text_main_1045_lease_player_go_to_shop);
		_label_btn_go_to_shop_not_possessed_able_to_buy.text			= LocalizeAgent.instance.GetTextForUIText(KeyTableEnum.text_main_1045_lease_player_go_to_shop);
		_label_btn_go_to_shop_not_possessed_disable_to_buy.text			= LocalizeAgent.instance.GetTextForUIText(KeyTableEnum.text_main_1045_lease_player_go_to_shop);
	
	}

}
