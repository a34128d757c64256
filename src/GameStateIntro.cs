/*
 * Opening sequence before play. On entry it puts the current player at the start position running
 * with the ball, and a second player (if present) at the next start position without one. It then
 * parents the camera to the current player and plays a scripted camera path. Two scaled-time
 * callbacks follow: the kick-off UI and whistle after 0.1 s, and a state change once the path's
 * total time has passed, to a tutorial state or TURN_START. Both callbacks first check that the
 * state is still current, so an earlier state change turns them into no-ops.
 */
using System;
using UnityEngine;
using Syrorex.Common;

[Serializable]
public class GameStateIntro : GameStateBase
{
    public CameraMoveScriptableObj cameraMoveScriptableObj;

    public GameStateIntro() {}

    protected override void DoInit()
    {
        GameStateType = GAME_STATE_TYPE.INTRO;
    }
    protected override void DoEnter()
    {        
        InGameMain.Inst.CurPC.StartPos();
        InGameMain.Inst.CurPC.ChangeAniState("run", true);
        InGameMain.Inst.CurPC.SetVisible_Ball(true);

        if (InGameMain.Inst.PC2 != null)
        {
            InGameMain.Inst.PC2.NextStartPos();
            InGameMain.Inst.PC2.ChangeAniState("run", true);
            InGameMain.Inst.PC2.SetVisible_Ball(false);
        }

        InGameMain.Inst.IngameCamera.CameraType = InGameCamera.CAMERA_TYPE.SCRIPTABLE;        
        InGameMain.Inst.IngameCamera.CameraMoveScriptableObj = cameraMoveScriptableObj;
        // The camera transform becomes a child of the current player's transform, so it follows
        // the player while the path plays.
        InGameMain.Inst.IngameCamera.TransformRef.parent = InGameMain.Inst.CurPC.TransformRef;

        DelayFunCallScale.Inst.CallBack(Delayed_KickOff, 0.1f);
        DelayFunCallScale.Inst.CallBack(Delayed_NextState, cameraMoveScriptableObj.GetTotalTime());
    }
    void Delayed_KickOff(DelayParam obj)
    {
        if (IsStillSameState() == false)
        {
            return;
        }

        InGameUI.Inst.IntroUI.PlayKickOff();

        InGameHelper.PlaySound("soccer_whistle_start");
    }
    void Delayed_NextState(DelayParam obj)
    {
        if (IsStillSameState() == false)
        {
            return;
        }

        if (InGameCalc.IsTutorialStage(1))
        {
            InGameMain.Inst.ChangeState(GAME_STATE_TYPE.TUTORIAL_COMMAND);
        }
        else if (InGameCalc.IsTutorialStage(2))
        {
            InGameMain.Inst.ChangeState(GAME_STATE_TYPE.TUTORIAL_ITEM);
        }
        else
        {
            InGameMain.Inst.ChangeState(GAME_STATE_TYPE.TURN_START);
        }
    }
    protected override void DoUpdate()
    {

    }
    protected override void DoExit()
    {
        // Exit turns off the second player and stops the kick-off effect in case it is still
        // showing.
        if (InGameMain.Inst.PC2 != null)
        {
            InGameMain.Inst.PC2.SetOperation(false);
        }

        InGameUI.Inst.IntroUI.StopKickOff();
    }
}
