/*
 * Drives the attack button: it shows how many attacks the current player has left, fills a
 * cooldown gauge each frame, and enables the button only when attacks remain and the mission
 * allows them. IsAttackPossible reads the same gauge and, when it is full, empties it to start the
 * next cooldown.
 */
using UnityEngine;
using Syrorex.Common;
using System;

[System.Serializable]
public class AttackButton : SerialUIBase
{
	public UIButton attackBtn;
	public UISprite sprite;
	public UILabel label_count;
	
	/// <summary>
	/// Seconds of cooldown filled so far, clamped to Constant_Design.BUTTON_ATTACK_COOLTIME by
	/// DoProcess.
	/// </summary>
	private float gauge_time;

	protected override void DoInit()
	{
	}

	protected override void DoTurnStart()
	{
		if(InGameMain.Inst != null && InGameMain.Inst.CustomMission.IsRestricted(CUSTOM_MISSION_RESTRICT_TYPE.NO_ATTACK))
		{
			attackBtn.isEnabled = false;
		}
	}

	protected override void DoRefresh()
	{
		PlayerInfo pInfo = InGameMain.Inst.CurPC.GetData();
		label_count.text = (pInfo.attack_count - pInfo.CUR_USED_ATTACK_COUNT).ToString();

		bool no_attack = InGameMain.Inst != null && InGameMain.Inst.CustomMission.IsRestricted(CUSTOM_MISSION_RESTRICT_TYPE.NO_ATTACK);
		if(no_attack)
		{
			label_count.text = string.Empty;
		}

		// Refresh re-enables the button whenever attacks remain, unless the mission applies
		// the NO_ATTACK restriction set in DoTurnStart.
		if(pInfo.attack_count - pInfo.CUR_USED_ATTACK_COUNT == 0 || no_attack)
		{
			attackBtn.isEnabled = false;
		}
		else
		{
			attackBtn.isEnabled = true;
		}
	}

	protected override void DoProcess()
	{
		if(InGameMain.Inst.CurPC == null)
		    return;
		
		gauge_time += Time.deltaTime;

		// Clamping keeps fillAmount at most 1; with a 2 s cooldown, 1 s in gives 0.5.
		gauge_time = Mathf.Min(gauge_time, Constant_Design.BUTTON_ATTACK_COOLTIME);
		sprite.fillAmount = gauge_time / Constant_Design.BUTTON_ATTACK_COOLTIME;
	}

	public bool IsAttackPossible()
	{
		PlayerInfo pInfo = InGameMain.Inst.CurPC.GetData();
		if(pInfo.CUR_USED_ATTACK_COUNT < pInfo.attack_count)
		{
			// The gauge must be exactly full, which the clamp in DoProcess makes reachable; a true
			// result restarts the cooldown but does not change the used attack count here.
			if(gauge_time == Constant_Design.BUTTON_ATTACK_COOLTIME)
				gauge_time = 0f;
			else
				return false;

			return true;
		}
		else
		{
			return false;
		}
	}
}
