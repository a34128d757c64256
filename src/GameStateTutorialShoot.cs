/*
 * Runs the shoot tutorial: on entry it turns on the shoot indicator and keeper block, shows the
 * panel, stops the shoot button's scale tween and pauses play after a short delay. The
 * TUTORIAL_SHOOT animation event later hides the panel and resumes play without changing state.
 */
using UnityEngine;

using Syrorex.Common;

[System.Serializable]
public class GameStateTutorialShoot : GameStateBase
{
	GameObject tut_go;

	public GameStateTutorialShoot()
	{
	}

	protected override void DoInit()
	{
		GameStateType = GAME_STATE_TYPE.TUTORIAL_SHOOT;
	}

	protected override void DoEnter()
	{
		InGameMain.Inst.ShootIndicator.SetOperation(true);
		InGameMain.Inst.KeeperBlock.SetOperation(true);

		tut_go = GuUtil.InstantiateFromResource("01_ui/03_ingame_prefabs/panel_tut_shoot", "panel_tut_command", Vector3.zero, Quaternion.identity, InGameUI.Inst.ui_root);
		tut_go.transform.localScale = Vector3.one;
		InGameHelper.StopNGUITween(InGameUI.Inst.ShootingBtn.tweenscale_shoot);
		// Pause runs through DelayFunCallScale 0.05 seconds after entry instead of immediately.
		DelayFunCallScale.Inst.CallBack(Delayed_Pause, 0.05f);
	}

	void Delayed_Pause(DelayParam obj)
	{
		InGameHelper.Pause();
	}

	protected override void DoUpdate()
	{
	}

	protected override void DoInGameAniEvent (INGAME_EVENT_TYPE event_type, string ani_event)
	{
		// Other event types are ignored, so the game stays paused until this specific event
		// arrives.
		if(event_type == INGAME_EVENT_TYPE.TUTORIAL_SHOOT)
		{
			tut_go.SetActive(false);
			InGameHelper.Resume();
		}
	}

	protected override void DoExit()
	{
	}
}
