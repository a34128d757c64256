/*
 * Catch animation state that always starts its clip with Play and ignores NotCrossfadeButPlay.
 */
using UnityEngine;
using System;
using Syrorex.Common;

[System.Serializable]
public class AniStateCatch : AniStateBase
{
	protected override void DoInit()
	{
		
	}
	
	protected override void DoEnter()
	{
		animationRef.Play( ani_clip_name );
	}
	
	protected override void DoUpdate()
	{
		
	}
	
	protected override void DoExit()
	{

	}
}
