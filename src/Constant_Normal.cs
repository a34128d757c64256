using UnityEngine;

// 게임 전체에 통용되는 상수 모음
public class Constant_Normal
{
	/// <summary>
	/// Compile-time constant, so it works where string.Empty cannot, such as switch cases and
	/// default arguments.
	/// </summary>
	public const string Empty = "";
	// 플레이어 시작 위치
	public static readonly Vector3 PLAYER_START_POS = new Vector3(0, 0, -21);
	// 패턴 인덱스 오프셋 벡터
	public static readonly Vector3 PATTERN_INDEX_OFFSET = new Vector3(0, 0, 60);
	
	// 기본 달리기 속도
	public const float DEFAULT_RUN_SPEED = 7;
	// 생성되는 위치 Gap
	public const float SPAWN_LENGTH = 21;
	// 라인
	public const float LINE_SPACE = 2;
	// npc가 공격하는 거리
	public const float NPC_ATTACK_DIST = 10;
	// 일반 NPC 갯수
	public const int NPC_NORMAL_COUNT = 50;
	// 스페셜 NPC 갯수
	public const int NPC_SPECIAL_COUNT = 20;
	// 동전 풀 갯수
	public const int COIN_POOL_COUNT = 40;
	// 게이지(라인)을 채우기 위한 거리
	public const float GAUGE_FULL_METER = 150f;
	// 골키퍼 캐치 시 움직이지 못하고 서있을 최대 시간(0.5f * 1.13f)
    public const float KEEPER_MAX_CATCH_TIME = 0.56666666f;
    // 패스 라인 Speed
    public const float SHOOT_INDI_PP_SPEED = 10;
    // 슈팅 포물선의 길이
    public const float SHOOT_INDI_PP_LENGTH = 10;
}
