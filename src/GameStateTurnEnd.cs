/*
 * Sets the TURN_END state type on init; entry, update and exit do nothing.
 */
using System;
using UnityEngine;
using Syrorex.Common;

[Serializable]
public class GameStateTurnEnd: GameStateBase
{
    public GameStateTurnEnd() {}

    protected override void DoInit()
    {
        GameStateType = GAME_STATE_TYPE.TURN_END;
    }
    protected override void DoEnter()
    {
    }
    protected override void DoUpdate()
    {      
    }
    protected override void DoExit()
    {
    }
}
