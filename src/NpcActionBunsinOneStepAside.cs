/*
 * Drives the ninja clone spawned by the split. It starts at the position copied from its spawn
 * data and runs along -z at a speed scaled by the player's run speed. Over 0.4 seconds its x
 * slides 2 units left or right, depending on turn_dir. When its tumble animation ends, it switches
 * the NPC's operation off.
 */
using UnityEngine;

using Syrorex.Common;

[System.Serializable]
public class NpcActionBunsinOneStepAside : NpcActionBase
{
	const float run_change_time = 0.4f;
	
	public AniStateRun run = null;
	public AniStateTumble tumble = null;
	
	float	timeAccum = 0.0f;
	float	side_line_start = 0;
	float	side_line_target = 0;
	
	DataSpawnNpc_Bunsin_OneStepAside data_aside = null;
	
	protected Vector3 curPos = Vector3.zero;
	
	public NpcActionBunsinOneStepAside()
	{
	}
	
	protected override void DoInit(NpcBase npcBase)
	{
		dicAniState[run.ani_type] = run;
		listAniState.Add(run);
		
		dicAniState[tumble.ani_type] = tumble;
		listAniState.Add(tumble);
		
		run.NotCrossfadeButPlay = true;
		
		for(int i = 0; i < listAniState.Count; i++)
		{
			listAniState[i].Init(npcBase.gameObject);
		}
		
		run.updateCall = OnRunStepAideUpdate;
		tumble.aniEndCall = OnTumbleAniEnd;
	}
	
	protected override void DoActionStart()
	{
		ChangeAniState(run.ani_type);

		data_aside = npcBase.SpawnData as DataSpawnNpc_Bunsin_OneStepAside;
		
		curPos = data_aside.curPos;
		// The transform's position is set once here from curPos; after that, per-frame movement
		// goes through npcBase.Move.
		npcBase.TransformRef.XYZ(curPos);

		npcBase.Forward(-Vector3.forward);

		// For any turn_dir other than LEFT or RIGHT, both side-line fields keep their previous
		// values, which are zero on first use.
		if(data_aside.turn_dir == DIRECTION.LEFT)
		{
			side_line_start = curPos.x;
			side_line_target = side_line_start - 2.0f;
		}
		else if(data_aside.turn_dir == DIRECTION.RIGHT)
		{
			side_line_start = curPos.x;
			side_line_target = side_line_start + 2.0f;
		}
		
		timeAccum = 0.0f;
	}

	void OnRunStepAideUpdate()
	{
		curPos += -Vector3.forward * (data_aside.runSpeed / 7.0f) * 7.0f * Time.deltaTime * InGameCalc.PlayerRunSpeed / 7.0f;
		// x is lerped with the fraction from before this frame's increment, so the first frame
		// stays at side_line_start. With deltaTime 0.1, the fraction becomes 0.25, 0.5, 0.75 and
		// then 1, reaching the target on the fifth frame.
		curPos.x = Mathf.Lerp(side_line_start, side_line_target, timeAccum);

		timeAccum += Time.deltaTime / run_change_time;
		// Clamping at 1 holds x on the target line for every later frame.
		timeAccum = Mathf.Min(timeAccum, 1.0f);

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
