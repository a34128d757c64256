/*
 * Holds the game's display text as string constants, mostly Korean with some English, read by name
 * through the class. Many values are composite format templates. Each {n} is filled from argument
 * n when the string is passed to string.Format or a similar call, and such a call throws
 * FormatException if an index has no matching argument. Constants whose names end in 2 hold a
 * second line paired with the constant of the same name without the 2.
 */
using UnityEngine;

namespace ZaltaRix {
public class TextDefine {
	public const string TEXT_EXAMPLE						= "text_example";	
	/// <summary>
	/// The digit zero stored as fixed text; it takes no argument.
	/// </summary>
	public const string TEXT_NUM_ZERO						= "0";
	/// <summary>
	/// With 7 as the argument this yields "Lv. 7"; {0} uses the argument's default formatting.
	/// </summary>
	public const string TEXT_TRAINER_LEVEL_EXPRESSION		= "Lv. {0}";
	/// <summary>
	/// Takes two arguments in order: 3 and 12 give "STAGE 3-12", and swapping them swaps the
	/// numbers shown.
	/// </summary>
	public const string TEXT_STAGE_INDEX_INFO				= "STAGE {0}-{1}";
	/// <summary>
	/// Fixed upper-case English labels; none of these take arguments.
	/// </summary>
	public const string TEXT_ON_AS_CAPITAL_LETTERS			= "ON";
	public const string TEXT_OFF_AS_CAPITAL_LETTERS			= "OFF";
	public const string TEXT_HIGH_AS_CAPITAL_LETTERS		= "HIGH";
	public const string TEXT_LOW_AS_CAPITAL_LETTERS			= "LOW";
	/// <summary>
	/// The n0 specifier groups thousands and drops decimals. 1234567 becomes "X 1,234,567" under a
	/// culture that groups with commas, and 2.6 rounds to "X 3". The separator follows the culture
	/// used for formatting.
	/// </summary>
	public const string TEXT_TIMES_NUMBER 					= "X {0:n0}";
	/// <summary>
	/// Fixed text, not a template; the number 99 is part of the string itself.
	/// </summary>
	public const string TEXT_NINTYNINE_PLUS					= "99+";
	/// <summary>
	/// An English message among mostly Korean ones; it takes no argument.
	/// </summary>
	public const string TEXT_MSG_CONNECTION_TIME_OVER		= "Network Failed. CONNECTION TIME OUT.";
	public const string TEXT_BUYING 						= "구입";
	public const string TEXT_REMOVAL						= "해제";
	
