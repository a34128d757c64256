/*
 * Shows the ultra-shoot prompt: two localized descriptions, a full gauge and a scale tween on the
 * shoot button. Tapping the button fires the shot through InGameUI, closes this panel and resumes
 * play.
 */
using UnityEngine;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;

public class IngameTutPilsalShoot : MonoBehaviour 
{
	public UILabel l_description1;
	public UILabel l_description2;
	public UISprite s_ultra_gage;
	public UISprite s_ultra_ball;
	public UISprite s_ultra_gage_frame;

	public TweenScale tweenScale_pilsalShoot;


	// Use this for initialization
	void Start () 
	{
		Change ();
		// Gauge is drawn full so the prompt shows the shot as ready to use.
		s_ultra_gage.fillAmount = 1.0f;
		InGameHelper.PlayNGUITween (tweenScale_pilsalShoot);
	}
	
	// Update is called once per frame
	void Update() 
	{
	}

	public void Change()
	{
		l_description1.text = LocalizeAgent.Inst.GetTextForTutorial ((KeyTableEnum)UITableKeySet.KEY_IN_TUTORIAL_20).Replace("\\n", "\n");
		l_description2.text = LocalizeAgent.Inst.GetTextForTutorial ((KeyTableEnum)UITableKeySet.KEY_IN_TUTORIAL_21).Replace("\\n", "\n");
	}


	public void OnPilsalBtn()
	{
		// The shot is started first, then the panel hides itself, and Resume runs last.
		InGameUI.Inst.OnPilsalShoot ();
		gameObject.SetActive (false);
		InGameHelper.Resume ();
	}
}
