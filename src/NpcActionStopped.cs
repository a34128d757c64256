/*
 * Keeps an NPC standing idle at its spawn point, facing -z. When its tumble animation ends, it
 * switches the NPC's operation off, unless no in-game scene exists.
 */
using UnityEngine;

[System.Serializable]
public class NpcActionStopped : NpcActionBase
{
	public AniStateIdle idle = null;
	public AniStateTumble tumble = null;
	
	public NpcActionStopped()
	{
	}
	
	protected override void DoInit(NpcBase npcBase)
	{
		dicAniState[idle.ani_type] = idle;
		listAniState.Add(idle);
		
		dicAniState[tumble.ani_type] = tumble;
		listAniState.Add(tumble);

		idle.enterCall = OnIdleEnter;
		tumble.aniEndCall = OnTumbleAniEnd;
		
		for(int i = 0; i < listAniState.Count; i++)
		{
			listAniState[i].Init(npcBase.gameObject);
		}
	}
	
	protected override void DoActionStart()
	{
		DataSpawnNpc_Stopped data_stopped = npcBase.SpawnData as DataSpawnNpc_Stopped;
		npcBase.TransformRef.position = data_stopped.GetIngameSpawnPos();
		// Forcing re-enters idle even when it is already current, so OnIdleEnter runs on each
		// start.
		ChangeAniState("idle", true);

	}
	
	void OnIdleEnter()
	{
		// A random normalized start time keeps multiple idle NPCs from animating in step.
		idle.SetAniNormalizedTime(UnityEngine.Random.Range(0.0f, 1.0f));
		
		npcBase.Forward(new Vector3(0, 0, -1.0f));
	}
	
	void OnTumbleAniEnd()
	{
		if(InGameMain.Inst == null)
		{
			return;
		}
		npcBase.SetOperation(false);
	}

	protected override void DoUpdate()
	{
	}
}
