/*
 * Sets up each new turn. It gets pattern and probability names for the spawner and requests the
 * RUN state. It then returns the current player to the start, running with the ball, and resets
 * the keeper, camera, shooting objects, UI and effects. In custom missions that restrict
 * full-charge attacks per turn, the used attack count goes back to zero. The UI is refreshed last.
 */
using System;
using UnityEngine;

using Syrorex.Common;

[Serializable]
public class GameStateTurnStart : GameStateBase
{
    public GameStateTurnStart() {}

    protected override void DoInit()
    {
        GameStateType = GAME_STATE_TYPE.TURN_START;
    }
    protected override void DoEnter()
    {
        string pattern;
        string posibility;
        InGameCalc.GetPatternBlocksNames(out pattern, out posibility);

        InGameMain.Inst.SpawnObjectAgent.SetData(pattern, posibility);

        // The resets below still run after the RUN change is requested, within this same entry
        // call.
        InGameMain.Inst.ChangeState(GAME_STATE_TYPE.RUN);
        InGameMain.Inst.CurPC.SetOperation(true);
        InGameMain.Inst.CurPC.StartPos();
        InGameMain.Inst.CurPC.ChangeAniState("run", true);
        InGameMain.Inst.CurPC.render_ball.enabled = true;        
        InGameMain.Inst.KeeperBlock.SetOperation(false);
        InGameMain.Inst.Keeper.Reset();
        InGameMain.Inst.IngameCamera.ResetTurnStart();
        InGameHelper.TurnStart();
        InGameMain.Inst.ShootIndicator.SetOperation(false);
        InGameMain.Inst.FlyigBall.SetOperation(false);
        InGameUI.Inst.TurnStart();
        EffectRoot.Inst.AllStop();

        CustomMission customMission = InGameMain.Inst.CustomMission;
        if (customMission.IsCustomMissionMode == true)
        {
            if (customMission.IsRestricted(CUSTOM_MISSION_RESTRICT_TYPE.ATTACK_FULLCHARGE_TURN) == true)
            {
                InGameMain.Inst.CurPC.GetData().CUR_USED_ATTACK_COUNT = 0;
            }
        }

        InGameUI.Inst.Refresh();
    }
    protected override void DoUpdate()
    {
    }
    protected override void DoExit()
    {
    }
}
