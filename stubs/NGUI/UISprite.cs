// Stand-in for NGUI's UISprite: it keeps the name of the atlas sprite it shows; nothing is drawn.
using UnityEngine;

public class UISprite : UIBasicSprite
{
	[SerializeField] string _sprite_name = string.Empty;

	public string spriteName
	{
		get { return _sprite_name; }
		set { _sprite_name = value; }
	}
}
