using UnityEngine;

/// <summary>
/// Frame time that ignores Time.timeScale, for things that keep moving while the game is slowed
/// or paused (shoot indicator, keeper block, tutorial gauge). One lives in the in-game scene.
/// </summary>
public class TimeManager : MonoBehaviour
{
	public static TimeManager Inst { get; protected set; }

	public float DeltaTimeIgnoreScale
	{
		get { return Time.unscaledDeltaTime; }
	}

	void Awake()
	{
		Inst = this;
	}

	void OnDestroy()
	{
		Inst = null;
	}
}
