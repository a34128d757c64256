/*
 * Holds a set of named animation states for one NPC and drives whichever state is current.
 * Subclasses register their states and callbacks in DoInit. ActionStart picks the first state, and
 * Update ticks the current state and then the subclass hook.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class NpcActionBase
{
	protected NpcBase npcBase = null;
	protected AniStateBase cur_ani_state = null;
	/// <summary>
	/// listAniState is used for bulk Init; dicAniState maps each ani_type to its state for
	/// ChangeAniState.
	/// </summary>
	protected List<AniStateBase> listAniState = new List<AniStateBase>();
	protected Dictionary<string, AniStateBase> dicAniState = new Dictionary<string, AniStateBase>();

	public NpcActionBase()
	{
	}

	public void Init(NpcBase npcBase)
	{
		this.npcBase = npcBase;
		DoInit(npcBase);
	}
	
	public void ActionStart()
	{
		DoActionStart();
	}

	public void ActionExit()
	{
		DoActionExit();
	}

	public void Update()
	{
		if(cur_ani_state != null)
		{
			cur_ani_state.Update();
		}
		
		DoUpdate();
	}

	/// <summary>
	/// The first call enters directly; later calls exit the old state before entering the new one.
	/// They skip an unchanged type unless force is set. An anitype with no registered state throws
	/// KeyNotFoundException.
	/// </summary>
	public void ChangeAniState(string anitype, bool force=false)
	{
		if(cur_ani_state == null)
		{
			cur_ani_state = dicAniState[anitype];
			cur_ani_state.Enter();
			return;
		}

		if(force == false)
		{
			if(cur_ani_state.ani_type.Equals(anitype))
			{
				return;
			}
		}

		cur_ani_state.Exit();
		cur_ani_state = dicAniState[anitype];
		cur_ani_state.Enter();
	}

	protected virtual void DoInit(NpcBase npcBase){}
	protected virtual void DoActionStart(){}
	protected virtual void DoActionExit(){}
	protected virtual void DoUpdate(){}
}
