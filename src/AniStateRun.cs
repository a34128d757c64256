/*
 * Run animation state that starts its clip at a random point and sets its speed partway toward the
 * run-speed ratio before playing or crossfading.
 */
using System;
using Syrorex.Common;
using UnityEngine;

[System.Serializable]
public class AniStateRun : AniStateBase
{
	protected override void DoInit()
	{
		
	}
	
	protected override void DoEnter()
	{
		SetAniNormalizedTime( UnityEngine.Random.Range( 0f, 1f ) );
		float aniSpeed = InGameCalc.PlayerRunSpeed / Constant_Normal.DEFAULT_RUN_SPEED;
		// Speed moves halfway from 1 toward the ratio: a ratio of 1.6 gives 1 + 0.6 × 0.5 = 1.3.
		animationState.speed = 1f + ( aniSpeed - 1f ) * 0.5f;

		if( NotCrossfadeButPlay == true )
		{
			animationRef.Stop();
			animationRef.Play( ani_clip_name );
		}
		else
			animationRef.CrossFade( ani_clip_name );
	}
	
	protected override void DoUpdate()
	{

	}
	
	protected override void DoExit()
	{

	}
}
