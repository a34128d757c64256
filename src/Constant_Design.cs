using UnityEngine;

// 게임 전체에 통용되며 화면상 나타나는 수치에 영향을 미치는 상수 모음
public class Constant_Design
{
	/// <summary>
	/// Scale multipliers per axis; the second value sets height, so FAT is wide but short and TALL
	/// is taller than it is wide.
	/// </summary>
	public static readonly Vector3 FAT_NPC_SCALE = new Vector3(1.8f,1.15f,1.8f);
	public static readonly Vector3 TALL_NPC_SCALE = new Vector3(1.5f,1.35f,1.5f);
	public static readonly Vector3 HUGE_NPC_SCALE = new Vector3(1.6f,1.5f,1.5f);
	
	// 1스타 기준 점수
	public const int WINNING_POINT_STAR1 = 100;
	// 2스타 기준 점수
	public const int WINNING_POINT_STAR2 = 200;
	// 3스타 기준 점수
	public const int WINNING_POINT_STAR3 = 300;
	// 골 넣으면 얻을 점수
	public const int WINNING_POINT_GOAL = 4000;
	// 골 넣은 순간의 Player위치와 Keeper잡은 순간의 Player 위치와의 거리 * 상수로 1미터당 얻을 점수
	public const int WINNING_POINT_GOAL_DISTANCE = 30;
	// 패스 한번의 점수
	public const int WINNING_POINT_PASS = 1000;
	// 공격력 아이템 하나 먹었을 때 점수
	public const int WINNING_POINT_ATTACK = 200;
	// 궁극기 성공시 점수
	public const int WINNING_POINT_ULTRASHOOT = 5000;
	
	
	// 별1을 획득할 수 있는 스타75%달성 점수 개수
	public const int START1_MAX_COUNT = 30;
	// 별2를 획득할 수 있는 스타90%달성 점수 개수
	public const int START2_MAX_COUNT = 10;
	// 별3을 획득할 수 있는 스타100%달성 점수 개수
	public const int START3_MAX_COUNT = 5;
	// 스타 기준 코인 획득 개수
	public const int COINT_MAX_COUNT = 30;

    // 아이템 보너스타임 지속시간
    public const float ITEM_ATTACK_TIME = 2;
	// 자석아이템 지속시간
	public const float ITEM_MAGNET_TIME = 3;
    // 하트힐 회복량
    public const int ITEM_HEART_HEAL = 1;

	// 1스타를 달성하기 위한 슈팅게이지 충전 요구값
	public const float ULTRASHOOT_GAUGE_STAR1 = 2.2f;
	// 2스타를 달성하기 위한 슈팅게이지 충전 요구값
	public const float ULTRASHOOT_GAUGE_STAR2 = 4.4f;
	// 3스타를 달성하기 위한 슈팅게이지 충전 요구값
	public const float ULTRASHOOT_GAUGE_STAR3 = 6.6f;

	// 공격버튼의 움직임유지 시간(어택과 튐기를 구분할 시간) / 이 값보다 짧으면 Tumble, 길면 Attack
	public const float BUTTON_ATTACK_TIME = 0.6f;
	// 어택 시작 후 끝나고 쿨타임
	public const float BUTTON_ATTACK_COOLTIME = 1.5f;
	// 다음 스폰지점식 Keeper와 Player사이 거리
	public const float ITEM_PASS_DISTANCE = 30.0f;

	/// <summary>
	/// Gauge charge a normal shot needs, against a few units for the ultra-shot star thresholds.
	/// </summary>
	public const float SHOOT_GAUGE_PASS = 0.3f;			// 일반슈팅 시 게이지 충전 요구값

    // 연속으로 패스했을때 받을 스코어
    public const int BONUS_SCORE_TIME = 50;
    public const int BONUS_SCORE_NOMISS = 5000;
    public const int BONUS_SCORE_PERFECTSHOOT = 2000;

	/// <summary>
	/// Squared distance, so it is compared against sqrMagnitude: 20 units of reach gives 20*20 =
	/// 400. Square a new reach before writing it here.
	/// </summary>
	public const float ATTACK_RANGE = 400f;				// 실제 공격 거리(제곱근 없는 상태. 20unit = 20*20 = 400)
	public const float NPC_RUSH_RUN_SPEED = 30f;		// NPC 러쉬 거리
	public const float NPC_RUSH_SIGNAL_TIME = 1.7f;		// NPC가 러쉬 신호 보내는 시간
	public const int NPC_RUSH_DAMAGE = 2;				// NPC 러쉬 공격시 데미지량

