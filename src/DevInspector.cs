using UnityEngine;

/// <summary>
/// Development settings on the in-game root: the players and pattern blocks used when the game is
/// started without user data, a shoot-stage shortcut and render switches.
/// </summary>
public class DevInspector : MonoBehaviour
{
	[System.Serializable]
	public class RenderSetting
	{
		public bool isRenderNpc = true;
	}

	// 디버그용 선수 번호 (1~10) 와 그에 해당하는 선수 id
	public int debug_player_1 = 0;
	public int debug_player_2 = 0;
	public int debug_player_1_id = 0;
	public int debug_player_2_id = 0;

	public bool is_test_shoot_stage_clear = false;

	// 비어 있으면 기본 패턴 블록을 쓴다.
	public string test_pattern_1 = string.Empty;
	public string test_pattern_2 = string.Empty;

	public RenderSetting renderSetting = new RenderSetting();
}
