/*
 * Enters the pilsal-shoot tutorial by spawning its panel under the UI root, resetting its scale
 * and pausing play. This state handles no input, and it only stores the panel component.
 */
using UnityEngine;

using Syrorex.Common;

[System.Serializable]
public class GameStateTutorialPilsalShoot : GameStateBase
{
	GameObject tut_go;
	IngameTutPilsalShoot tut_pilsal_shoot;

	public GameStateTutorialPilsalShoot()
	{
	}

	protected override void DoInit()
	{
		GameStateType = GAME_STATE_TYPE.TUTORIAL_PILSAL_SHOOT;
	}

	protected override void DoEnter()
	{
		tut_go = GuUtil.InstantiateFromResource("01_ui/03_ingame_prefabs/panel_tut_pilsal_shoot", "panel_tut_pilsal_shoot", Vector3.zero, Quaternion.identity, InGameUI.Inst.ui_root);
		tut_go.transform.localScale = Vector3.one;
		tut_pilsal_shoot = tut_go.GetComponent<IngameTutPilsalShoot>();

		InGameHelper.Pause();
	}

	protected override void DoUpdate()
	{
	}

	protected override void DoExit()
	{

	}
}