	public const float INVICIBILITY_TIME_BY_TUMBLE = 2.0f;	// 튐기로 인한 무적 시간
	public const int COSMIM_SHOOT_POWER = 15;			//코스님의 슛 파워
	public const float COSMIM_RUSH_START_TIME = 10;		//코스님 시작 후 러쉬 시작 시간
	/// <summary>
	/// Keep within 0 to 0.5; larger values make sideways movement faster.
	/// </summary>
	public const float COSMIN_SIDE_MOVE_UP = 0.2f;		//옆으로 빨리 이동하려면 높이기. 범위 0 ~ 0.5
	public const float COSMIM_PISAL_GAUGE_INIT = 50f;   //필살필 게이지 초기 충천량 (코스님)

	public const float TRAINER_MUJEOK_MAGNET_TIME_ADDED = 2f;//무적&자석 시간 추가(트레이너)
	public const float TRAINER_TUMBLE_MUSEOK_TIME_ADDED = 2f;//슈퍼튐기 무적(트레이너)
	public const float TRAINER_SHOOTING_GAUGE_UP = 0.5f;		//슈팅파워 업(트레이너)
    /// <summary>
    /// Value shown to the player only; the gameplay value is TRAINER_SHOOTING_GAUGE_UP (0.5 here
    /// shows as 50).
    /// </summary>
    public const float TRAINER_SHOOTING_GAUGE_UP_FOR_UI = 50f;		//슈팅파워 업(트레이너, 보여지는 값)
    /// <summary>
    /// Keep within 0 to 0.5, the same range as COSMIN_SIDE_MOVE_UP.
    /// </summary>
    public const float TRAINER_SIDE_MOVE_UP = 0.2f;				//허들돌파력 업(트레이너). 범위 0 ~ 0.5
    public const float TRAINER_SIDE_MOVE_UP_FOR_UI = 20f;

	/// <summary>
	/// Speed multipliers; 1.5 makes play half again as fast, 2 doubles it.
	/// </summary>
	public const float FAST_PLAY_SPEED_RUSH_RUN_ITEM = 1.5f; // 빠른 모드토 플레이, 슈퍼러쉬, 아이템 먹을 때 속도향상율
	public const float FAST_PLAY_SPEED_ATTACK_ITEM = 2f;	// 빠른 모드토 플레이, 공격 시 속도향상율

	/// <summary>
	/// Star thresholds step evenly by 3.2, so each star needs 3.2 more rush gauge than the last.
	/// </summary>
	public const float RUSH_GAUGE_STAR1 = 3.2f;		// 별1을 받을 수 있는 러쉬 게이지
	public const float RUSH_GAUGE_STAR2 = 6.4f;		// 별2을 받을 수 있는 러쉬 게이지
	public const float RUSH_GAUGE_STAR3 = 9.6f;		// 별3을 받을 수 있는 러쉬 게이지
	public const float RUSH_GAUGE_DODGE = 4f;		// 러시상대회피 러시 게이지 랩핑처리

	/// <summary>
	/// Unlike ATTACK_RANGE this distance is not stated as squared.
	/// </summary>
	public const float RUSH_ATTACK_VALID_DIST = 95f;// 공격했을때 Front Npc와 Player 거리
	
	public const float ULTRASHOOT_GAUGE_RUSH_ATTACK = 10f;	//러쉬 중 공격 성공 시 궁극기게이지 충전
	public const float ULTRASHOOT_GAUGE_ATTACK = 2f;		//공격 성공 시 궁극기게이지 충전
	public const float ULTRASHOOT_GAUGE_DODGE = 3f;			//회피 성공 시 궁극기게이지 충전

	public const float NO_DAMAGE_TIME_INTERVAL = 20f;	//20초마다 도전과제 노데미지 획득
	
    // 보상 획득 아이템 갯수
    public const int REWARD_ITEM_COUNT_FOR_EASY_MISSION_CLEAR = 2;
    /// <summary>
    /// These share names with GameDefine's daily-mission rewards (1, 2, 3) but hold other amounts;
    /// qualify the class when using them.
    /// </summary>
    public const int REWARD_ITEM_COUNT_FOR_NORMAL_MISSION_CLEAR = 5;
    public const int REWARD_ITEM_COUNT_FOR_HARD_MISSION_CLEAR = 10;
    
	// 리그별 클리어 코인 획득 감소율
	public const float COIN_DECREASE_RATE_FOR_CLEAR_LEAGUE_INTERVAL_1 = 0.2f;
	public const float COIN_DECREASE_RATE_FOR_CLEAR_LEAGUE_INTERVAL_2 = 0.5f;
	public const float COIN_DECREASE_RATE_FOR_CLEAR_LEAGUE_INTERVAL_3 = 0.8f;
	public const float COIN_DECREASE_RATE_FOR_CLEAR_LEAGUE_INTERVAL_4 = 0.8f;
}
