// Stand-in for NGUI's UITexture: it keeps the texture it shows and the part of it (uvRect); nothing is
// drawn.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture _main_texture;
	[SerializeField] Rect _uv_rect = new Rect(0f, 0f, 1f, 1f);

	public Texture mainTexture
	{
		get { return _main_texture; }
		set { _main_texture = value; }
	}

	public Rect uvRect
	{
		get { return _uv_rect; }
		set { _uv_rect = value; }
	}
}
