// Stand-in for NGUI's UILabel: it keeps the text it shows, so the host can print it; nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] string _text = string.Empty;

	public string text
	{
		get { return _text; }
		set { _text = value; }
	}
}
