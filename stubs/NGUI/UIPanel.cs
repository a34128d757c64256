// Stand-in for NGUI's UIPanel, the container that clips and draws the widgets under it: only its alpha.
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] float _alpha = 1f;

	public override float alpha
	{
		get { return _alpha; }
		set { _alpha = value; }
	}
}
