using UnityEngine;

/// <summary>
/// One object placed in a pattern block. The block is laid out in lanes and distances: line 0-4 are
/// the five lanes at x -4, -2, 0, 2, 4 (Constant_Normal.LINE_SPACE apart) and distance is z from
/// the block's start. The second block of a turn (patternIndex 1) lies one PATTERN_INDEX_OFFSET
/// further on. An object is spawned once the player's z reaches SPAWN_LENGTH before it.
/// </summary>
[System.Serializable]
public class DataSpawnBase
{
	// 라인 (0~4, 가운데 2)
	public int line = 2;
	// 블록 시작부터의 거리
	public float distance = 0f;

	// 스폰 여부 / 블록 순서 (SpawnObjectAgent가 블록을 읽을 때 설정)
	public bool isSpawned = false;
	public int patternIndex = 0;

	public Vector3 GetIngameSpawnPos()
	{
		return GetIngamePos(line, distance);
	}

	public Vector3 GetIngameTriggerPos()
	{
		return GetIngameSpawnPos() - new Vector3(0f, 0f, Constant_Normal.SPAWN_LENGTH);
	}

	protected Vector3 GetIngamePos(int at_line, float at_distance)
	{
		Vector3 pos = new Vector3((at_line - 2) * Constant_Normal.LINE_SPACE, 0f, at_distance);
		return pos + Constant_Normal.PATTERN_INDEX_OFFSET * patternIndex;
	}
}

// 아이템 스폰 데이터
[System.Serializable]
public class DataSpawnItem : DataSpawnBase
{
	public ITEM_TYPE itemType = ITEM_TYPE.COIN;

	// SEED 아이템이 될 수 있는 종류
	public bool isSeed_Pass = false;
	public bool isSeed_Heart = false;
	public bool isSeed_Attack = false;
	public bool isSeed_Magnet = false;
}

// npc 스폰 데이터
[System.Serializable]
public class DataSpawnNpc : DataSpawnBase
{
	public NPC_TYPE npcType = NPC_TYPE.NORMAL;
	public NPC_SIZE sizeType = NPC_SIZE.SMALL;
	// 7이 플레이어 기본 속도와 같은 빠르기
	public float runSpeed = Constant_Normal.DEFAULT_RUN_SPEED;
	public float spawnDelayTime = 0f;
}

// 서 있는 npc
[System.Serializable]
public class DataSpawnNpc_Stopped : DataSpawnNpc
{
}

/// <summary>
/// Runs from its spawn point towards its collision point, then tackles.
/// </summary>
[System.Serializable]
public class DataSpawnNpc_Normal : DataSpawnNpc
{
	public NPC_ATTACK_TYPE attackType = NPC_ATTACK_TYPE.TACKLE_FOOT;
	// 달려갈 목표 지점 (라인, 블록 시작부터의 거리)
	public int collision_line = 2;
	public float collision_distance = 0f;

	public Vector3 GetIngameCollisionPos()
	{
		return GetIngamePos(collision_line, collision_distance);
	}
}

/// <summary>
/// Runs in like a normal npc and steps one lane aside (turn_dir) on the way. NpcActionOneStepAside
/// reads its run direction through DataSpawnNpc_Normal, so it derives from it.
/// </summary>
[System.Serializable]
public class DataSpawnNpc_OneStepAside : DataSpawnNpc_Normal
{
	public DIRECTION turn_dir = DIRECTION.LEFT;
}

// 돌진 npc (자기 라인을 따라 직진)
[System.Serializable]
public class DataSpawnNpc_Rush : DataSpawnNpc
{
}

/// <summary>
/// Ninja that runs in like a normal npc (NpcActionBunsin reads it as DataSpawnNpc_Normal) and splits
/// off a copy that steps aside to turn_dir.
/// </summary>
[System.Serializable]
public class DataSpawnNpc_Bunsin : DataSpawnNpc_Normal
{
	public DIRECTION turn_dir = DIRECTION.LEFT;
}

/// <summary>
/// The copy a ninja splits off at run time; it starts at curPos, the ninja's position at the split.
/// </summary>
[System.Serializable]
public class DataSpawnNpc_Bunsin_OneStepAside : DataSpawnNpc_OneStepAside
{
	public Vector3 curPos = Vector3.zero;
}
