/*
 * Item rush: entry doubles the time scale, switches to the fast-run item camera and grants 4 s of
 * invincibility. It also plays a wind effect that each update keeps ahead of the player. After 2 s
 * of unscaled time it returns to RUN; exit stops the wind, restores time and adds 1.5 s of
 * invincibility.
 */
using System;
using Syrorex.Common;
using UnityEngine;

[Serializable]
public class GameStateRushAttack : GameStateBase
{
    public ParticleSystem wind;

    public GameStateRushAttack() {}

    protected override void DoInit()
    {
        GameStateType = GAME_STATE_TYPE.RUSH_ATTACK;
    }
    protected override void DoEnter()
    {
        InGameHelper.SetTimeScale(2.0f);

        InGameMain.Inst.IngameCamera.CameraType = InGameCamera.CAMERA_TYPE.FAST_RUN_ITEM;

        SoccerPlayer player = InGameMain.Inst.CurPC;
        player.AddBuff(BUFF_STATE.INVINCIBILITY, 4f);

        wind.Play();

        // An unscaled delay, so the 2x time scale does not shorten the rush.
        DelayFunCallNoScale.Inst.CallBack(Delayed_NextState, 2f);
    }

    protected override void DoUpdate()
    {
        SoccerPlayer player = InGameMain.Inst.CurPC;
        wind.transform.position = player.TransformRef.position + new Vector3(0, -1, 20);
    }

    void Delayed_NextState(DelayParam obj)
    {
        if (IsStillSameState() == false)
        {
            return;
        }

        InGameMain.Inst.ChangeState(GAME_STATE_TYPE.RUN);
    }

    protected override void DoExit()
    {
        wind.Stop();
        InGameHelper.Resume();
        InGameMain.Inst.CurPC.AddBuff(BUFF_STATE.INVINCIBILITY, 1.5f);
    }
}
