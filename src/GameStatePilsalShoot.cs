/*
 * Special ultra-shot sequence. Entry turns off the shoot indicator and keeper block, resets the
 * special gauge, clicks the related UI buttons and starts the current player's 'ultra' animation.
 * It then chains through that player's own camera paths while the player's frame-speed asset sets
 * the time scale each update. Certain player ids also show a dragon or phoenix after-effect. The
 * 'shoot' animation event fires the ball at the goal and switches to the shot camera. It schedules
 * scoring just before arrival and the next state two seconds after it. Exit restores time, stops
 * the goal UI and effects, and ends the tutorial.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Syrorex.Common;
using ZaltaRix.SoccerKingLeague.Common;

[Serializable]
public class GameStatePilsalShoot : GameStateBase
{
    IList<CameraMoveScriptableObj> cur_camera_file_set = null;
    FrameSpeedScriptableObject cur_frame_speed = null;
    int curCameraFileIndex = 0;

    /// <summary>
    /// Frame speed from the previous callback. The starting value -1 means the slow sound cannot
    /// fire on the first callback.
    /// </summary>
    float oldFrameSpeed = -1f;
    /// <summary>
    /// Keeps the slow-motion sound to at most one play per entry.
    /// </summary>
    bool isEverSlowSoundPlayed = false;

    AfterEffectAnimation ae_ultra_dragon = null;
    AfterEffectAnimation ae_ultra_pheonix = null;

    public GameStatePilsalShoot() {}

    protected override void DoInit()
    {
        GameStateType = GAME_STATE_TYPE.PILSAL_SHOOT;
    }
    protected override void DoEnter()
    {
        cur_camera_file_set = null;
        cur_frame_speed = null;
        curCameraFileIndex = 0;
        oldFrameSpeed = -1f;
        isEverSlowSoundPlayed = false;

        InGameMain.Inst.ShootIndicator.SetOperation(false);
        InGameMain.Inst.KeeperBlock.SetOperation(false);

        InGameCalc.ResetPilsalGauge();

        InGameUI.Inst.PilsalShootGauge.Click();
        InGameUI.Inst.ShootingBtn.Click();
        InGameUI.Inst.PilsalShootingBtn.Click();
        InGameUI.Inst.Refresh();

        InGameMain.Inst.CurPC.ChangeAniState("ultra", false);

        cur_camera_file_set = InGameMain.Inst.CurPC.list_camera_scpt;
        cur_frame_speed = InGameMain.Inst.CurPC.frame_scpt;

        // Called directly so the first camera path starts at once; later paths chain through
        // scheduled callbacks.
        Delayed_1_NextCamera(default(DelayParam));
        cur_frame_speed.SetOperation(true, OnFrameSpeed);

        ActiveAfterEffect();
    }

    private void ActiveAfterEffect()
    {
        // Each after-effect is created from resources on first use, parented to the background,
        // and only reactivated on later shots.
        if (InGameMain.Inst.CurPC.GetData().player_id == (int)KeyTableEnum.PLAYER_BREATH_STEALER || InGameMain.Inst.CurPC.GetData().player_id == (int)KeyTableEnum.PLAYER_OVERHEAD_MASTER)
        {
            if (ae_ultra_dragon == null)
            {
                ae_ultra_dragon = GuUtil.InstantiateFromResource<AfterEffectAnimation>("01_ui/03_ingame_prefabs/AE_dragon", "AE_Effect", Vector3.zero, Quaternion.identity, InGameMain.Inst.backgroundTm);
            }
            else
            {
                ae_ultra_dragon.gameObject.SetActive(true);
            }

            ae_ultra_dragon.Play();

        }

        if (InGameMain.Inst.CurPC.GetData().player_id == (int)KeyTableEnum.PLAYER_TERROR || InGameMain.Inst.CurPC.GetData().player_id == (int)KeyTableEnum.PLAYER_GRIMBOY)
        {
            if (ae_ultra_pheonix == null)
            {
                ae_ultra_pheonix = GuUtil.InstantiateFromResource<AfterEffectAnimation>("01_ui/03_ingame_prefabs/AE_pheonix", "AE_Effect", Vector3.zero, Quaternion.identity, InGameMain.Inst.backgroundTm);
            }
            else
            {
                ae_ultra_pheonix.gameObject.SetActive(true);
            }

            ae_ultra_pheonix.Play();
        }
    }

    private void OnFrameSpeed(float frameSpeed)
    {
        if (isEverSlowSoundPlayed == false)
        {
            // The sound plays only on a drop from normal speed (1 or more) to near-still (0.1 or
            // less) between two callbacks, e.g. 1.0 then 0.05.
            if (oldFrameSpeed >= 1f && frameSpeed <= 0.1f)
            {
                isEverSlowSoundPlayed = true;
                InGameHelper.PlaySound("soccer_ultrashoot_slow");
            }
        }

        InGameHelper.SetTimeScale(frameSpeed);
        oldFrameSpeed = frameSpeed;
    }

    void Delayed_1_NextCamera(DelayParam param)
    {
        // The chain stops when the list is used up, or once the shot has set the PILSAL_SHOOT
        // camera, so a pending callback cannot replace the shot camera.
        if (curCameraFileIndex >= cur_camera_file_set.Count)
        {
            return;
        }

        InGameCamera camera = InGameMain.Inst.IngameCamera;
        if(camera.CameraType == InGameCamera.CAMERA_TYPE.PILSAL_SHOOT)
        {
            return;
        }

        camera.CameraType = InGameCamera.CAMERA_TYPE.SCRIPTABLE;
        // The index advances after the read, and each path reschedules this method after its own
        // total time.
        var cameraMoveInstData = cur_camera_file_set[curCameraFileIndex++];
        camera.CameraMoveScriptableObj = cameraMoveInstData;
        DelayFunCallScale.Inst.CallBack(Delayed_1_NextCamera, cameraMoveInstData.GetTotalTime());
    }
    protected override void DoInGameAniEvent(INGAME_EVENT_TYPE event_type, string ani_event)
    {
        if (event_type == INGAME_EVENT_TYPE.PC_ANI_EVENT)
        {
            if (ani_event.Equals("shoot") == true)
            {
                SoccerPlayer player = InGameMain.Inst.CurPC;
                Vector3 startPos = player.tm_ball.position;

                // The goal target is fixed. Flight time is the distance at 70 units per second, at
                // least 0.3 s: from z 78.5 it takes 1.0 s. The arc height is halfway between the
                // start and end heights.
                Vector3 endPos = new Vector3(0, 1f, 148.5f);
                float time = (endPos.z - startPos.z) / 70;
                time = Mathf.Max(time, 0.3f);
                float height = Mathf.Lerp(endPos.y, startPos.y, 0.5f);

                InGameMain.Inst.Keeper.PilsalShootCatch(time);
                InGameMain.Inst.FlyigBall.Fly(startPos, endPos, height, time);
                InGameMain.Inst.FlyigBall.SetBallEffect(FlyingBall.BALL_EFFECT.WIND);

                InGameCamera camera = InGameMain.Inst.IngameCamera;
                camera.CameraType = InGameCamera.CAMERA_TYPE.PILSAL_SHOOT;
                camera.ShakeTime = time;

                // Points are awarded 0.1 s before the ball arrives, and the state moves on 2 s
                // after arrival.
                DelayFunCallScale.Inst.CallBack(Delayed_2_PilsalShootPoint, time - 0.1f);
                DelayFunCallScale.Inst.CallBack(Delayed_4_NextState, time + 2f);

                InactiveAfterEffect();
            }
        }
    }

    void Delayed_2_PilsalShootPoint(DelayParam obj)
    {
        InGameCalc.AddWinningPointByPilsalShoot();
        InGameCalc.GoalCount++;
        InGameMain.Inst.FlyigBall.SetBallEffect(FlyingBall.BALL_EFFECT.NONE);

        if (InGameCalc.Doctor_Type == DOCTOR_TYPE.GOAL_HP_ADDED)
        {
            // With the GOAL_HP_ADDED doctor type, a goal restores HP only when the player is down
            // to 1.
            if (InGameMain.Inst.CurPC.GetData().CUR_HP == 1)
            {
                InGameMain.Inst.CurPC.GetData().AddHP();
            }
        }

        InGameMain.Inst.CurPC.ChangeAniState("idle", false);

        InGameUI.Inst.Refresh();
        InGameHelper.PlaySound("soccer_ultrashoot_impact");
    }

    void Delayed_4_NextState(DelayParam obj)
    {
        if (IsStillSameState() == false)
        {
            return;
        }

        CustomMission customMission = InGameMain.Inst.CustomMission;
        // In custom mission mode, the ultra shot counts toward the mission and mission completion
        // chooses RESULT. Otherwise the stage-clear check decides.
        if (customMission.IsCustomMissionMode == true)
        {
            customMission.CheckSucc(CUSTOM_MISSION_SUCC_TYPE.ULTRASHOOT, 1, true);

            if (customMission.IsComplete == false)
            {
                InGameMain.Inst.ChangeState(GAME_STATE_TYPE.TURN_START);
            }
            else
            {
                InGameMain.Inst.ChangeState(GAME_STATE_TYPE.RESULT);
            }
        }
        else if (InGameCalc.IsStageClear())
        {
            InGameMain.Inst.ChangeState(GAME_STATE_TYPE.RESULT);
        }
        else
        {
            InGameMain.Inst.ChangeState(GAME_STATE_TYPE.TURN_START);
        }
    }

    protected override void DoTryChangeState(GAME_STATE_TYPE game_state_type)
    {
        if (game_state_type == GAME_STATE_TYPE.TURN_START
            || game_state_type == GAME_STATE_TYPE.RESULT)
        {
        }
        else
        {
        }
    }
    protected override void DoUpdate()
    {
        if (cur_frame_speed != null)
        {
            cur_frame_speed.Process();
        }
    }
    protected override void DoExit()
    {
        InGameHelper.Resume();
        InGameUI.Inst.GoalUI.StopGoal();
        // Detaches the frame-speed callback and drops the reference, so DoUpdate stops processing
        // it.
        cur_frame_speed.SetOperation(false, null);
        cur_frame_speed = null;

        InactiveAfterEffect();

        InGameCalc.TutorialEnd();
    }

    private void InactiveAfterEffect()
    {
        if (ae_ultra_dragon != null && ae_ultra_dragon.gameObject.activeSelf == true)
        {
            ae_ultra_dragon.Stop();
            ae_ultra_dragon.gameObject.SetActive(false);
        }

        if (ae_ultra_pheonix != null && ae_ultra_pheonix.gameObject.activeSelf == true)
        {
            ae_ultra_pheonix.Stop();
            ae_ultra_pheonix.gameObject.SetActive(false);
        }
    }
}