	public const string TEXT_HP								= "체력";
	public const string TEXT_SHOOTING_POWER					= "슈팅 파워";
	public const string TEXT_MOVING_SPEED					= "회피 속도";
	public const string TEXT_HIGHEST_CLEAR_RECORD			= "내 최고 기록";
	public const string TEXT_BUYING_ENERGY					= "에너지 구매";
	public const string TEXT_BUYING_CASH					= "캐시 구매";
	/// <summary>
	/// Both take one argument, which is inserted at the start, ahead of the fixed Korean words.
	/// </summary>
	public const string TEXT_TRAINER_NAME_LEVELUP			= "{0} 레벨업";
	public const string TEXT_COUNT_AND_BUYING 				= "{0} 구입";
	/// <summary>
	/// Uses n0 like TEXT_TIMES_NUMBER: 15000 becomes "15,000" ahead of the Korean suffix when the
	/// culture groups with commas.
	/// </summary>
	public const string TEXT_STAGE_WINNING_CONDITION		= "승리조건 : {0:n0}포인트 획득";
	/// <summary>
	/// The first argument appears as given, and d2 pads the second to at least two digits, so 2 and
	/// 5 give "2:05" while 2 and 45 give "2:45". The d specifier accepts only integer types and
	/// throws FormatException for a float or double argument.
	/// </summary>
	public const string TEXT_STAGE_LIMIT_TIME				= "제한시간 : {0}:{1:d2}";
	/// <summary>
	/// Two arguments: {0} appears first in the sentence and {1} second, so passing them in the
	/// other order swaps the two numbers shown.
	/// </summary>
	public const string TEXT_ASK_BUYING_ENERGY				= "{0} 코인을 사용하여 {1} 개의 에너지를 구매하시겠습니까?";
	
	
	/// <summary>
	/// Short fragments, each with one argument, that end without finishing a sentence; the Korean
	/// text after {0} differs between the two.
	/// </summary>
	public const string TEXT_USING_COIN						= "{0} 코인을";
	public const string TEXT_USING_CASH						= "{0}개의 컵을";
	/// <summary>
	/// {0} is followed directly by the particle 으로 and {1} by a counter word.
	/// </summary>
	public const string TEXT_ASK_BUYING_CASH				= "{0}으로 {1} 개의 캐시를 구매하시겠습니까?";
	public const string TEXT_COMPLETED_COIN_EXCHANGE		= "{0} 코인으로 교환이 완료되었습니다.";
	/// <summary>
	/// Notification title and body lines with no arguments.
	/// </summary>
	public const string TEXT_NOTIFICATION_AP_CHARGE_COMPLETED = "AP충전 완료!";
	public const string TEXT_DISPLAY_COMMENT_WHEN_AP_CHARGE_COMPLETED = "축구공 준비 완료";
	public const string TEXT_DISPLAY_COMMENT_WHEN_AP_CHARGE_COMPLETED2 = "그라운드에서 여러 분의 능력을 보여주세요.";
	public const string TEXT_NOTIFICATION_ENCOURAGE_TRY_GAME = "지금부터 축구왕";
	public const string TEXT_DISPLAY_COMMENT_WHEN_ENCOURAGE_TRY_GAME = "관중들이 여러분의 활약을 기다리고 있어요.";
	public const string TEXT_DISPLAY_COMMENT_WHEN_ENCOURAGE_TRY_GAME2 = "지금 바로 도전해보세요.";
	
	public const string TEXT_LEADERBOARD					= "리더보드";
	public const string TEXT_ACHIEVE						= "업적";
	public const string TEXT_MAILBOX						= "메일함";
	public const string TEXT_SETTING						= "설정";
	public const string TEXT_TRAINER						= "트레이너";
	public const string TEXT_TEAMDOCTOR						= "팀닥터";
	public const string TEXT_PLAYER							= "선수";
	public const string TEXT_MSG_SCOUT_TRAINER				= "트레이너를 영입하세요";
	public const string TEXT_MSG_SCOUT_TEAMDOCTOR			= "팀닥터를 영입하세요";
	public const string TEXT_ENTER_LEAGUEGAME				= "리그게임";
	public const string TEXT_ENTER_MISSION					= "미션";
	public const string TEXT_GAMEREADY						= "경기 준비";
	public const string TEXT_ONTHEANVIL						= "준비중";
	public const string TEXT_JOIN_GAME						= "경기 참여";
	/// <summary>
	/// English catchphrase with no argument, kept in capitals in the value itself.
	/// </summary>
	public const string TEXT_CATCHPHRASE_FOR_CHALLENGE_LEAGUE = "BE THE BEST!";
	public const string TEXT_TOTAL_BEST_SCORE				= "내 최고 점수 합계";
	public const string TEXT_CONFIRM						= "확인";
	public const string TEXT_CANCEL							= "취소";
	public const string TEXT_ENTER_TEAM						= "팀 배치";
	public const string TEXT_CLEAR_RANK						= "클리어 등급";
	public const string TEXT_USER_HIGH_SCORE				= "내 최고 기록";
	public const string TEXT_TEAM_IN_ENG					= "TEAM";
	public const string TEXT_BUY_ITEM						= "아이템 구매";
	
	public const string TEXT_GAMESTART						= "경기 시작";
	public const string TEXT_GET_STAR						= "별 획득";
	public const string TEXT_GET_COIN						= "코인 획득";
	public const string TEXT_PASS							= "패스";
	public const string TEXT_ATTACK							= "타격";
	public const string TEXT_GOAL							= "골";
	public const string TEXT_ULTRASHOOT						= "필살슛";

