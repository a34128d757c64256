/*
 * Attack animation state whose entry starts its clip with Play when NotCrossfadeButPlay is set and
 * by CrossFade otherwise.
 */
using UnityEngine;
using System;
using Syrorex.Common;

[System.Serializable]
public class AniStateAttack : AniStateBase
{
	protected override void DoInit()
	{
		
	}
	
	protected override void DoEnter()
	{
		if( NotCrossfadeButPlay == true )
			animationRef.Play( ani_clip_name );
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
