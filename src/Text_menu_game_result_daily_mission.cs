/*
 * Localizes the static captions of the daily mission result screen once in Start, covering a win
 * panel and a lose panel of seven labels each. The two panels are given identical keys for their
 * matching rows. They differ only in the second button: keep going on the win panel, retry on the
 * lose panel. Every string is read from LocalizeAgent.Inst, and the assignments stop at the first
 * unassigned label.
 */
using UnityEngine;

using ZaltaRix.SoccerKingLeague.Common;

public class Text_menu_game_result_daily_mission : MonoBehaviour {


	/// <summary>
	/// Win panel labels; all must be assigned in the Inspector before Start runs.
	/// </summary>
	public UILabel    _label_mission_condition_in_win_panel;
	public UILabel    _label_coin_from_play_in_win_panel;
	public UILabel    _label_coin_from_win_reward_in_win_panel;
	public UILabel    _label_reward_in_win_panel;
	public UILabel _label_team_doctor_buff_in_win_panel;
	public UILabel _label_btn_return_to_main_in_win_panel;
	public UILabel _label_btn_continue_in_win_panel;

	/// <summary>
	/// Lose panel labels, laid out like the win panel's.
	/// </summary>
	public UILabel    _label_mission_condition_in_lose_panel;
	public UILabel    _label_coin_from_play_in_lose_panel;
	public UILabel    _label_coin_from_win_reward_in_lose_panel;
	public UILabel    _label_reward_in_lose_panel;
	public UILabel _label_team_doctor_buff_in_lose_panel;
	public UILabel _label_btn_return_to_main_in_lose_panel;
	public UILabel _label_btn_retry_in_lose_panel;

	// Use this for initialization
	void Start () {
		

		_label_mission_condition_in_win_panel.text	    	=  LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Daily_Mission_Mission_Prupose);
		_label_coin_from_play_in_win_panel.text 	    	=  LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Game_Result_GET_COINS) ;
		// The reward-from-win row uses the shared result reward key, and the total row below uses
		// the challenge sum reward key.
		_label_coin_from_win_reward_in_win_panel.text 	    =  LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Result_Reward);
		_label_reward_in_win_panel.text 			    		=  LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Challenge_End_Sum_Reward);
		_label_team_doctor_buff_in_win_panel.text 			    		=  LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Result_Doctor_Doubling);
		
	
		
		_label_btn_return_to_main_in_win_panel.text	    	=  LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Comon_Btn_Game_BackToMain) ;
		_label_btn_continue_in_win_panel.text 		    	=  LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Comon_Btn_Keep_Going);
		
		// lose
		_label_mission_condition_in_lose_panel.text	    	=  LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Daily_Mission_Mission_Prupose) ;
		// The lose rows repeat the win keys, so the coin-from-win-reward row is still captioned on
		// a lost game.
		_label_coin_from_play_in_lose_panel.text 	    	=  LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Game_Result_GET_COINS) ;
		_label_coin_from_win_reward_in_lose_panel.text 	    =  LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Result_Reward) ;
		_label_reward_in_lose_panel.text 			    		=  LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Challenge_End_Sum_Reward);
		_label_team_doctor_buff_in_lose_panel.text 			    		=  LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Result_Doctor_Doubling);
		
		_label_btn_return_to_main_in_lose_panel.text	    	=  LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Comon_Btn_Game_BackToMain);
		// Retry replaces keep going on the lose panel.
		_label_btn_retry_in_lose_panel.text 		    	=  LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Comon_Btn_Game_Retry);
	}
	
}
