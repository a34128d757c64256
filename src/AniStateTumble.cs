/*
 * Tumble state that pushes an Npc backwards along a slightly randomised direction, but only during
 * a rush. It does so only while the clip has not ended and no move_stop event has been seen.
 */
using System;
using Syrorex.Common;
using UnityEngine;

[System.Serializable]
public class AniStateTumble : AniStateBase
{
	private Npc npc;

	Vector3 back_dir = Vector3.zero;
	
	bool is_tumble_move = true;
	
	protected override void DoInit()
	{
		npc = gameObject.GetComponent<Npc>();
	}
	
	protected override void DoEnter()
	{
		back_dir = Vector3.zero;
		is_tumble_move = true;
		
		if( NotCrossfadeButPlay == true )
			animationRef.Play( ani_clip_name );
		else
			animationRef.CrossFade( ani_clip_name );
	}
	
	protected override void DoUpdate()
	{
		// On an object without an Npc component, npc stays null and this state never moves
		// anything.
		if( npc == null )
			return;
		
		if( isEverAnyEndCalled == true )
			return;

		if( is_tumble_move == false )
			return;

		// The direction is chosen on the first update after entry: backward plus a random sideways
		// offset of up to 0.7, normalised.
		if( Vector3.zero == back_dir )
		{
			back_dir = -npc.TransformRef.forward;
			back_dir += new Vector3( UnityEngine.Random.Range( -0.7f, 0.7f ), 0, 0 );
			back_dir = back_dir.normalized;
		}
		
		if( InGameMain.Inst != null )
		{
			if( InGameCalc.Is_CosmIm_StartRush == true || InGameMain.Inst.CurGameState.GameStateType == GAME_STATE_TYPE.RUSH_ATTACK )
			{
				Vector3 pos = npc.TransformRef.position;
				// Moves 7 × 3 = 21 units per second along back_dir.
				pos += back_dir * 7 * 3 * UnityEngine.Time.deltaTime;
				npc.Move( pos );
			}
		}
		
		// cur_event_name is read here before this frame's key pass, so a move_stop event stops
		// movement from the next update on.
		if( cur_event_name.Equals( "move_stop" ) == true )
		{
			is_tumble_move = false;
		}
	}
	
	protected override void DoExit()
	{
		
	}
}