	public const string TEXT_PLAY_POINT_EARNED				= "획득 포인트";
	public const string TEXT_TIME_BONUS						= "시간 보너스";
	public const string TEXT_NO_MISS_BONUS					= "노미스 보너스";
	public const string TEXT_PERFECT_SHOOT_BONUS			= "퍼펙트슛 보너스";
	public const string TEXT_POINT_SUM_FINAL				= "최종 포인트";
	public const string TEXT_REWARD_EARNED					= "획득 보상";
	public const string TEXT_HONOR_POINT					= "명예 점수";
	public const string TEXT_MAIN_SCREEN					= "메인 화면";
	public const string TEXT_CONTINUE						= "계속하기";
	public const string TEXT_RETRY							= "다시하기";
	public const string TEXT_MISSION_TARGET					= "미션 목표";
	public const string TEXT_SUCCESS_BONUS					= "성공 보너스";
	public const string TEXT_MSG_NO_MESSAGE_IN_MAILBOX		= "도착한 메세지가 없습니다.";
	public const string TEXT_PAUSE_GAME						= "경기 중단";
	public const string TEXT_EXIT							= "나가기";
	public const string TEXT_ADDITIONAL_RULE				= "추가 규칙";
	
	public const string TEXT_PLAYER_MANAGEMENT				= "선수 관리";
    public const string TEXT_MAIN_MATCH						= "메인 매치";
    public const string TEXT_SUBMATCH						= "서브 매치";
    public const string TEXT_MISSION						= "미션";
    public const string TEXT_SELECT_LEAGUE					= "리그 선택";
    public const string TEXT_SELECT_STAGE					= "스테이지 선택";
    public const string TEXT_OPTION							= "옵션";
    public const string TEXT_PLAY_MUSIC						= "음악 재생";
    public const string TEXT_PLAY_EFFECT_SOUND				= "효과음 재생";
    public const string TEXT_SETTING_NOTIFICATION			= "알림 설정";
	public const string TEXT_SETTING_VIBRATION				= "진동 설정";
    public const string TEXT_SINGOUT_IN_ENG					= "SIGN OUT";
	
	public const string TEXT_SHOP							= "상점";
	public const string TEXT_ENERGY							= "에너지";
	public const string TEXT_COIN							= "코인";
	
