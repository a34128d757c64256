/*
 * Collider component that only holds an Npc reference; its hooks are empty.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

public class NpcCollide : CollideBase {
	public Npc npc;

	protected override void DoAwake()
	{
	}

	protected override void DoStart()
	{
	}
}
