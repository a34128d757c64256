/*
 * Sets a subtitle, body text and button label in Start from three consecutive numeric text keys,
 * read through LocalizeAgent.instance rather than KeyTableEnum members.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

public class Text_menu_autosave_selection : MonoBehaviour {

	public UILabel	_label_sub_title;
	public UILabel	_label_context;
	public UILabel	_label_btn_label;

	// Use this for initialization
	void Start () {
		_label_sub_title.text		= LocalizeAgent.instance.GetTextForUIText(2301+0);
		_label_context.text			= LocalizeAgent.instance.GetTextForUIText(2302+0);
		_label_btn_label.text		= LocalizeAgent.instance.GetTextForUIText(2303+0);
	}
	
}
