// 게임 전체에 통용되며 검색이 빈번한 문자열 상수를 저장
public class Constant_Ani_Type
{
	/// <summary>
	/// Clip names must match the animation data exactly as written, including "ceromony" and
	/// "tumble1".
	/// </summary>
	public const string SHOOT = "shoot";			// 슈팅 블렌스트
	public const string ATTACK_ITEM = "attack_item";// 보너스 타임 후 Attack
	public const string ATTACK = "attack";
	public const string TUMBLE = "tumble";
	public const string TUMBLE_CRITICAL = "tumble1";
	public const string ULTRA = "ultra";			// 궁극기
	public const string CEREMONY = "ceromony";
	public const string LOSE = "lose";

	// 패스 공중 캐치
	public const string PASS_CATCH_L = "catch_chest_l";
	public const string PASS_CATCH_R = "catch_chest_r";
	public const string SHOOT_FOR_PASS = "shoot_for_pass";
	public const string RUN = "run";

	public const string IDLE = "idle";
	public const string CATCH = "catch";
	public const string CATCH_ANI_END	 = "catch_end";
}
