/*
 * Runs the command tutorial as a game state: on entry it sets the camera and player to running,
 * spawns the tutorial panel under the UI root and pauses play. Each left click then advances the
 * panel, or, once the panel reports its end, resumes play and moves to TURN_START.
 */
using UnityEngine;

using Syrorex.Common;

[System.Serializable]
public class GameStateTutorialCommnad : GameStateBase
{
	GameObject tut_go;
	IngameTutCommand tut_commnad;

	public GameStateTutorialCommnad()
	{
	}

	protected override void DoInit()
	{
		GameStateType = GAME_STATE_TYPE.TUTORIAL_COMMAND;
	}

	protected override void DoEnter()
	{
		InGameMain.Inst.IngameCamera.CameraType = InGameCamera.CAMERA_TYPE.RUN;
		InGameMain.Inst.CurPC.ChangeAniState("run", false, false);

		tut_go = GuUtil.InstantiateFromResource("01_ui/03_ingame_prefabs/panel_tut_command", "panel_tut_command", Vector3.zero, Quaternion.identity, InGameUI.Inst.ui_root);
		tut_go.transform.localScale = Vector3.one;
		tut_commnad = tut_go.GetComponent<IngameTutCommand>();

		InGameHelper.Pause();
	}

	protected override void DoUpdate()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(tut_commnad.IsEnd())
			{
				InGameHelper.Resume();
				InGameMain.Inst.ChangeState(GAME_STATE_TYPE.TURN_START);
				// The panel is only hidden, and DoEnter instantiates a new one on each entry.
				tut_go.SetActive(false);
			}
			else
			{
				tut_commnad.Change();
			}
		}
	}

	protected override void DoExit()
	{

	}
}
