/*
 * Runs a two-step tutorial for consumable items. Start draws step 0, showing the ultra-shoot icon,
 * its description and an animated gauge. A second Change call switches to the start-rush icon and
 * text. Update loops the gauge fill only while step 0 is showing. Once the counter has moved past
 * 1, Update hides the gauge, ball and frame.
 */
using UnityEngine;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;

public class IngameTutItem : MonoBehaviour
{
	public UILabel l_touch_to_next;
	public UITexture t_item;
	public UILabel l_description;
	public UISprite s_ultra_gage;
	public UISprite s_ultra_ball;
	public UISprite s_ultra_gage_frame;

	int tutorial_index;
	// Use this for initialization
	void Start () 
	{
		// Change runs first so the counter is already 1 when Update starts looping the gauge.
		Change ();
		s_ultra_gage.fillAmount = 0.0f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(tutorial_index == 1)
		{
			// Fill rises at 0.5 per real second, ignoring time scale, and wraps to 0 at half full.
			// That gives a loop of about one second even while gameplay is slowed or paused.
			if(s_ultra_gage.fillAmount < 0.5f)
				s_ultra_gage.fillAmount += TimeManager.Inst.DeltaTimeIgnoreScale*0.5f;
			else
				s_ultra_gage.fillAmount = 0.0f;		
		}
		else
		{
			s_ultra_gage.gameObject.SetActive(false);
			s_ultra_ball.gameObject.SetActive(false);
			s_ultra_gage_frame.gameObject.SetActive(false);
		}
	}

	public void Change()
	{
		string icon_path = string.Empty;
		if( tutorial_index == 0 )
		{
			icon_path = "01_ui/04_consumable_item_icon/icon_item_ultrashoot";
			l_touch_to_next.text = LocalizeAgent.Inst.GetTextForTutorial ((KeyTableEnum)UITableKeySet.KEY_IN_TUTORIAL_5);
			// Replace turns the two characters backslash and n in the localized text into a real
			// line break.
			l_description.text = LocalizeAgent.Inst.GetTextForTutorial ((KeyTableEnum)UITableKeySet.KEY_IN_TUTORIAL_18).Replace("\\n", "\n");
		}
		else
		{
			icon_path = "01_ui/04_consumable_item_icon/icon_item_startrush";
			// l_touch_to_next is not rewritten here, so it keeps the text set on the first call.
			l_description.text = LocalizeAgent.Inst.GetTextForTutorial ((KeyTableEnum)UITableKeySet.KEY_IN_TUTORIAL_19).Replace("\\n", "\n");
		}
		// The as cast yields null if the loaded asset is not a Texture, which leaves the item
		// texture empty.
		t_item.mainTexture = Resources.Load(icon_path) as Texture;
		tutorial_index ++;
	}

	public bool IsEnd()
	{
		if( tutorial_index >= 2 )
			return true;
		return false;
	}
}
