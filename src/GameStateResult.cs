/*
 * End-of-game state. Entry records achievements, disables effects and items, resets NPCs, hides
 * the goal UI and marks the game over. It copies in-game results to user info and clears the
 * player's buffs. The player then plays a ceremony or a lose animation with a matching camera path
 * loaded from resources, chosen by stage clear. Finally the result menu opens, in its
 * daily-mission form when mission mode is on.
 */
using System;
using UnityEngine;
using Syrorex.Common;

[Serializable]
public class GameStateResult : GameStateBase
{
    public GameStateResult() {}

    protected override void DoInit()
    {
        GameStateType = GAME_STATE_TYPE.RESULT;
    }
    protected override void DoEnter()
    {
        InGameCalc.GoogleAchieveCount();

        EffectRoot.Inst.gameObject.SetActive(false);
        ItemManager.Inst.SetAllOperationFalse();
        InGameHelper.IsGameOver = true;        
        NpcManager.Inst.Reset();
        InGameUI.Inst.GoalUI.SetOperation(false);
        InGameUI.Inst.panel_normal.enabled = false;
        InGameCalc.SetIngameInfoToUserInfo();

        // Local achievements are processed only outside custom mission mode.
        if (InGameMain.Inst.CustomMission.IsCustomMissionMode == false)
        {
            LocalAchieveManager.Inst.Process();
        }

        SoccerPlayer player = InGameMain.Inst.CurPC;
        player.ResetBuff();

        InGameCamera ig_camera = InGameMain.Inst.IngameCamera;
        ig_camera.CameraType = InGameCamera.CAMERA_TYPE.SCRIPTABLE;

        if (InGameCalc.IsStageClear())
        {
            player.ChangeAniState("ceromony", true);            
            ig_camera.CameraMoveScriptableObj = Resources.Load("07_ScriptableObject/camera/cm_ceremony_4") as CameraMoveScriptableObj;           
        }
        else
        {
            player.ChangeAniState("lose", true);
            ig_camera.CameraMoveScriptableObj = Resources.Load("07_ScriptableObject/camera/cm_lose") as CameraMoveScriptableObj;
        }

        // Without the global UI agent no result panel opens, but the animation and camera are
        // already set by this point.
        if (GlobalUIAgent.instance == null)
        {
            return;
        }

        if (GlobalUIAgent.instance.on_mission_mode == true)
        {
            GlobalUIAgent.instance.OpenResultPanel(ZaltaRix.MenuType.Menu_GameResultDailyMission, MenuStyle.Floating);
        }
        else
        {
            GlobalUIAgent.instance.OpenResultPanel(ZaltaRix.MenuType.Menu_GameResult, MenuStyle.Floating);
        }
    }
    protected override void DoUpdate()
    {
    }
    protected override void DoExit()
    {
    }
}
