/*
 * Counts time since the last Reset and, every Constant_Design.NO_DAMAGE_TIME_INTERVAL seconds,
 * raises the interval count, shows the matching no-damage message for counts 1 to 6 and plays a
 * sound. It also keeps the longest run seen in MaxNoDamageTime.
 */
using UnityEngine;
using Syrorex.Common;
using ZaltaRix.SoccerKingLeague.Common;

[System.Serializable]
public class NoDamageBonus : State
{
    public float MaxNoDamageTime { get { return max_no_damage_time; } }

    private int no_damage_interval_count;
    /// <summary>
    /// Cleared only in DoInit, so it survives Reset and holds the longest run across resets.
    /// </summary>
    private float max_no_damage_time;

	private float timeAccum_interval_reset;
    // 시작후 누적 시간
	private float time_accum;

	protected override void DoInit()
    {
        max_no_damage_time = 0f;
		Reset();
    }

	public void Reset()
	{
		timeAccum_interval_reset = 0f;
		time_accum = 0f;
        no_damage_interval_count = 0;

	}
	
	protected override void DoProcess()
	{
		float deltaTime = Time.deltaTime;
		time_accum += deltaTime;
		timeAccum_interval_reset += deltaTime;
		
		// The timer restarts at 0 rather than keeping the excess; with a 5 s interval the first
		// message comes on the first frame past 5 s, and each later one a little over 5 s after
		// the last.
		if(timeAccum_interval_reset > Constant_Design.NO_DAMAGE_TIME_INTERVAL)
		{
			timeAccum_interval_reset = 0f;

            no_damage_interval_count++;
            if (no_damage_interval_count == 1)
                InGameUI.Inst.NoDamageMsg.Play(KeyTableEnum.NO_DAMAGE_MSG_1);
            else if (no_damage_interval_count == 2)
                InGameUI.Inst.NoDamageMsg.Play(KeyTableEnum.NO_DAMAGE_MSG_2);
            else if (no_damage_interval_count == 3)
                InGameUI.Inst.NoDamageMsg.Play(KeyTableEnum.NO_DAMAGE_MSG_3);
            else if (no_damage_interval_count == 4)
                InGameUI.Inst.NoDamageMsg.Play(KeyTableEnum.NO_DAMAGE_MSG_4);
            else if (no_damage_interval_count == 5)
                InGameUI.Inst.NoDamageMsg.Play(KeyTableEnum.NO_DAMAGE_MSG_5);
            else if (no_damage_interval_count == 6)
                InGameUI.Inst.NoDamageMsg.Play(KeyTableEnum.NO_DAMAGE_MSG_6);
            else
            { 
                //무시
            }

            // The sound plays on every interval, including after the sixth when no message is
            // shown.
            InGameHelper.PlaySound("soccer_nodamage");
		}

        if (time_accum > max_no_damage_time)
            max_no_damage_time = time_accum;
	}
}
