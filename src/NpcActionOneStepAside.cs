/*
 * Drives an NPC that runs toward its collision point and, within 18 units of the player, switches
 * to a step-aside run. That run slides its x by 2 units over 0.4 seconds, left, right or at random
 * according to turn_dir. Once the slide completes, it plays the tackle chosen by attackType and
 * then keeps running in the same direction. When its tumble animation ends, it switches the NPC's
 * operation off. Forward movement is scaled by the player's run speed only in the two run states.
 */
using UnityEngine;

[System.Serializable]
public class NpcActionOneStepAside : NpcActionBase
{
	const float run_change_dist = 18.0f;
	const float run_change_time = 0.4f;

	public AniStateRun run = null;
	public AniStateRun run_step_aside = null;
	public AniStateAttack attack_foot = null;
	public AniStateAttack attack_shoulder = null;
	public AniStateAttack attack_jump = null;
	public AniStateRun run_after_attack = null;
	public AniStateTumble tumble = null;
	
	protected DataSpawnNpc_OneStepAside data_one_step_aside = null;
	bool isEverAttacked = false;

	float	timeAccum = 0.0f;
	float	side_line_start = 0;
	float	side_line_target = 0;
	
	protected Vector3 curPos = Vector3.zero;
	protected Vector3 dir = Vector3.zero;
	
	public NpcActionOneStepAside()
	{
	}
	
	protected override void DoInit(NpcBase npcBase)
	{
		dicAniState[run.ani_type] = run;
		listAniState.Add(run);

		dicAniState[run_step_aside.ani_type] = run_step_aside;
		listAniState.Add(run_step_aside);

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
		}
		
		run.enterCall = OnRunEnter;
		run.updateCall = OnRunUpdate;
		// The step-aside entry callback is empty, so timeAccum is reset only in DoActionStart.
		run_step_aside.enterCall = OnRunStepAideEnter;
		run_step_aside.updateCall = OnRunStepAideUpdate;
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
		// Run is entered before data_one_step_aside is assigned; OnRunEnter reads SpawnData
		// itself, so it does not depend on this field.
		ChangeAniState(run.ani_type);

		data_one_step_aside = npcBase.SpawnData as DataSpawnNpc_OneStepAside;
		npcBase.TransformRef.position = data_one_step_aside.GetIngameSpawnPos();
		if(data_one_step_aside.turn_dir == DIRECTION.LEFT)
		{
			side_line_start = data_one_step_aside.GetIngameSpawnPos().x;
			side_line_target = side_line_start - 2.0f;
		}
		else if(data_one_step_aside.turn_dir == DIRECTION.RIGHT)
		{
			side_line_start = data_one_step_aside.GetIngameSpawnPos().x;
			side_line_target = side_line_start + 2.0f;
		}
		else if(data_one_step_aside.turn_dir == DIRECTION.RANDOM)
		{
			side_line_start = data_one_step_aside.GetIngameSpawnPos().x;
			// A roll above 0.5 steps left by 2 units, and anything else steps right. For example,
			// a roll of 0.7 gives a target of start minus 2.
			float random_range = UnityEngine.Random.Range(0.0f, 1.0f) > 0.5 ? -2.0f : 2.0f;
			side_line_target = side_line_start + random_range;
		}
		else 
		{
			// After this error, both side-line fields keep their previous values, which are zero
			// on first use.
			Debug.LogError ("Invalid");
		}

		timeAccum = 0.0f;
	}
	
	void OnRunEnter()
	{
		// The spawn data is read as DataSpawnNpc_Normal here, so the run direction and start point
		// come from that type's spawn and collision positions.
		DataSpawnNpc_Normal data_normal = npcBase.SpawnData as DataSpawnNpc_Normal;
		dir = (data_normal.GetIngameCollisionPos() - data_normal.GetIngameSpawnPos()).normalized;
		npcBase.Forward(dir);
		
		curPos = data_normal.GetIngameSpawnPos();

		isEverAttacked = false;
	}
	
	void OnRunUpdate()
	{
		curPos += dir * (data_one_step_aside.runSpeed / 7.0f) * 7.0f * Time.deltaTime * InGameCalc.PlayerRunSpeed / 7.0f;
		npcBase.Move(curPos);

		// The squared threshold is 324. ChangeAniState returns early once the step-aside state is
		// already current.
		if((curPos - InGameMain.Inst.CurPC.TransformRef.position).sqrMagnitude <= run_change_dist * run_change_dist)
		{
			ChangeAniState(run_step_aside.ani_type);
		}
	}
	
	void OnRunStepAideEnter()
	{
		
	}
	
	void OnRunStepAideUpdate()
	{
		curPos += dir * (data_one_step_aside.runSpeed / 7.0f) * 7.0f * Time.deltaTime * InGameCalc.PlayerRunSpeed / 7.0f;
		// x is overwritten after the forward step, so the slide sets x while z keeps advancing
		// along dir.
		curPos.x = Mathf.Lerp(side_line_start, side_line_target, timeAccum);

		timeAccum += Time.deltaTime / run_change_time;
		// With run_change_time 0.4, the fraction reaches 1 after 0.4 seconds of step-aside
		// updates, for example 20 frames of 0.02 seconds.
		timeAccum = Mathf.Min(timeAccum, 1.0f);
		npcBase.Move(curPos);

		if(isEverAttacked)
		{
			return;
		}

		// The tackle starts only after the sideways slide has fully finished.
		if(timeAccum >= 1.0f)
		{
			if(data_one_step_aside.attackType == NPC_ATTACK_TYPE.TACKLE_FOOT)
			{
				// These literal keys must match the attack states' ani_type values, or the lookup
				// in ChangeAniState throws.
				ChangeAniState("attack_foot");

				isEverAttacked = true;
			}
			else if(data_one_step_aside.attackType == NPC_ATTACK_TYPE.TACKLE_SHOULDER)
			{
				ChangeAniState("attack_shoulder");

				isEverAttacked = true;
			}
			else if(data_one_step_aside.attackType == NPC_ATTACK_TYPE.TACKLE_JUMP)
			{
				ChangeAniState("attack_jump");

				isEverAttacked = true;
			}
			else {
				Debug.LogError("Invalid",npcBase.gameObject);
			}
		}
	}
	
	void OnAttackUpdate()
	{
		// Attack and after-attack movement drop the PlayerRunSpeed factor, so the net step is
		// runSpeed * deltaTime.
		curPos += dir * (data_one_step_aside.runSpeed / 7.0f) * 7.0f * Time.deltaTime;
		npcBase.Move(curPos);
	}
	
	void OnAttackEnd()
	{
		ChangeAniState(run_after_attack.ani_type);
	}
	
	void OnRunAfterAttackUpdate()
	{
		curPos += dir * (data_one_step_aside.runSpeed / 7.0f) * 7.0f * Time.deltaTime;
		npcBase.Move(curPos);
	}

	void OnTumbleAniEnd()
	{
		npcBase.SetOperation(false);
	}
	
	protected override void DoUpdate()
	{
	}
}
