// 게임 전체에 통용되며 검색이 빈번한 문자열 상수를 저장
public class Constant_Broadcast_Event
{
	/// <summary>
	/// Seven distinct event-name strings; the per-input ones share a "c_" prefix that the bare
	/// "control" name lacks.
	/// </summary>
	public const string PC_CONTROL = "control";

	public const string PC_CONTROL_P_ATTACK = "c_attack";
	public const string PC_CONTROL_P_TUMBLE = "c_tumble";
	public const string PC_CONTROL_P_SHOOT = "c_shoot";
	public const string PC_CONTROL_P_PILSAL = "c_pilsal";
	
	public const string PC_CONTROL_P_LEFT = "c_left";
	public const string PC_CONTROL_P_RIGHT = "c_right";
}
