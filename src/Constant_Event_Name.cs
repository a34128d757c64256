// 게임 전체에 통용되며 검색이 빈번한 문자열 상수를 저장
public class Constant_Event_Name
{
	/// <summary>
	/// Must match the event key in the tumble animation data.
	/// </summary>
	public const string TUMBLE_MOVE_STOP = "move_stop";
}
