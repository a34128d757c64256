/*
 * Main running phase. Entry sets the run camera and animation. When arriving from intro, turn
 * start or a tutorial with the start-rush flag set, it also grants 10 s of magnet and
 * invincibility, speeds up time and plays a wind effect until a delayed callback restores normal
 * speed. Each update ends the turn past the field edge, applies the custom-mission point drain and
 * checks the tutorial gauge. It also keeps the wind ahead of the player, refreshes the special
 * gauge per unit of forward progress and runs the no-damage bonus.
 */
using System;
using Syrorex.Common;
using UnityEngine;

[Serializable]
public class GameStateRun : GameStateBase
{
    public ParticleSystem wind;
    float time_accum_reduce_win_point;
    /// <summary>
    /// Player z at the last gauge refresh, reset to the start z on entry.
    /// </summary>
    float pos_z;

    public NoDamageBonus noDamageBonus;

    public GameStateRun() {}

    protected override void DoInit()
    {
        GameStateType = GAME_STATE_TYPE.RUN;
        noDamageBonus.Init(null);
    }
    protected override void DoEnter()
    {
        InGameMain.Inst.IngameCamera.CameraType = InGameCamera.CAMERA_TYPE.RUN;
        InGameMain.Inst.CurPC.ChangeAniState("run", false);

        if (InGameCalc.IsReserveRush)
        {
            InGameCalc.IsReserveRush = false;
        }

        if (GameStateBase.PrvGameStateType == GAME_STATE_TYPE.INTRO || GameStateBase.PrvGameStateType == GAME_STATE_TYPE.TURN_START
            || GameStateBase.PrvGameStateType == GAME_STATE_TYPE.TUTORIAL_COMMAND || GameStateBase.PrvGameStateType == GAME_STATE_TYPE.TUTORIAL_ITEM)
        {
            if (InGameCalc.Is_CosmIm_StartRush)
            {
                InGameMain.Inst.CurPC.AddBuff(BUFF_STATE.MAGNET, 10f);
                InGameMain.Inst.CurPC.AddBuff(BUFF_STATE.INVINCIBILITY, 10f);
                InGameMain.Inst.IngameCamera.CameraType = InGameCamera.CAMERA_TYPE.FAST_RUN;
                wind.Play();
                InGameHelper.SetTimeScale(Constant_Design.FAST_PLAY_SPEED_RUSH_RUN_ITEM);
                // 400 frames at 60 fps, about 6.67 s of scaled time.
                DelayFunCallScale.Inst.CallBack(Delayed_BackToNormalPlaySpeed, 400.0f / 60);

                InGameHelper.PlaySound("soccer_effect_invincible");
            }
        }

        pos_z = Constant_Normal.PLAYER_START_POS.z;
    }

    void Delayed_BackToNormalPlaySpeed(DelayParam obj)
    {
        if (InGameMain.Inst == null)
        {
            return;
        }

        if (IsStillSameState() == false)
        {
            return;
        }

        // Ends the rush, returns to the run camera and normal speed, and adds a short 1.5 s of
        // invincibility after it.
        InGameCalc.Is_CosmIm_StartRush = false;
        InGameMain.Inst.IngameCamera.CameraType = InGameCamera.CAMERA_TYPE.RUN;

        wind.Stop();
        InGameHelper.Resume();
        InGameMain.Inst.CurPC.AddBuff(BUFF_STATE.INVINCIBILITY, 1.5f);
    }
    protected override void DoUpdate()
    {
        Process_Outline();
        Process_CustomMission();
        Process_Tutorial();

        if (InGameCalc.Is_CosmIm_StartRush)
        {
            SoccerPlayer pc = InGameMain.Inst.CurPC;
            wind.transform.position = pc.TransformRef.position + new Vector3(0, -1, 20);
        }

        // Refreshes once per full unit moved, e.g. from z 10 to 11.2 it refreshes and pos_z
        // becomes 11.2.
        if (InGameMain.Inst.CurPC.TransformRef.position.z - pos_z >= 1)
        {
            pos_z = InGameMain.Inst.CurPC.TransformRef.position.z;
            InGameUI.Inst.RefreshPisalGauge();
        }

		noDamageBonus.Process();
    }

    void Process_Tutorial()
    {
        if (InGameCalc.IsTutorialStage(1))
        {
            if (InGameCalc.Cur_Shoot_Gauge >= 1f)
            {
                InGameMain.Inst.ChangeState(GAME_STATE_TYPE.TUTORIAL_SHOOT);
            }
        }
    }

    void Process_CustomMission()
    {
        if (InGameMain.Inst.CustomMission.IsCustomMissionMode == true)
        {
            CustomMission customMission = InGameMain.Inst.CustomMission;
            if (customMission.IsCustomMissionMode == true && customMission.IsRestricted(CUSTOM_MISSION_RESTRICT_TYPE.REDUCE_WINNING_POINT) == true)
            {
                // Every 0.5 s of accumulated frame time, 50 is deducted from both the winning
                // points and the mission success count.
                time_accum_reduce_win_point += Time.deltaTime;
                if (time_accum_reduce_win_point >= 0.5f)
                {
                    time_accum_reduce_win_point = 0;
                    InGameCalc.MinusWinningPoint(50);
                    customMission.MinusSuccCount(50);
                    InGameUI.Inst.Refresh();
                }
            }
        }
    }

	private static void Process_Outline()
	{
		// Past z 147 the run ends and a new turn starts.
		if (InGameMain.Inst.CurPC.TransformRef.position.z > 147f)
        {
            InGameMain.Inst.ChangeState(GAME_STATE_TYPE.TURN_START);
            return;
        }
    }
    protected override void DoExit()
    {
        // Restores time scale and clears the rush flag in case a state change cut the rush short.
        InGameHelper.Resume();
        InGameCalc.Is_CosmIm_StartRush = false;
    }
}
