/*
 * Animation state whose entry uses Play when NotCrossfadeButPlay is set and CrossFade otherwise;
 * end and key handling come from the base.
 */
using UnityEngine;
using System;
using Syrorex.Common;

[System.Serializable]
public class AniStateOnce : AniStateBase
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
