/*
 * Fills the pre-game screen's captions and buttons with localized strings once in Start, each read
 * from LocalizeAgent.Inst by KeyTableEnum key. The assignments run top to bottom, so one
 * unassigned label throws and leaves every later label unchanged.
 */
using UnityEngine;

using ZaltaRix.SoccerKingLeague.Common;

public class Text_menu_game_ready : MonoBehaviour {

	public UILabel	_label_title;
	public UILabel	_label_clear_rank;
	public UILabel	_label_user_high_score;

	public UILabel	_label_team_sub_title;

	public UILabel	_Label_btn_player;
	public UILabel	_label_btn_trainer;
	public UILabel	_label_btn_team_doctor;

	public UILabel	_label_trainer;
	public UILabel  _label_team_doctor;

	public UILabel _label_team_doctor_buying_context;

	public UILabel _label_buy_item_title;
	public UILabel _label_suggest_buy_item;

	public UILabel _label_btn_enter_game;

	// Use this for initialization
	void Start () {

		// The title reuses the game-start button key rather than a title-specific one.
		_label_title.text 				= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Comon_Btn_Game_Start);
		_label_clear_rank.text 			= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Challenge_Rank);
		_label_user_high_score.text 	= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Challenge_Record);
		_label_team_sub_title.text 		= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Game_Ready_Select_Member);

		// The tab buttons and the staff captions set below share keys, so the trainer tab and
		// trainer caption show identical text, and likewise for the doctor.
		_Label_btn_player.text 			= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Game_Ready_PLAYER);
		_label_btn_trainer.text 		= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Game_Ready_COACH);
		_label_btn_team_doctor.text 	= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Game_Ready_DOCTOR);
		_label_trainer.text 			= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Game_Ready_COACH);
		_label_team_doctor.text		 	= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Game_Ready_DOCTOR);

		_label_team_doctor_buying_context.text = LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Game_Ready_Buy_DOCTOR);

		// The shop prompt and the item recommendation caption are separate keys.
		_label_buy_item_title.text 		= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Game_Ready_Tap_For_Go_To_Shop);
		_label_suggest_buy_item.text 	= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Recommendation_Item);

		// The enter-game button has its own key, separate from the game-start text used for the
		// title.
		_label_btn_enter_game.text 		= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Game_Ready_Btn_Enter_Game);
	}

}
