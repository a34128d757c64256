/*
 * Normal shot at goal. Entry picks a random scripted camera path from the configured set and
 * attaches the frame-speed asset, which then sets the time scale every update. The 'shoot'
 * animation event decides goal or save from the keeper block and launches the ball at the shoot
 * indicator. It then schedules the camera switch, the goal-or-miss result at arrival and the next
 * state one second later. Exit detaches the frame speed, stops the goal UI and ends the tutorial.
 */
using System;
using UnityEngine;
using Syrorex.Common;
using ZaltaRix;

[Serializable]
public class GameStateShoot : GameStateBase
{
    public CameraMoveScriptableObj[] cameraMoveScriptableObj_datas;    
    public FrameSpeedScriptableObject frameSpeedScriptableObject;

    Vector3 startPos = Vector3.zero;
    bool isGoal;
    CameraMoveScriptableObj cameraMoveScriptableObj;    

    public GameStateShoot() {}

    protected override void DoInit()
    {
        GameStateType = GAME_STATE_TYPE.SHOOT;
    }
    protected override void DoEnter()
    {
        SetCameraAndFramespeed();
}

    protected override void DoInGameAniEvent(INGAME_EVENT_TYPE event_type, string ani_event)
    {
        if (event_type == INGAME_EVENT_TYPE.PC_ANI_EVENT)
        {
            if (ani_event == "shoot")
            {
                ShootIndicator shootIndicator = InGameMain.Inst.ShootIndicator;
                // A goal means the indicator's x lies inside the keeper block bar, and the
                // keeper's catch is given that same outcome.
                isGoal = InGameMain.Inst.KeeperBlock.IsBarInclude(shootIndicator.TransformRef.position.x);                
                startPos = InGameMain.Inst.CurPC.tm_ball.position;                
                Vector3 endPos = shootIndicator.TransformRef.position;

                // Flight time is the distance at 60 units per second. The keeper gets this raw
                // value before the floor below. For example, 30 units gives the keeper 0.5 s while
                // the ball flies 17/30 ≈ 0.567 s.
                float time = (endPos.z - startPos.z) / 60f;
                GoogleAnalytics.InGameAction_Shot((int)((endPos.z - startPos.z) * 100f));

                Keeper keeper = InGameMain.Inst.Keeper;
                keeper.Catch(endPos.x, time, isGoal);

                if (isGoal == true)
                {
                    // A goal lands at a random height between 0 and 2; a save ends at the keeper's
                    // catching hand.
                    endPos.y = UnityEngine.Random.Range(0, 2f);
                }
                else
                {
                    endPos.y = keeper.GetCatchHandPos().y;
                }

                time = Mathf.Max(time, 17f / 30f);

                // The arc is 10% of the distance, kept within 1 to 10: 30 units gives 3.
                float height = (endPos.z - startPos.z) * 0.1f;
                height = Mathf.Clamp(height, 1, 10);

                InGameMain.Inst.FlyigBall.Fly(startPos, endPos, height, time);

                shootIndicator.SetOperation(false);
                InGameUI.Inst.ShootingBtn.Click();

                DelayFunCallScale.Inst.CallBack(Delayed_ChangeCamera, 0.1f);                
                DelayFunCallScale.Inst.CallBack(Delayed_1_StartUI, time);
                DelayFunCallScale.Inst.CallBack(Delayed_2_NextState, time + 1f);
            }
        }
    }
    void Delayed_ChangeCamera(DelayParam obj)
    {
        InGameMain.Inst.IngameCamera.CameraType = InGameCamera.CAMERA_TYPE.SHOOT;
    }
    void SetCameraAndFramespeed()
    {
        // Integer Random.Range excludes the upper bound, so any index of the array can be chosen.
        cameraMoveScriptableObj = cameraMoveScriptableObj_datas[UnityEngine.Random.Range(0, cameraMoveScriptableObj_datas.Length)];

        InGameMain.Inst.IngameCamera.CameraType = InGameCamera.CAMERA_TYPE.SCRIPTABLE;
        InGameMain.Inst.IngameCamera.CameraMoveScriptableObj = cameraMoveScriptableObj;

        frameSpeedScriptableObject.SetOperation(true, OnFrameSpeed);
    }
    void OnFrameSpeed(float frameSpeed)
    {
        InGameHelper.SetTimeScale(frameSpeed);
    }

    void Delayed_1_StartUI(DelayParam obj)
    {
        if (isGoal == true)
        {
            // The distance shown is from the kick point to the goal line at z 148.5, truncated to
            // an int.
            InGameUI.Inst.GoalUI.PlayGoal(InGameCalc.GetGoalDistBonusPoint(startPos), (int)((148.5f - startPos.z)));
            InGameMain.Inst.ShootIndicator.SetOperation(false);
            InGameMain.Inst.KeeperBlock.SetOperation(false);
            InGameCalc.AddWinningPointByGoal(startPos);
            InGameCalc.GoalCount++;
            InGameHelper.PlaySound("soccer_crowd_goal");
        }
        else
        {
            InGameHelper.PlaySound("soccer_crowd_nogoal");
        }

        InGameUI.Inst.Refresh();
    }
    void Delayed_2_NextState(DelayParam obj)
    {
        if (IsStillSameState() == false)
        {
            return;
        }

        if (InGameCalc.IsStageClear())
        {
            InGameMain.Inst.ChangeState(GAME_STATE_TYPE.RESULT);
        }
        else
        {
            InGameMain.Inst.ChangeState(GAME_STATE_TYPE.TURN_START);
        }
    }
    protected override void DoUpdate()
    {
        if (frameSpeedScriptableObject != null)
        {
            frameSpeedScriptableObject.Process();
        }
    }
    protected override void DoExit()
    {
        frameSpeedScriptableObject.SetOperation(false, null);
        InGameUI.Inst.GoalUI.StopGoal();

        InGameCalc.TutorialEnd();
    }
}
