/*
 * Player animation flow during a match. DoInit registers each exposed state by ani_type and
 * initialises it with this object, using its SoccerPlayer as the bone source. It also wires
 * callbacks that keep the player running, play sounds and forward animation events to InGameMain.
 * The attack item states chain: item 1 ends into item 2, and a delayed call later starts item 3,
 * which ends into run. Switching from an attack to shoot sets isShootWhileAttack, which cancels
 * that pending item 3; switching to run clears it.
 */
using UnityEngine;
using System;
using Syrorex.Common;

[System.Serializable]
public class PCActionIngame : BaseActionFlow
{
	public AniStateIdle idle;
	public AniStateRun run;
	public AniStateAttack attack_1;
	public AniStateTumble tumble;
	public AniStateTumble tumble_critical;
	public AniStateShoot shoot;
	public AniStateAttack attack_item_1;
	public AniStateAttack attack_item_2;
	public AniStateAttack attack_item_3;
	public AniStateShoot ultra_shoot;
	
	public AniStateOnce ceremony;
	public AniStateOnce lose;
	
	public AniStateShoot shoot_ani_for_pass;
	public AniStateOnce pass_catch_left;
	public AniStateOnce pass_catch_right;
	
	protected SoccerPlayer playerRef;
	
	/// <summary>
	/// Set by the shoot key event so OnShootUpdate stops moving the player forward; OnRunUpdate
	/// clears it.
	/// </summary>
	protected bool isShootEvent;
	
	//Attack while shoot
	protected bool isShootWhileAttack;
	
	protected override void DoInit()
	{
		playerRef = gameObject.GetComponent<SoccerPlayer>();
		
		listAniState.Add( idle );
		// A later state with the same ani_type replaces the earlier one in the dictionary.
		dicAniState[ idle.ani_type ] = idle;
		
		listAniState.Add( run );
		dicAniState[ run.ani_type ] = run;
		
		listAniState.Add( attack_1 );
		dicAniState[ attack_1.ani_type ] = attack_1;
		
		listAniState.Add( tumble );
		dicAniState[ tumble.ani_type ] = tumble;
		listAniState.Add( tumble_critical );
		dicAniState[ tumble_critical.ani_type ] = tumble_critical;
		
		listAniState.Add( shoot );
		dicAniState[ shoot.ani_type ] = shoot;
		
		listAniState.Add( attack_item_1 );
		dicAniState[ attack_item_1.ani_type ] = attack_item_1;
		listAniState.Add( attack_item_2 );
		dicAniState[ attack_item_2.ani_type ] = attack_item_2;
		listAniState.Add( attack_item_3 );
		dicAniState[ attack_item_3.ani_type ] = attack_item_3;
		
		listAniState.Add( ultra_shoot );
		dicAniState[ ultra_shoot.ani_type ] = ultra_shoot;
		
		listAniState.Add( ceremony );
		dicAniState[ ceremony.ani_type ] = ceremony;
		
		listAniState.Add( lose );
		dicAniState[ lose.ani_type ] = lose;
		
		listAniState.Add( shoot_ani_for_pass );
		dicAniState[ shoot_ani_for_pass.ani_type ] = shoot_ani_for_pass;
		
		listAniState.Add( pass_catch_left );
		dicAniState[ pass_catch_left.ani_type ] = pass_catch_left;
		
		listAniState.Add( pass_catch_right );
		dicAniState[ pass_catch_right.ani_type ] = pass_catch_right;
		
		for( int i = 0; i < listAniState.Count; i++ )
		{
			listAniState[i].Init( gameObject );
			// SoccerPlayer serves as the IBoneTm that FX keys attach to.
			listAniState[i].SetInterface( playerRef );
		}
		
		// Run is made current before ChangeAniState, so that call only runs the DoChangeAniState
		// hook and then returns at the same-type check without entering run.
		cur_ani_state = run;
		
		//AniState Generic
		run.updateCall = OnRunUpdate;

		tumble.enterCall = OnTumbleEnter;
		tumble.updateCall = OnRunUpdate;
		tumble.aniEndCall = OnTumbleAniEnd;
		tumble.updateCall = OnRunUpdate;

		tumble_critical.enterCall = OnTumbleEnter;

		shoot.updateCall = OnShootUpdate;
		shoot.eventCall = OnShootEvent;
		
		//Shoot 관련
		shoot_ani_for_pass.updateCall = OnRunUpdate;
		shoot_ani_for_pass.eventCall = OnShootAniForPassEvent;
		
		//Pass 관련
		pass_catch_left.updateCall = OnRunUpdate;
		pass_catch_left.eventCall = OnCatchLeftEvent;
		pass_catch_left.aniEndCall = OnCatchLeftAniEnd;

		//Attack
		attack_item_1.enterCall = OnAttackEnter;
		attack_item_1.aniEndCall = OnAttack_item_1AniEnd;
		// attack_item_2 gets no end callback; it lasts until the delayed item 3 call or another
		// state change.
		attack_item_3.aniEndCall = OnAttack_item_3AniEnd;
		attack_item_1.updateCall = OnRunUpdate;
		attack_item_2.updateCall = OnRunUpdate;
		attack_item_3.updateCall = OnRunUpdate;

		attack_1.enterCall = OnAttackEnter;
		attack_1.aniEndCall = OnAttack_1AniEnd;
		attack_1.updateCall = OnRunUpdate;

		//Pilsal shoot
		ultra_shoot.updateCall = OnPilsalShootUpdate;
		ultra_shoot.eventCall = OnPilsalShootEvent;
		
		ChangeAniState( run.ani_type );
	}
	
