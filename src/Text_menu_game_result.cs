/*
 * Localizes the static captions of the game result screen once in Start, for both its win panel
 * and its lose panel. Win and lose rows that mean the same thing are fed the same KeyTableEnum
 * key, so the two panels stay worded alike. The lose panel has no bonus rows and no win reward
 * row. All strings come from LocalizeAgent.Inst, and the values next to the captions are not
 * written here.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

public class Text_menu_game_result : MonoBehaviour {

	/// <summary>
	/// Win panel labels. Each must be assigned in the Inspector, since Start writes to all of them.
	/// </summary>
	public UILabel	_label_goal_in_win_panel;
	public UILabel	_label_ultarsoot_in_win_panel;
	public UILabel	_label_get_star_in_win_panel;
	
	/// <summary>
	/// The bonus rows for time, no-miss and perfect shots exist on the win panel only.
	/// </summary>
	public UILabel	_label_time_bonus_in_win_panel;
	public UILabel	_label_nomiss_bonus_in_win_panel;
	public UILabel	_label_perfect_shoot_in_win_panel;
	
	public UILabel	_label_point_sum_in_win_panel;
	public UILabel	_label_get_coin_in_win_panel;
	public UILabel	_label_win_reward_in_win_panel;
	public UILabel	_label_team_doctor_buff_in_win_panel;
	public UILabel	_label_reward_earned_in_win_panel;
	
	public UILabel	_label_btn_go_to_lobby_in_win_panel;
	public UILabel	_label_btn_continue_in_win_panel;


	/// <summary>
	/// The lose panel labels mirror the win panel's, minus the bonus rows, the win reward row and
	/// the continue button.
	/// </summary>
	public UILabel	_label_goal_in_lose_panel;
	public UILabel	_label_ultarsoot_in_lose_panel;
	public UILabel	_label_get_star_in_lose_panel;
	
	public UILabel	_label_point_sum_in_lose_panel;
	public UILabel	_label_get_coin_in_lose_panel;
	public UILabel	_label_team_doctor_buff_in_lose_panel;
	public UILabel	_label_reward_earned_in_lose_panel;
	
	public UILabel	_label_btn_go_to_lobby_in_lose_panel;
	public UILabel _label_btn_retry_in_lose_panel;

	// Use this for initialization


	void Start () {

		// The win panel is filled first, so an exception on any unassigned label here also stops
		// the lose panel from being filled.
		_label_goal_in_win_panel.text			    	= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Game_Result_Goal);
		_label_ultarsoot_in_win_panel.text	    		= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Game_Result_Ultra_Soot);
		_label_get_star_in_win_panel.text  	  			= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Game_Result_GET_STARS);
		
		_label_time_bonus_in_win_panel.text     		= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Challenge_End_Bouns_Time);
		_label_nomiss_bonus_in_win_panel.text   		= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Challenge_End_Bouns_Miss);
		_label_perfect_shoot_in_win_panel.text  		= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Challenge_End_Bouns_Ultrashoot);
		
		_label_point_sum_in_win_panel.text 			    	= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Challenge_End_Point_Sum);
		_label_get_coin_in_win_panel.text 			    = LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Game_Result_GET_COINS);
		
		// The win reward row uses the shared result reward key, which the daily mission result
		// screen also uses.
		_label_win_reward_in_win_panel.text			    	= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Result_Reward);
		_label_team_doctor_buff_in_win_panel.text			    	= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Result_Doctor_Doubling);
		_label_reward_earned_in_win_panel.text 			    	= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Challenge_End_Sum_Reward);
		
		_label_btn_go_to_lobby_in_win_panel.text 	    		= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Comon_Btn_Game_BackToMain);
		// The continue button uses the keep-going key; the lose panel offers retry instead.
		_label_btn_continue_in_win_panel.text 		    	= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Comon_Btn_Keep_Going);

		// The lose panel repeats the win panel keys row for row, so a key change on one panel
		// needs the same change on the other.
		_label_goal_in_lose_panel.text			    		= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Game_Result_Goal);
		_label_ultarsoot_in_lose_panel.text	    			= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Game_Result_Ultra_Soot);
		_label_get_star_in_lose_panel.text 	    			= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Game_Result_GET_STARS);
		
		_label_point_sum_in_lose_panel.text 			    	= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Challenge_End_Point_Sum);
		_label_get_coin_in_lose_panel.text 			    = LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Game_Result_GET_COINS);
		_label_team_doctor_buff_in_lose_panel.text			    		= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Result_Doctor_Doubling);
		_label_reward_earned_in_lose_panel.text 			    	= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Challenge_End_Sum_Reward);
		
		_label_btn_go_to_lobby_in_lose_panel.text 	    	= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Comon_Btn_Game_BackToMain);
		// Retry is the lose panel's counterpart to the continue button.
		_label_btn_retry_in_lose_panel.text 			    = LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Comon_Btn_Game_Retry);
	}
	
}
