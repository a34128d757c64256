/*
 * Points the player at the keeper's block during the shooting tutorial. Start places one arrow
 * above each side of the keeper block, converting world positions into NGUI screen coordinates.
 * Each frame, Update checks whether the shoot indicator is over that block. If it is, Update shows
 * the arrow on the matching side and starts the shoot button tween. Otherwise it hides both arrows
 * and stops the tween.
 */
using UnityEngine;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;

public class IngameTutShoot : MonoBehaviour 
{
	public UISprite s_arrow_left;
	public UISprite s_arrow_right;
	public UILabel l_shoot;
	/// <summary>
	/// Tracks whether the shoot button tween is running, so the tween is only started or stopped
	/// when the state changes.
	/// </summary>
	bool isPlay;
	// Use this for initialization
	void Start () 
	{
		Vector3 temp = InGameMain.Inst.KeeperBlock.block_left.position;
		// Lifts the point 3 world units above the block before projecting, so the arrow sits above
		// it on screen. Positions are only computed in Start, so they do not follow a block that
		// moves later.
		temp.y += 3.0f;
		Vector3 leftPos = (InGameMain.Inst.IngameCamera.GetComponent<Camera>()).WorldToViewportPoint (temp);
		s_arrow_left.transform.localPosition = InGameCalc.GetNGUIPoint (leftPos);

		temp = InGameMain.Inst.KeeperBlock.block_right.position;
		temp.y += 3.0f;
		Vector3 rightPos = (InGameMain.Inst.IngameCamera.GetComponent<Camera>()).WorldToViewportPoint (temp);
		s_arrow_right.transform.localPosition = InGameCalc.GetNGUIPoint (rightPos);

		l_shoot.text = string.Format("{0}\n{1}", LocalizeAgent.Inst.GetTextForTutorial ((KeyTableEnum)UITableKeySet.KEY_IN_TUTORIAL_22), LocalizeAgent.Inst.GetTextForTutorial ((KeyTableEnum)UITableKeySet.KEY_IN_TUTORIAL_23));
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Skips the frame when the game main object is gone.
		if (InGameMain.Inst == null) 
		{
			return;
		}
		ShootIndicator indicator = InGameMain.Inst.ShootIndicator;

		bool is_on_barrier = InGameMain.Inst.KeeperBlock.IsBarInclude (indicator.TransformRef.position.x);
		// Both arrows are hidden first each frame, so at most one is visible afterwards.
		s_arrow_left.enabled = false;
		s_arrow_right.enabled = false;
		if (is_on_barrier) 
		{
			// The indicator's x sign picks the side. For example, x = 1.2 shows the right arrow,
			// while x = 0 or below shows the left one.
			if (indicator.TransformRef.position.x > 0.0f) 
				s_arrow_right.enabled = true;
			else 
				s_arrow_left.enabled = true;
		}

		if (is_on_barrier) 
		{
			if (!isPlay) 
			{
				InGameUI.Inst.ShootingBtn.PlayerShootingBtnTween(true);
				isPlay = true;
			}
		} 
		else if (isPlay) 
		{
			InGameUI.Inst.ShootingBtn.PlayerShootingBtnTween(false);
			isPlay = false;
		}
	}
}
