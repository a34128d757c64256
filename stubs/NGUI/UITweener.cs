// Stand-in for NGUI's UITweener, the base of the tweens: while enabled it moves its factor from 0 to 1
// (forward) or from 1 to 0 (reverse) over duration seconds, applies the factor to its target each frame
// (Sample), and switches itself off at the end. It runs on real time, so tweens still play while the game
// is paused with a tiny time scale.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float delay = 0f;
	public float duration = 1f;

	float _factor = 0f;
	float _direction = 1f;

	protected void Update()
	{
		float delta = Time.unscaledDeltaTime;

		_factor += _direction * delta / duration;
		bool is_finished = _direction > 0f ? _factor >= 1f : _factor <= 0f;
		_factor = Mathf.Clamp(_factor, 0f, 1f);

		Sample(_factor, is_finished);
		if (is_finished)
			enabled = false;
	}

	// Back to the start of the current direction.
	public void ResetToBeginning()
	{
		_factor = _direction > 0f ? 0f : 1f;
		Sample(_factor, false);
	}

	public void PlayForward()
	{
		_direction = 1f;
		enabled = true;
	}

	public void PlayReverse()
	{
		_direction = -1f;
		enabled = true;
	}

	public void Sample(float factor, bool is_finished)
	{
		OnUpdate(Mathf.Clamp(factor, 0f, 1f));
	}

	protected abstract void OnUpdate(float factor);
}
