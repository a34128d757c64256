/*
 * Drives a ninja NPC that runs from its spawn point toward its collision point at a speed scaled
 * by the player's run speed. The first time it comes within 18 units of the player, it spawns a
 * NINJA_BUNSIN one-step-aside clone at its current position and plays a particle effect. When its
 * tumble animation ends, it switches the NPC's operation off.
 */
using UnityEngine;

[System.Serializable]
public class NpcActionBunsin : NpcActionBase
{
	const float run_change_dist = 18.0f;
	const float run_change_time = 0.4f;
	
	public AniStateRun run = null;
	public AniStateTumble tumble = null;
	
	protected DataSpawnNpc_Bunsin data_bunsin = null;
	bool isEverBunsin = false;
	
	protected Vector3 curPos = Vector3.zero;
	protected Vector3 dir = Vector3.zero;
	
	public NpcActionBunsin()
	{
	}
	
	protected override void DoInit(NpcBase npcBase)
	{
		dicAniState[run.ani_type] = run;
		listAniState.Add(run);
		
		dicAniState[tumble.ani_type] = tumble;
		listAniState.Add(tumble);
		
		// The run state is set to play rather than crossfade before Init is called on the states.
		run.NotCrossfadeButPlay = true;
		
		for(int i = 0; i < listAniState.Count; i++)
		{
			listAniState[i].Init(npcBase.gameObject);
		}
		
		run.enterCall = OnRunEnter;
		run.updateCall = OnRunUpdate;
		tumble.aniEndCall = OnTumbleAniEnd;

	}
	
	protected override void DoActionStart()
	{
		ChangeAniState(run.ani_type);

		// OnRunUpdate reads data_bunsin, so it must be assigned before the run state's per-frame
		// updates begin.
		data_bunsin = npcBase.SpawnData as DataSpawnNpc_Bunsin;
		
		curPos = data_bunsin.GetIngameSpawnPos();
		npcBase.TransformRef.position = curPos;
		// Resetting the flag lets a reused NPC split again on each new action start.
		isEverBunsin = false;
	}

	void OnRunEnter()
	{
		DataSpawnNpc_Normal data_normal = npcBase.SpawnData as DataSpawnNpc_Normal;
		dir = (data_normal.GetIngameCollisionPos() - data_normal.GetIngameSpawnPos()).normalized;
		npcBase.Forward(dir);
		
		// OnRunEnter sets curPos to the spawn position; DoActionStart overwrites it with the same
		// spawn position once ChangeAniState returns.
		curPos = data_normal.GetIngameSpawnPos();
	}

	void OnRunUpdate()
	{
		// The net step is runSpeed * deltaTime * PlayerRunSpeed / 7. For example, runSpeed 7,
		// PlayerRunSpeed 7 and deltaTime 0.02 give 0.14 units per frame.
		curPos += dir * (data_bunsin.runSpeed / 7.0f) * 7.0f * Time.deltaTime * InGameCalc.PlayerRunSpeed / 7.0f;
		npcBase.Move(curPos);

		if(isEverBunsin == false)
		{
			// Squared distances are compared, so the split fires within 18 units, that is at
			// sqrMagnitude 324 or less.
			if((curPos - InGameMain.Inst.CurPC.TransformRef.position).sqrMagnitude <= run_change_dist * run_change_dist)
			{

				// The clone inherits the current position, speed, turn direction and size, so it
				// appears exactly where this NPC splits.
				DataSpawnNpc_Bunsin_OneStepAside one_step_aside = new DataSpawnNpc_Bunsin_OneStepAside();
				one_step_aside.npcType = NPC_TYPE.NINJA_BUNSIN;
				one_step_aside.curPos = curPos;
				one_step_aside.runSpeed = data_bunsin.runSpeed;
				one_step_aside.turn_dir = data_bunsin.turn_dir;
				one_step_aside.sizeType = data_bunsin.sizeType;
				NpcManager.Inst.SpawnNpc(one_step_aside);

				EffectRoot.Inst.PlayParticleElement("fx_ninja_bunsin", curPos, Vector3.zero);
				isEverBunsin = true;
			}
		}
	}

	void OnRunStepAideEnter()
	{
	}

	void OnTumbleAniEnd()
	{
		npcBase.SetOperation(false);
	}

	protected override void DoUpdate()
	{
	}
}
