/*
 * Drives a tackling NPC. It runs from its spawn point toward its collision point, and once within
 * NPC_ATTACK_DIST of the player it plays one attack animation chosen by attackType. It then keeps
 * running in the same direction, and when its tumble animation ends it switches the NPC's
 * operation off. While running, speed is scaled by the player's run speed; during and after the
 * attack it is not.
 */
using UnityEngine;

[System.Serializable]
public class NpcActionNormal : NpcActionBase
{
	public AniStateRun run = null;
	public AniStateAttack attack_foot = null;
	public AniStateAttack attack_shoulder = null;
	public AniStateAttack attack_jump = null;
	public AniStateRun run_after_attack = null;
	public AniStateTumble tumble = null;

	protected DataSpawnNpc_Normal data_normal = null;
	bool isEverAttacked = false;

	protected Vector3 curPos = Vector3.zero;
	protected Vector3 dir = Vector3.zero;

	public NpcActionNormal()
	{
	}

	protected override void DoInit(NpcBase npcBase)
	{
		dicAniState[run.ani_type] = run;
		listAniState.Add(run);
		
		dicAniState[attack_foot.ani_type] = attack_foot;
		listAniState.Add(attack_foot);

		dicAniState[attack_shoulder.ani_type] = attack_shoulder;
		listAniState.Add(attack_shoulder);

		dicAniState[attack_jump.ani_type] = attack_jump;
		listAniState.Add(attack_jump);

		dicAniState[run_after_attack.ani_type] = run_after_attack;
		listAniState.Add(run_after_attack);

		dicAniState[tumble.ani_type] = tumble;
		listAniState.Add(tumble);

		for(int i = 0; i < listAniState.Count; i++)
		{
			listAniState[i].Init(npcBase.gameObject);
			// SetInterface receives null when npcBase is not an Npc, because the cast uses as.
			listAniState[i].SetInterface(npcBase as Npc);
		}

		// Each attack shares the same update and end callbacks, so every tackle moves the same way
		// and then hands over to run_after_attack.
		run.enterCall = OnRunEnter;
		run.updateCall = OnRunUpdate;
		attack_foot.updateCall = OnAttackUpdate;
		attack_foot.aniEndCall = OnAttackEnd;
		attack_shoulder.updateCall = OnAttackUpdate;
		attack_shoulder.aniEndCall = OnAttackEnd;
		attack_jump.updateCall = OnAttackUpdate;
		attack_jump.aniEndCall = OnAttackEnd;
		run_after_attack.updateCall = OnRunAfterAttackUpdate;
		tumble.aniEndCall = OnTumbleAniEnd;
	}

	protected override void DoActionStart()
	{
		// Every callback but OnAttackEnd returns early when InGameMain.Inst is null, which appears to allow use
		// without an in-game scene.
		if(InGameMain.Inst == null)
		{
			return;
		}

		data_normal = npcBase.SpawnData as DataSpawnNpc_Normal;
		// The position is set before entering run, and OnRunEnter then reads the same spawn data
		// for its direction and start point.
		npcBase.TransformRef.position = data_normal.GetIngameSpawnPos();
		ChangeAniState(run.ani_type);
	}

	void OnRunEnter()
	{
		if(InGameMain.Inst == null)
		{
			return;
		}

		dir = (data_normal.GetIngameCollisionPos() - data_normal.GetIngameSpawnPos()).normalized;

		npcBase.Forward(dir);
		curPos = data_normal.GetIngameSpawnPos();

		// The flag is reset on each entry to run, so one attack is allowed per run.
		isEverAttacked = false;
	}
	
	void OnRunUpdate()
	{
		if(InGameMain.Inst == null)
		{
			return;
		}
		
		// The net step is runSpeed * deltaTime * PlayerRunSpeed / DEFAULT_RUN_SPEED. For example,
		// if runSpeed equals DEFAULT_RUN_SPEED, the NPC moves PlayerRunSpeed * deltaTime each
		// frame.
		curPos += dir * (data_normal.runSpeed / Constant_Normal.DEFAULT_RUN_SPEED) * Constant_Normal.DEFAULT_RUN_SPEED * Time.deltaTime * InGameCalc.PlayerRunSpeed / Constant_Normal.DEFAULT_RUN_SPEED;
		npcBase.Move(curPos);

		if(isEverAttacked)
		{
			return;
		}

		// Both sides are squared, which avoids a square root each frame.
		if((curPos - InGameMain.Inst.CurPC.TransformRef.position).sqrMagnitude <= Constant_Normal.NPC_ATTACK_DIST * Constant_Normal.NPC_ATTACK_DIST)
		{
			if(data_normal.attackType == NPC_ATTACK_TYPE.TACKLE_FOOT)
			{
				// These literal keys must match the attack states' ani_type values, or the
				// dictionary lookup in ChangeAniState throws.
				ChangeAniState("attack_foot");
				isEverAttacked = true;
			}
			else if(data_normal.attackType == NPC_ATTACK_TYPE.TACKLE_SHOULDER)
			{

				ChangeAniState("attack_shoulder");
				isEverAttacked = true;
			}
			else if(data_normal.attackType == NPC_ATTACK_TYPE.TACKLE_JUMP)
			{
				ChangeAniState("attack_jump");
				isEverAttacked = true;
			}
			else {
				// For an unknown attackType, isEverAttacked stays false, so this branch can be
				// reached again on later frames.
				Debug.LogError("Invalid",npcBase.gameObject);
			}
  	}
	}
	
	void OnAttackUpdate()
	{
		if(InGameMain.Inst == null)
		{
			return;
		}

		// The PlayerRunSpeed factor is left out here, so during the attack the NPC moves at
		// runSpeed alone.
		curPos += dir * (data_normal.runSpeed / Constant_Normal.DEFAULT_RUN_SPEED) * Constant_Normal.DEFAULT_RUN_SPEED * Time.deltaTime;
		npcBase.Move(curPos);
	}
	
	void OnAttackEnd()
	{
		// This is only called from the attack states' animation-end callbacks, so an attack always
		// leads to run_after_attack.
		ChangeAniState(run_after_attack.ani_type);
	}
	
	void OnRunAfterAttackUpdate()
	{
		if(InGameMain.Inst == null)
		{
			return;
		}

		curPos += dir * (data_normal.runSpeed / Constant_Normal.DEFAULT_RUN_SPEED) * Constant_Normal.DEFAULT_RUN_SPEED * Time.deltaTime;
		npcBase.Move(curPos);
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
