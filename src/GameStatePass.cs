/*
 * Hands the ball from the current player to the other one. Entry starts the passer's pass
 * animation, switches the camera to the passing path and adds 0.3 to the shoot gauge. Animation
 * events drive the rest. 'shoot' launches the ball, makes the receiver current and places it
 * behind the landing point. 'catch' hides the flying ball and shows the receiver's ball, and
 * 'catch_end' moves to RUN. Exit flags the spawner and clears the passer's buffs.
 */
using System;
using UnityEngine;
using Syrorex.Common;


[Serializable]
public class GameStatePass : GameStateBase
{
    public CameraMoveScriptableObj cm_passing;
    public CameraMoveScriptableObj cm_receiving;

    SoccerPlayer player_passing = null;
    SoccerPlayer player_receiving = null;
    /// <summary>
    /// Marks that the 'shoot' event already fired during this pass; a repeat is logged as an error
    /// and the launch still runs again.
    /// </summary>
    bool isShootAniEventCalled = false;

    public GameStatePass() {}

    protected override void DoInit()
    {
        GameStateType = GAME_STATE_TYPE.PASS;
    }
    protected override void DoEnter()
    {
        isShootAniEventCalled = false;

        player_passing = InGameMain.Inst.CurPC;

        // The receiver is whichever of PC1 and PC2 is not current when the pass starts.
        if (InGameMain.Inst.CurPC == InGameMain.Inst.PC1)
        {
            player_receiving = InGameMain.Inst.PC2;
        }
        else
        {
            player_receiving = InGameMain.Inst.PC1;
        }        

        player_passing.ChangeAniState("shoot_for_pass", false);

        InGameCamera camera = InGameMain.Inst.IngameCamera;
        camera.CameraType = InGameCamera.CAMERA_TYPE.SCRIPTABLE;
        camera.CameraMoveScriptableObj = cm_passing;

        InGameCalc.Cur_Shoot_Gauge += 0.3f;
    }
    protected override void DoUpdate()
    { 

    }
    protected override void DoInGameAniEvent(INGAME_EVENT_TYPE event_type, string ani_event)
    {
        if (ani_event.Equals("shoot") == true)
        {
            if (isShootAniEventCalled == true)
            {
                Debug.LogError("Invalid");
            }

            isShootAniEventCalled = true;

            Vector3 endPos;
            float timeToReach;
            FlyBall(out endPos, out timeToReach);

            InGameMain.Inst.ChangePlayer(player_receiving);            

            endPos = SpawnReceiver(endPos, timeToReach);                       

            DelayFunCallScale.Inst.CallBack(Delayed_1_Catch_Camera, 0.2f);

            float fNeedFrameToCatch = 18;
            // The catch animation needs 18 frames at 30 fps (0.6 s), so it starts that long before
            // arrival: with timeToReach 2 s it starts at 1.4 s.
            DelayFunCallScale.Inst.CallBack(Delayed_2_PC_Catch_Ani_Start, timeToReach - fNeedFrameToCatch / 30f, new DelayParam() { pos1 = endPos });
        }
        else if (ani_event.Equals("catch") == true)
        {
            InGameMain.Inst.CurPC.SetVisible_Ball(true);
            InGameMain.Inst.FlyigBall.SetOperation(false);
        }
        else if (ani_event.Equals("catch_end") == true)
        {
            InGameMain.Inst.ChangeState(GAME_STATE_TYPE.RUN);
        }
    }
    void FlyBall(out Vector3 endPos, out float timeToReach)
    {
        Vector3 startPos = player_passing.tm_ball.position;
        // The target is 30 units ahead of the passer plus PC2's catch-hand offset, flattened onto
        // x = 0. The flight takes 2 s on a 15-unit arc.
        endPos = player_passing.TransformRef.position + Vector3.forward * 30f + InGameMain.Inst.PC2.pass_catch_l_lcl_pos;        
        endPos.x = 0;
        timeToReach = 2f;
        float height = 15f;

        InGameMain.Inst.FlyigBall.Fly(startPos, endPos, height, timeToReach);
    }

    Vector3 SpawnReceiver(Vector3 endPos, float timeToReach)
    {
        player_receiving.SetOperation(true);
        player_receiving.ChangeAniState("run", false);
        player_receiving.SetVisible_Ball(false);

        // The receiver starts behind the landing point by the distance it runs in the flight time,
        // on the ground. For example, 2 s at speed 10 places it 20 units back.
        Vector3 spawnPos = endPos + -Vector3.forward * timeToReach * InGameCalc.PlayerRunSpeed;
        spawnPos.y = 0;

        player_receiving.SetForcePos(spawnPos);
        return endPos;
    }
    void Delayed_1_Catch_Camera(DelayParam obj)
    {
        InGameCamera camera = InGameMain.Inst.IngameCamera;
        camera.CameraType = InGameCamera.CAMERA_TYPE.SCRIPTABLE;
        camera.CameraMoveScriptableObj = cm_receiving;
        player_passing.SetOperation(false);
    }
    void Delayed_2_PC_Catch_Ani_Start(DelayParam obj)
    {
        InGameMain.Inst.CurPC.ChangeAniState("catch_chest_l", false);        
    }
    protected override void DoExit()
    {
        InGameMain.Inst.SpawnObjectAgent.SetNpcFlagAfterPass();
        player_passing.ResetBuff();
    }
}
