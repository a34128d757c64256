using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One block of a turn's course (Resources 03_pattern_block/{name}): the npcs and items placed in
/// it, one list per spawn data type.
/// </summary>
public class PatternBlock : ScriptableObject
{
	public List<DataSpawnNpc_Stopped> list_npc_stopped = new List<DataSpawnNpc_Stopped>();
	public List<DataSpawnNpc_Normal> list_npc_normal = new List<DataSpawnNpc_Normal>();
	public List<DataSpawnNpc_OneStepAside> list_npc_one_step_aside = new List<DataSpawnNpc_OneStepAside>();
	public List<DataSpawnNpc_Rush> list_npc_rush = new List<DataSpawnNpc_Rush>();
	public List<DataSpawnNpc_Bunsin> list_npc_bunsin = new List<DataSpawnNpc_Bunsin>();

	public List<DataSpawnItem> list_item = new List<DataSpawnItem>();
}