	public const string TEXT_MSG_ASKING_SHOW_AD				= "짧은 동영상을 시청하고 보너스를 받으시겠습니까?";
	public const string TEXT_REJECT							= "거부";
	/// <summary>
	/// The ▶ symbol is part of the string value rather than being added at display time.
	/// </summary>
	public const string TEXT_LOOK_AD_WITH_PLAY_MARK 		= "▶ 동영상 시청";
	public const string TEXT_ON_JOINING_TEAM				= "배치중";
	public const string TEXT_CATCHPHRASE_SHOW_AD_IF_USE		= "광고 보면 사용 가능";
	public const string TEXT_MSG_SUGGEST_BUY_ITEM			= "아이템을 선택해 고득점을 노려 보세요";
	public const string TEXT_BUYING_SOMEONE_WITH_NAME		= "{0} 영입";
	/// <summary>
	/// Korean object particles are written as both choices, 을/를, because the correct one depends on
	/// whether the inserted name ends in a consonant, which a fixed template cannot know. {0}
	/// stands before the coin word and {1} before the particle pair.
	/// </summary>
	public const string TEXT_MSG_ASK_BUYING_PLAYER_WITH_COIN = "{0} 코인으로 {1}을/를 영입하시겠습니까?";
	public const string TEXT_MSG_ASK_BUYING_PLAYER_WITH_CASH = "{0}으로 {1}을/를 영입하시겠습니까?";
	/// <summary>
	/// Two arguments: {0} takes the 을/를 pair after it, as in the templates above, and {1} takes a
	/// number.
	/// </summary>
	public const string TEXT_MSG_ASK_SEEING_AD_AND_USING_STAFF = "광고 시청하고 {0}을/를 {1}시간 사용하시겠습니까";
	public const string TEXT_SEE_ADS						= "광고 보기";
	public const string TEXT_SUCCESS_BUYING_SOMEONE			= "{0} 영입 성공";
	public const string TEXT_MSG_SUCCESS_BUYING_SOMEONE		= "{0}을/를 구매하였습니다.";
	public const string TEXT_MSG_UNABLE_BUYING_AS_DISCONNECTED_GOOGLE_PLAY = "구글 플레이에 접속되지 않아서 구매하실 수 없습니다.";
	public const string TEXT_MSG_UNABLE_BUYING_AS_DISCONNECTED_INAPP_BILLING = "접속이 원할하지 않아 구매하실 수 없습니다.";
	public const string TEXT_MSG_UNABLE_SHOW_AD_AS_NO_STACKED_ADS = "접속이 원할하지 않아 광고를 시청하실 수 없습니다.";
	public const string TEXT_MSG_UNLOCK_CONDITION			= "잠금 상태입니다.";
	public const string TEXT_MSG_COIN_SHORTAGE				= "코인이 부족합니다.";
	public const string TEXT_STAGE_TYPE_AND_NORMAL_STAGE_TYPE = "스테이지 유형 : 노멀 스테이지";
	public const string TEXT_SUCCESS_BUYING_ENERGY			= "에너지 구입 성공!!";
	public const string TEXT_MSG_COMPLETE_BUYING_ENERGY		= "{0} 에너지를 구입하였습니다.";
	public const string TEXT_SUCCESS_BUYING_COIN			= "코인 구입 성공!!";
	public const string TEXT_MSG_COMPLETE_BUYING_COIN		= "{0} 코인을 구입하였습니다.";
	public const string TEXT_MSG_ENERGY_FULL				= "에너지가 가득 찼습니다.";
	/// <summary>
	/// Same argument layout as TEXT_ASK_BUYING_CASH: {0} before 으로, then {1} before the counter
	/// word.
	/// </summary>
	public const string TEXT_ASK_BUYING_COIN				= "{0}으로 코인 {1} 개를 구매하시겠습니까?";
	public const string TEXT_LOCATE_MAIN_POS				= "메인 배치";
	public const string TEXT_LOCATE_SUB_POS					= "서브 배치";
	public const string TEXT_REMOVE_FROM_SUB_POS			= "서브 배치 해제";
	public const string TEXT_EARNING_COUNT					= "{0} 획득";
	public const string TEXT_MSG_ENERGY_NOT_ENOUGH			= "에너지가 부족합니다.";
	public const string TEXT_MSG_HOW_TO_GET_ENERGY			= "에너지는 상점에서 구매할 수 있습니다.";
	public const string TEXT_MSG_ENERGY_FOR_MISSION_NOT_ENOUGH = "미션 티켓이 부족합니다.";
	public const string TEXT_MSG_HOW_TO_GET_ENERGY_FOR_MISSION = "리그게임을 하면 미션 티켓을 보상으로 얻을 수 있습니다.";
	public const string TEXT_GET_SOMETHING					= "받기";
	public const string TEXT_MSG_SUCCESS_BUYING_PLAYER		= "{0}을/를 구매하였습니다.";
	public const string TEXT_MSG_SUCCESS_BUYING_TEAMDOCTOR	= "{0}가 합류하였습니다.";
	public const string TEXT_REWARD_COIN					= "코인 보상";
	public const string TEXT_MSG_REWARD_COIN				= "{0} 코인을 보상으로 획득하였습니다.";
	public const string TEXT_LEASE_TEAM_DOCTOR				= "팀 닥터 임대";
	public const string TEXT_MSG_NO_PLAYER_CHANGE_IN_CURRENT_STAGE = "현재 스테이지에서는 선수 변경을 할 수 없습니다.";
	public const string TEXT_MSG_NO_SUBPLAYER_AVALABLE		= "서브 캐릭터를 사용할 수 없는 상태입니다.";
	public const string TEXT_CLEAR_STAGE_ENG				= "CLEAR STAGE";
	public const string TEXT_CHALLENGE_STAGE_ENG			= "CHALLENGE STAGE";
	/// <summary>
	/// One argument each. 이/가 in TEXT_MSG_UNLOCK_PLAYER is the subject-particle pair, written both
	/// ways for the same reason as 을/를.
	/// </summary>
	public const string TEXT_MSG_UNLOCK_LEAGUE				= "{0}가 오픈되었습니다.";
	public const string TEXT_MSG_UNLOCK_CUSTOM_MISSION		= "{0} 미션이 오픈되었습니다.";
	public const string TEXT_MSG_UNLOCK_PLAYER				= "{0}이/가 해제되었습니다.";
	public const string TEXT_LINK_TO_GOOGLE					= "연동하기";
	public const string TEXT_RECOVER_SAVE_DATA				= "복구하기";
	/// <summary>
	/// The leading dash and space belong to the value, so they print exactly as stored.
	/// </summary>
	public const string TEXT_FIRST_SALE_FOR_FIRST_BUYING	= "- 첫 구매 할인";
	public const string TEXT_GOOGLE_LOGIN					= "구글 로그인";
	public const string TEXT_MSG_ASKING_APP_QUIT			= "게임을 종료하시겠습니까?";
	public const string TEXT_SELECT_AUTOSAVE				= "세이브 파일 선택";
	public const string TEXT_MSG_SELECT_AUTOSAVE_FILE		= "업데이트할 세이브 파일을 선택해 주세요.";
	public const string TEXT_CLOSE							= "닫기";
	public const string TEXT_MSG_COMPLETE_REWRITE_AUTOSAVE	= "복구가 완료되었습니다.";
	public const string TEXT_MSG_ASK_RECOVER_AUTOSAVE		= "현재 데이터를 지우고 저장된 데이터로 복구합니다.";
	public const string TEXT_MSG_ASK_RECOVER_AUTOSAVE_2		= "복구하시겠습니까?";
	/// <summary>
	/// A two-line message: this line and the _2 constant below it form one prompt.
	/// </summary>
	public const string TEXT_MSG_ASK_SAVE_TO_GOOGLE			= "구글에 저장된 데이터가 없습니다.";
	public const string TEXT_MSG_ASK_SAVE_TO_GOOGLE_2		= "지금 저장하시겠습니까?";
	public const string TEXT_MSG_COMPLET_SAVE				= "저장이 완료되었습니다.";
	public const string TEXT_MSG_ASK_AUTO_RECOVER			= "기존 게임 데이터가 이미 존재합니다.";
	public const string TEXT_MSG_ASK_AUTO_RECOVER_2			= "현재 데이터를 지우고 저장된 데이터로 복구하시겠습니까?";
	public const string TEXT_MOVE_TO_SHOP					= "상점 이동";
	public const string TEXT_MSG_COIN_SHORTAGE_TO_ENERGY	= "에너지를 구매할 코인도 부족합니다.";
	public const string TEXT_MSG_ASK_MOVE_TO_SHOP_FOR_COIN	= "코인을 구매하러 상점으로 이동하시겠습니까?";
	public const string TEXT_MSG_CANNOT_BUYING_FOR_COIN_SHORTAGE = "코인이 부족하여 구매하실 수 없습니다.";
	public const string TEXT_MSG_CANNOT_BUYING_FOR_SUB_CHARACTER = "서브 캐릭터가 있어야 구매할 수 있는 아이템입니다.";
	public const string TEXT_MSG_ON_SAVING					= "저장중입니다.";
	public const string TEXT_MSG_PAUSE_GAME					= "경기를 중단하시겠습니까?";
	/// <summary>
	/// {0} takes a name in each of these lease templates; the message versions add {1}, a count
	/// that appears later in the sentence.
	/// </summary>
	public const string TEXT_TITLE_LEASE_PLAYER				= "{0} 임대";
	public const string TEXT_MSG_LEASE_PLAYER				= "뛰어난 능력을 가진 {0} 선수를 {1} 경기 동안 무료로 사용할 수 있는 기회를 드립니다.";
	public const string TEXT_LEASE_PLAYER					= "임대하기";
	public const string TEXT_TITLE_SUCCESS_LEASE_PLAYER		= "{0} 임대 성공";
	public const string TEXT_MSG_SUCCESS_LEASE_PLAYER_CONTEXT= "{0} 선수를 임대했습니다. {1} 경기만 사용할 수 있습니다.";
	public const string TEXT_PLAYABLE_GAME_COUNT_FOR_LEASE_PLAYER = "{0} 경기 사용 가능";
	public const string TEXT_END_LEASE_PLAYER				= "{0} 임대 만료";
	public const string TEXT_END_LEASE_PLAYER_DESCRIPTION	= "{0} 선수의 임대가 끝나서 팀을 이탈합니다.";
	/// <summary>
	/// Two-line message with no arguments; the _2 constant holds the second line.
	/// </summary>
	public const string TEXT_MSG_COIN_SHORTAGE_FOR_START_GAME_WITH_ITEM = "코인이 부족하여 아이템을 가지고 게임을 시작하실 수 없습니다.";
	public const string TEXT_MSG_COIN_SHORTAGE_FOR_START_GAME_WITH_ITEM_2 = "상점에서 코인을 구매하거나, 아이템을 해제하시고 게임을 시작하세요.";
	public const string TEXT_MSG_NEW_VERSION_RELEASED		= "새로운 버전이 업데이트 되었습니다. 마켓에서 새로운 버전을 업데이트 하시겠습니까?";
	public const string TEXT_MISSION_TICKET					= "미션 티켓";
	public const string Text_SAVE_DATA						= "저장하기";
	public const string TEXT_MSG_UNABLE_SAVE_DATA_AS_DISCONNECTED_GOOGLE_PLAY = "구글 플레이에 접속되지 않아서 저장하실 수 없습니다.";
	public const string TEXT_MSG_UNABLE_RECOVER_DATA_AS_DISCONNECTED_GOOGLE_PLAY = "구글 플레이에 접속되지 않아서 복구하실 수 없습니다.";
	public const string TEXT_MSG_DISABLE_TO_CANCEL_ITEM		= "현재 스테이지에서는 이 아이템을 해제하실 수 없습니다.";
	public const string TEXT_GO_TO_SHOP						= "상점가기";
	public const string TEXT_MSG_ALARM_LOGIN_REWARD			= "오늘의 로그인 보상이 지급되었어요.";
	public const string TEXT_TODAY_LOGIN_REWARD				= "오늘의 로그인 보상";
	public const string TEXT_TODAY_MISSION_REWARD			= "오늘의 미션 보상";
	
