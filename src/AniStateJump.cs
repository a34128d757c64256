/*
 * Jump animation state that sets clip speed to PlayerRunSpeed over DEFAULT_RUN_SPEED and then
 * plays the clip; a ratio of 1.5 gives speed 1.5.
 */
using UnityEngine;
using System;
using Syrorex.Common;

[System.Serializable]
public class AniStateJump : AniStateBase
{
	protected override void DoInit()
	{
		
	}
	
	protected override void DoEnter()
	{
		animationState.speed = InGameCalc.PlayerRunSpeed / Constant_Normal.DEFAULT_RUN_SPEED;
		animationRef.Play( ani_clip_name );
	}
	
	protected override void DoUpdate()
	{
		
	}
	
	protected override void DoExit()
	{

	}
}
