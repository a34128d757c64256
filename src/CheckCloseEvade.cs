/*
 * Turns a collision that ends while the game is in the RUN state into a close-dodge reward: a
 * particle effect, an icon, pilsal gauge and a sound. A static slot lets only one instance handle
 * a collision at a time. The first instance to get OnCollisionEnter claims the slot, and only that
 * instance, on OnCollisionExit, releases it and schedules the reward 0.1 seconds later at the
 * first contact point. SetOperation(false) also frees the slot if this instance holds it.
 */
using UnityEngine;
using Syrorex.Common;
using ZaltaRix.SoccerKingLeague.Common;

public class CheckCloseEvade : CollideBase 
{
	public Npc npc;

	protected override void DoAwake()
	{
	}

	protected override void DoStart()
	{
	}

	/// <summary>
	/// Static, so this one claim is shared by every CheckCloseEvade instance; while it is set,
	/// OnCollisionEnter on any other instance does nothing.
	/// </summary>
	private static CheckCloseEvade onlyOneChecking = null;

	protected override void DoSetOperation(bool isOperation)
	{
		if(!isOperation && onlyOneChecking == this)
		{
			onlyOneChecking = null;
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if(onlyOneChecking == null)
		{
			onlyOneChecking = this;
		}
		else
		{
			return;
		}
	}

	// Apply Time is long, so applied 0.1f second later.. (Delayed_Process_CloseEvade)
	// 조금 늦게 처리해도 됌으로...
	void OnCollisionExit(Collision collision)
	{
		if(onlyOneChecking == this)
		{
			onlyOneChecking = null;
		}
		else
		{
			return;
		}

		// The reward is scheduled only when Unity reports at least one contact, because
		// contacts[0] supplies the position where the effect plays.
		if(InGameMain.Inst.CurGameState.GameStateType == GAME_STATE_TYPE.RUN // '달리기 상태만 체크하면 되니까..
			&& collision.contacts.Length > 0)
		{
			DelayFunCallScale.Inst.CallBack(Delayed_Process_CloseEvade, 0.1f, new DelayParam { pos1 = collision.contacts[0].point }, false);
		}
	}

	static void Delayed_Process_CloseEvade(DelayParam param)
	{
		// The state is checked again here because it can change during the 0.1-second delay. Each
		// early return drops the reward entirely: no effect, icon, gauge or sound.
		if(InGameMain.Inst == null || InGameMain.Inst.IsIngameExit || InGameMain.Inst.CurGameState.GameStateType == GAME_STATE_TYPE.PILSAL_SHOOT)
		{
			return;
		}
		SoccerPlayer curPC = InGameMain.Inst.CurPC;
		if(curPC.IsAttack() || curPC.IsTumble())
		{
			return;
		}
		if(curPC.IsBuff(BUFF_STATE.INVINCIBILITY))
		{
			return;
		}

		EffectRoot.Inst.PlayParticleElement("fx_game_close_evade", param.pos1, Vector3.zero, null);
		InGameUI.Inst.CloseEvadeUI.PlayIcon();
		InGameCalc.AddPilsalGaugeByDodge();

		InGameHelper.PlaySound("soccer_dodge");
	}
}