	/// <summary>
	/// Lower-case English, unlike the upper-case English labels near the top of the class.
	/// </summary>
	public const string TEXT_CLEAR				= "clear";
	public const string TEXT_NOT_CLEAR			= "not clear";
	public const string TEXT_TO_NEXT_MISSION	= "다음 미션 까지";
	public const string TEXT_WIN_REWARD			= "승리 보상";
	public const string TEXT_LOW_GRADE			= "하급";
	public const string TEXT_MIDEUM_GRADE		= "중급";
	public const string TEXT_HIGH_GRADE			= "상급";
	public const string TEXT_MSG_TRY_AND_GET_MISSION_REWARD = "매일 새로 주어지는 미션을 모두 성공하고 보상을 받으세요.";
	public const string TEXT_MISSION_EASY		= "하급 미션";
	public const string TEXT_MISSION_NORMAL		= "중급 미션";
	public const string TEXT_MISSION_HARD		= "상급 미션";
	public const string TEXT_MSG_MISSION_REWARD	= "보상이 지급되었습니다.";
	/// <summary>
	/// English text with no argument.
	/// </summary>
	public const string TEXT_NO_BONUS			= "No Bonus";
	
	public const string TEXT_MSG_TEAM_DOCTOR_BUFF_DESCRIPTION = "팀 닥터 효과 x2";
	public const string TEXT_NETWORK_ERROR			= "Network Error";
	public const string TEXT_MSG_ALREADY_USED_COUPON_INPUT	= "이미 사용한 쿠폰 번호입니다.";
	public const string TEXT_MSG_INVALID_COUPON_INPUT	= "쿠폰 번호가 유효하지 않습니다.";
	public const string TEXT_MSG_WRONG_COUPON_NUMBER	= "쿠폰 번호가 올바르지 않습니다.";
	public const string TEXT_ENERGY_REWARD				= "에너지 보상";
	public const string TEXT_PLAYER_REWARD				= "플레이어 보상";
	public const string TEXT_ITEM_REWARD				= "아이템 보상";
	public const string TEXT_MSG_RECEIVED_COUPON_REWARD = "쿠폰을 사용하여 선물이 도착하였습니다. 메일함을 확인해 주세요.";
	public const string TEXT_INPUT_COUPON				= "쿠폰 입력";
	public const string TEXT_MSG_INPUT_COUPON_NUMBER	= "쿠폰번호를 입력해 주세요";
	/// <summary>
	/// The minus and percent signs sit outside the braces, so they print as literal characters and
	/// do not scale the number. 20 gives "-20%", and a negative argument such as -20 would print as
	/// "--20%". A percent sign inside a custom numeric format would instead multiply the value by
	/// 100.
	/// </summary>
	public const string TEXT_MSG_CLEARED_LEAGUE_DEBUFF	= "클리어 리그 플레이 -{0}%";
	public const string TEXT_COUPON_REWARD				= "쿠폰 보상";
	public const string TEXT_GO_TO_BUY_PLAYER			= "영입하러 가기";
	
