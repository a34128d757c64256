/*
 * Collider component that carries an item type and a parent behaviour reference; its hooks add
 * nothing to the base.
 */
using UnityEngine;
using Syrorex.Common;
using ZaltaRix.SoccerKingLeague.Common;

public class ItemCollide : CollideBase {
	public ITEM_TYPE itemType;
	public BaseBehaviourManual parentBaseBehavior;

	protected override void DoAwake()
	{
	}

	protected override void DoStart()
	{
	}
}
