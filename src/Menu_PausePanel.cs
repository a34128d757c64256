/*
 * Pause menu during play. Activation tells GlobalUIAgent the pause panel is on and scales it in,
 * and closing turns it off. Confirm resets play state and goes to the lobby, while cancel resumes.
 */
using UnityEngine;
using ZaltaRix;

public class Menu_PausePanel : MonoBehaviour {

    public TweenScale _tween_panel;

    //---------------------------------------------------------
    // sys-call func(unity)
    //---------------------------------------------------------
    void Awake() {
        // A close_pause_panel broadcast runs the cancel handler, letting other code close the
        // panel and restore time; OnDestroy removes the listener.
        Messenger.AddListener( "close_pause_panel", OnClick_BtnCanceal );
    }

    void OnDestroy() {
        Messenger.RemoveListener( "close_pause_panel", OnClick_BtnCanceal );
    }

    /// <summary>
    /// activate menu
    /// </summary>
    public void OnActivateMenu() {

        GlobalUIAgent.instance.PausePanelOn();

        PopUpPanel();
    }

    void PopUpPanel() {

        _tween_panel.ResetToBeginning();
        _tween_panel.PlayForward();
    }

    /// <summary>
    /// close menu
    /// </summary>    
    public void OnCloseMenu() {

        GlobalUIAgent.instance.PausePanelOff();

        UISupportAgent.PlayNormalButtonSound();
    }

    /// <summary>
    /// 퇴장
    /// </summary>
    public void OnClick_BtnConfirm() {

        UISupportAgent.ResetConsumableItemAfterGamePlay();
        UISupportAgent.UpdateFreeLeasePlayerConditionAtGameResult();

        GlobalUIAgent.instance.OnShowGameTipForInGameToOutGame();

        GlobalUIAgent.instance.ExitToOutGameFromPausePanel();

        GlobalUIAgent.instance.CloseAllMenus();

        // The ready menu prepared for the lobby depends on whether the match was played in mission
        // mode.
        if ( GlobalUIAgent.instance.on_mission_mode ) {

            GlobalUIAgent.instance.SetMenuToGameReadyInMission();
        }
        else {

            GlobalUIAgent.instance.SetMenuToGameReady();
        }

        

        InGameMain.Inst.GoToLobby();
    }

    /// <summary>
    /// 취소
    /// </summary>
    public void OnClick_BtnCanceal() {

        // Time scale goes back to 1 so the game runs at normal speed once the panel closes.
        Time.timeScale = 1.0f;

        GlobalUIAgent.instance.CloseMenu( gameObject );
    }
}
