using System;

// 인게임 공용 enum 모음.
// Values written as numbers in the pattern-block data (ITEM_TYPE, NPC_TYPE, NPC_SIZE, NPC_ATTACK_TYPE,
// DIRECTION) are numbered explicitly, so reordering names cannot change what a block file means.

// 캐릭터가 사용할 액션 흐름 (로비 / 인게임)
public enum ACTION_FLOW
{
	LOBBY,
	INGAME,
}

// 애니메이션 이벤트 키 종류
public enum ANI_EVENT_DATA_TYPE
{
	EVENT = 0,
	FX = 1,
}

// 본 위치 종류
public enum BONE_TYPE
{
	BALL = 0,
	HEAD = 1,
	PELVIS = 2,
	HAND_LEFT = 3,
	HAND_RIGHT = 4,
	FOOT_LEFT = 5,
	FOOT_RIGHT = 6,
	FOOT_STEP = 7,
}

// 플레이어 버프 상태 (비트 플래그)
[Flags]
public enum BUFF_STATE
{
	NONE = 0,
	INVINCIBILITY = 1 << 0,
	MAGNET = 1 << 1,
}

// 충돌체 종류
public enum COLLIDE_TYPE
{
	NONE,
}

// 커스텀 미션 실패 조건
public enum CUSTOM_MISSION_FAIL_TYPE
{
	NONE,
	GET_DAMAGE,
}

// 커스텀 미션 제한 (비트 플래그)
[Flags]
public enum CUSTOM_MISSION_RESTRICT_TYPE
{
	NONE = 0,
	NO_INGAME_ITEM = 1 << 0,
	NO_ULTRASHOOT = 1 << 1,
	NO_ATTACK = 1 << 2,
	NO_2ND_PLAYER = 1 << 3,
	NO_STAR = 1 << 4,
	ATTACK_FULLCHARGE_TURN = 1 << 5,
	ATTACK_CHARGE_GOAL = 1 << 6,
	DARK_MODE = 1 << 7,
	REDUCE_WINNING_POINT = 1 << 8,
}

// 커스텀 미션 성공 조건
public enum CUSTOM_MISSION_SUCC_TYPE
{
	NONE,
	WINNING_POINT,
	ULTRASHOOT,
	SURVIVAL,
	GET_STAR,
	GOAL_SUCCESS,
	GET_COIN,
	ATTACK_NPC,
	GET_GOAL_POINT,
	SHOOT_TARGET,
}

// 좌우 방향
public enum DIRECTION
{
	LEFT = 0,
	RIGHT = 1,
	RANDOM = 2,
}

// 인게임 팀닥터 능력
public enum DOCTOR_TYPE
{
	NONE,
	SHIELD,
	HEART_HP_ADDED,
	GOAL_HP_ADDED,
	REVIVAL,
}

// 이펙트 종류 (이름이 이펙트 에셋 이름)
public enum EFFECT_TYPE
{
	NONE,
}

// 인게임 상태
public enum GAME_STATE_TYPE
{
	NONE,
	INIT,
	INTRO,
	TURN_START,
	RUN,
	SHOOT,
	PILSAL_SHOOT,
	PASS,
	TURN_END,
	DEAD,
	RESULT,
	RUSH_ATTACK,
	TUTORIAL_COMMAND,
	TUTORIAL_SHOOT,
	TUTORIAL_ITEM,
	TUTORIAL_PILSAL_SHOOT,
}

// 게임 상태로 전달되는 인게임 이벤트
public enum INGAME_EVENT_TYPE
{
	PC_ANI_EVENT,
	TUTORIAL_SHOOT,
}

// 인게임 아이템 종류
public enum ITEM_TYPE
{
	NONE = 0,
	COIN = 1,
	STAR1 = 2,
	STAR2 = 3,
	STAR3 = 4,
	ATTACK = 5,
	MAGNET = 6,
	HEART = 7,
	PASS = 8,
	SEED = 9,
}

// 인게임 루트 중 붙을 위치
public enum LINK_PART
{
	BACKGROUND,
	PLAYER,
}

// 로컬 업적 성공 조건
public enum LOCAL_ACHIEVE_SUCC_CONDITION
{
	STAGE_CLEAR,
	LEAGUE_3STAR,
	GOAL_COUNT,
	STAR_COUNT,
	ULTRASHOOT_COUNT,
	WIN_COUNT,
	STRAIGHT_WIN,
	STRAIGHT_WIN_NOMISS,
	STRAIGHT_WIN_PERFECTSHOOT,
	STRAIGHT_WIN_3STAR,
}

// npc 행동 종류
public enum NPC_ACTION_TYPE
{
	NONE,
	STOPPED,
	NORMAL,
	ONE_STEP_ASIDE,
	RUSH,
	BUNSIN,
	BUNSIN_ONE_STEP_ASIDE,
}

// npc 태클 종류
public enum NPC_ATTACK_TYPE
{
	TACKLE_FOOT = 0,
	TACKLE_SHOULDER = 1,
	TACKLE_JUMP = 2,
}

// npc 에셋 종류
public enum NPC_RES_TYPE
{
	MAN = 0,
	NORMAL = 1,
	NINJA = 2,
}

// npc 크기
public enum NPC_SIZE
{
	SMALL = 0,
	FAT = 1,
	TALL = 2,
	HUGE = 3,
}

// npc 종류 (스폰 데이터 클래스를 정한다)
public enum NPC_TYPE
{
	NORMAL = 0,
	STOPPED = 1,
	ONE_STEP_ASIDE = 2,
	RUSH = 3,
	NINJA = 4,
	NINJA_BUNSIN = 5,
}

// 플레이어 캐릭터 종류
public enum PC_TYPE
{
	NONE,
}

// 플레이 기록 종류
public enum PLAY_RECORD_TYPE
{
	GOAL,
	STAR,
	PILSAL_SHOOT,
}

// 인게임 트레이너 능력
public enum TRAINER_TYPE
{
	NONE,
	MUJEOK_MAGNET_TIME_ADDED,
	TUMBLE_MUSEOK_TIME_ADDED,
	SHOOTING_GAUGE_UP,
	SIDE_MOVE_UP,
}
