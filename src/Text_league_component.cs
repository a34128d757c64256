/*
 * Sets the league screen's catchphrase, best-score caption and two enter buttons from localized
 * keys once in Start.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

public class Text_league_component : MonoBehaviour {

	public UILabel _label_catchphrase;
	public UILabel	_label_total_best_score;
	public UILabel	_label_btn_enter_league_in_unlock;
	public UILabel	_label_btn_enter_league_in_lock;

	// Use this for initialization
	void Start () {
		_label_catchphrase.text			= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_League_Catchphrase);
		_label_total_best_score.text				= LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_League_Record) ;

		// One lookup feeds both enter buttons, so the locked and unlocked variants show the same
		// text.
		_label_btn_enter_league_in_unlock.text	= _label_btn_enter_league_in_lock.text				= LocalizeAgent.Inst.GetTextForUIText (KeyTableEnum.S_League_Go_To) ;

	}
	
}
