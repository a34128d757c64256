/*
 * Holds a set of animation states keyed by ani_type and forwards each frame's update to the
 * current one. Subclasses fill listAniState and dicAniState in DoInit. ChangeAniState then exits
 * the old state and enters the new one.
 */
using UnityEngine;
using System.Collections.Generic;
using Syrorex.Common;

[System.Serializable]
public class BaseActionFlow
{
	protected GameObject gameObject;

	protected AniStateBase cur_ani_state;
	protected List<AniStateBase> listAniState = new List<AniStateBase>();
	protected Dictionary<string, AniStateBase> dicAniState = new Dictionary<string, AniStateBase>();
	public AniStateBase CurAniState { get { return cur_ani_state; } }


	public void Init( GameObject gameObject )
	{
		this.gameObject = gameObject;
		DoInit();
	}
	public void Reset()
	{
		DoReset();
	}
	public void Update()
	{
		if( cur_ani_state != null )
			cur_ani_state.Update();

		DoUpdate();
	}

	public void ChangeAniState( string anitype, bool force = false, bool callplay = false /*Crossfade할 필요없이 즉시 Play한다. Enter시에 normal time 설정해야 하는 AniState가 있음*/ )
	{
		// The hook runs first, while cur_ani_state is still the outgoing state.
		DoChangeAniState( anitype );

		if( cur_ani_state == null )
		{
			// An unregistered anitype throws KeyNotFoundException.
			cur_ani_state = dicAniState[anitype];
			if( callplay )
				cur_ani_state.NotCrossfadeButPlay = true;
			cur_ani_state.Enter();
			return;
		}
		else
		{
			if( force == false )
			{
				// Without force, asking for the current type returns here with no re-entry, and
				// callplay is not applied. With force, the same state exits and enters again.
				if( cur_ani_state.ani_type.Equals( anitype ) == true )
					return;
			}

			cur_ani_state.Exit();
		}
		
		cur_ani_state = dicAniState[anitype];
		if( callplay )
			cur_ani_state.NotCrossfadeButPlay = true;
		cur_ani_state.Enter();
	}

	protected virtual void DoInit(){}
	protected virtual void DoReset(){}
	protected virtual void DoUpdate(){}
	protected virtual void DoChangeAniState(string aniType){}

	public string GetCurrentAniClipName()
	{
		return cur_ani_state.ani_clip_name;
	}
}
