/*
 * Death state. On entry it switches to a scripted camera, plays sounds, lets a frame-speed asset
 * drive the time scale, and may bring in the second player. After the camera script's total time,
 * a delayed call picks the next state: revive and run, switch player and run, or go to results.
 */
using UnityEngine;
using System;
using Syrorex.Common;

[System.Serializable]
public class GameStateDead : GameStateBase
{
	public CameraMoveScriptableObj cameraMoveScriptableObj;
	public FrameSpeedScriptableObject frameSpeedScriptableObject;
	
	private SoccerPlayer deadPlayer;
	private SoccerPlayer changePlayer;
	
	protected override void DoInit()
	{
		GameStateType = GAME_STATE_TYPE.DEAD;
	}
	
	protected override void DoEnter()
	{
		//set camera
		InGameMain.Inst.IngameCamera.CameraType = InGameCamera.CAMERA_TYPE.SCRIPTABLE;
		InGameMain.Inst.IngameCamera.CameraMoveScriptableObj = cameraMoveScriptableObj;
		
		InGameHelper.PlaySound( "soccer_damage_dead" );
		// The next-state decision waits exactly as long as the camera script runs.
		DelayFunCallScale.Inst.CallBack( Delayed_NextState, cameraMoveScriptableObj.GetTotalTime(), null, false );
		frameSpeedScriptableObject.SetOperation( true, OnFrameSpeed );
		
		//change player
		if( InGameCalc.Doctor_Type != DOCTOR_TYPE.REVIVAL && InGameCalc.Is_Player_Change == true )
		{
			// Whichever of PC1 and PC2 is current is the dead one. The other is placed 10 units
			// behind it on z, runs at once and is invincible for 3 s.
			if( InGameMain.Inst.CurPC == InGameMain.Inst.PC1 )
			{
				deadPlayer = InGameMain.Inst.PC1;
				changePlayer = InGameMain.Inst.PC2;
			}
			else
			{
				deadPlayer = InGameMain.Inst.PC2;
				changePlayer = InGameMain.Inst.PC1;
			}
			
			deadPlayer.SetVisible_Ball( false );
			changePlayer.SetOperation( true );
			changePlayer.SetForcePos( deadPlayer.TransformRef.position + new Vector3( 0, 0, -10 ) );
			changePlayer.ChangeAniState( "run", true, true );
			changePlayer.AddBuff( BUFF_STATE.INVINCIBILITY, 3f );
		}

		DelayFunCallScale.Inst.CallBack( Delayed_Sound_Dead2, 0.5f );
	}

	private void Delayed_Sound_Dead2( DelayParam obj )
	{
		InGameHelper.PlaySound( "soccer_damage_dead2" );
	}

	private void OnFrameSpeed( float frameSpeed )
	{
		InGameHelper.SetTimeScale( frameSpeed );
	}
	
	protected override void DoUpdate()
	{
		if( frameSpeedScriptableObject != null )
			frameSpeedScriptableObject.Process();
	}
	
	protected override void DoExit()
	{
		InGameHelper.Resume();
	}
	
	private void Delayed_NextState( DelayParam obj )
	{
		// The delay can outlive this state, so nothing happens if the game has already left it.
		if( IsStillSameState() == false )
			return;
		
		if( InGameCalc.Doctor_Type == DOCTOR_TYPE.REVIVAL )
		{
			InGameMain.Inst.CurPC.GetData().Revive();
			
			SoccerPlayer sp = InGameMain.Inst.CurPC;
			
			InGameMain.Inst.ChangeState( GAME_STATE_TYPE.RUN );
			sp.AddBuff( BUFF_STATE.INVINCIBILITY, 2f );
			// Revival is used up here: Doctor_Type returns to NONE, so the next death does not
			// revive.
			InGameCalc.Doctor_Type = DOCTOR_TYPE.NONE;
			
			EffectRoot.Inst.PlayParticleElement( "fx_game_revive", sp.tm_foot_step.position, Vector3.zero, sp.tm_foot_step );
			InGameUI.Inst.Refresh();
		}
		else if( InGameCalc.Is_Player_Change == true )
		{
			// Uses the players chosen in DoEnter, which fills them in only on its player-change
			// branch.
			InGameMain.Inst.ChangePlayer( changePlayer );
			deadPlayer.SetOperation( false );
			InGameMain.Inst.ChangeState( GAME_STATE_TYPE.RUN );
			// Clearing the flag allows a single player change; a later death goes to results
			// unless revived.
			InGameCalc.Is_Player_Change = false;
		}
		else 
		{
			InGameMain.Inst.ChangeState( GAME_STATE_TYPE.RESULT );
		}
	}
}
