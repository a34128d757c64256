/*
 * Drives a three-page in-game controls tutorial: one background sprite plus a set of localized
 * labels, with each page showing a different subset of labels. Start fills every label's text,
 * shows page 0 and moves the page counter to 1. Each later Change call switches to the page the
 * counter names and then advances it. IsEnd reports when all pages have been passed. A caller is
 * expected to call Change on each tap until IsEnd is true, and only after Start has run.
 */
using UnityEngine;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;

public class IngameTutCommand : MonoBehaviour
{
	public UISprite s_back;

	public UILabel STRING_TUTORIAL_HP;
	public UILabel STRING_TUTORIAL_LEFT;
	public UILabel STRING_TUTORIAL_PAUSE;
	public UILabel STRING_TUTORIAL_RIGHT;
	public UILabel STRING_TUTORIAL_TOUCH_1;
	public UILabel STRING_TUTORIAL_ULTRASHOOT;
	public UILabel STRING_TUTORIAL_ULTRASHOOT_GAUGE;
	public UILabel STRING_TUTORIAL_TOUCH_2;
	public UILabel STRING_TUTORIAL_ATTACK;
	public UILabel STRING_TUTORIAL_TOUCH_3;
	public UILabel STRING_TUTORIAL_SHOOT;
	public UILabel STRING_TUTORIAL_HP_2ND;
	public UILabel STRING_TUTORIAL_TIME;
	public UILabel STRING_TUTORIAL_WINNING_POINT;

	/// <summary>
	/// Page counter that Start and Change share: 1 after Start, then 2 and 3 after each Change;
	/// IsEnd turns true at 3.
	/// </summary>
	int tutorial_index;

	// Use this for initialization
	void Start () 
	{
		// Every label gets its text here, including ones no shown page ever enables. The three
		// TOUCH labels all use the same key, so they show identical text.
		STRING_TUTORIAL_HP.text 			= 	LocalizeAgent.Inst.GetTextForTutorial ((KeyTableEnum)UITableKeySet.KEY_IN_TUTORIAL_1);
		STRING_TUTORIAL_LEFT.text 			= 	LocalizeAgent.Inst.GetTextForTutorial ((KeyTableEnum)UITableKeySet.KEY_IN_TUTORIAL_2);
		STRING_TUTORIAL_PAUSE.text 			= 	LocalizeAgent.Inst.GetTextForTutorial ((KeyTableEnum)UITableKeySet.KEY_IN_TUTORIAL_3);
		STRING_TUTORIAL_RIGHT.text 			= 	LocalizeAgent.Inst.GetTextForTutorial ((KeyTableEnum)UITableKeySet.KEY_IN_TUTORIAL_4);
		STRING_TUTORIAL_TOUCH_1.text 		= 	LocalizeAgent.Inst.GetTextForTutorial ((KeyTableEnum)UITableKeySet.KEY_IN_TUTORIAL_5);
		STRING_TUTORIAL_ULTRASHOOT.text 	= 	LocalizeAgent.Inst.GetTextForTutorial ((KeyTableEnum)UITableKeySet.KEY_IN_TUTORIAL_7);
		STRING_TUTORIAL_ULTRASHOOT_GAUGE.text = 	LocalizeAgent.Inst.GetTextForTutorial ((KeyTableEnum)UITableKeySet.KEY_IN_TUTORIAL_8);
		STRING_TUTORIAL_TOUCH_2.text 		= 	LocalizeAgent.Inst.GetTextForTutorial ((KeyTableEnum)UITableKeySet.KEY_IN_TUTORIAL_5);
		STRING_TUTORIAL_ATTACK.text 		= 	LocalizeAgent.Inst.GetTextForTutorial ((KeyTableEnum)UITableKeySet.KEY_IN_TUTORIAL_6);
		STRING_TUTORIAL_TOUCH_3.text 		= 	LocalizeAgent.Inst.GetTextForTutorial ((KeyTableEnum)UITableKeySet.KEY_IN_TUTORIAL_5);
		STRING_TUTORIAL_SHOOT.text 			= 	LocalizeAgent.Inst.GetTextForTutorial ((KeyTableEnum)UITableKeySet.KEY_IN_TUTORIAL_14);
		STRING_TUTORIAL_HP_2ND.text			= 	LocalizeAgent.Inst.GetTextForTutorial ((KeyTableEnum)UITableKeySet.KEY_IN_TUTORIAL_15);
		STRING_TUTORIAL_TIME.text 			= 	LocalizeAgent.Inst.GetTextForTutorial ((KeyTableEnum)UITableKeySet.KEY_IN_TUTORIAL_16);
		STRING_TUTORIAL_WINNING_POINT.text 	= 	LocalizeAgent.Inst.GetTextForTutorial ((KeyTableEnum)UITableKeySet.KEY_IN_TUTORIAL_17);
		
		// Page 0 shows only the first five labels. The rest stay hidden until a Change call
		// enables them.
		STRING_TUTORIAL_HP.enabled 					= 	true;
		STRING_TUTORIAL_LEFT.enabled				=	true;
		STRING_TUTORIAL_PAUSE.enabled				=	true;
		STRING_TUTORIAL_RIGHT.enabled 				= 	true;
		STRING_TUTORIAL_TOUCH_1.enabled 			=	true;
		STRING_TUTORIAL_ULTRASHOOT.enabled 			= 	false;
		STRING_TUTORIAL_ULTRASHOOT_GAUGE.enabled 	= 	false;
		STRING_TUTORIAL_TOUCH_2.enabled				=	false;
		STRING_TUTORIAL_ATTACK.enabled				=	false;
		STRING_TUTORIAL_TOUCH_3.enabled				=	false;
		STRING_TUTORIAL_SHOOT.enabled				=	false;
		STRING_TUTORIAL_HP_2ND.enabled				=	false;
		STRING_TUTORIAL_TIME.enabled				=	false;
		STRING_TUTORIAL_WINNING_POINT.enabled		=	false;

		s_back.spriteName = "tutorial_00";
		// Moves the counter from 0 to 1 so the first Change draws page 1. If Change ran before
		// Start, the counter would be off by one and the page order would shift.
		tutorial_index++;
	}

