/*
 * Fills the load-autosave dialog's title, description and two buttons with localized text in
 * Start, reading through LocalizeAgent.instance.
 */
using UnityEngine;

using ZaltaRix.SoccerKingLeague.Common;

public class Text_menu_load_autosave_data : MonoBehaviour {

	public UILabel	_label_title;
	public UILabel 	_label_desc;

	public UILabel 	_label_btn_cancel;
	public UILabel 	_label_btn_confirm;

	// Use this for initialization
	void Start () {
		_label_title.text 				= LocalizeAgent.instance.GetTextForUIText(KeyTableEnum.S_Autosave_Title);
		// Joins the description and notice strings with one space via string.Format, so "A" and
		// "B" become "A B".
		_label_desc.text 			= string.Format("{0} {1}",LocalizeAgent.instance.GetTextForUIText(KeyTableEnum.S_Autosave_Load_Desc),LocalizeAgent.instance.GetTextForUIText(KeyTableEnum.S_Autosave_Load_Notice));
		_label_btn_cancel.text					= LocalizeAgent.instance.GetTextForUIText(KeyTableEnum.S_Comon_Btn_Cancel);
		_label_btn_confirm.text 					= LocalizeAgent.instance.GetTextForUIText(KeyTableEnum.S_Comon_Btn_Load);
	}
	
}
