// Stand-in for NGUI's UIWidget, the base of labels, sprites and textures: it keeps its colour (and the
// alpha within it); the Pivot enum names the top-left and top-right anchor points of a rectangle.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		TopRight,
	}

	[SerializeField] Color _color = Color.white;

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public override float alpha
	{
		get { return _color.a; }
		set { _color.a = value; }
	}
}
