using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common; 

/// <summary>
/// The team doctor screen title reuses the lobby's team doctor key.
/// </summary>
public class Text_menu_team_doctor_management : MonoBehaviour {

	//========== local field variables ==========
	public UILabel _label_title;
	
	//========== Work In Unity Event ==========
	void Start () {
		_label_title.text 									= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.text_main_907_team_doctor);
	
	}

}