	/// <summary>
	/// Long fixed messages with no arguments.
	/// </summary>
	public const string TEXT_MSG_FAILED_REWRITE_AUTOSAVE = "복구가 정상 처리되지 않았습니다. 네트워크 연결상태를 확인하고 다시 시도해 주세요.";
	public const string TEXT_MSG_FAILED_SAVE = "저장이 정상 처리되지 않았습니다. 네트워크 연결상태를 확인하고 다시 시도해 주세요.";
	
	/// <summary>
	/// Lower-case English with no argument.
	/// </summary>
	public const string TEXT_PACKAGE = "package";
	public const string TEXT_MSG_SUCCESS_ON_BUYING_SHOP_PACKAGE = "{0}의 구매를 완료하였습니다.";
	
	/// <summary>
	/// Uses the 을/를 pair after {0}, as in the buying templates above.
	/// </summary>
	public const string TEXT_MSG_DISABLE_TO_BUY_PACKAGE_FOR_PLAYER_ALREADY_POSSESSED = "{0}을/를 이미 가지고 있어 이 패키지는 구매하실 수 없습니다.";
	public const string TEXT_TEAMDOCTOR_FREE_USE			= "팀닥터 무제한 사용";
	public const string TEXT_MSG_SUCCESS_BUYING_FREE_USE_TEAM_DOCTOR_TICKET = "팀닥터 무제한 사용권 구매에 성공하였습니다.";
	public const string TEXT_TITLE_WARNING_ALREADY_USING_TEAM_DOCTOR_FREE = "팀닥터 무제한 사용중";
	public const string TEXT_MSG_WARNING_TO_BUY_PACKAGE_WHEN_ALREADY_FREE_TEAM_DOCCTOR = "이미 팀닥터를 자유롭게 사용하실 수 있습니다. 그래도 패키지 구매를 진행하시겠습니까?";
	public const string TEXT_ON_POSSESSION					= "보유중";
	/// <summary>
	/// One argument followed by the 을/를 pair. No template here contains literal braces; printing
	/// one would require doubling it as {{ or }}.
	/// </summary>
	public const string TEXT_MSG_ASKING_BUYING_SOMETHING	= "{0}을/를 구매하시겠습니까?";
}
}
