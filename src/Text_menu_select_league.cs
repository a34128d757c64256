using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common; 

/// <summary>
/// Sets the league selection title; its key shares number 909 with player management.
/// </summary>
public class Text_menu_select_league : MonoBehaviour {

	//========== local field variables ==========
	public UILabel _label_title;

	//========== Work In Unity Event ==========
	void Start () {
		_label_title.text 				= 	LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_909_select_league_title);
		
	}

}
