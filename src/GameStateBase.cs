/*
 * Base for game states. The public Init, Enter, Update, Exit, InGameAniEvent and TryChangeState
 * methods each forward to a virtual hook that subclasses override. Subclasses set GameStateType in
 * DoInit, and PrvGameStateType is one static value shared by all states.
 */
using UnityEngine;
using System;
using Syrorex.Common;

[System.Serializable]
public class GameStateBase
{
	public GAME_STATE_TYPE GameStateType { get; protected set; }
	
	//===========================================================================================================================================
	public static GAME_STATE_TYPE PrvGameStateType{ get; set; }
	//===========================================================================================================================================
	
	public void Init()
	{
		DoInit();
	}
	public void Enter()
	{
		DoEnter();
	}
	public void Update()
	{
		DoUpdate();
	}
	public void Exit()
	{
		DoExit();	
	}
	
	public void InGameAniEvent( INGAME_EVENT_TYPE event_type, string param )
	{
		DoInGameAniEvent( event_type, param );
	}
	
	public void TryChangeState( GAME_STATE_TYPE game_state_type )
	{
		DoTryChangeState( game_state_type );
	}

	/// <summary>
	/// Lets delayed callbacks confirm the game is still in this state. It returns false when
	/// InGameMain is gone, when the game is exiting, or when the current state has another type.
	/// </summary>
	protected bool IsStillSameState()
	{
		if( InGameMain.Inst == null )
			return false;
		
		if( InGameMain.Inst.IsIngameExit == true )
			return false;
		
		if( GameStateType == InGameMain.Inst.CurGameState.GameStateType )
			return true;
		
		return false;
	}
	
	protected virtual void DoInit(){}
	protected virtual void DoEnter(){}
	protected virtual void DoUpdate(){}
	protected virtual void DoExit(){}
	
	protected virtual void DoInGameAniEvent( INGAME_EVENT_TYPE event_type, string param ){}
	
	protected virtual void DoTryChangeState( GAME_STATE_TYPE game_state_type ){}
}
