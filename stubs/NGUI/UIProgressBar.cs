// Stand-in for NGUI's UIProgressBar, the base of sliders: it keeps its value (0 to 1).
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float _value = 1f;

	public float value
	{
		get { return _value; }
		set { _value = Mathf.Clamp(value, 0f, 1f); }
	}
}
