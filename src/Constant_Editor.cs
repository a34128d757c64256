using UnityEngine;

// 게임 전체에 통용되며 맵에디터와 생성 위치에 영향을 미치는 상수 모음
public class Constant_Editor
{
	public static readonly Vector3 EDITOR_OBJ_CREATED_POS = new Vector3(0, 0, 1);
	// 블록 한 층당 높이
	public const float BLOCK_HEIGHT = 60;
}
