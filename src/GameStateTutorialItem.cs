/*
 * Runs the item tutorial as a game state with the same flow as the command tutorial. On entry it
 * sets running visuals, spawns the item panel and pauses play. Each left click then advances the
 * panel until IsEnd, which resumes play and moves to TURN_START.
 */
using UnityEngine;

using Syrorex.Common;

[System.Serializable]
public class GameStateTutorialItem : GameStateBase
{
	GameObject tut_go;
	IngameTutItem tut_item;

	public GameStateTutorialItem()
	{
	}

	protected override void DoInit()
	{
		GameStateType = GAME_STATE_TYPE.TUTORIAL_ITEM;
	}

	protected override void DoEnter()
	{
		InGameMain.Inst.IngameCamera.CameraType = InGameCamera.CAMERA_TYPE.RUN;
		InGameMain.Inst.CurPC.ChangeAniState("run", false, false);

		tut_go = GuUtil.InstantiateFromResource("01_ui/03_ingame_prefabs/panel_tut_Item", "panel_tut_Item", Vector3.zero, Quaternion.identity, InGameUI.Inst.ui_root);
		tut_go.transform.localScale = Vector3.one;
		tut_item = tut_go.GetComponent<IngameTutItem>();

		InGameHelper.Pause();
	}

	protected override void DoUpdate()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(tut_item.IsEnd())
			{
				// Play is resumed before the TURN_START change is requested.
				InGameHelper.Resume();
				InGameMain.Inst.ChangeState(GAME_STATE_TYPE.TURN_START);
				tut_go.SetActive(false);
			}
			else
			{
				tut_item.Change();
			}
		}	
	}

	protected override void DoExit()
	{

	}
}
