// Stand-in for NGUI's UIBasicSprite, the base of sprites and textures: it keeps the filled fraction
// (fillAmount, 0 to 1).
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	[SerializeField] float _fill_amount = 1f;

	public float fillAmount
	{
		get { return _fill_amount; }
		set { _fill_amount = Mathf.Clamp(value, 0f, 1f); }
	}
}
