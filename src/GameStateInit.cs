/*
 * Game-start state: on entry it resets helper state, loads and refreshes the in-game UI and starts
 * the first turn's UI, then requests the INTRO state.
 */
using System;
using UnityEngine;
using Syrorex.Common;

[Serializable]
public class GameStateInit: GameStateBase
{
    public GameStateInit() {}

    protected override void DoInit()
    {
        GameStateType = GAME_STATE_TYPE.INIT;
    }
    protected override void DoEnter()
    {
        InGameHelper.Reset();
        InGameUI.Inst.SetData();
        InGameUI.Inst.TurnStart();
        InGameUI.Inst.Refresh();
        InGameMain.Inst.ChangeState(GAME_STATE_TYPE.INTRO);

        // Background music starts after the INTRO change has been requested, within the same entry
        // call.
        InGameHelper.PlayMusic("game_bgm");
    }
    protected override void DoUpdate()
    {
    }
    protected override void DoExit()
    {
    }
}
