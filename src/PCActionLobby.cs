/*
 * Lobby animation flow with only an idle state, entered at init. No bone source is set, so its FX
 * keys spawn unparented.
 */
using System;
using Syrorex.Common;

[System.Serializable]
public class PCActionLobby : BaseActionFlow
{
	public AniStateIdle idle;
	
	protected override void DoInit()
	{
		listAniState.Add( idle );
		dicAniState[ idle.ani_type ] = idle;
		
		for( int i = 0; i < listAniState.Count; i++ )
		{
			listAniState[i].Init( gameObject );
		}
		
		ChangeAniState( idle.ani_type );
	}
	
	protected override void DoReset()
	{
		
	}
	
	protected override void DoUpdate()
	{
		
	}
}
