/*
 * Sets localized captions on the buttons of a confirmation panel in Start. The two-button layout
 * gets confirm and cancel texts, and the one-button layout reuses the confirm text.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;
using ZaltaRix;

public class Text_ask_panel : MonoBehaviour {

	/// <summary>
	/// UI text keys, cast to KeyTableEnum when looked up.
	/// </summary>
	const int KEY_TEXT_CONFIRM = 2161;
	const int KEY_TEXT_CANCEL = 2162;

	public UILabel _label_btn_confirm_in_two_btn_set;
    public UILabel _label_btn_cancel_in_two_btn_set;
	public UILabel _label_btn_confirm_in_one_btn_set;


	// Use this for initialization
	void Start () {

		_label_btn_confirm_in_two_btn_set.text = LocalizeAgent.Inst.GetTextForUIText((KeyTableEnum)KEY_TEXT_CONFIRM);
		_label_btn_cancel_in_two_btn_set.text = LocalizeAgent.Inst.GetTextForUIText((KeyTableEnum)KEY_TEXT_CANCEL);
		_label_btn_confirm_in_one_btn_set.text = LocalizeAgent.Inst.GetTextForUIText((KeyTableEnum)KEY_TEXT_CONFIRM);

	}

}