	/// <summary>
	/// Each call hides the labels of the current page and shows the next page's labels. A call
	/// while the counter is 0 or 3 or more matches no branch and only advances the counter.
	/// </summary>
	public void Change()
	{
		if( tutorial_index == 1 )
		{
			s_back.spriteName = "tutorial_01";
			// Page 1 hides all of page 0's labels. Page 2 below then only has to hide page 1's
			// labels, so the pages must be visited in order.
			STRING_TUTORIAL_HP.enabled 					= 	false;
			STRING_TUTORIAL_LEFT.enabled				=	false;
			STRING_TUTORIAL_PAUSE.enabled				=	false;
			STRING_TUTORIAL_RIGHT.enabled 				= 	false;
			STRING_TUTORIAL_TOUCH_1.enabled 			=	false;
			STRING_TUTORIAL_ULTRASHOOT.enabled 			= 	true;
			STRING_TUTORIAL_ULTRASHOOT_GAUGE.enabled 	= 	true;
			STRING_TUTORIAL_TOUCH_2.enabled				=	true;
		}
		else if( tutorial_index == 2 )
		{
			s_back.spriteName = "tutorial_02";
			STRING_TUTORIAL_ULTRASHOOT.enabled 			= 	false;
			STRING_TUTORIAL_ULTRASHOOT_GAUGE.enabled 	= 	false;
			STRING_TUTORIAL_TOUCH_2.enabled				=	false;
			STRING_TUTORIAL_ATTACK.enabled				=	true;
			STRING_TUTORIAL_TOUCH_3.enabled				=	true;
		}
		// Advances on every call, including calls that changed nothing. For example, after Start
		// and two Change calls the counter is 3 and IsEnd returns true.
		tutorial_index ++;
	}

	public bool IsEnd()
	{
		if( tutorial_index >= 3 )
			return true;
		return false;
	}
}