	protected override void DoReset()
	{
		isShootWhileAttack = false;
	}
	
	protected override void DoUpdate()
	{
		
	}
	
	protected override void DoChangeAniState(string aniType)
	{
		// Entering run resets the flow through Reset, which clears isShootWhileAttack.
		if( aniType.Equals( run.ani_type ) == true )
		{
			Reset();
		}

		//Attack인 상태에서 Shoot하려 할 때 
		if( cur_ani_state == attack_item_1 
		|| cur_ani_state == attack_item_2 
		|| cur_ani_state == attack_item_3 
		|| cur_ani_state == attack_1 
		)
		{
			// cur_ani_state is still the outgoing attack here, because the base class calls this
			// hook before switching.
			if( aniType.Equals( shoot.ani_type ) == true )
			{
				isShootWhileAttack = true;
			}
		}
	}
	
	void OnTumbleEnter()
	{
		InGameHelper.PlaySound( "soccer_damage" );
	}
	
	void OnAttackEnter()
	{
		InGameHelper.PlaySound( "soccer_attack" );
	}
	
	#region [Event
	
	void OnRunUpdate()
	{
		isShootEvent = false;
		playerRef.RunForward();
	}
	
	void OnJumpAniEnd()
	{
		ChangeAniState( run.ani_type, false, true );
	}
	
	void OnTumbleAniEnd()
	{
		ChangeAniState( run.ani_type, false, true );
	}
	
	void OnShootUpdate()
	{
		//Shoot event에서는 속도감소시키지 않고 있다
		if( isShootEvent == false )
		{
			playerRef.RunForward();
		}
	}
	
	void OnShootEvent( string event_name )
	{
		// Only the shoot event is acted on; other event names are ignored.
		if( event_name.Equals( "shoot" ) == true )
		{
			isShootEvent = true;
			
			if( InGameMain.Inst != null )
			{
				InGameHelper.PlaySound( "soccer_shoot" );
				InGameMain.Inst.InGameEvent( INGAME_EVENT_TYPE.PC_ANI_EVENT, event_name );
			}
		}
	}
	
	//PASS ------------------------------------------------------
	void OnShootAniForPassEvent( string event_name )
	{
		if( event_name.Equals( "shoot" ) == true )
		{
			if( InGameMain.Inst != null )
			{
				InGameMain.Inst.InGameEvent( INGAME_EVENT_TYPE.PC_ANI_EVENT, event_name );
			}
		}
		else
		{
			// Any pass-shot event other than shoot is logged as an error.
			Debug.LogError( "Invalid" );
		}
	}
	
	void Delayed_Attack_Item3( DelayParam obj )
	{
		//패스가 슛 하려 할 때..
		//슛타면 attack_3 이 시작되지 않았으면 한다
		if( isShootWhileAttack == true )
		{
			return;
		}

		// Item 3 is also skipped outside the RUN game state; with no InGameMain, the change still
		// goes ahead.
		if( InGameMain.Inst != null && InGameMain.Inst.CurGameState.GameStateType != GAME_STATE_TYPE.RUN )
		{
			return;
		}

		ChangeAniState( attack_item_3.ani_type );
	}
	
	void OnCatchLeftEvent( string event_name )
	{
		if( InGameMain.Inst != null )
		{
			InGameMain.Inst.InGameEvent( INGAME_EVENT_TYPE.PC_ANI_EVENT, event_name );
		}
	}
	/// <summary>
	/// Sends catch_end to the game before returning to run.
	/// </summary>
	void OnCatchLeftAniEnd()
	{
		if( InGameMain.Inst != null )
		{
			InGameMain.Inst.InGameEvent( INGAME_EVENT_TYPE.PC_ANI_EVENT, "catch_end" );
		}

		ChangeAniState( run.ani_type );
	}
	
	//PASS ------------------------------------------------------
	
	void OnAttack_item_1AniEnd()
	{
		ChangeAniState( attack_item_2.ani_type );
		
		// This trainer type lengthens the wait before item 3 by TRAINER_MUJEOK_MAGNET_TIME_ADDED.
		if( InGameCalc.Trainer_Type == TRAINER_TYPE.MUJEOK_MAGNET_TIME_ADDED )
		{
			DelayFunCallScale.Inst.CallBack( Delayed_Attack_Item3, Constant_Design.ITEM_ATTACK_TIME + Constant_Design.TRAINER_MUJEOK_MAGNET_TIME_ADDED );
		}
		else
		{
			DelayFunCallScale.Inst.CallBack( Delayed_Attack_Item3, Constant_Design.ITEM_ATTACK_TIME );
		}
	}

	void OnAttack_item_3AniEnd()
	{
		ChangeAniState( run.ani_type );
	}

	void OnAttack_1AniEnd()
	{
		ChangeAniState( run.ani_type );
	}
	
	void OnPilsalShootUpdate()
	{
		playerRef.RunForward();
	}
	/// <summary>
	/// Every event name from the ultra shoot clip is forwarded, with a sound played each time.
	/// </summary>
	void OnPilsalShootEvent( string event_name )
	{
		if( InGameMain.Inst != null )
		{
			InGameMain.Inst.InGameEvent( INGAME_EVENT_TYPE.PC_ANI_EVENT, event_name );
			InGameHelper.PlaySound( "soccer_ultrashoot" );
		}
	}
	#endregion
}
