/*
 * Drives a rushing NPC that runs straight along -z from its spawn point, using an idle-type
 * animation state played at 1.5 times speed. While the action is active, it lights the player lane
 * matching its spawn x and turns that lane off on exit. When its tumble animation ends, it
 * switches the NPC's operation off.
 */
using UnityEngine;

[System.Serializable]
public class NpcActionRush : NpcActionBase
{
	public AniStateIdle run = null;
	public AniStateTumble tumble = null;

	protected DataSpawnNpc_Rush data_rush = null;
	protected PlayerLines playerLines = null;
	protected int blink_index = 0;

	protected Vector3 curPos = Vector3.zero;

	public NpcActionRush()
	{
	}

	protected override void DoInit(NpcBase npcBase)
	{
		dicAniState[run.ani_type] = run;
		listAniState.Add(run);

		dicAniState[tumble.ani_type] = tumble;
		listAniState.Add(tumble);

		run.enterCall = OnRunEnter;
		run.updateCall = OnRunUpdate;
		tumble.aniEndCall = OnTumbleAniEnd;

		for(int i = 0; i < listAniState.Count; i++)
		{
			listAniState[i].Init(npcBase.gameObject);
		}

		run.ManualAniSpeed = 1.5f;

		// playerLines stays null when no in-game scene exists at init, and DoActionStart and
		// DoActionExit then use it without a check.
		if(InGameMain.Inst != null)
		{
			playerLines = InGameMain.Inst.playerLines;
		}
	}

	protected override void DoActionStart()
	{
		// Forcing re-enters run even if it is already current, so OnRunEnter picks a new random
		// start time and faces -z on every start.
		ChangeAniState(run.ani_type, true);

		data_rush = npcBase.SpawnData as DataSpawnNpc_Rush;
		curPos = data_rush.GetIngameSpawnPos();
		npcBase.TransformRef.position = curPos;

		// The index is computed once from the spawn x and stored, so exit turns off the same lane
		// even after the NPC has moved.
		blink_index = GetBlinkIndex();
		playerLines.SetBlinkEnable(blink_index, true);
	}

	/// <summary>
	/// Maps x to five lanes with boundaries at -3, -1, 1 and 3. For example, x -3 maps to 0, x -2
	/// to 1, x 0 to 2, x 1 to 3, and x 3 or more to 4.
	/// </summary>
	int GetBlinkIndex()
	{
		if(curPos.x <= -3.0f)
		{
			return 0;
		}
		else if(curPos.x < -1.0f)
		{
			return 1;
		}
		else if(curPos.x < 1.0f)
		{
			return 2;
		}
		else if(curPos.x < 3.0f)
		{
			return 3;
		}
		else
		{
			return 4;
		}
	}

	protected override void DoActionExit()
	{
		playerLines.SetBlinkEnable(blink_index, false);
	}

	void OnRunUpdate()
	{
		if(InGameMain.Inst == null)
		{
			return;
		}

		// The net step is NPC_RUSH_RUN_SPEED / DEFAULT_RUN_SPEED * PlayerRunSpeed * deltaTime
		// along -z.
		curPos += -Vector3.forward * (Constant_Design.NPC_RUSH_RUN_SPEED / Constant_Normal.DEFAULT_RUN_SPEED) * 7.0f * Time.deltaTime * InGameCalc.PlayerRunSpeed / 7.0f;
		npcBase.Move(curPos);
	}

	void OnRunEnter()
	{
		run.SetAniNormalizedTime(UnityEngine.Random.Range(0.0f, 1.0f));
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
