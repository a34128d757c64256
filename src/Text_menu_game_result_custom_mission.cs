/*
 * Localizes the static captions of the custom mission result screen once in Start, for a win panel
 * and a lose panel with fourteen labels each. Unlike the plain game result screen, both panels
 * carry pass, attack, play point, mission and special reward rows. Every row on one panel is given
 * the same KeyTableEnum key as its counterpart on the other. The only difference is the last
 * button: continue on the win panel, retry on the lose panel. All text comes from
 * LocalizeAgent.Inst.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

public class Text_menu_game_result_custom_mission : MonoBehaviour {

	/// <summary>
	/// Win panel labels, assigned in the Inspector; Start writes to all fourteen.
	/// </summary>
	public UILabel    _label_get_star_in_win_panel;
	public UILabel    _label_get_coin_in_win_panel;
	public UILabel    _label_pass_in_win_panel;
	public UILabel    _label_attack_in_win_panel;
	public UILabel    _label_goal_in_win_panel;
	public UILabel    _label_ultarsoot_in_win_panel;
	public UILabel    _label_play_point_in_win_panel;
	public UILabel    _label_mission_condition_in_win_panel;
	public UILabel    _label_mission_clear_bonus_in_win_panel;
	public UILabel _label_point_sum_in_win_panel;
	public UILabel _label_reward_earned_in_win_panel;
	public UILabel _label_reward_special_in_win_panel;
	public UILabel _label_btn_go_to_lobby_in_win_panel;
	public UILabel _label_btn_continue_in_win_panel;

	/// <summary>
	/// Lose panel labels, in the same order as the win panel. The ultra shot field here is named
	/// _label_ultarshoot_in_lose_panel, unlike the win field, so the Inspector wiring must match
	/// each name exactly as written.
	/// </summary>
	public UILabel    _label_get_star_in_lose_panel;
	public UILabel    _label_get_coin_in_lose_panel;
	public UILabel    _label_pass_in_lose_panel;
	public UILabel    _label_attack_in_lose_panel;
	public UILabel    _label_goal_in_lose_panel;
	public UILabel    _label_ultarshoot_in_lose_panel;
	public UILabel    _label_play_point_in_lose_panel;
	public UILabel    _label_mission_condition_in_lose_panel;
	public UILabel    _label_mission_clear_bonus_in_lose_panel;
	public UILabel _label_point_sum_in_lose_panel;
	public UILabel _label_reward_earned_in_lose_panel;
	public UILabel _label_reward_special_in_lose_panel;
	public UILabel _label_btn_go_to_lobby_in_lose_panel;
	public UILabel _label_btn_retry_in_lose_panel;


	// Use this for initialization
	void Start () {
		
		
		// An unassigned label throws here and halts the rest of Start, leaving every later label
		// unset, including the whole lose panel.
		_label_get_star_in_win_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Game_Result_GET_STARS) ;
		_label_get_coin_in_win_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Game_Result_GET_COINS);
		_label_pass_in_win_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Game_Result_Pass) ;
		_label_attack_in_win_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Game_Result_Attack) ;
		_label_goal_in_win_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Game_Result_Goal);
		_label_ultarsoot_in_win_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Game_Result_Ultra_Soot);
		_label_play_point_in_win_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Result_Point_Plug);
		// The mission condition row takes the mission purpose key, and the clear bonus row below
		// takes the mission condition key. The same pairing repeats on the lose panel.
		_label_mission_condition_in_win_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Daily_Mission_Mission_Prupose);
		_label_mission_clear_bonus_in_win_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Daily_Mission_Mission_Condition);
		_label_point_sum_in_win_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Challenge_End_Point_Sum) ;
		_label_reward_earned_in_win_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Challenge_End_Sum_Reward) ;
		// The special reward row uses the bonus reward key.
		_label_reward_special_in_win_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Game_Result_Bonus_Reward);
		
		// The win panel buttons are back to main and keep going.
		_label_btn_go_to_lobby_in_win_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Comon_Btn_Game_BackToMain) ;
		_label_btn_continue_in_win_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Comon_Btn_Keep_Going) ;
		
		// The lose panel rows reuse the win panel keys row for row, so editing a key on one panel
		// needs the matching edit on the other.
		_label_get_star_in_lose_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Game_Result_GET_STARS);
		_label_get_coin_in_lose_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Game_Result_GET_COINS);
		_label_pass_in_lose_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Game_Result_Pass);
		_label_attack_in_lose_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Game_Result_Attack) ;
		_label_goal_in_lose_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Game_Result_Goal) ;
		_label_ultarshoot_in_lose_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Game_Result_Ultra_Soot) ;
		_label_play_point_in_lose_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Result_Point_Plug) ;
		_label_mission_condition_in_lose_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Daily_Mission_Mission_Prupose) ;
		_label_mission_clear_bonus_in_lose_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Daily_Mission_Mission_Condition) ;
		_label_point_sum_in_lose_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Challenge_End_Point_Sum);
		_label_reward_earned_in_lose_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Challenge_End_Sum_Reward) ;
		_label_reward_special_in_lose_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Game_Result_Bonus_Reward) ;
		
		_label_btn_go_to_lobby_in_lose_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Comon_Btn_Game_BackToMain);
		// Retry takes the place of keep going as the lose panel's second button.
		_label_btn_retry_in_lose_panel.text =  LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_Comon_Btn_Game_Retry) ;
	}
	
}
